// Stand-in for the Unity engine: Object, GameObject, Component, Transform, the hierarchy and Instantiate.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        private string objectName = "";

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        /// <summary>
        /// Only a GameObject original is handled here, because the cast gives null for anything
        /// else. Unity also accepts a component: it clones that component's whole object and
        /// returns the copy's matching component.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject go = original as GameObject;
            return (T)(Object)KeLong.Clone(go, parent);
        }

        /// <summary>
        /// Anything but a GameObject is ignored in this stub, while Unity's Destroy also removes a
        /// single component or an asset.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject)
            {
                EngineLoop.DestroyGameObject((GameObject)obj);
            }
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            // There is one scene and it is never unloaded: every object already survives.
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly RectTransform rectTransform;
        internal bool isActiveSelf = true;
        internal bool isDestroyed;
        // The activeInHierarchy that the behaviours were last told about (OnEnable).
        internal bool wasActive;

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool isRoot)
        {
            this.name = name;
            // Every object gets a RectTransform in this stub, while Unity gives a new GameObject a
            // plain Transform.
            rectTransform = new RectTransform();
            rectTransform.owner = this;
            components.Add(rectTransform);
            if (isRoot)
            {
                wasActive = true;
                EngineLoop.AddRoot(this);
            }
        }

        public Transform transform
        {
            get { return rectTransform; }
        }

        public bool activeSelf
        {
            get { return isActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (isDestroyed || !isActiveSelf)
                {
                    return false;
                }
                Transform parent = rectTransform.parentTransform;
                return parent == null || parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (isDestroyed || isActiveSelf == value)
            {
                return;
            }
            isActiveSelf = value;
            EngineLoop.RefreshActive(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T)
                {
                    return (T)(object)component;
                }
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            if (isDestroyed)
            {
                return null;
            }
            Component component = (Component)Activator.CreateInstance(type, true);
            component.owner = this;
            components.Add(component);
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour != null && wasActive)
            {
                EngineLoop.Wake(behaviour);
            }
            return component;
        }

        public Component[] GetComponents()
        {
            return components.ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject
        {
            get { return owner; }
        }

        public Transform transform
        {
            get { return owner == null ? null : owner.transform; }
        }

        public override string name
        {
            get { return owner == null ? null : owner.name; }
            set
            {
                if (owner != null)
                {
                    owner.name = value;
                }
            }
        }

        public T GetComponent<T>()
        {
            return owner == null ? default(T) : owner.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true;

        /// <summary>
        /// Read-only in this stub, while Unity's Behaviour.enabled can also be set to switch the
        /// behaviour off.
        /// </summary>
        public bool enabled
        {
            get { return isEnabled; }
        }
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        private Vector3 local;

        internal Transform()
        {
        }

        public Transform parent
        {
            get { return parentTransform; }
        }

        /// <summary>
        /// Keeps localPosition (there is no layout to keep the world position for).
        /// </summary>
        public void SetParent(Transform p)
        {
            if (p == parentTransform || gameObject.isDestroyed || (p != null && p.gameObject.isDestroyed))
            {
                return;
            }
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            else
            {
                EngineLoop.RemoveRoot(gameObject);
            }
            parentTransform = p;
            if (p != null)
            {
                p.children.Add(this);
            }
            else
            {
                EngineLoop.AddRoot(gameObject);
            }
            EngineLoop.RefreshActive(gameObject);
        }

        public Vector3 localPosition
        {
            get { return local; }
            set { local = value; }
        }

        public Vector3 position
        {
            // Only the local offsets are summed here, with no rotation or scale, unlike Unity,
            // where position includes both.
            get { return parentTransform == null ? local : parentTransform.position + local; }
            set { local = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Vector3 up
        {
            // Always world up in this stub, while Unity turns it with the object's rotation.
            get { return Vector3.up; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        internal RectTransform()
        {
        }
    }

    /// <summary>
    /// Instantiate's deep copy: objects, components and fields, then every reference into the
    /// copied hierarchy is pointed at its copy.
    /// </summary>
    internal static class KeLong
    {
        public static GameObject Clone(GameObject original, Transform parent)
        {
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<Component> originals = new List<Component>();
            GameObject copy = CopyTree(original, null, map, originals);
            copy.name = original.name + "(Clone)";
            foreach (Component component in originals)
            {
                CopyFields(component, (Component)map[component], map);
            }
            if (parent != null && !parent.gameObject.isDestroyed)
            {
                copy.rectTransform.parentTransform = parent;
                parent.children.Add(copy.rectTransform);
            }
            else
            {
                EngineLoop.AddRoot(copy);
            }
            EngineLoop.RefreshActive(copy);
            return copy;
        }

        private static GameObject CopyTree(GameObject original, Transform parentCopy, Dictionary<object, object> map, List<Component> originals)
        {
            GameObject copy = new GameObject(original.name, false);
            copy.isActiveSelf = original.isActiveSelf;
            copy.rectTransform.localPosition = original.rectTransform.localPosition;
            copy.rectTransform.sizeDelta = original.rectTransform.sizeDelta;
            map[original] = copy;
            map[original.rectTransform] = copy.rectTransform;
            if (parentCopy != null)
            {
                copy.rectTransform.parentTransform = parentCopy;
                parentCopy.children.Add(copy.rectTransform);
            }
            foreach (Component component in original.components)
            {
                if (component is Transform)
                {
                    continue;
                }
                Component componentCopy = (Component)Activator.CreateInstance(component.GetType(), true);
                componentCopy.owner = copy;
                Behaviour behaviour = component as Behaviour;
                if (behaviour != null)
                {
                    ((Behaviour)componentCopy).isEnabled = behaviour.isEnabled;
                }
                copy.components.Add(componentCopy);
                map[component] = componentCopy;
                originals.Add(component);
            }
            foreach (Transform child in original.rectTransform.children)
            {
                CopyTree(child.gameObject, copy.rectTransform, map, originals);
            }
            return copy;
        }

        /// <summary>
        /// Every instance field is copied here, private ones too, and a list or other reference
        /// from outside the hierarchy is shared with the original. Unity copies only serialized
        /// fields and gives the clone its own lists.
        /// </summary>
        private static void CopyFields(Component original, Component copy, Dictionary<object, object> map)
        {
            for (Type t = original.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    field.SetValue(copy, Remap(field.GetValue(original), map));
                }
            }
        }

        private static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null)
            {
                return null;
            }
            object mapped;
            if (map.TryGetValue(value, out mapped))
            {
                return mapped;
            }
            UnityEvent unityEvent = value as UnityEvent;
            if (unityEvent != null)
            {
                UnityEvent eventCopy = (UnityEvent)Activator.CreateInstance(value.GetType(), true);
                foreach (UnityAction call in unityEvent.calls)
                {
                    eventCopy.calls.Add(RemapCall(call, map));
                }
                map[value] = eventCopy;
                return eventCopy;
            }
            return value;
        }

        private static UnityAction RemapCall(UnityAction call, Dictionary<object, object> map)
        {
            object target;
            if (call.Target is Object && map.TryGetValue(call.Target, out target))
            {
                return (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, call.Method);
            }
            return call;
        }
    }
}
