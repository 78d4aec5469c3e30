// Stand-in for the Unity engine: the serializer's rules (public or [SerializeField] fields of
// plain types, lists, arrays and [Serializable] classes), used by Instantiate and by
// JsonUtility, which reads and writes JSON as the engine's JsonUtility does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    internal static class Serialization
    {
        private static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        private static readonly object Skip = new object();

        /// <summary>The fields the engine serializes, base class fields first.</summary>
        internal static FieldInfo[] Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out FieldInfo[] fields))
                return fields;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                list.InsertRange(0, t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(f => !f.IsInitOnly && !f.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(f.FieldType)
                        && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
                        && IsSerializable(f.FieldType)));
            }
            return fieldCache[type] = list.ToArray();
        }

        private static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
                return true;
            Type element = Element(t);
            if (element != null)
                return Element(element) == null && IsSerializable(element);
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract;
        }

        private static Type Element(Type t)
        {
            if (t.IsArray)
                return t.GetElementType();
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return t.GetGenericArguments()[0];
            return null;
        }

        /// <summary>
        /// Gives a new component's serialized fields the values the engine's serializer gives
        /// them: empty lists and arrays, empty strings and new [Serializable] objects, never null.
        /// </summary>
        internal static void InitFields(object target, int depth = 0)
        {
            foreach (FieldInfo f in Fields(target.GetType()))
            {
                Type t = f.FieldType;
                if (f.GetValue(target) != null || t.IsValueType || typeof(Object).IsAssignableFrom(t))
                    continue;
                if (t == typeof(string))
                    f.SetValue(target, "");
                else if (Element(t) != null)
                    f.SetValue(target, MakeCollection(t, Element(t), new List<object>()));
                else if (depth < 7)
                {
                    object value = Activator.CreateInstance(t, true);
                    InitFields(value, depth + 1);
                    f.SetValue(target, value);
                }
            }
        }

        internal static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Fields(source.GetType()))
                f.SetValue(target, Copy(f.GetValue(source), f.FieldType, map));
        }

        private static object Copy(object value, Type type, Dictionary<Object, Object> map)
        {
            if (value == null || type.IsValueType || value is string)
                return value;
            if (value is Object o)
                return map.TryGetValue(o, out Object mapped) ? mapped : o;
            Type element = Element(type);
            if (element != null)
            {
                IList items = ((IEnumerable)value).Cast<object>().Select(v => Copy(v, element, map)).ToList();
                return MakeCollection(type, element, items);
            }
            object copy = Activator.CreateInstance(value.GetType(), true);
            CopyFields(value, copy, map);
            return copy;
        }

        private static object MakeCollection(Type type, Type element, IList items)
        {
            if (type.IsArray)
            {
                Array array = Array.CreateInstance(element, items.Count);
                for (int i = 0; i < items.Count; i++)
                    array.SetValue(items[i], i);
                return array;
            }
            var list = (IList)Activator.CreateInstance(type);
            foreach (object item in items)
                list.Add(item);
            return list;
        }

        internal static JsonNode ToNode(object value, Type type)
        {
            // A null list, array or [Serializable] object is written here as JSON null; Unity's
            // serializer has no null for these and writes an empty array or a default object
            // instead.
            if (value == null)
                return type == typeof(string) ? JsonValue.Create("") : null;
            if (value is Object o)
                return new JsonObject { ["instanceID"] = o.GetInstanceID() };
            if (type.IsEnum)
                return JsonValue.Create(Convert.ToInt64(value));
            if (value is string s)
                return JsonValue.Create(s);
            if (value is bool b)
                return JsonValue.Create(b);
            if (value is float || value is double)
                return JsonValue.Create(Convert.ToDouble(value, CultureInfo.InvariantCulture));
            if (type.IsPrimitive)
                return JsonValue.Create(Convert.ToInt64(value));
            Type element = Element(type);
            if (element != null)
                return new JsonArray(((IEnumerable)value).Cast<object>().Select(v => ToNode(v, element)).ToArray());
            var obj = new JsonObject();
            foreach (FieldInfo f in Fields(value.GetType()))
                obj[f.Name] = ToNode(f.GetValue(value), f.FieldType);
            return obj;
        }

        /// <summary>Reads a node into a value of the type; missing or unreadable values are skipped.</summary>
        internal static object FromNode(JsonNode node, Type type, object existing)
        {
            if (node == null)
                return Skip;
            try
            {
                if (typeof(Object).IsAssignableFrom(type))
                    return Skip;
                if (node is JsonValue v)
                {
                    if (type == typeof(string))
                        return v.TryGetValue(out string text) ? text : v.ToJsonString();
                    if (type == typeof(bool))
                        return v.TryGetValue(out bool flag) ? flag : Convert.ToDouble(v.ToString(), CultureInfo.InvariantCulture) != 0;
                    if (type.IsEnum)
                        return v.TryGetValue(out string name) && !double.TryParse(name, out _) ? Enum.Parse(type, name) : Enum.ToObject(type, (long)Convert.ToDouble(v.ToString(), CultureInfo.InvariantCulture));
                    if (type.IsPrimitive)
                        return Convert.ChangeType(Convert.ToDouble(v.ToString(), CultureInfo.InvariantCulture), type, CultureInfo.InvariantCulture);
                    return Skip;
                }
                Type element = Element(type);
                if (element != null)
                {
                    if (!(node is JsonArray array))
                        return Skip;
                    var items = new List<object>();
                    foreach (JsonNode item in array)
                    {
                        object read = FromNode(item, element, null);
                        items.Add(read == Skip ? (element.IsValueType ? Activator.CreateInstance(element) : null) : read);
                    }
                    return MakeCollection(type, element, items);
                }
                if (!(node is JsonObject obj))
                    return Skip;
                object target = existing ?? Activator.CreateInstance(type, true);
                foreach (FieldInfo f in Fields(type))
                {
                    if (!obj.TryGetPropertyValue(f.Name, out JsonNode child))
                        continue;
                    object read = FromNode(child, f.FieldType, f.FieldType.IsValueType ? null : f.GetValue(target));
                    if (read != Skip)
                        f.SetValue(target, read);
                }
                return target;
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException || e is ArgumentException)
            {
                return Skip;
            }
        }

        internal static bool IsSkip(object value)
        {
            return value == Skip;
        }
    }

    public static class JsonUtility
    {
        public static string ToJson(object obj, bool prettyPrint = false)
        {
            if (obj == null)
                return "";
            // A primitive, string or array passed in is written here as its value or as a JSON
            // array; Unity writes "{}" for these, since it writes only the fields of the object
            // passed in.
            JsonNode node = Serialization.ToNode(obj, obj.GetType());
            return node.ToJsonString(new JsonSerializerOptions { WriteIndented = prettyPrint });
        }

        public static T FromJson<T>(string json)
        {
            return (T)FromJson(json, typeof(T));
        }

        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json))
                return null;
            object existing = typeof(Object).IsAssignableFrom(type) ? null : Activator.CreateInstance(type, true);
            if (existing == null)
                throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
            FromJsonOverwrite(json, existing);
            return existing;
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            JsonNode node = JsonNode.Parse(json);
            if (!(node is JsonObject obj))
                throw new ArgumentException("JSON must represent an object type.");
            foreach (FieldInfo f in Serialization.Fields(objectToOverwrite.GetType()))
            {
                if (!obj.TryGetPropertyValue(f.Name, out JsonNode child))
                    continue;
                object read = Serialization.FromNode(child, f.FieldType, f.FieldType.IsValueType ? null : f.GetValue(objectToOverwrite));
                if (!Serialization.IsSkip(read))
                    f.SetValue(objectToOverwrite, read);
            }
        }
    }
}
