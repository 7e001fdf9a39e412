// Replaces the SimpleJSON library's parser (JSONNode.Parse): reads JSON text into JSONClass/JSONArray/JSONData nodes.
using System;
using System.Globalization;
using System.Text;

namespace SimpleJSON
{
    internal class JSONParser
    {
        private string s;
        private int pos;

        private JSONParser(string aJSON)
        {
            s = aJSON;
            pos = 0;
        }

        // Empty text gives null; malformed text throws, as the library does.
        public static JSONNode Parse(string aJSON)
        {
            if (aJSON == null)
                return null;
            var p = new JSONParser(aJSON);
            p.SkipWhite();
            if (p.pos >= p.s.Length)
                return null;
            JSONNode node = p.ReadValue();
            p.SkipWhite();
            if (p.pos < p.s.Length)
                throw p.Error("unexpected text after the value");
            return node;
        }

        private Exception Error(string what)
        {
            return new Exception("JSON Parse: " + what + " at " + pos);
        }

        private void SkipWhite()
        {
            while (pos < s.Length && char.IsWhiteSpace(s[pos]))
                pos++;
        }

        private JSONNode ReadValue()
        {
            SkipWhite();
            if (pos >= s.Length)
                throw Error("unexpected end");
            char c = s[pos];
            if (c == '{')
                return ReadObject();
            if (c == '[')
                return ReadArray();
            if (c == '"' || c == '\'')
                return new JSONData(ReadString());
            return ReadToken();
        }

        private JSONNode ReadObject()
        {
            var obj = new JSONClass();
            pos++;
            while (true)
            {
                SkipWhite();
                if (pos >= s.Length)
                    throw Error("unclosed object");
                if (s[pos] == '}')
                {
                    pos++;
                    return obj;
                }
                string key;
                if (s[pos] == '"' || s[pos] == '\'')
                    key = ReadString();
                else
                    key = ReadBare();
                SkipWhite();
                if (pos >= s.Length || s[pos] != ':')
                    throw Error("':' expected");
                pos++;
                obj.Add(key, ReadValue());
                SkipWhite();
                if (pos < s.Length && s[pos] == ',')
                    pos++;
                else if (pos < s.Length && s[pos] != '}')
                    throw Error("',' or '}' expected");
            }
        }

        private JSONNode ReadArray()
        {
            var arr = new JSONArray();
            pos++;
            while (true)
            {
                SkipWhite();
                if (pos >= s.Length)
                    throw Error("unclosed array");
                if (s[pos] == ']')
                {
                    pos++;
                    return arr;
                }
                arr.Add(ReadValue());
                SkipWhite();
                if (pos < s.Length && s[pos] == ',')
                    pos++;
                else if (pos < s.Length && s[pos] != ']')
                    throw Error("',' or ']' expected");
            }
        }

        private string ReadString()
        {
            char quote = s[pos++];
            var sb = new StringBuilder();
            while (true)
            {
                if (pos >= s.Length)
                    throw Error("unclosed string");
                char c = s[pos++];
                if (c == quote)
                    return sb.ToString();
                if (c != '\\')
                {
                    sb.Append(c);
                    continue;
                }
                if (pos >= s.Length)
                    throw Error("unclosed string");
                char e = s[pos++];
                switch (e)
                {
                    case 'n': sb.Append('\n'); break;
                    case 'r': sb.Append('\r'); break;
                    case 't': sb.Append('\t'); break;
                    case 'b': sb.Append('\b'); break;
                    case 'f': sb.Append('\f'); break;
                    case 'u':
                        if (pos + 4 > s.Length)
                            throw Error("bad \\u escape");
                        sb.Append((char)int.Parse(s.Substring(pos, 4), NumberStyles.AllowHexSpecifier));
                        pos += 4;
                        break;
                    default: sb.Append(e); break;
                }
            }
        }

        private string ReadBare()
        {
            int start = pos;
            while (pos < s.Length && s[pos] != ',' && s[pos] != '}' && s[pos] != ']' && s[pos] != ':' && !char.IsWhiteSpace(s[pos]))
                pos++;
            if (pos == start)
                throw Error("value expected");
            return s.Substring(start, pos - start);
        }

        // An unquoted token: a number, true/false or null; anything else is kept as text.
        private JSONNode ReadToken()
        {
            string t = ReadBare();
            if (t == "true" || t == "false")
                return new JSONData(t, JSONData.Kind.Bool);
            // The library keeps an unquoted null as the text "null"; here it becomes a node equal
            // to null.
            if (t == "null")
                return new JSONData(null, JSONData.Kind.Null);
            double d;
            if (double.TryParse(t, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                return new JSONData(t, JSONData.Kind.Number);
            return new JSONData(t);
        }
    }
}
