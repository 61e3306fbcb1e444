// Stand-in for the Unity engine's math (namespace UnityEngine): vectors, rotations and random numbers,
// with real math; System.Numerics does the rotations.
using System;
using N = System.Numerics;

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

        public static Vector2 operator *(float d, Vector2 v) => new Vector2(d * v.x, d * v.y);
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

        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 back => new Vector3(0, 0, -1);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        public static float Distance(Vector3 a, Vector3 b) => N.Vector3.Distance(Numeric(a), Numeric(b));

        // t is clamped to 0..1, and at 1 the result is b exactly.
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            return a * (1 - t) + b * t;
        }

        internal static N.Vector3 Numeric(Vector3 v) => new N.Vector3(v.x, v.y, v.z);
    }

    public struct Quaternion
    {
        N.Quaternion q;

        public static Quaternion identity => new Quaternion { q = N.Quaternion.Identity };

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            return new Quaternion { q = N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(Vector3.Numeric(axis)), angle * MathF.PI / 180) };
        }

        // The shortest turn from one direction to the other; between opposite directions, half a
        // turn about an axis square to them. A zero vector gives no turn.
        public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection)
        {
            N.Vector3 from = Vector3.Numeric(fromDirection), to = Vector3.Numeric(toDirection);
            if (from == N.Vector3.Zero || to == N.Vector3.Zero) return identity;
            from = N.Vector3.Normalize(from);
            to = N.Vector3.Normalize(to);
            N.Vector3 axis = N.Vector3.Cross(from, to);
            float w = 1 + N.Vector3.Dot(from, to);
            if (w < 1e-6f)
            {
                axis = N.Vector3.Cross(from, Math.Abs(from.X) < 0.9f ? N.Vector3.UnitX : N.Vector3.UnitY);
                w = 0;
            }
            return new Quaternion { q = N.Quaternion.Normalize(new N.Quaternion(axis, w)) };
        }

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            N.Vector3 turned = N.Vector3.Transform(Vector3.Numeric(point), rotation.q);
            return new Vector3(turned.X, turned.Y, turned.Z);
        }
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        // The upper bound is left out.
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);

        /// <summary>
        /// Unity's float Range can return max itself, because its range is inclusive, but here
        /// NextDouble always stays below 1, so max never comes out.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }
}
