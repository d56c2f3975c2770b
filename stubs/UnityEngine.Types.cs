// Stand-in for Unity's value types and maths helpers (UnityEngine): Vector3, Quaternion, Color,
// Bounds, Mathf and Random, with the members that the scripts call.
using System;

namespace UnityEngine
{
    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    /// <summary>
    /// Keeps the Euler angles it was made from; nothing here rotates.
    /// </summary>
    public record struct Quaternion(Vector3 eulerAngles)
    {
        public static Quaternion identity => new Quaternion(Vector3.zero);

        public static Quaternion Euler(float x, float y, float z) => new Quaternion(new Vector3(x, y, z));
    }

    public record struct Color(float r, float g, float b, float a = 1f)
    {
        public static Color white => new Color(1, 1, 1);
    }

    public record struct Bounds(Vector3 center, Vector3 size)
    {
        public Vector3 max => center + size * 0.5f;
    }

    public static class Mathf
    {
        public static float Floor(float f) => (float)Math.Floor(f);

        public static float Round(float f) => (float)Math.Round(f, MidpointRounding.ToEven);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }
}
