// Stand-in for the Unity engine (not Unity's code): objects, components, the hierarchy and
// Instantiate/Destroy, with Unity's rules where the scripts rest on them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        /// <summary>As in Unity, a destroyed object compares equal to null.</summary>
        public static bool operator ==(Object x, Object y)
        {
            bool xNull = x is null || x.destroyed, yNull = y is null || y.destroyed;
            return xNull || yNull ? xNull && yNull : ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>Takes effect at the end of the frame; null is ignored.</summary>
        public static void Destroy(Object obj)
        {
            if (!(obj is null))
                PlayerLoop.destroyQueue.Add(obj);
        }

        /// <summary>
        /// Copies the whole tree with its components; references that lead inside the original tree
        /// point at the copy's own objects. Scripts' public fields are copied, engine state in full.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component && !(pair.Key is Transform))
                    CopyFields((Component)pair.Key, (Component)pair.Value, map);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, source.transform.GetType());
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.activeSelf = source.activeSelf;
            if (parent != null)
                copy.transform.SetParent(parent, false);
            copy.transform.CopyLocal(source.transform);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component component in source.components)
                if (!(component is Transform))
                    map[component] = copy.AddComponent(component.GetType());
            for (int i = 0; i < source.transform.childCount; i++)
                CloneTree(source.transform.GetChild(i).gameObject, copy.transform, map);
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type type = from.GetType(); type != typeof(Object); type = type.BaseType)
            {
                bool engine = type.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!Attribute.IsDefined(field, typeof(NonSerializedAttribute)) && (engine || field.IsPublic))
                        field.SetValue(to, Remap(field.GetValue(from), map));
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object target;
            if (value is Object && map.TryGetValue((Object)value, out target))
                return target;
            if (value is Array)
            {
                var array = (Array)((Array)value).Clone();
                for (int i = 0; i < array.Length; i++)
                    array.SetValue(Remap(array.GetValue(i), map), i);
                return array;
            }
            if (value is IList && value.GetType().IsGenericType)
            {
                var list = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in (IList)value)
                    list.Add(Remap(item, map));
                return list;
            }
            // Any other reference, such as a Dictionary or an instance of a plain class, ends up
            // shared by the original and the copy. Unity gives the copy its own copy of a
            // serializable class and does not copy a Dictionary field at all.
            return value;
        }
    }

    public class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; internal set; }

        /// <summary>A RectTransform among the types takes the place of the Transform, as in Unity.</summary>
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            activeSelf = true;
            bool rect = Array.IndexOf(types, typeof(RectTransform)) >= 0;
            Transform transform = rect ? new RectTransform() : new Transform();
            transform.gameObject = this;
            components.Add(transform);
            PlayerLoop.roots.Add(transform);
            foreach (Type type in types)
                if (type != typeof(RectTransform) && type != typeof(Transform))
                    AddComponent(type);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }

        public bool activeInHierarchy
        {
            get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Only the flag changes here, whereas Unity also calls OnEnable or OnDisable on the
        /// object's scripts.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        public Component AddComponent(Type type)
        {
            // Nothing is called on the new component here. On an active object, Unity runs the new
            // script's Awake and OnEnable within AddComponent.
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
                if (component is T)
                    return (T)(object)component;
            return default(T);
        }

        /// <summary>The first active object with that name, in hierarchy order.</summary>
        public static GameObject Find(string name)
        {
            // The whole name is compared here, so a name holding '/' matches only an object named
            // exactly that. Unity reads such a name as a path through the hierarchy.
            foreach (GameObject gameObject in PlayerLoop.Objects(true))
                if (gameObject.name == name)
                    return gameObject;
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined yields an empty array here, whereas Unity throws an
            // exception for a tag missing from its tag list.
            var found = new List<GameObject>();
            foreach (GameObject gameObject in PlayerLoop.Objects(true))
                if (gameObject.tag == tag)
                    found.Add(gameObject);
            return found.ToArray();
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] found = FindGameObjectsWithTag(tag);
            return found.Length > 0 ? found[0] : null;
        }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
    }

    public class Component : Object
    {
        [NonSerialized] GameObject owner;

        public GameObject gameObject { get { return owner; } internal set { owner = value; } }
        public Transform transform { get { return owner.transform; } }
        public string tag { get { return owner.tag; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool started;

        /// <summary>Calls the named method of this script after the delay, in game time.</summary>
        public void Invoke(string methodName, float time)
        {
            PlayerLoop.invokes.Add(new PlayerLoop.Invocation { target = this, method = methodName, due = Time.time + time });
        }
    }

    public class Transform : Component
    {
        [NonSerialized] Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        Quaternion local;

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        List<Transform> Siblings { get { return parentTransform == null ? PlayerLoop.roots : parentTransform.children; } }

        public int GetSiblingIndex() { return Siblings.IndexOf(this); }

        public void SetSiblingIndex(int index)
        {
            List<Transform> siblings = Siblings;
            siblings.Remove(this);
            siblings.Insert(Math.Max(0, Math.Min(index, siblings.Count)), this);
        }

        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        public void SetParent(Transform newParent) { SetParent(newParent, true); }

        /// <summary>With worldPositionStays the world position, rotation and scale are kept.</summary>
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 worldPosition = position, worldScale = lossyScale;
            Quaternion worldRotation = rotation;
            Siblings.Remove(this);
            parentTransform = newParent;
            Siblings.Add(this);
            if (!worldPositionStays)
                return;
            position = worldPosition;
            rotation = worldRotation;
            Vector3 parentScale = newParent == null ? Vector3.one : newParent.lossyScale;
            localScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
        }

        static float Divide(float a, float b) { return b == 0 ? a : a / b; }

        public Vector3 lossyScale
        {
            get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? local : Quaternion.Euler(0, 0, parentTransform.rotation.eulerAngles.z + local.eulerAngles.z); }
            set { local = Quaternion.Euler(0, 0, value.eulerAngles.z - (parentTransform == null ? 0 : parentTransform.rotation.eulerAngles.z)); }
        }

        /// <summary>
        /// x and y are ignored here, whereas Unity turns about those axes too.
        /// </summary>
        public void Rotate(float x, float y, float z) { local = Quaternion.Euler(0, 0, local.eulerAngles.z + z); }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            return position + Turn(Vector3.Scale(lossyScale, point), rotation.eulerAngles.z);
        }

        Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 turned = Turn(point - position, -rotation.eulerAngles.z), scale = lossyScale;
            return new Vector3(Divide(turned.x, scale.x), Divide(turned.y, scale.y), Divide(turned.z, scale.z));
        }

        /// <summary>A box of the size times the lossy scale, around the world position.</summary>
        internal Bounds Box(Vector2 size)
        {
            Vector3 scale = lossyScale;
            // The box ignores the pivot and the rotation: it is centred on the position and stays
            // aligned to the axes even when turned. In Unity, a RectTransform's rectangle follows
            // its pivot and turns with it.
            return new Bounds(position, new Vector3(Math.Abs(size.x * scale.x), Math.Abs(size.y * scale.y), 0));
        }

        static Vector3 Turn(Vector3 v, float degrees)
        {
            double radians = degrees * Math.PI / 180, cos = Math.Cos(radians), sin = Math.Sin(radians);
            return new Vector3((float)(v.x * cos - v.y * sin), (float)(v.x * sin + v.y * cos), v.z);
        }

        internal virtual void CopyLocal(Transform source)
        {
            localPosition = source.localPosition;
            localScale = source.localScale;
            local = source.local;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);

        /// <summary>The world-space rectangle, centred on the position.</summary>
        public Bounds worldBounds { get { return Box(sizeDelta); } }

        internal override void CopyLocal(Transform source)
        {
            base.CopyLocal(source);
            sizeDelta = ((RectTransform)source).sizeDelta;
        }
    }
}
