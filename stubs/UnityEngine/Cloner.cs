// Stand-in for Unity's Instantiate: copies a GameObject tree with its components, pointing references inside the tree at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        private const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static GameObject Clone(GameObject source, Transform parent, Vector3? position, Quaternion? rotation)
        {
            var map = new Dictionary<Object, Object>();
            EngineLoop.deferAwake++;
            GameObject copy;
            try
            {
                copy = CreateTree(source, map);
                copy.name = source.name + "(Clone)";
                foreach (var pair in map.Where(p => p.Key is Component).ToList())
                    CopyFields(pair.Key, pair.Value, map);
                copy.activeSelfValue = false;
                copy.transform.SetParent(parent, false);
                if (position.HasValue) copy.transform.position = position.Value;
                if (rotation.HasValue) copy.transform.rotation = rotation.Value;
                copy.activeSelfValue = source.activeSelf;
            }
            finally { EngineLoop.deferAwake--; }
            if (EngineLoop.deferAwake == 0 && copy.activeInHierarchy) EngineLoop.AwakeObject(copy);
            return copy;
        }

        private static GameObject CreateTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            go.activeSelfValue = source.activeSelf;
            map[source] = go;
            foreach (var c in source.components)
            {
                Component copy = c is Transform ? (c.GetType() == typeof(Transform) ? go.transform : go.AddComponent(c.GetType())) : (Component)Activator.CreateInstance(c.GetType());
                if (!(c is Transform))
                {
                    copy.gameObjectValue = go;
                    go.components.Add(copy);
                }
                map[c] = copy;
            }
            var t = (Transform)map[source.transform];
            t.localPosition = source.transform.localPosition;
            t.localRotation = source.transform.localRotation;
            t.localScale = source.transform.localScale;
            foreach (var child in source.transform.children)
            {
                var childCopy = CreateTree(child.gameObject, map);
                childCopy.transform.parentValue = t;
                t.children.Add(childCopy.transform);
            }
            return go;
        }

        private static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (var type = from.GetType(); type != null && type != typeof(Transform) && type != typeof(Component) && type != typeof(MonoBehaviour) && type != typeof(Behaviour); type = type.BaseType)
            {
                bool engineType = type.Assembly == typeof(Object).Assembly;
                foreach (var f in type.GetFields(All))
                {
                    if (f.IsInitOnly && !engineType) continue;
                    if (!engineType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (f.IsInitOnly) continue;
                    f.SetValue(to, Map(f.GetValue(from), map, 0));
                }
            }
        }

        private static object Map(object value, Dictionary<Object, Object> map, int depth)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var copy) ? copy : o;
                case string _: return value;
                case Array array:
                    var newArray = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++) newArray.SetValue(Map(array.GetValue(i), map, depth + 1), i);
                    return newArray;
                case IList list when value.GetType().IsGenericType:
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) newList.Add(Map(item, map, depth + 1));
                    return newList;
            }
            var type = value.GetType();
            if (type.IsClass && type.IsSerializable && !typeof(Delegate).IsAssignableFrom(type) && depth < 5 && type.GetConstructor(Type.EmptyTypes) != null)
            {
                var copy = Activator.CreateInstance(type);
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsInitOnly) f.SetValue(copy, Map(f.GetValue(value), map, depth + 1));
                return copy;
            }
            return value;
        }
    }
}
