// Replaces the SimpleJSON library's JSONClass: a JSON object keeping its keys in insertion order.
using System;
using System.Collections.Generic;

namespace SimpleJSON
{
    public class JSONClass : JSONNode
    {
        private OrderedDictionary<string, JSONNode> m_Dict = new OrderedDictionary<string, JSONNode>();

        public override JSONNode this[string aKey]
        {
            get
            {
                JSONNode n;
                // A null key gives a lazy node in this stub, unlike the library's JSONClass, whose
                // dictionary lookup throws ArgumentNullException on a null key.
                if (aKey != null && m_Dict.TryGetValue(aKey, out n))
                    return n;
                return new JSONLazyCreator(this, aKey);
            }
            set
            {
                m_Dict[aKey] = value;
            }
        }

        // By position, in the order the keys were added.
        public override JSONNode this[int aIndex]
        {
            get
            {
                if (aIndex < 0 || aIndex >= m_Dict.Count)
                    return null;
                return m_Dict.GetAt(aIndex).Value;
            }
            set
            {
                if (aIndex < 0 || aIndex >= m_Dict.Count)
                    return;
                m_Dict.SetAt(aIndex, value);
            }
        }

        public override int Count { get { return m_Dict.Count; } }

        public override void Add(string aKey, JSONNode aItem)
        {
            if (string.IsNullOrEmpty(aKey))
                aKey = Guid.NewGuid().ToString();
            m_Dict[aKey] = aItem;
        }

        internal override void WriteTo(System.Text.StringBuilder sb)
        {
            sb.Append('{');
            bool first = true;
            foreach (var kv in m_Dict)
            {
                if (!first)
                    sb.Append(',');
                first = false;
                WriteString(sb, kv.Key);
                sb.Append(':');
                if (ReferenceEquals(kv.Value, null))
                    sb.Append("null");
                else
                    kv.Value.WriteTo(sb);
            }
            sb.Append('}');
        }
    }
}
