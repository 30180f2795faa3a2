// Stand-in for Unity's asset types (engine not rebuilt): ScriptableObject, TextAsset, Texture/Texture2D
// (size from the PNG header), AudioClip (length from the WAV header).
using System;
using System.Text;

namespace UnityEngine {
    public class ScriptableObject : Object { }

    public class TextAsset : Object {
        readonly byte[] data;

        internal TextAsset(byte[] data) { this.data = data; }

        public string text {
            get {
                int bom = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(data, bom, data.Length - bom);
            }
        }
    }

    public enum FilterMode { Bilinear = 1 }
    public enum TextureWrapMode { Clamp = 1 }

    public class Texture : Object {
        public int width { get; internal set; }
        public int height { get; internal set; }
        public FilterMode filterMode = FilterMode.Bilinear;
        public int anisoLevel = 1;
        public TextureWrapMode wrapMode;
    }

    public class Texture2D : Texture {
        internal Texture2D(int width, int height) { this.width = width; this.height = height; }

        // The size from a PNG header; anything else is a blank 8x8 placeholder.
        internal static Texture2D FromBytes(string name, byte[] data) {
            if (data != null && data.Length >= 24 && data[0] == 0x89 && data[1] == (byte)'P' && data[2] == (byte)'N' && data[3] == (byte)'G')
                return new Texture2D(BigEndian(data, 16), BigEndian(data, 20)) { name = name };
            return new Texture2D(8, 8) { name = name };
        }
        static int BigEndian(byte[] d, int i) { return (d[i] << 24) | (d[i + 1] << 16) | (d[i + 2] << 8) | d[i + 3]; }
    }

    public sealed class AudioClip : Object {
        public float length { get; internal set; }

        // Length from a RIFF/WAVE header (fmt and data chunks); anything else is a silent clip of length 0.
        internal static AudioClip FromBytes(string name, byte[] d) {
            var clip = new AudioClip { name = name };
            if (d == null || d.Length < 12 || Encoding.ASCII.GetString(d, 0, 4) != "RIFF" || Encoding.ASCII.GetString(d, 8, 4) != "WAVE")
                return clip;
            int byteRate = 0;
            for (int i = 12; i + 8 <= d.Length;) {
                string id = Encoding.ASCII.GetString(d, i, 4);
                int size = BitConverter.ToInt32(d, i + 4);
                if (id == "fmt " && i + 20 <= d.Length) {
                    byteRate = BitConverter.ToInt32(d, i + 16);
                } else if (id == "data") {
                    if (byteRate > 0) clip.length = (float)size / byteRate;
                    break;
                }
                i += 8 + size + (size & 1);
            }
            return clip;
        }
    }
}
