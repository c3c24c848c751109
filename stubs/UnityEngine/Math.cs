// Stand-in for the Unity engine, written from the calls in src/: vectors, rotations, the camera's
// pinhole projection, ray casts against sphere colliders and rigid bodies, in plain math.
using System;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public float magnitude => MathF.Sqrt(Dot(this, this));
        public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : default;

        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            var way = target - current;
            float length = way.magnitude;
            return length <= maxDistanceDelta || length == 0 ? target : current + way / length * maxDistanceDelta;
        }

        /// <summary>Turns current toward target by at most maxRadiansDelta; its length moves by at most maxMagnitudeDelta.</summary>
        public static Vector3 RotateTowards(Vector3 current, Vector3 target, float maxRadiansDelta, float maxMagnitudeDelta)
        {
            Vector3 a = current.normalized, b = target.normalized;
            if (a.magnitude == 0 || b.magnitude == 0) return current;
            float length = current.magnitude + Math.Clamp(target.magnitude - current.magnitude, -maxMagnitudeDelta, maxMagnitudeDelta);
            float angle = MathF.Acos(Math.Clamp(Dot(a, b), -1, 1));
            if (angle <= maxRadiansDelta) return b * length;
            var side = (b - a * Dot(a, b)).normalized;
            return (a * MathF.Cos(maxRadiansDelta) + side * MathF.Sin(maxRadiansDelta)) * length;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float k) => new Vector3(a.x * k, a.y * k, a.z * k);
        public static Vector3 operator /(Vector3 a, float k) => new Vector3(a.x / k, a.y / k, a.z / k);
        // As in Unity, vectors closer than 1e-5 are equal.
        public static bool operator ==(Vector3 a, Vector3 b) => Dot(a - b, a - b) < 1e-10f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object other) => other is Vector3 v && this == v;
        public override int GetHashCode() => (x, y, z).GetHashCode();
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var axis = new Vector3(q.x, q.y, q.z);
            var t = Vector3.Cross(axis, v) * 2;
            return v + t * q.w + Vector3.Cross(axis, t);
        }

        public static Quaternion LookRotation(Vector3 forward) => LookRotation(forward, Vector3.up);

        /// <summary>The rotation whose z axis is forward and whose y axis lies toward up.</summary>
        public static Quaternion LookRotation(Vector3 forward, Vector3 up)
        {
            var f = forward.normalized;
            if (f.magnitude == 0) return identity;
            var r = Vector3.Cross(up, f).normalized;
            if (r.magnitude == 0) r = Vector3.Cross(new Vector3(up.y, up.z, up.x), f).normalized;
            var u = Vector3.Cross(f, r);
            float s;
            if (r.x + u.y + f.z > 0)
            {
                s = MathF.Sqrt(1 + r.x + u.y + f.z) * 2;
                return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
            }
            if (r.x > u.y && r.x > f.z)
            {
                s = MathF.Sqrt(1 + r.x - u.y - f.z) * 2;
                return new Quaternion(s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
            }
            if (u.y > f.z)
            {
                s = MathF.Sqrt(1 + u.y - r.x - f.z) * 2;
                return new Quaternion((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
            }
            s = MathF.Sqrt(1 + f.z - r.x - u.y) * 2;
            return new Quaternion((f.x + r.z) / s, (f.y + u.z) / s, s / 4, (r.y - u.x) / s);
        }

        /// <summary>Spherical interpolation, t clamped to 0..1; the result is normalized.</summary>
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w, sign = dot < 0 ? -1 : 1;
            float ka = 1 - t, kb = t * sign;
            dot *= sign;
            if (dot < 0.9995f)
            {
                float angle = MathF.Acos(dot), sin = MathF.Sin(angle);
                ka = MathF.Sin((1 - t) * angle) / sin;
                kb = MathF.Sin(t * angle) / sin * sign;
            }
            var q = new Quaternion(ka * a.x + kb * b.x, ka * a.y + kb * b.y, ka * a.z + kb * b.z, ka * a.w + kb * b.w);
            float length = MathF.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return length > 0 ? new Quaternion(q.x / length, q.y / length, q.z / length, q.w / length) : identity;
        }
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

    public static class Physics
    {
        /// <summary>The nearest active sphere collider that the ray enters or starts in.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = default;
            float nearest = float.MaxValue;
            foreach (var sphere in Object.FindObjectsOfType<SphereCollider>())
            {
                var toCenter = sphere.transform.position - ray.origin;
                float along = Vector3.Dot(toCenter, ray.direction);
                // The radius is used as set, unlike Unity, which scales a sphere collider's radius
                // by its transform's scale.
                float miss = Vector3.Dot(toCenter, toCenter) - along * along, r2 = sphere.radius * sphere.radius;
                if (miss > r2) continue;
                float half = MathF.Sqrt(r2 - miss), distance = along - half >= 0 ? along - half : along + half;
                if (distance >= 0 && distance < nearest) { nearest = distance; hit.transform = sphere.transform; }
            }
            return hit.transform != null;
        }
    }

    public class SphereCollider : Component
    {
        public float radius = 0.5f;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;

        // A force applied for one 0.02 s physics step.
        public void AddForce(Vector3 force) => velocity += force * (0.02f / mass);
    }

    /// <summary>A pinhole camera on a fixed screen of width × height pixels.</summary>
    public class Camera : Behaviour
    {
        /// <summary>
        /// Unity's Camera has no such constants, and its pixel size follows the screen. Here every
        /// projection uses 1280 × 720.
        /// </summary>
        public const float width = 1280, height = 720;
        public float fieldOfView = 60;

        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera")
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        float focal => height / 2 / MathF.Tan(fieldOfView * MathF.PI / 360);

        public Vector3 WorldToScreenPoint(Vector3 point)
        {
            var local = Quaternion.Inverse(transform.rotation) * (point - transform.position);
            return new Vector3(width / 2 + local.x / local.z * focal, height / 2 + local.y / local.z * focal, local.z);
        }

        /// <summary>
        /// Unity starts the ray on the camera's near clip plane. Here it starts at the camera's
        /// position.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 point) =>
            new Ray(transform.position, transform.rotation * new Vector3(point.x - width / 2, point.y - height / 2, focal));
    }

    public static class Random
    {
        static System.Random source = new System.Random();

        public static int Range(int min, int max) => min < max ? source.Next(min, max) : min;
    }
}
