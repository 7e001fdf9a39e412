// Replaces the SimpleJSON library's JSONNode (old API): the base node with indexers, typed reads and JSON output.
using System;
using System.Globalization;

namespace SimpleJSON
{
    public class JSONNode
    {
        public virtual JSONNode this[int aIndex] { get { return null; } set { } }

        public virtual JSONNode this[string aKey] { get { return null; } set { } }

        // The node's text, as the typed reads and the string conversion see it.
        internal virtual string Value { get { return ""; } set { } }

        public virtual int Count { get { return 0; } }

        public virtual void Add(string aKey, JSONNode aItem) { }

        public virtual void Add(JSONNode aItem)
        {
            Add("", aItem);
        }

        /// <summary>
        /// Text such as "2.7" falls back to a double parse and truncates to 2 in this stub. The
        /// library's AsInt tries only int.TryParse and gives 0 for that text.
        /// </summary>
        public virtual int AsInt
        {
            get
            {
                string v = Value;
                int i;
                if (int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
                    return i;
                double d;
                if (double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                    return (int)d;
                return 0;
            }
        }

        public virtual float AsFloat
        {
            get
            {
                float f;
                if (float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
                    return f;
                return 0.0f;
            }
        }

        /// <summary>
        /// In this stub, "0" reads as false, and any text that is neither true/false nor a number
        /// also gives false. In the library, any non-empty text that bool.TryParse rejects reads as
        /// true, including "0".
        /// </summary>
        public virtual bool AsBool
        {
            get
            {
                string v = Value;
                bool b;
                if (bool.TryParse(v, out b))
                    return b;
                double d;
                if (double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                    return d != 0;
                return false;
            }
        }

        public virtual JSONArray AsArray { get { return this as JSONArray; } }

        public virtual JSONClass AsObject { get { return this as JSONClass; } }

        // Writes the node as compact JSON.
        public override string ToString()
        {
            var sb = new System.Text.StringBuilder();
            WriteTo(sb);
            return sb.ToString();
        }

        internal virtual void WriteTo(System.Text.StringBuilder sb)
        {
            sb.Append("null");
        }

        internal static void WriteString(System.Text.StringBuilder sb, string s)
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
                        if (c < ' ')
                            sb.Append("\\u").Append(((int)c).ToString("x4"));
                        else
                            sb.Append(c);
                        break;
                }
            }
            sb.Append('"');
        }

        public static implicit operator JSONNode(string s)
        {
            return new JSONData(s);
        }

        public static implicit operator string(JSONNode d)
        {
            return (d == null) ? null : d.Value;
        }

        // A missing key (or a parsed JSON null) compares equal to null.
        public static bool operator ==(JSONNode a, object b)
        {
            if (b == null && (a is JSONLazyCreator || (a is JSONData && ((JSONData)a).IsNull)))
                return true;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(JSONNode a, object b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return ReferenceEquals(this, obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static JSONNode Parse(string aJSON)
        {
            return JSONParser.Parse(aJSON);
        }
    }

    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            return JSONNode.Parse(aJSON);
        }
    }
}
