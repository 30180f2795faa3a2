// Stand-in for Unity's AudioSource (engine not rebuilt): no sound; isPlaying lasts the clip's length in
// real (unscaled) time; playOnAwake plays when the source becomes active and enabled.
namespace UnityEngine {
    public sealed class AudioSource : Behaviour {
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake = true;
        float playingUntil = float.NegativeInfinity;

        public bool isPlaying {
            get {
                if (float.IsPositiveInfinity(playingUntil)) return true;
                return Time.realtimeSinceStartup < playingUntil;
            }
        }

        public void Play() {
            if (clip == null) return;
            playingUntil = loop ? float.PositiveInfinity : Time.realtimeSinceStartup + clip.length;
        }
        public void Stop() { playingUntil = float.NegativeInfinity; }

        internal override void EngineEnabled() { if (playOnAwake) Play(); }
        internal override void EngineDisabled() { Stop(); }
    }
}
