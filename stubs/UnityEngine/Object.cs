// Stand-in for the Unity engine (UnityEngine): a plain model of the members this game calls,
// with no rendering and no physics simulation. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// Base of every engine object. As in Unity, a destroyed object equals null.
    /// </summary>
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] private string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static bool operator ==(Object a, Object b)
        {
            if (ReferenceEquals(b, null)) return ReferenceEquals(a, null) || a.destroyed;
            if (ReferenceEquals(a, null)) return b.destroyed;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return o != null; }

        public override bool Equals(object other) { return (other == null || other is Object) && this == (other as Object); }

        public override int GetHashCode() { return base.GetHashCode(); }

        public static void Destroy(Object obj)
        {
            // Destruction takes effect at once here, and no OnDisable or OnDestroy is called;
            // Unity delays Destroy to the end of the current frame and sends those messages.
            GameObject go = obj as GameObject;
            if (go != null)
            {
                go.transform.SetParent(null);
                DestroyTree(go);
                return;
            }
            Component c = obj as Component;
            if (c != null)
            {
                // A Transform is removed like any other component here, while Unity refuses to
                // destroy a Transform and logs an error.
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
        }

        public static void DestroyImmediate(Object obj) { Destroy(obj); }

        private static void DestroyTree(GameObject go)
        {
            go.destroyed = true;
            Engine.objects.Remove(go);
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform.children) DestroyTree(child.gameObject);
        }

        /// <summary>
        /// Keeps the object's root through SceneManager.LoadScene.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            // Only the given object is flagged, and LoadScene checks the flag on roots alone, so
            // flagging a child keeps nothing; Unity also accepts only root objects here.
            go.kept = true;
        }

        /// <summary>
        /// Clones the object with its children and components. References inside the cloned
        /// hierarchy point at the clones, as Unity does.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(source, map);
            clone.name = source.name + "(Clone)";
            clone.transform.position = source.transform.position;
            clone.transform.rotation = source.transform.rotation;
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
            clone.SetActive(source.activeSelf);
            return (T)map[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name);
            go.SetActive(false);
            go.tag = source.tag;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components)
                if (!(c is Transform)) map[c] = go.AttachComponent(c.GetType());
            foreach (Transform child in source.transform.children)
            {
                GameObject childClone = CloneTree(child.gameObject, map);
                childClone.transform.parentTransform = go.transform;
                go.transform.children.Add(childClone.transform);
                childClone.SetActive(child.gameObject.activeSelf);
            }
            return go;
        }

        /// <summary>
        /// Copies what Unity serializes: public and [SerializeField] fields of the game's classes,
        /// and the state of the engine's own components. Events start empty.
        /// </summary>
        private static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField)) || t.Assembly == typeof(Object).Assembly;
                    if (!serialized || f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly || typeof(UnityEventBase).IsAssignableFrom(f.FieldType)) continue;
                    // Values other than arrays are copied by reference, so a list or class
                    // instance ends up shared by original and clone; Unity deep-copies serialized
                    // lists and classes and leaves unserializable types such as dictionaries at
                    // their defaults.
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            if (!ReferenceEquals(o, null)) return map.ContainsKey(o) ? map[o] : o;
            Array array = value as Array;
            if (array == null) return value;
            Array copy = (Array)array.Clone();
            for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
            return copy;
        }
    }
}
