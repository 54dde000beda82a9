// Stand-in for the Unity engine (not Unity's code): the scene's object registry and the life cycle
// (Awake, OnEnable, Start, Invoke, Destroy, Instantiate's clone) that Host.cs drives frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Keeps the scene's object list and runs its life cycle for the host: Wake calls Awake once
    /// per behaviour, then OnEnable if it is enabled and active, and ActivationChanged walks a
    /// hierarchy calling OnEnable or OnDisable. Invoke calls and destructions wait in lists until
    /// RunInvokes and RunDestroys find them due by Time.time. Clone copies a hierarchy for
    /// Instantiate and fills fields through CopyFields and Copy, so that references into the copied
    /// hierarchy point at the clone. While loading is set, activation changes and clones wake
    /// nothing.
    /// </summary>
    internal class PendingInvoke
    {
        public MonoBehaviour target;
        public string method;
        public float at;
    }

    internal static class World
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static bool loading;      // a scene is being built: Awake waits for the whole scene
        internal static List<PendingInvoke> invokes = new List<PendingInvoke>();
        static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static void Reset()
        {
            foreach (var g in objects.ToList()) { g.destroyed = true; }
            objects.Clear();
            invokes.Clear();
            destroys.Clear();
            loading = false;
        }

        internal static void Register(GameObject g) => objects.Add(g);

        internal static IEnumerable<GameObject> ActiveObjects() =>
            objects.Where(g => !g.destroyed && g.activeInHierarchy).ToList();

        internal static IEnumerable<MonoBehaviour> LiveBehaviours() =>
            ActiveObjects().SelectMany(g => g.components.OfType<MonoBehaviour>().ToList())
                .Where(b => !b.destroyed && b.enabled && b.awoken).ToList();

        internal static MethodInfo Method(Type t, string name, int args = 0)
        {
            if (methods.TryGetValue((t, name + args), out var m)) return m;
            for (Type k = t; k != null && m == null; k = k.BaseType)
                m = k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
            methods[(t, name + args)] = m;
            return m;
        }

        internal static void Call(object target, string name, params object[] args)
        {
            var m = Method(target.GetType(), name, args.Length);
            if (m == null) return;
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e) { Host.ReportError(e.InnerException ?? e); }
        }

        internal static void Send(GameObject g, string name, object arg, bool toChildren)
        {
            foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
            {
                if (b.destroyed) continue;
                var m = Method(b.GetType(), name, arg == null ? 0 : 1);
                if (m == null) continue;
                try { m.Invoke(b, arg == null ? new object[0] : new[] { arg }); }
                catch (TargetInvocationException e) { Host.ReportError(e.InnerException ?? e); }
            }
        }

        internal static void Wake(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.awoken || mb.destroyed) return;
            mb.awoken = true;
            Call(mb, "Awake");
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
        }

        // the object and the children it takes along: an inactive child and all below it stay out
        internal static void ActivationChanged(GameObject g, bool active)
        {
            if (loading) return;
            foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
            {
                if (active)
                {
                    if (!mb.awoken) Wake(mb);
                    else if (mb.enabled) Call(mb, "OnEnable");
                }
                else if (mb.awoken && mb.enabled) Call(mb, "OnDisable");
            }
            foreach (var c in g.transform.children.ToList())
                if (c.gameObject.activeSelf) ActivationChanged(c.gameObject, active);
        }

        internal static void SetAsset(GameObject g, bool asset)
        {
            foreach (var t in g.transform.SelfAndDescendants().ToList())
            {
                t.gameObject.asset = asset;
                if (asset) objects.Remove(t.gameObject);
                else if (!objects.Contains(t.gameObject)) objects.Add(t.gameObject);
            }
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float delay) =>
            invokes.Add(new PendingInvoke { target = target, method = method, at = Time.time + delay });

        internal static void RunInvokes()
        {
            while (true)
            {
                var due = invokes.Where(i => i.at <= Time.time + 1e-6f).OrderBy(i => i.at).FirstOrDefault();
                if (due == null) return;
                invokes.Remove(due);
                if (due.target != null) Call(due.target, due.method);
            }
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (destroys.Any(d => ReferenceEquals(d.obj, obj) && d.at <= Time.time + t)) return;
            destroys.Add((obj, Time.time + Math.Max(0, t)));
        }

        // end of frame: objects due for destruction go
        internal static void RunDestroys()
        {
            var due = destroys.Where(d => d.at <= Time.time + 1e-6f).ToList();
            foreach (var d in due) { destroys.Remove(d); if (!d.obj.destroyed) DestroyNow(d.obj); }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject g)
            {
                bool wasActive = g.activeInHierarchy;
                foreach (var t in g.transform.SelfAndDescendants().Reverse().ToList())
                    foreach (var c in t.gameObject.components.ToList()) EndComponent(c, wasActive && t.gameObject.activeInHierarchy);
                foreach (var t in g.transform.SelfAndDescendants().ToList())
                {
                    t.gameObject.destroyed = true;
                    objects.Remove(t.gameObject);
                }
                g.transform.parentT?.children.Remove(g.transform);
            }
            else if (obj is Component c)
            {
                // Destroying a Transform removes its whole GameObject in this stub, while Unity
                // refuses, logs an error and leaves the object in place.
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                EndComponent(c, c.gameObject.activeInHierarchy);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void EndComponent(Component c, bool active)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb && mb.awoken && !mb.gameObject.asset)
            {
                if (active && mb.enabled) Call(mb, "OnDisable");
                Call(mb, "OnDestroy");
            }
            c.destroyed = true;
        }

        // Instantiate: clones the hierarchy, copies the serialized fields and points references inside
        // the original hierarchy at the clone's parts
        internal static Object Clone(Object original, Vector3? pos, Quaternion? rot, Transform parent)
        {
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(GameObject from, GameObject to)>();
            GameObject CloneGo(GameObject from, Transform into)
            {
                var to = new GameObject(from.name, false) { tag = from.tag, layer = from.layer };
                to.activeSelfFlag = from.activeSelfFlag;
                map[from] = to;
                for (int i = 1; i < from.components.Count; i++)
                {
                    var fc = from.components[i];
                    if (fc.destroyed) continue;
                    var tc = to.AddComponentInternal(fc.GetType(), false);
                    map[fc] = tc;
                }
                var ft = from.transform;
                if (ft is RectTransform && !(to.transform is RectTransform)) to.AddComponentInternal(typeof(RectTransform), false);
                var tt = to.transform;
                map[ft] = tt;
                tt.lpos = ft.lpos; tt.lrot = ft.lrot; tt.lscale = ft.lscale;
                if (into != null) { tt.parentT = into; into.children.Add(tt); }
                pairs.Add((from, to));
                foreach (var child in ft.children.ToList())
                    if (!child.gameObject.destroyed) CloneGo(child.gameObject, tt);
                return to;
            }
            var root = CloneGo(src, null);
            root.name = src.name + "(Clone)";
            root.transform.lpos = src.transform.position;
            root.transform.lrot = src.transform.rotation;
            foreach (var (from, to) in pairs)
                for (int i = 1; i < from.components.Count; i++)
                    if (map.TryGetValue(from.components[i], out var tc)) CopyFields(from.components[i], (Component)tc, map);
            if (parent != null) { root.transform.lpos = src.transform.lpos; root.transform.lrot = src.transform.lrot; root.transform.SetParent(parent, false); }
            else if (pos.HasValue) { root.transform.lpos = pos.Value; root.transform.lrot = rot.Value; }
            if (!loading)
                foreach (var (_, to) in pairs)
                    if (to.activeInHierarchy)
                        foreach (var c in to.components.ToList()) Wake(c);
            return map[original];
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool engine = from.GetType().Assembly == typeof(World).Assembly;
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
            {
                if (t == typeof(Transform) || t == typeof(RectTransform)) return;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!engine && !(f.IsPublic || f.IsDefined(typeof(SerializeField))) ) continue;
                    if (f.IsNotSerialized || f.IsInitOnly && !engine || !Serializable(f.FieldType)) continue;
                    f.SetValue(to, Copy(f.GetValue(from), map));
                }
            }
            if (from is Behaviour b) ((Behaviour)to).enabledFlag = b.enabledFlag;
            (from as ICloneAware)?.Cloned(to);
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsValueType) return true;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface) return false;
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (typeof(Events.UnityEventBase).IsAssignableFrom(t)) return true;
            return t.IsSerializable && !t.IsGenericType;
        }

        static object Copy(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
                case Events.UnityEventBase e:
                    var ne = (Events.UnityEventBase)Activator.CreateInstance(e.GetType());
                    foreach (var (t, f) in e.persistent) ne.persistent.Add(((Object)Copy(t, map), f));
                    return ne;
                case Array a:
                    var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) na.SetValue(Copy(a.GetValue(i), map), i);
                    return na;
                case IList l when v.GetType().IsGenericType:
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var x in l) nl.Add(Copy(x, map));
                    return nl;
            }
            var type = v.GetType();
            if (type.IsValueType || !type.IsSerializable) return v;
            var clone = Activator.CreateInstance(type, true);
            // Inside a nested serializable object every field is copied, private and NonSerialized
            // ones included, and an object of a class that is not serializable stays shared with
            // the original. Unity copies only the fields it serializes and leaves the others at
            // their defaults.
            foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                f.SetValue(clone, Copy(f.GetValue(v), map));
            return clone;
        }
    }

    // an engine component that fixes up its own state after Instantiate copied its fields
    internal interface ICloneAware { void Cloned(Component clone); }
}
