// Stand-in for UnityEngine.JsonUtility.ToJson, by the engine's serialization rules.
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Only ToJson(object) is given here. Unity's JsonUtility also has ToJson(object, bool
    /// prettyPrint), FromJson and FromJsonOverwrite, which this stub lacks.
    /// </summary>
    public static class JsonUtility
    {
        // Public and [SerializeField] fields of the object's class and of nested [Serializable] classes;
        // enums as numbers, arrays and List<T> of those, no properties. A top-level array or list gives "{}".
        public static string ToJson(object obj)
        {
            if (obj == null) return "";
            Type t = obj.GetType();
            if (t.IsPrimitive || obj is string || obj is IList || t.IsEnum) return "{}";
            StringBuilder sb = new StringBuilder();
            WriteObject(sb, obj, t, 0);
            return sb.ToString();
        }

        private static void WriteObject(StringBuilder sb, object obj, Type t, int depth)
        {
            sb.Append('{');
            bool first = true;
            foreach (FieldInfo f in Fields(t))
            {
                if (!Serializable(f.FieldType)) continue;
                if (!first) sb.Append(',');
                first = false;
                WriteString(sb, f.Name);
                sb.Append(':');
                WriteValue(sb, f.GetValue(obj), f.FieldType, depth + 1);
            }
            sb.Append('}');
        }

        private static FieldInfo[] Fields(Type type)
        {
            if (typeof(Object).IsAssignableFrom(type)) return Placeholders.SerializedFields(type);
            System.Collections.Generic.List<FieldInfo> list = new System.Collections.Generic.List<FieldInfo>();
            System.Collections.Generic.List<Type> chain = new System.Collections.Generic.List<Type>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType) chain.Insert(0, t);
            foreach (Type t in chain)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly && !type.IsValueType) continue;
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) list.Add(f);
                }
            return list.ToArray();
        }

        private static bool IsEngineStruct(Type t)
        {
            return t.IsValueType && !t.IsPrimitive && !t.IsEnum && t.Namespace == "UnityEngine";
        }

        private static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || IsEngineStruct(t)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Element(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>)) return Element(t.GetGenericArguments()[0]);
            if (t.IsGenericType) return false;
            return t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && (t.Namespace == null || !t.Namespace.StartsWith("System", StringComparison.Ordinal));
        }

        private static bool Element(Type t)
        {
            return !t.IsArray && !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>)) && Serializable(t);
        }

        private static void WriteValue(StringBuilder sb, object v, Type t, int depth)
        {
            if (t == typeof(string)) WriteString(sb, (string)v ?? "");
            else if (t.IsEnum) sb.Append(Convert.ToInt64(v, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
            else if (t == typeof(bool)) sb.Append((bool)v ? "true" : "false");
            else if (t == typeof(float)) sb.Append(Number((double)(float)v, ((float)v).ToString("R", CultureInfo.InvariantCulture)));
            else if (t == typeof(double)) sb.Append(Number((double)v, ((double)v).ToString("R", CultureInfo.InvariantCulture)));
            else if (t == typeof(char)) sb.Append(((int)(char)v).ToString(CultureInfo.InvariantCulture));
            else if (t.IsPrimitive) sb.Append(Convert.ToString(v, CultureInfo.InvariantCulture));
            else if (typeof(Object).IsAssignableFrom(t))
            {
                sb.Append("{\"instanceID\":");
                sb.Append(Object.IsNull((Object)v) ? "0" : ((Object)v).GetHashCode().ToString(CultureInfo.InvariantCulture));
                sb.Append('}');
            }
            else if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>)))
            {
                Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                sb.Append('[');
                bool first = true;
                if (v != null)
                    foreach (object item in (IEnumerable)v)
                    {
                        if (!first) sb.Append(',');
                        first = false;
                        WriteValue(sb, item, et, depth + 1);
                    }
                sb.Append(']');
            }
            else if (depth > 10) sb.Append("{}");
            else
            {
                // The engine has no null for a nested serializable object: it writes a fresh one.
                if (v == null)
                    v = t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                        ? Activator.CreateInstance(t, true)
                        : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
                WriteObject(sb, v, t, depth);
            }
        }

        private static string Number(double d, string text)
        {
            if (double.IsNaN(d) || double.IsInfinity(d)) return "0";
            if (text.IndexOf('.') < 0 && text.IndexOf('E') < 0) text += ".0";
            return text;
        }

        private static void WriteString(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    default:
                        if (c < 0x20) sb.Append("\\u").Append(((int)c).ToString("x4"));
                        else sb.Append(c);
                        break;
                }
            }
            sb.Append('"');
        }
    }
}
