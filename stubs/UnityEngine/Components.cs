// Stands in for the Unity engine: sphere colliders, animator, navigation agent (no mesh), button.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component { }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public static class Physics
    {
        static IEnumerable<SphereCollider> Colliders() =>
            GameObject.All().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<SphereCollider>()).ToList();

        public static int OverlapSphereNonAlloc(Vector3 position, float radius, Collider[] results)
        {
            int count = 0;
            foreach (SphereCollider c in Colliders())
                if (count < results.Length && Vector3.Distance(c.transform.position, position) <= radius + c.radius)
                    results[count++] = c;
            return count;
        }

        /// <summary>The nearest collider the ray enters within maxDistance; one that holds the origin is left out.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float nearest = maxDistance;
            foreach (SphereCollider c in Colliders())
            {
                Vector3 toCenter = c.transform.position - ray.origin;
                float along = Vector3.Dot(toCenter, ray.direction);
                float missSquared = Vector3.Dot(toCenter, toCenter) - along * along;
                if (toCenter.magnitude <= c.radius || missSquared > c.radius * c.radius) continue;
                float enter = along - MathF.Sqrt(c.radius * c.radius - missSquared);
                if (enter >= 0 && enter <= nearest)
                {
                    nearest = enter;
                    hitInfo.transform = c.transform;
                }
            }
            return hitInfo.transform != null;
        }
    }

    public class Animator : Component
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetBool(string name, bool value) => bools[name] = value;
        /// <summary>
        /// Any parameter name is accepted, and an unset one reads false or 0 here; Unity's Animator
        /// knows only its controller's parameters and warns about others.
        /// </summary>
        public bool GetBool(string name) => bools.GetValueOrDefault(name);
        public float GetFloat(string name) => floats.GetValueOrDefault(name);

        /// <summary>Goes deltaTime / dampTime of the way to the value.</summary>
        public void SetFloat(string name, float value, float dampTime, float deltaTime)
        {
            float now = GetFloat(name);
            floats[name] = now + (value - now) * Math.Min(1, deltaTime / dampTime);
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Component
    {
        public float speed = 3.5f;
        Vector3? target;

        public Vector3 destination { get => target ?? transform.position; set => target = value; }
        /// <summary>
        /// Always returns true here; Unity's returns false when the request fails.
        /// </summary>
        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        /// <summary>Straight to the destination at its speed, facing where it goes.</summary>
        internal void Move()
        {
            if (target == null) return;
            Vector3 way = target.Value - transform.position, ground = new Vector3(way.x, 0, way.z);
            float step = speed * Time.deltaTime;
            if (step <= 0) return;
            transform.position = way.magnitude <= step ? target.Value : transform.position + way.normalized * step;
            if (ground.magnitude > 1e-3f) transform.rotation = Quaternion.LookRotation(ground);
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : Component
    {
        public bool interactable = true;
        /// <summary>
        /// A plain Action here; in Unity, onClick is a UnityEvent to which listeners are added.
        /// </summary>
        public Action onClick;
    }
}
