// Stand-in for Unity's AssetBundle (engine not rebuilt): a zip archive of asset files in the formats of
// Resources (see AssetStore); Load(name) finds an asset by its path in the archive.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine {
    public sealed class AssetBundle : Object {
        ZipStore store;

        internal static AssetBundle FromBytes(byte[] data, string source) {
            try {
                var zip = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read);
                return new AssetBundle { store = new ZipStore(zip), name = Path.GetFileNameWithoutExtension(source) };
            } catch (InvalidDataException) {
                Debug.LogError("The AssetBundle '" + source + "' can't be loaded because it is not a valid AssetBundle.");
                return null;
            }
        }

        public Object Load(string name) { return store.Load(name, typeof(Object)); }

        // Unload(true) destroys the objects loaded from it too (references to them read as null).
        public void Unload(bool unloadAllLoadedObjects) {
            if (unloadAllLoadedObjects)
                foreach (var o in store.Loaded.ToList()) Runtime.DestroyNow(o);
            destroyed = true;
        }
    }

    internal sealed class ZipStore : AssetStore {
        readonly ZipArchive zip;
        internal ZipStore(ZipArchive zip) { this.zip = zip; }

        protected override IEnumerable<string> ListEntries() {
            return zip.Entries.Select(e => e.FullName);
        }

        internal override byte[] Read(string entry) {
            using (var s = zip.GetEntry(entry).Open())
            using (var m = new MemoryStream()) {
                s.CopyTo(m);
                return m.ToArray();
            }
        }
    }
}
