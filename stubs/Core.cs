// Plain stand-in for the Unity engine, not the engine: objects, components, transforms, coroutines
// and placeholder assets. A transform carries a position only: its parent's rotation and scale do
// not reach it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        /// <summary>
        /// Only GameObjects are accepted here, and they are removed at the end of Frame, unlike
        /// Unity, which also destroys components and assets.
        /// </summary>
        public static void Destroy(GameObject obj) => Engine.doomed.Add(obj);

        /// <summary>As in Unity, an object destroyed at the end of a frame compares equal to null.</summary>
        public static bool operator ==(Object a, Object b) => a is null ? b is null || b.destroyed : b is null ? a.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();
        internal virtual bool destroyed => false;

        /// <summary>An active copy in the scene, with the original's components and their field values.</summary>
        public static GameObject Instantiate(GameObject original)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
            copy.transform.position = original.transform.position;
            copy.transform.rotation = original.transform.rotation;
            copy.transform.localScale = original.transform.localScale;
            // Children are not cloned, and the copy is active even when the original is not,
            // unlike Unity, which clones the whole hierarchy and keeps the original's active
            // state.
            foreach (var c in original.components.Skip(1)) copy.components.Add(c.CopyTo(copy));
            Engine.Wake();
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal bool awoken, started;
        internal override bool destroyed => gameObject.destroyed;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool TryGetComponent<T>(out T component) => gameObject.TryGetComponent(out component);

        internal Component CopyTo(GameObject owner)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = owner;
            c.awoken = c.started = false;
            return c;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine(this, routine);
            c.Step();
            return c;
        }

        public void StopAllCoroutines() => Engine.routines.RemoveAll(r => r.owner == this);
    }

    public class Coroutine
    {
        internal readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        internal float resumeAt;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        /// <summary>Runs to the next yield; a WaitForSeconds sets when it resumes.</summary>
        internal void Step()
        {
            Engine.routines.Remove(this);
            if (!routine.MoveNext()) return;
            // Any other yielded value, a nested Coroutine included, adds no wait, unlike Unity,
            // which waits for the nested coroutine to finish.
            resumeAt = Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0);
            Engine.routines.Add(this);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal readonly List<Component> components = new List<Component>();
        internal bool removed;
        internal override bool destroyed => removed;

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>Public string fields start as "", as Unity's serializer leaves them.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            foreach (var f in typeof(T).GetFields())
                if (f.FieldType == typeof(string) && !f.IsStatic && f.GetValue(c) == null) f.SetValue(c, "");
            components.Add(c);
            Engine.Wake();
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public bool TryGetComponent<T>(out T component) => (component = GetComponent<T>()) != null;

        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            if (!value) Engine.Disable(this);
            // Going active sends no OnEnable in this stub, unlike Unity; only components that have
            // never been woken get Awake.
            activeSelf = value;
            Engine.Wake();
        }

        /// <summary>An active object by name.</summary>
        public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion rotation { get; set; }

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        /// <summary>Setting it keeps the world position.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                var p = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
            }
        }

        /// <summary>A child by name, active or not.</summary>
        public Transform Find(string name) => children.Find(c => c.gameObject.name == name);
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    /// <summary>The project ships no art or sound: each asset is a blank placeholder named by its path.</summary>
    public static class Resources
    {
        /// <summary>
        /// A new placeholder is made on each call, even for a path with no asset, unlike Unity,
        /// which returns null in that case.
        /// </summary>
        public static T Load<T>(string path) where T : Object, new() => new T { name = path };

        /// <summary>The sprites sliced from a sheet, named as Unity names them.</summary>
        public static T[] LoadAll<T>(string path) where T : Object, new() =>
            Enumerable.Range(0, 4).Select(i => new T { name = path + "_" + i }).ToArray();
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public readonly float min, max;
        public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class MultilineAttribute : Attribute { }
}
