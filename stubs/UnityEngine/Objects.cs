// Stands in for the Unity engine: scene objects, their transforms and components, and scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        /// <summary>The loaded scene's roots; a new object is one.</summary>
        internal static List<Transform> roots = new List<Transform>();
        public string name;
        public string tag = "Untagged";
        public readonly Transform transform;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            roots.Add(transform);
        }

        public bool active { get; set; } = true;
        public void SetActive(bool value) => active = value;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool inScene => transform.parent == null ? roots.Contains(transform) : transform.parent.gameObject.inScene;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        /// <summary>An active object by name or by path of names, "/" first for one at the root.</summary>
        public static GameObject Find(string name)
        {
            string[] path = name.Split('/');
            return All().FirstOrDefault(o => o.activeInHierarchy && OnPath(o.transform, path, path.Length - 1));
        }

        static bool OnPath(Transform t, string[] path, int i) =>
            i < 0 || (path[i] == "" ? i == 0 && t == null : t != null && t.gameObject.name == path[i] && OnPath(t.parent, path, i - 1));

        internal static List<GameObject> All() => roots.ToList().SelectMany(r => r.gameObject.Tree()).ToList();
        internal IEnumerable<GameObject> Tree() => transform.children.ToList().SelectMany(c => c.gameObject.Tree()).Prepend(this);
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component CopyTo(GameObject copy)
        {
            var component = (Component)MemberwiseClone();
            component.gameObject = copy;
            return component;
        }
    }

    /// <summary>World position and rotation; moving it moves its children.</summary>
    public class Transform : Component
    {
        Vector3 worldPosition;
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        /// <summary>
        /// Rotation is kept per object and does not turn the children; in Unity, turning a parent
        /// also turns its children around it.
        /// </summary>
        public Quaternion rotation;

        public Vector3 position
        {
            get => worldPosition;
            set
            {
                Vector3 moved = value - worldPosition;
                worldPosition = value;
                foreach (Transform child in children) child.position += moved;
            }
        }
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 up => rotation * Vector3.up;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                Detach();
                parentTransform = value;
                (value == null ? GameObject.roots : value.children).Add(this);
            }
        }
        internal void Detach() => (parentTransform == null ? GameObject.roots : parentTransform.children).Remove(this);

        /// <summary>
        /// Matches only a direct child by name; Unity's Transform.Find also accepts a path such as
        /// a/b.
        /// </summary>
        public Transform Find(string name) => children.Find(c => c.gameObject.name == name);
        public Transform GetChild(int index) => children[index];
        public int childCount => children.Count;
    }

    public class MonoBehaviour : Component
    {
        const BindingFlags Own = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static List<(MonoBehaviour owner, IEnumerator steps)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        static List<GameObject> destroyed = new List<GameObject>();
        internal bool started;

        internal void Call(string method)
        {
            if (gameObject.activeInHierarchy) GetType().GetMethod(method, Own, Type.EmptyTypes)?.Invoke(this, null);
        }

        public T GetComponentInChildren<T>() =>
            gameObject.Tree().Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);

        /// <summary>Runs the named method up to its first yield; the frames resume it.</summary>
        public void StartCoroutine(string methodName)
        {
            var steps = (IEnumerator)GetType().GetMethod(methodName, Own, Type.EmptyTypes).Invoke(this, null);
            if (steps.MoveNext()) coroutines.Add((this, steps));
        }

        internal static void ResumeCoroutines()
        {
            foreach (var c in coroutines.ToList())
            {
                // Coroutines end only once their object leaves the scene; Unity also stops them
                // when the object is deactivated.
                if (!c.owner.gameObject.inScene) coroutines.Remove(c);
                else if (c.steps.Current is WaitForSeconds wait && (wait.seconds -= Time.deltaTime) > 0) continue;
                else if (!c.steps.MoveNext()) coroutines.Remove(c);
            }
        }

        /// <summary>
        /// Copies only the object's own components, shallowly, and not its children; Unity's
        /// Instantiate copies the whole hierarchy.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag, active = original.active };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component c in original.components)
            {
                var component = c.CopyTo(copy);
                if (component is MonoBehaviour script) script.started = false;
                copy.components.Add(component);
            }
            return copy;
        }

        /// <summary>
        /// The object is only taken out of the scene at the end of the frame; unlike in Unity,
        /// references to it do not become equal to null afterwards.
        /// </summary>
        public static void Destroy(GameObject obj) => destroyed.Add(obj);

        internal static void EndFrame()
        {
            foreach (GameObject obj in destroyed) obj.transform.Detach();
            destroyed.Clear();
        }
    }

    public class StateMachineBehaviour { }
    public class AudioClip { }
    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}
