// Stand-in for the JSONObject asset (global class), as Core/FBLoginLinker.cs uses it on Facebook app
// requests: a parsed JSON value with its kind (type), fields by name (indexer get/set, HasField) and its
// JSON text (ToString; a string value prints quoted). A JSON text is parsed with new JSONObject(text).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

public class JSONObject
{
	public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

	public Type type = Type.NULL;
	public List<JSONObject> list = new List<JSONObject>();
	public List<string> keys = new List<string>();
	public string str;
	public double n;
	public bool b;

	public JSONObject() {
	}

	public JSONObject(string json) {
		int pos = 0;
		Parse(json ?? "null", ref pos);
	}

	public JSONObject this[string key] {
		get {
			int index = keys.IndexOf(key);
			return (type == Type.OBJECT && index >= 0) ? list[index] : null;
		}
		set {
			int index = keys.IndexOf(key);
			if (index >= 0) {
				list[index] = value;
			} else {
				type = Type.OBJECT;
				keys.Add(key);
				list.Add(value);
			}
		}
	}

	public bool HasField(string name) {
		return type == Type.OBJECT && keys.Contains(name);
	}

	public override string ToString() {
		StringBuilder sb = new StringBuilder();
		Write(sb);
		return sb.ToString();
	}

	private void Write(StringBuilder sb) {
		switch (type) {
		case Type.STRING:
			WriteString(sb, str);
			break;
		case Type.NUMBER:
			sb.Append(n.ToString("R", CultureInfo.InvariantCulture));
			break;
		case Type.BOOL:
			sb.Append(b ? "true" : "false");
			break;
		case Type.OBJECT:
			sb.Append('{');
			for (int i = 0; i < list.Count; i++) {
				if (i > 0) sb.Append(',');
				WriteString(sb, keys[i]);
				sb.Append(':');
				WriteValue(sb, list[i]);
			}
			sb.Append('}');
			break;
		case Type.ARRAY:
			sb.Append('[');
			for (int i = 0; i < list.Count; i++) {
				if (i > 0) sb.Append(',');
				WriteValue(sb, list[i]);
			}
			sb.Append(']');
			break;
		default:
			sb.Append("null");
			break;
		}
	}

	private static void WriteValue(StringBuilder sb, JSONObject value) {
		if (value == null) {
			sb.Append("null");
		} else {
			value.Write(sb);
		}
	}

	private static void WriteString(StringBuilder sb, string s) {
		sb.Append('"');
		foreach (char c in s ?? "") {
			switch (c) {
			case '"': sb.Append("\\\""); break;
			case '\\': sb.Append("\\\\"); break;
			case '\n': sb.Append("\\n"); break;
			case '\r': sb.Append("\\r"); break;
			case '\t': sb.Append("\\t"); break;
			default:
				if (c < ' ') {
					sb.Append("\\u").Append(((int) c).ToString("x4"));
				} else {
					sb.Append(c);
				}
				break;
			}
		}
		sb.Append('"');
	}

	private void Parse(string s, ref int pos) {
		SkipSpace(s, ref pos);
		if (pos >= s.Length) {
			throw new FormatException("JSONObject: unexpected end of text");
		}
		char c = s[pos];
		if (c == '{') {
			type = Type.OBJECT;
			pos++;
			SkipSpace(s, ref pos);
			if (pos < s.Length && s[pos] == '}') { pos++; return; }
			while (true) {
				SkipSpace(s, ref pos);
				string key = ParseString(s, ref pos);
				SkipSpace(s, ref pos);
				Expect(s, ref pos, ':');
				JSONObject value = new JSONObject();
				value.Parse(s, ref pos);
				keys.Add(key);
				list.Add(value);
				SkipSpace(s, ref pos);
				if (pos < s.Length && s[pos] == ',') { pos++; continue; }
				Expect(s, ref pos, '}');
				return;
			}
		}
		if (c == '[') {
			type = Type.ARRAY;
			pos++;
			SkipSpace(s, ref pos);
			if (pos < s.Length && s[pos] == ']') { pos++; return; }
			while (true) {
				JSONObject value = new JSONObject();
				value.Parse(s, ref pos);
				list.Add(value);
				SkipSpace(s, ref pos);
				if (pos < s.Length && s[pos] == ',') { pos++; continue; }
				Expect(s, ref pos, ']');
				return;
			}
		}
		if (c == '"') {
			type = Type.STRING;
			str = ParseString(s, ref pos);
			return;
		}
		if (string.CompareOrdinal(s, pos, "true", 0, 4) == 0) { type = Type.BOOL; b = true; pos += 4; return; }
		if (string.CompareOrdinal(s, pos, "false", 0, 5) == 0) { type = Type.BOOL; b = false; pos += 5; return; }
		if (string.CompareOrdinal(s, pos, "null", 0, 4) == 0) { type = Type.NULL; pos += 4; return; }
		int start = pos;
		while (pos < s.Length && "+-0123456789.eE".IndexOf(s[pos]) >= 0) pos++;
		if (pos == start) {
			throw new FormatException("JSONObject: unexpected character '" + c + "' at " + pos);
		}
		type = Type.NUMBER;
		n = double.Parse(s.Substring(start, pos - start), NumberStyles.Float, CultureInfo.InvariantCulture);
	}

	private static string ParseString(string s, ref int pos) {
		Expect(s, ref pos, '"');
		StringBuilder sb = new StringBuilder();
		while (pos < s.Length && s[pos] != '"') {
			char c = s[pos++];
			if (c != '\\') { sb.Append(c); continue; }
			if (pos >= s.Length) break;
			char e = s[pos++];
			switch (e) {
			case 'n': sb.Append('\n'); break;
			case 'r': sb.Append('\r'); break;
			case 't': sb.Append('\t'); break;
			case 'b': sb.Append('\b'); break;
			case 'f': sb.Append('\f'); break;
			case 'u':
				sb.Append((char) int.Parse(s.Substring(pos, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
				pos += 4;
				break;
			default: sb.Append(e); break;
			}
		}
		Expect(s, ref pos, '"');
		return sb.ToString();
	}

	private static void SkipSpace(string s, ref int pos) {
		while (pos < s.Length && char.IsWhiteSpace(s[pos])) pos++;
	}

	private static void Expect(string s, ref int pos, char c) {
		if (pos >= s.Length || s[pos] != c) {
			throw new FormatException("JSONObject: expected '" + c + "' at " + pos);
		}
		pos++;
	}
}
