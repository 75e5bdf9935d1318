// Stand-in for the game engine (UnityEngine): objects, components and behaviours, written from the
// scripts' calls. Not the engine; see README.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // As in the engine, an object of a scene that is gone compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            return IsGone(a) ? IsGone(b) : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        private static bool IsGone(Object o) { return o is null || o.destroyed; }

        public override bool Equals(object other) { return base.Equals(other); }

        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>Copies a GameObject, its children and components, into the scene.</summary>
        public static Object Instantiate(Object original)
        {
            // Unity clones any Object, components included; this stub casts to GameObject, so
            // passing anything else throws an InvalidCastException.
            return ((GameObject)original).CloneInto(null);
        }

        /// <summary>The active objects of that type, in an array of that element type.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            IEnumerable<GameObject> active = Engine.objects.Where(o => o.activeInHierarchy);
            List<Object> found = type == typeof(GameObject)
                ? active.Cast<Object>().ToList()
                : active.SelectMany(o => o.components).Where(type.IsInstanceOfType).Cast<Object>().ToList();
            Array array = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++) array.SetValue(found[i], i);
            return (Object[])array;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene = true;
        private bool activeSelf = true;

        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            return component;
        }

        private void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (inScene && component is MonoBehaviour behaviour) Engine.behaviours.Add(behaviour);
        }

        /// <summary>The first active object of that exact name, else null.</summary>
        public static GameObject Find(string name)
        {
            // Unity treats a name containing '/' as a path through the hierarchy; this stub
            // compares the whole name, so a path matches nothing.
            return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T[] GetComponentsInChildren<T>()
        {
            return SelfAndDescendants().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
        }

        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

        internal IEnumerable<GameObject> SelfAndDescendants()
        {
            yield return this;
            foreach (Transform child in transform)
                foreach (GameObject o in child.gameObject.SelfAndDescendants()) yield return o;
        }

        internal GameObject CloneInto(Transform parent)
        {
            GameObject copy = new GameObject(name + (parent == null ? "(Clone)" : ""));
            copy.activeSelf = activeSelf;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            copy.transform.Attach(parent);
            // Unity remaps references between objects of the cloned hierarchy to their clones;
            // this stub's memberwise copies keep pointing at the original's objects.
            foreach (Component component in components.Skip(1)) copy.Attach(component.Copy());
            foreach (Transform child in transform.Children()) child.gameObject.CloneInto(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        public Component GetComponent(Type type)
        {
            return gameObject.components.FirstOrDefault(type.IsInstanceOfType);
        }

        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        // Only prefab assets are copied, and they are never awoken, so a plain copy is fresh.
        internal Component Copy() { return (Component)MemberwiseClone(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        /// <summary>Runs the body at once up to its first yield; the engine resumes it later.</summary>
        public void StartCoroutine(IEnumerator routine) { Engine.Resume(routine); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            StartCoroutine(Repeat(Engine.FindMessage(GetType(), methodName), time, repeatRate));
        }

        private IEnumerator Repeat(System.Reflection.MethodInfo method, float time, float repeatRate)
        {
            yield return new WaitForSeconds(time);
            while (true)
            {
                method.Invoke(this, null);
                yield return new WaitForSeconds(repeatRate);
            }
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
