// Stand-in for the Unity engine, not Unity's code: the value types, maths and yield instructions that
// the scripts in src/ call, written from those calls.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        /// <summary>
        /// Exact comparison; Unity's == treats vectors whose difference is shorter than 1e-5 as
        /// equal.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object other) => other is Vector3 v && v == this;
        public override int GetHashCode() => (x, y, z).GetHashCode();
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public override string ToString() => $"RGBA({r:0.00}, {g:0.00}, {b:0.00}, {a:0.00})";
    }

    public static class Mathf
    {
        public static float Round(float f) => (float)Math.Round(f);
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        /// <summary>
        /// Never returns maxInclusive itself, since NextDouble stays below 1; Unity's float Range
        /// can return the upper bound.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)generator.NextDouble() * (maxInclusive - minInclusive);

        // The upper bound is excluded.
        public static int Range(int minInclusive, int maxExclusive) => generator.Next(minInclusive, maxExclusive);

        // Hue, saturation and value each anywhere in [0, 1].
        public static Color ColorHSV()
        {
            float h = Range(0f, 1f), s = Range(0f, 1f), v = Range(0f, 1f);
            float Channel(float n)
            {
                float k = (n + h * 6) % 6;
                return v - v * s * Math.Max(0, Math.Min(k, Math.Min(4 - k, 1)));
            }
            return new Color(Channel(5), Channel(3), Channel(1));
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WaitForEndOfFrame
    {
    }
}
