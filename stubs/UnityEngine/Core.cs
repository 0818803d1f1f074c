// Part of the stand-in for the Unity engine (not the engine): objects, game objects, components,
// behaviours, transforms, yield instructions and inspector attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal string _name = "";
        internal bool destroyed;
        public string name
        {
            get { return this is Component c ? c.go._name : _name; }
            set { if (this is Component c) c.go._name = value; else _name = value; }
        }
        public static bool operator ==(Object a, Object b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (a is null) return b.destroyed;
            if (b is null) return a.destroyed;
            return false;
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name; }
        internal Object Copy() { return (Object)MemberwiseClone(); }

        public static void Destroy(Object obj, float t = 0f) { Host.Destroy(obj, t); }
        public static void DontDestroyOnLoad(Object target)
        {
            var g = target as GameObject ?? (target as Component)?.go;
            if (g != null) g.transform.root.go.keep = true;
        }
        public static T Instantiate<T>(T original) where T : Object { return Host.Clone(original, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return Host.Clone(original, position, rotation); }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> comps = new List<Component>();
        internal bool self = true, keep, asset;
        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            _name = name;
            transform = new Transform();
            Host.Attach(this, transform);
            Host.objects.Add(this);
        }
        public bool activeSelf { get { return self; } }
        public bool activeInHierarchy { get { return self && !asset && (transform.p == null || transform.p.go.activeInHierarchy); } }
        public void SetActive(bool value) { if (self == value) return; self = value; Host.Refresh(this); }
        public T GetComponent<T>() { foreach (var c in comps) if (c is T t) return t; return default(T); }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            Host.Attach(this, c);
            if (c is Behaviour b) Host.Wake(b);
            return c;
        }
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { Host.Send(this, methodName, value, options); }
        /// <summary>
        /// Names are compared whole here, so a path such as "Parent/Child" finds nothing, unlike
        /// Unity, where Find follows a slash-separated path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) { return Host.objects.FirstOrDefault(g => !g.destroyed && g.activeInHierarchy && g._name == name); }
        /// <summary>
        /// A tag that is not defined gives an empty array here, unlike Unity, which throws a
        /// UnityException.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Host.objects.Where(g => !g.destroyed && g.activeInHierarchy && g.tag == tag).ToArray(); }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }      // Unity 4 shortcut
        public Renderer renderer { get { return GetComponent<Renderer>(); } }         // Unity 4 shortcut
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.SendMessage(methodName, value, options); }
        public AudioSource audio { get { return go.GetComponent<AudioSource>(); } }   // Unity 4 shortcut
    }

    public class Behaviour : Component
    {
        internal bool on = true, awoken, started, updated, live;
        public bool enabled { get { return on; } set { if (on == value) return; on = value; Host.Wake(this); } }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) { Host.invokes.Add(new Host.Inv { b = this, m = methodName, due = Host.now + time, early = time == 0 && !updated }); }
        public void CancelInvoke(string methodName) { Host.invokes.RemoveAll(x => x.b == this && x.m == methodName); }
        public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCo(this, routine); }
        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component
    {
        internal Vector3 lp, ls = Vector3.one;
        internal Quaternion lr = Quaternion.identity;
        internal Transform p;
        internal List<Transform> kids = new List<Transform>();

        internal Vector3 Pt(Vector3 v) { v = lp + lr * Vector3.Scale(ls, v); return p == null ? v : p.Pt(v); }
        internal Vector3 InvPt(Vector3 v)
        {
            if (p != null) v = p.InvPt(v);
            v = Quaternion.Inverse(lr) * (v - lp);
            return new Vector3(v.x / ls.x, v.y / ls.y, v.z / ls.z);
        }
        public Vector3 position { get { return p == null ? lp : p.Pt(lp); } set { lp = p == null ? value : p.InvPt(value); } }
        public Vector3 localPosition { get { return lp; } set { lp = value; } }
        public Quaternion rotation { get { return p == null ? lr : p.rotation * lr; } set { lr = p == null ? value : Quaternion.Inverse(p.rotation) * value; } }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }
        public Vector3 localScale { get { return ls; } set { ls = value; } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Transform parent { get { return p; } set { SetParent(value, true); } }
        public Transform root { get { var t = this; while (t.p != null) t = t.p; return t; } }
        public Transform GetChild(int index) { return kids[index]; }
        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            Vector3 wp = position; Quaternion wr = rotation;
            if (p != null) p.kids.Remove(this);
            p = parent;
            if (p != null) p.kids.Add(this);
            if (worldPositionStays) { position = wp; rotation = wr; }
            Host.Refresh(go);
        }
        public void Translate(Vector3 translation, Space relativeTo = Space.Self) { position += relativeTo == Space.Self ? rotation * translation : translation; }
        public void Translate(float x, float y, float z, Space relativeTo = Space.Self) { Translate(new Vector3(x, y, z), relativeTo); }
        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            if (relativeTo == Space.Self) lr = lr * Quaternion.Euler(eulers);
            else rotation = Quaternion.Euler(eulers) * rotation;
        }
        public void Rotate(float x, float y, float z, Space relativeTo = Space.Self) { Rotate(new Vector3(x, y, z), relativeTo); }
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
        public void LookAt(Transform target) { LookAt(target.position); }
        public void LookAt(Vector3 worldPosition) { var d = worldPosition - position; if (d.sqrMagnitude > 0) rotation = Quaternion.LookRotation(d); }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal float s; public WaitForSeconds(float seconds) { s = seconds; } }
    public sealed class Coroutine : YieldInstruction { }
    public class AsyncOperation : YieldInstruction { public bool isDone { get; internal set; } }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum Space { World, Self }
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
    public class HideInInspector : Attribute { }
}
