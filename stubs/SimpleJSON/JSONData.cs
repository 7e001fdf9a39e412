// Replaces the SimpleJSON library's JSONData: a string, number, bool (or parsed null) value.
using System.Globalization;

namespace SimpleJSON
{
    public class JSONData : JSONNode
    {
        internal enum Kind { String, Number, Bool, Null }

        private string m_Data;
        private Kind m_Kind;

        public JSONData(string aData)
        {
            m_Data = aData;
            m_Kind = Kind.String;
        }

        public JSONData(int aData)
        {
            m_Data = aData.ToString(CultureInfo.InvariantCulture);
            m_Kind = Kind.Number;
        }

        public JSONData(float aData)
        {
            m_Data = aData.ToString("R", CultureInfo.InvariantCulture);
            m_Kind = Kind.Number;
        }

        public JSONData(bool aData)
        {
            m_Data = aData ? "true" : "false";
            m_Kind = Kind.Bool;
        }

        // Used by the parser for unquoted tokens.
        internal JSONData(string aData, Kind aKind)
        {
            m_Data = aData;
            m_Kind = aKind;
        }

        internal bool IsNull { get { return m_Kind == Kind.Null; } }

        internal override string Value
        {
            get { return m_Kind == Kind.Null ? null : m_Data; }
            set { m_Data = value; m_Kind = Kind.String; }
        }

        internal override void WriteTo(System.Text.StringBuilder sb)
        {
            // The library quotes every value, numbers and bools too; this stub writes those bare.
            if (m_Kind == Kind.String)
                WriteString(sb, m_Data ?? "");
            else if (m_Kind == Kind.Null)
                sb.Append("null");
            else
                sb.Append(m_Data);
        }
    }
}
