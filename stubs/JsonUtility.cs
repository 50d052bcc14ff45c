// Stand-in for the game engine's JsonUtility: public and [SerializeField] fields of [Serializable]
// types, lists and arrays, enums as numbers, engine objects as {"instanceID":N}. The JSON text
// itself is read and written by System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static string ToJson(object obj) => obj == null ? "" : WriteObject(obj).ToJsonString();

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        /// <summary>
        /// A type derived from UnityEngine.Object is built here with Activator and filled like any
        /// other type, unlike Unity, whose FromJson throws an ArgumentException for such types and
        /// accepts only plain classes and structs.
        /// </summary>
        public static object FromJson(string json, Type type)
        {
            object result = Activator.CreateInstance(type);
            ReadInto(result, JsonNode.Parse(json)?.AsObject());
            return result;
        }
        public static void FromJsonOverwrite(string json, object objectToOverwrite) => ReadInto(objectToOverwrite, JsonNode.Parse(json)?.AsObject());

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            var chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object) && !(t.Assembly == typeof(Object).Assembly && typeof(Object).IsAssignableFrom(t)); t = t.BaseType) chain.Insert(0, t);
            return chain.SelectMany(t => t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(f => (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null) && !f.IsNotSerialized && !f.IsInitOnly && Serializable(f.FieldType));
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            Type element = Element(t);
            if (element != null) return Element(element) == null && Serializable(element);
            return t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericType;
        }

        static Type Element(Type t) => t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;

        static JsonObject WriteObject(object obj)
        {
            var node = new JsonObject();
            foreach (FieldInfo f in Fields(obj.GetType())) node[f.Name] = WriteValue(f.FieldType, f.GetValue(obj));
            return node;
        }

        static JsonNode WriteValue(Type t, object value)
        {
            if (t == typeof(string)) return JsonValue.Create((string)value ?? "");
            if (t.IsEnum) return JsonValue.Create(Convert.ToInt64(value));
            if (t == typeof(bool)) return JsonValue.Create((bool)value);
            if (t.IsPrimitive) return JsonNode.Parse(JsonSerializer.Serialize(value, t));
            if (typeof(Object).IsAssignableFrom(t))
                return new JsonObject { ["instanceID"] = value is Object o && o ? o.GetInstanceID() : 0 };
            Type element = Element(t);
            if (element != null)
                return new JsonArray(((IEnumerable)value ?? Array.Empty<object>()).Cast<object>().Select(v => WriteValue(element, v)).ToArray());
            return WriteObject(value ?? Activator.CreateInstance(t));
        }

        static void ReadInto(object target, JsonObject node)
        {
            if (node == null) return;
            foreach (FieldInfo f in Fields(target.GetType()))
                if (node.TryGetPropertyValue(f.Name, out JsonNode value) && value != null)
                    f.SetValue(target, ReadValue(f.FieldType, value, f.GetValue(target)));
        }

        static object ReadValue(Type t, JsonNode node, object existing)
        {
            if (t == typeof(string)) return node.GetValue<JsonElement>().ValueKind == JsonValueKind.String ? node.GetValue<string>() : node.ToJsonString();
            if (t.IsEnum) return Enum.ToObject(t, node.GetValue<JsonElement>().GetInt64());
            if (t.IsPrimitive) return node.GetValue<JsonElement>().Deserialize(t);
            if (typeof(Object).IsAssignableFrom(t))
            {
                int id = node is JsonObject o && o["instanceID"] != null ? o["instanceID"].GetValue<int>() : 0;
                Object found = Engine.FindById(id);
                return t.IsInstanceOfType(found) ? found : null;
            }
            Type element = Element(t);
            if (element != null)
            {
                object[] items = node.AsArray().Select(n => n == null ? null : ReadValue(element, n, null)).ToArray();
                if (t.IsArray)
                {
                    Array array = Array.CreateInstance(element, items.Length);
                    for (int i = 0; i < items.Length; i++) array.SetValue(items[i], i);
                    return array;
                }
                var list = (IList)Activator.CreateInstance(t);
                foreach (object item in items) list.Add(item);
                return list;
            }
            object instance = existing ?? Activator.CreateInstance(t);
            ReadInto(instance, node as JsonObject);
            return instance;
        }
    }
}
