// Stand-in for the DebugGUI plugin (an on-screen debug window library). Nothing is drawn: the
// window and its controls hold their labels and delegates, and DebugGUI.Host lists the controls a
// visible window shows and presses one by its label, as a touch on the on-screen GUI would.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DebugGUI {
    /// <summary>A debug window; shows its controls while `visible`.</summary>
    public class Window : MonoBehaviour {
        internal static List<Window> enabledWindows = new List<Window>();

        public bool visible = true;
        public List<Control> controls = new List<Control>();

        void OnEnable() { enabledWindows.Add(this); }
        void OnDisable() { enabledWindows.Remove(this); }
    }

    public abstract class Control {
        public string label;

        /// <summary>What the control shows.</summary>
        public virtual string text { get { return label; } }

        /// <summary>This control and the ones it shows.</summary>
        internal virtual IEnumerable<Control> Shown() { yield return this; }

        /// <summary>Acts as a touch on the control; false when a touch does nothing.</summary>
        public virtual bool Press() { return false; }
    }

    public class Panel : Control {
        public List<Control> controls = new List<Control>();

        internal override IEnumerable<Control> Shown() {
            foreach (Control c in controls) {
                foreach (Control shown in c.Shown()) yield return shown;
            }
        }
    }

    /// <summary>Tabs, and the content of the selected one (the first at the start).</summary>
    public class TabControl : Control {
        public TabPage[] pages;
        public int selectedIndex = 0;

        public TabControl(TabPage[] pages) {
            this.pages = pages;
            foreach (TabPage page in pages) page.owner = this;
        }

        internal override IEnumerable<Control> Shown() {
            foreach (TabPage page in pages) yield return page;
            foreach (Control c in pages[selectedIndex].content.Shown()) yield return c;
        }
    }

    /// <summary>A tab: pressing it selects it.</summary>
    public class TabPage : Control {
        public Control content;
        internal TabControl owner;

        public TabPage(string label, Control content) {
            this.label = label;
            this.content = content;
        }

        public override bool Press() {
            owner.selectedIndex = Array.IndexOf(owner.pages, this);
            return true;
        }
    }

    /// <summary>A slider between min and max; it shows the value its getter reads, and a drag hands
    /// the setter a value within the range.</summary>
    public class Slider : Control {
        public float min, max;
        public Func<float> getter;
        public Action<float> setter;

        public Slider(string label, float min, float max, Func<float> getter, Action<float> setter) {
            this.label = label;
            this.min = min;
            this.max = max;
            this.getter = getter;
            this.setter = setter;
        }

        public override string text { get { return label + ": " + getter(); } }
    }

    /// <summary>A label and a text (fixed or read through its delegate).</summary>
    public class LabelField : Control {
        public Func<string> getter;

        public LabelField(string label, Func<string> getter) {
            this.label = label;
            this.getter = getter;
        }

        public LabelField(string label, string value) : this(label, () => value) { }

        public override string text { get { return label + ": " + getter(); } }
    }

    public class Button : Control {
        public Action onClick;

        public Button(string label, Action onClick) {
            this.label = label;
            this.onClick = onClick;
        }

        public override bool Press() {
            onClick();
            return true;
        }
    }

    /// <summary>A row of options; pressing one hands it to onSelect.</summary>
    public class ListBox : Control {
        public ListBoxOption[] options;
        public Action<ListBoxOption> onSelect;

        public ListBox(string label, ListBoxOption[] options, Action<ListBoxOption> onSelect) {
            this.label = label;
            this.options = options;
            this.onSelect = onSelect;
            foreach (ListBoxOption option in options) option.owner = this;
        }

        internal override IEnumerable<Control> Shown() {
            yield return this;
            foreach (ListBoxOption option in options) yield return option;
        }
    }

    public class ListBoxOption : Control {
        public object value;
        internal ListBox owner;

        public ListBoxOption(string label, object value) {
            this.label = label;
            this.value = value;
        }

        public override bool Press() {
            owner.onSelect(this);
            return true;
        }
    }

    /// <summary>Host-facing (not the plugin's API): the input and output of the on-screen GUI.</summary>
    public static class Host {
        /// <summary>The controls the visible windows show, in order.</summary>
        public static List<Control> VisibleControls() {
            var shown = new List<Control>();
            foreach (Window window in Window.enabledWindows) {
                if (!window.visible) continue;
                foreach (Control c in window.controls) shown.AddRange(c.Shown());
            }
            return shown;
        }

        /// <summary>Presses the first shown control of that label that reacts; false if none. An
        /// exception of its delegate is logged, as Unity does with one thrown in OnGUI.</summary>
        public static bool Press(string label) {
            foreach (Control c in VisibleControls()) {
                try {
                    if (c.label == label && c.Press()) return true;
                } catch (Exception e) {
                    Debug.LogException(e);
                    return true;
                }
            }
            return false;
        }

        /// <summary>Drags the first shown slider of that label to the value (kept within its
        /// range); false if none is shown.</summary>
        public static bool Slide(string label, float value) {
            foreach (Control c in VisibleControls()) {
                var slider = c as Slider;
                if (slider == null || slider.label != label) continue;
                slider.setter(Math.Clamp(value, slider.min, slider.max));
                return true;
            }
            return false;
        }
    }
}
