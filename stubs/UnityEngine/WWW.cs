// Stand-in for Unity's WWW (engine not rebuilt): http(s) through HttpClient in the background, file://
// from disk, jar:file://...!/assets/NAME (Android's streaming assets) from Application.streamingAssetsPath/NAME.
// A coroutine that yields it resumes once it is done.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine {
    public sealed class WWW {
        static readonly HttpClient http = new HttpClient();

        readonly Task task;
        byte[] data = new byte[0];
        string failure;
        AssetBundle bundle;
        Texture2D tex;

        readonly string url;

        public WWW(string url) {
            this.url = url;
            if (url.StartsWith("jar:file://")) {
                ReadFile(Path.Combine(Application.streamingAssetsPath, url.Substring(url.IndexOf("!/assets/", StringComparison.Ordinal) + 9)));
                task = Task.CompletedTask;
            } else if (url.StartsWith("file://")) {
                ReadFile(url.Substring(7));
                task = Task.CompletedTask;
            } else {
                task = Task.Run(Fetch);
            }
        }

        void ReadFile(string path) {
            if (File.Exists(path)) data = File.ReadAllBytes(path);
            else failure = "Couldn't open file " + path;
        }

        async Task Fetch() {
            try {
                using (var response = await http.GetAsync(url)) {
                    var body = await response.Content.ReadAsByteArrayAsync();
                    if (response.IsSuccessStatusCode) data = body;
                    else failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            } catch (Exception e) {
                failure = e.InnerException != null ? e.InnerException.Message : e.Message;
            }
        }

        public bool isDone { get { return task.IsCompleted; } }
        public string error { get { return isDone ? failure : null; } }
        public byte[] bytes { get { return isDone ? data : new byte[0]; } }
        public string text {
            get {
                var d = bytes;
                int bom = d.Length >= 3 && d[0] == 0xEF && d[1] == 0xBB && d[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(d, bom, d.Length - bom);
            }
        }

        public Texture2D texture {
            get {
                if (tex == null) tex = Texture2D.FromBytes(Path.GetFileNameWithoutExtension(url), bytes);
                return tex;
            }
        }

        // The downloaded AssetBundle (a zip archive); null with an error logged when it is none.
        public AssetBundle assetBundle {
            get {
                if (bundle == null && isDone && failure == null) bundle = AssetBundle.FromBytes(data, url);
                return bundle;
            }
        }

        // Drops the downloaded data; a bundle or texture already taken stays usable.
        public void Dispose() { data = new byte[0]; }
    }
}
