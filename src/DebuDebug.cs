/*
 * Builds a new debug panel on every read of commonPanel. The panel shows the app version values,
 * has a slider for the global time scale, and has buttons that finish the tutorial or erase saved
 * model data and quit. HomeDebug shows it as its second tab.
 */
using UnityEngine;

public class DebuDebug
{
    public static DebugGUI.Control commonPanel {
        get {
            var panel = new DebugGUI.Panel();
            panel.controls.Add(new DebugGUI.LabelField("Bundle Display Version", delegate { return App.status.bundleVersion; }));
            panel.controls.Add(new DebugGUI.LabelField("Version Code", delegate  { return App.status.bundleVersionCode.ToString(); }));
            // The slider reads Time.timeScale each time it is drawn and writes the new value back,
            // within 0 to 1. At 0, time-scaled updates stop.
            panel.controls.Add(new DebugGUI.Slider("timescale", 0f, 1f, () => { return Time.timeScale; }, delegate(float v) {
                Time.timeScale = v;
            }));
            panel.controls.Add(new DebugGUI.Button("Skip Tutorial", delegate
            {
                Linker.Get<TutorialManager>().Complete();
                // The save runs after Complete, so the finished tutorial is written to storage.
                Models.Save();
            }));
            panel.controls.Add(new DebugGUI.Button("Drop All Data & Quit", delegate {
                // Lock runs first, then Drop, then the app quits.
                Models.locker.Lock();
                Models.Drop();
                Application.Quit();
            }));

            return panel;
        }
    }
}
