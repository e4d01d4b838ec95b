// Plain stand-in for the Unity engine: vectors, rotations and the maths the scripts call.
using System;
using Numerics = System.Numerics;

namespace UnityEngine
{
    public static class Mathf
    {
        public const float Deg2Rad = (float)(Math.PI / 180.0);
        public const float Rad2Deg = (float)(180.0 / Math.PI);

        public static float Max(float a, float b)
        {
            return Math.Max(a, b);
        }

        public static float Abs(float f)
        {
            return Math.Abs(f);
        }

        /// <summary>
        /// Interpolates from a to b, with t clamped to 0..1.
        /// </summary>
        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Math.Clamp(t, 0f, 1f);
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y); }
        }

        public static Vector2 operator -(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x - b.x, a.y - b.y);
        }
    }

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

        public static Vector3 one
        {
            get { return new Vector3(1f, 1f, 1f); }
        }

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y + z * z); }
        }

        /// <summary>
        /// Makes this vector one long; one too short to have a direction becomes zero.
        /// </summary>
        public void Normalize()
        {
            float length = magnitude;
            this = length > 1e-5f ? new Vector3(x / length, y / length, z / length) : new Vector3();
        }

        /// <summary>
        /// The angle in degrees between two directions; 0 where either has no length.
        /// </summary>
        public static float Angle(Vector3 from, Vector3 to)
        {
            float lengths = from.magnitude * to.magnitude;
            if (lengths < 1e-15f)
            {
                return 0f;
            }
            float cosine = (from.x * to.x + from.y * to.y + from.z * to.z) / lengths;
            return (float)Math.Acos(Math.Clamp(cosine, -1f, 1f)) * Mathf.Rad2Deg;
        }
    }

    public struct Quaternion
    {
        private Numerics.Quaternion _value;

        private Quaternion(Numerics.Quaternion value)
        {
            _value = value;
        }

        public static Quaternion identity
        {
            get { return new Quaternion(Numerics.Quaternion.Identity); }
        }

        /// <summary>
        /// Turns z degrees around Z, then x around X, then y around Y, in Unity's order.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion(Numerics.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));
        }

        public static Quaternion Inverse(Quaternion rotation)
        {
            return new Quaternion(Numerics.Quaternion.Inverse(rotation._value));
        }

        /// <summary>
        /// The angles that Euler takes, each in 0..360.
        /// </summary>
        public Vector3 eulerAngles
        {
            get
            {
                Numerics.Quaternion q = _value;
                double x = Math.Asin(Math.Clamp(2.0 * (q.W * q.X - q.Y * q.Z), -1.0, 1.0));
                double y = Math.Atan2(2.0 * (q.W * q.Y + q.X * q.Z), 1.0 - 2.0 * (q.X * q.X + q.Y * q.Y));
                double z = Math.Atan2(2.0 * (q.W * q.Z + q.X * q.Y), 1.0 - 2.0 * (q.X * q.X + q.Z * q.Z));
                return new Vector3(Degrees(x), Degrees(y), Degrees(z));
            }
        }

        private static float Degrees(double radians)
        {
            float degrees = (float)Math.Round(radians * Mathf.Rad2Deg, 4);
            if (degrees <= 0f)
            {
                degrees += 360f;
            }
            return degrees % 360f;
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(a._value * b._value);
        }

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            Numerics.Vector3 turned = Numerics.Vector3.Transform(new Numerics.Vector3(point.x, point.y, point.z), rotation._value);
            return new Vector3(turned.X, turned.Y, turned.Z);
        }
    }

    /// <summary>
    /// Type only: nothing calls its members.
    /// </summary>
    public struct Matrix4x4
    {
    }

    /// <summary>
    /// Type only: nothing calls its members.
    /// </summary>
    public struct Rect
    {
    }
}
