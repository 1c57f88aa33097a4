// Stand-in for Unity's math and clock types (Vector2, Vector3, Quaternion, Color, Mathf, Time) and Debug:
// only what src/ and the other stand-ins use.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public float magnitude => (float)Math.Sqrt(x * x + y * y);
        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
        public static bool operator ==(Vector2 a, Vector2 b) => a.x == b.x && a.y == b.y;
        public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
        public override bool Equals(object o) => o is Vector2 v && v == this;
        public override int GetHashCode() => HashCode.Combine(x, y);
        public override string ToString() => $"({x:F2}, {y:F2})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        static Quaternion Axis(float degrees, int axis)
        {
            double h = degrees * Math.PI / 360;
            float s = (float)Math.Sin(h), c = (float)Math.Cos(h);
            return new Quaternion(axis == 0 ? s : 0, axis == 1 ? s : 0, axis == 2 ? s : 0, c);
        }

        /// <summary>Unity's order: about z, then x, then y.</summary>
        public static Quaternion Euler(float x, float y, float z) => Axis(y, 1) * Axis(x, 0) * Axis(z, 2);

        public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public Vector3 eulerAngles
        {
            get
            {
                double m02 = 2.0 * (x * z + w * y), m22 = 1 - 2.0 * (x * x + y * y);
                double ex = Math.Atan2(2.0 * (w * x - y * z), Math.Sqrt(m02 * m02 + m22 * m22));
                // Where x reads ±90, y and z turn about one axis: Unity puts the whole turn in y, z = 0.
                if (Deg(ex) % 180 == 90) return new Vector3(Deg(ex), Deg(Math.Atan2(2.0 * (w * y - x * z), 1 - 2.0 * (y * y + z * z))), 0);
                double ey = Math.Atan2(m02, m22);
                double ez = Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
                return new Vector3(Deg(ex), Deg(ey), Deg(ez));
            }
        }

        static float Deg(double r)
        {
            // Angles are rounded to two decimals here so tests can compare them exactly; Unity's
            // eulerAngles are not rounded.
            double d = Math.Round(r * 180 / Math.PI, 2) % 360;
            return (float)(d < 0 ? d + 360 : d);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1, 1);
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
        public static float Clamp01(float v) => v < 0 ? 0 : v > 1 ? 1 : v;
        public static int RoundToInt(float f) => (int)Math.Round(f, MidpointRounding.ToEven);
    }

    public static class Time
    {
        /// <summary>
        /// A fixed 1/60 s per frame, unlike Unity, where deltaTime follows the real frame time.
        /// </summary>
        public static float deltaTime => 1f / EngineHost.FrameRate;
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed value; Unity reports the device's own dpi.
        /// </summary>
        public static float dpi => 320f;
    }

    public static class Debug
    {
        public static bool isDebugBuild => true;
        public static void Log(object message) => EngineHost.Print("[log] " + message);
    }
}
