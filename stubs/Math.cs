// Stand-in for the Unity engine's math types (UnityEngine): vectors, quaternions and Mathf. Turns
// hand on to System.Numerics.
using System;
using Numerics = System.Numerics;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    /// <summary>
    /// Defines no == operator and does not override Equals, so Assert.Equal on positions compares
    /// exact field values; Unity's == on Vector3 accepts a small tolerance.
    /// </summary>
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 forward
        {
            get { return new Vector3(0, 0, 1); }
        }

        public static Vector3 up
        {
            get { return new Vector3(0, 1, 0); }
        }

        public static Vector3 one
        {
            get { return new Vector3(1, 1, 1); }
        }

        public float magnitude
        {
            get { return MathF.Sqrt(x * x + y * y + z * z); }
        }

        public void Scale(Vector3 scale)
        {
            x *= scale.x;
            y *= scale.y;
            z *= scale.z;
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * Math.Clamp(t, 0, 1);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static Vector3 operator *(float d, Vector3 a)
        {
            return a * d;
        }

        public override string ToString()
        {
            return "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ", " + z.ToString("0.00") + ")";
        }
    }

    public struct Quaternion
    {
        internal Numerics.Quaternion q;

        public static Quaternion identity
        {
            get { return new Quaternion { q = Numerics.Quaternion.Identity }; }
        }

        /// <summary>
        /// Degrees about z, then x, then y, as Unity composes them.
        /// </summary>
        public static Quaternion Euler(Vector3 euler)
        {
            const float rad = MathF.PI / 180;
            return new Quaternion { q = Numerics.Quaternion.CreateFromYawPitchRoll(euler.y * rad, euler.x * rad, euler.z * rad) };
        }

        public static Quaternion Inverse(Quaternion r)
        {
            return new Quaternion { q = Numerics.Quaternion.Inverse(r.q) };
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            return new Quaternion { q = Numerics.Quaternion.Slerp(a.q, b.q, Math.Clamp(t, 0, 1)) };
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion { q = a.q * b.q };
        }

        public static Vector3 operator *(Quaternion r, Vector3 v)
        {
            Numerics.Vector3 p = Numerics.Vector3.Transform(new Numerics.Vector3(v.x, v.y, v.z), r.q);
            return new Vector3(p.X, p.Y, p.Z);
        }
    }

    public static class Mathf
    {
        public static float Pow(float f, float p)
        {
            return MathF.Pow(f, p);
        }

        public static float Sin(float f)
        {
            return MathF.Sin(f);
        }

        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Math.Clamp(t, 0, 1);
        }

        /// <summary>
        /// 1 for zero and positive values, as in Unity.
        /// </summary>
        public static float Sign(float f)
        {
            return f >= 0 ? 1 : -1;
        }
    }
}
