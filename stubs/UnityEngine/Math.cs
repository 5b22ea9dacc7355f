// Stand-in for the Unity engine's math types, with only the members that the game's scripts call;
// System.Numerics does the rotations.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
        public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
        public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
        public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
        public float magnitude { get { return Mathf.Sqrt(x * x + y * y + z * z); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
        }
    }

    public struct Quaternion
    {
        System.Numerics.Quaternion value;

        Quaternion(System.Numerics.Quaternion value)
        {
            this.value = value;
        }

        public static Quaternion identity { get { return new Quaternion(System.Numerics.Quaternion.Identity); } }

        /// <summary>
        /// Rotates z degrees about z, then x about x, then y about y.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion(System.Numerics.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));
        }

        /// <summary>
        /// The rotation whose forward is the given direction and whose up stays above it.
        /// </summary>
        public static Quaternion LookRotation(Vector3 forward)
        {
            // A zero direction gives NaN here, because the code divides by the magnitude; Unity
            // returns the identity rotation.
            return Euler(Mathf.Asin(-forward.y / forward.magnitude) * Mathf.Rad2Deg, Mathf.Atan2(forward.x, forward.z) * Mathf.Rad2Deg, 0f);
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            return new Quaternion(System.Numerics.Quaternion.Slerp(a.value, b.value, Mathf.Clamp01(t)));
        }

        public static Quaternion Inverse(Quaternion rotation)
        {
            return new Quaternion(System.Numerics.Quaternion.Inverse(rotation.value));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(a.value * b.value);
        }

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            System.Numerics.Vector3 turned = System.Numerics.Vector3.Transform(new System.Numerics.Vector3(point.x, point.y, point.z), rotation.value);
            return new Vector3(turned.X, turned.Y, turned.Z);
        }
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;
        public const float Deg2Rad = MathF.PI / 180f;
        public const float Rad2Deg = 180f / MathF.PI;

        public static float Sqrt(float f) { return MathF.Sqrt(f); }
        public static float Asin(float f) { return MathF.Asin(f); }
        public static float Atan2(float y, float x) { return MathF.Atan2(y, x); }
        public static float Clamp01(float value) { return Math.Clamp(value, 0f, 1f); }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
        public static Color blue { get { return new Color(0f, 0f, 1f, 1f); } }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static float Range(float min, float max)
        {
            // The result stays below max and never equals it, whereas Unity's float Range can
            // return max itself.
            return min + (float)generator.NextDouble() * (max - min);
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }
}
