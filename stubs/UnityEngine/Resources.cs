// Stand-in for Unity's Resources (engine not rebuilt): assets are files under Resources.folder, loaded
// once a path (prefab templates, ScriptableObjects, text, textures, audio clips); see AssetStore.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
    public static class Resources {
        // Settable by the host: the Resources folder (by default the one beside the program).
        public static string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
        static FolderStore store;

        internal static AssetStore Store {
            get {
                if (store == null || store.root != folder) store = new FolderStore(folder);
                return store;
            }
        }

        public static Object Load(string path) { return Store.Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Store.Load(path, typeof(T)); }

        public static T[] LoadAll<T>(string path) where T : Object { return Store.LoadAll(path, typeof(T)).Cast<T>().ToArray(); }

        internal static void Reset() { store = null; }
    }

    // A set of asset files by relative path ("Dialogs/Confirm Dialog.prefab"): the Resources folder or an
    // AssetBundle's zip archive. Each file is loaded once into one object, by its extension:
    //   .prefab            a GameObject template (JSON, see AssetReader)
    //   .asset             a ScriptableObject (JSON, see AssetReader)
    //   .txt .json .csv    TextAsset
    //   .png               Texture2D (size from the PNG header; otherwise a blank placeholder)
    //   .wav               AudioClip (length from the WAV header; otherwise 0)
    internal abstract class AssetStore {
        static readonly string[] extensions = { ".prefab", ".asset", ".png", ".wav", ".txt", ".json", ".csv" };
        readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
        List<string> entries;

        protected abstract IEnumerable<string> ListEntries();
        internal abstract byte[] Read(string entry);

        internal List<string> Entries {
            get {
                if (entries == null)
                    entries = ListEntries().Select(e => e.Replace('\\', '/'))
                        .Where(e => extensions.Contains(Path.GetExtension(e).ToLowerInvariant())).ToList();
                return entries;
            }
        }

        static string WithoutExtension(string entry) {
            var ext = Path.GetExtension(entry);
            return entry.Substring(0, entry.Length - ext.Length);
        }

        // The asset at path (without extension) that is a `type`; a Component type gives the component
        // on a prefab's root.
        internal Object Load(string path, Type type) {
            foreach (var entry in Entries.Where(e => string.Equals(WithoutExtension(e), path, StringComparison.OrdinalIgnoreCase)).ToList()) {
                var obj = Get(entry);
                var fit = Fit(obj, type);
                if (fit != null) return fit;
            }
            return null;
        }

        static Object Fit(Object obj, Type type) {
            if (obj == null) return null;
            if (type.IsInstanceOfType(obj)) return obj;
            var go = obj as GameObject;
            if (go != null && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            return null;
        }

        internal Object[] LoadAll(string folderPath, Type type) {
            var prefix = folderPath.Replace('\\', '/').Trim('/');
            if (prefix.Length > 0) prefix += "/";
            return Entries.Where(e => e.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                .Select(e => Fit(Get(e), type)).Where(o => o != null).ToArray();
        }

        internal Object Get(string entry) {
            Object obj;
            if (loaded.TryGetValue(entry, out obj) && obj) return obj;
            var name = Path.GetFileNameWithoutExtension(entry);
            var data = Read(entry);
            switch (Path.GetExtension(entry).ToLowerInvariant()) {
                case ".prefab":
                    return AssetReader.ReadPrefab(name, data, o => loaded[entry] = o);
                case ".asset":
                    return AssetReader.ReadScriptableObject(name, data, o => loaded[entry] = o);
                case ".png":
                    obj = Texture2D.FromBytes(name, data); break;
                case ".wav":
                    obj = AudioClip.FromBytes(name, data); break;
                default:
                    obj = new TextAsset(data) { name = name }; break;
            }
            loaded[entry] = obj;
            return obj;
        }

        internal IEnumerable<Object> Loaded { get { return loaded.Values; } }
    }

    internal sealed class FolderStore : AssetStore {
        internal readonly string root;
        internal FolderStore(string root) { this.root = root; }

        protected override IEnumerable<string> ListEntries() {
            if (!Directory.Exists(root)) return new string[0];
            return Directory.GetFiles(root, "*", SearchOption.AllDirectories).Select(f => Path.GetRelativePath(root, f)).OrderBy(f => f, StringComparer.Ordinal);
        }
        internal override byte[] Read(string entry) { return File.ReadAllBytes(Path.Combine(root, entry)); }
    }
}
