// Stand-in for Unity's Mathf and Random (engine not rebuilt).
using System;

namespace UnityEngine {
    public static class Mathf {
        public static float Abs(float f) { return Math.Abs(f); }
        public static int Min(int a, int b) { return a < b ? a : b; }
        public static int Max(int a, int b) { return a > b ? a : b; }
        public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
        // Halves to even, as Unity's.
        public static int RoundToInt(float f) { return (int)Math.Round(f); }
    }

    public static class Random {
        static readonly System.Random rng = new System.Random();

        // The int form excludes max, the float form includes it, as Unity's.
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
    }
}
