// Stand-in for Unity's serialization and inspector attributes (engine not rebuilt). SerializeField marks
// a private field that prefabs fill and Instantiate copies; the others only describe the editor.
using System;

namespace UnityEngine {
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute {
        public HeaderAttribute(string header) { }
    }
}

namespace UnityEngine.SocialPlatforms {
    // Unity's social-platform API: the game names the namespace only.
    internal static class Placeholder { }
}
