// Stand-in for Unity's Object and GameObject: names, the scene's objects, Instantiate and Destroy.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal static int lastId;

        internal int id = ++lastId;
        internal bool destroying;
        internal bool removed;

        public string name;

        /// <summary>
        /// Only this conversion treats a removed object as gone, since == is not overloaded here,
        /// so obj == null stays false for a destroyed object, unlike Unity.
        /// </summary>
        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj.removed;
        }

        // A copy of the object, its children and components, put in the scene at the original's place.
        public static T Instantiate<T>(T original) where T : Object
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            // Only GameObjects can be copied, because a component original passes null to Copy,
            // where Unity would clone its GameObject and return the matching component.
            GameObject copy = Copy(original as GameObject, null, copies);
            copy.name = original.name + "(Clone)";
            foreach (Object item in copies.Values)
            {
                for (System.Type type = item.GetType(); item is Component && type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        Object value = field.GetValue(item) as Object;
                        if (value != null && copies.ContainsKey(value))
                            field.SetValue(item, copies[value]);
                    }
                }
            }
            Engine.Created?.Invoke(copy);
            return copy as T;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(original.name, original.activeSelf);
            copy.tag = original.tag;
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            copy.transform.CopyLocal(original.transform, parent);
            foreach (Component component in original.components)
            {
                if (component is Transform)
                    continue;
                Component clone = component.Clone(copy);
                copy.components.Add(clone);
                copies[component] = clone;
            }
            foreach (Transform child in original.transform.children)
                Copy(child.gameObject, copy.transform, copies);
            return copy;
        }

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (GameObject gameObject in Engine.scene)
            {
                // GetComponent takes only the first match on each GameObject, so a second
                // component of the same type there is skipped, unlike Unity.
                T component = gameObject.GetComponent<T>();
                if (component != null && gameObject.activeInHierarchy)
                    found.Add(component);
            }
            return found.ToArray();
        }

        // Destroyed at the end of the frame: a GameObject with its children, or a component.
        public static void Destroy(Object obj)
        {
            if (ReferenceEquals(obj, null))
                return;
            obj.destroying = true;
            GameObject gameObject = obj as GameObject;
            if (gameObject != null)
            {
                foreach (Transform child in gameObject.transform.children)
                    Destroy(child.gameObject);
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public string tag = "Untagged";
        public readonly Transform transform;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
            Engine.Created?.Invoke(this);
        }

        internal GameObject(string name, bool active)
        {
            this.name = name;
            this.active = active;
            transform = AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
            {
                if (component is T found && !component.removed)
                    return found;
            }
            return null;
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            if (!activeInHierarchy)
                return null;
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
            {
                if (found == null)
                    found = child.gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject gameObject in Engine.scene)
            {
                // This matches the whole name only, while Unity also accepts a path with slashes.
                if (gameObject.name == name && gameObject.activeInHierarchy && !gameObject.destroying)
                    return gameObject;
            }
            return null;
        }
    }
}
