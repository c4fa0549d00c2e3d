// Stands in for the Unity engine: its vector, rotation and colour types, worked out for real.
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public float magnitude => MathF.Sqrt(Dot(this, this));
        public Vector3 normalized => Normalize(this);
        public static Vector3 Normalize(Vector3 v) => v.magnitude > 1e-5f ? v * (1 / v.magnitude) : new Vector3();
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        public static float Angle(Vector3 from, Vector3 to)
        {
            float lengths = from.magnitude * to.magnitude;
            return lengths < 1e-10f ? 0 : MathF.Acos(Math.Clamp(Dot(from, to) / lengths, -1, 1)) * 180 / MathF.PI;
        }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
        public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
    }

    /// <summary>A unit quaternion; the all-zero default turns nothing, like the identity.</summary>
    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            Vector3 a = axis.normalized * MathF.Sin(angle * MathF.PI / 360);
            return new Quaternion(a.x, a.y, a.z, MathF.Cos(angle * MathF.PI / 360));
        }

        /// <summary>Forward turned to the direction: the pitch about x, then the heading about y, multiplied out.</summary>
        public static Quaternion LookRotation(Vector3 forward)
        {
            Vector3 f = forward.normalized;
            // A zero vector gives the identity here, without the warning Unity logs for it.
            float heading = MathF.Atan2(f.x, f.z) / 2, pitch = -MathF.Asin(f.y) / 2;
            return new Quaternion(MathF.Cos(heading) * MathF.Sin(pitch), MathF.Sin(heading) * MathF.Cos(pitch),
                -MathF.Sin(heading) * MathF.Sin(pitch), MathF.Cos(heading) * MathF.Cos(pitch));
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 u = new Vector3(q.x, q.y, q.z), t = Vector3.Cross(u, v) * 2;
            return v + t * q.w + Vector3.Cross(u, t);
        }
    }

    public struct Color
    {
        /// <summary>
        /// There is no alpha channel here; Unity's Color also carries a.
        /// </summary>
        public float r, g, b;
        public static Color white => new Color { r = 1, g = 1, b = 1 };
        public static Color blue => new Color { b = 1 };
        public static Color red => new Color { r = 1 };
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Transform transform;
    }
}
