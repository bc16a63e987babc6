// Stand-in for Unity (Vector2, Mathf) and BepInEx (BaseUnityPlugin, BepInPlugin), the plugin's hosts.
global using Vector2 = System.Numerics.Vector2;
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public static float Max(float a, float b) => Math.Max(a, b);
        public static float Pow(float f, float p) => (float)Math.Pow(f, p);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Min(Math.Max(t, 0f), 1f);
        /// <summary>
        /// Unity returns 0 when a equals b. This divides by zero, giving NaN, 0 or 1.
        /// </summary>
        public static float InverseLerp(float a, float b, float value) => Math.Min(Math.Max((value - a) / (b - a), 0f), 1f);
    }

    public static class VectorExtensions
    {
        extension(Vector2 v)
        {
            public float magnitude => v.Length();
            public Vector2 normalized => v == Vector2.Zero ? v : Vector2.Normalize(v);
        }
    }
}

namespace BepInEx
{
    public class BaseUnityPlugin { }
    public class BepInPlugin : Attribute { public BepInPlugin(string GUID, string Name, string Version) { } }
}
