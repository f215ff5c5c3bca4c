// Stand-in for the JSONObject plug-in, a small working replacement: a JSON value tree (objects keep
// their keys in order). Parsing is handed to System.Text.Json; Print writes JSON that parses back.
// Text that is not JSON gives a NULL object.
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

public class JSONObject
{
	public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

	public Type type = Type.NULL;
	public List<JSONObject> list = new List<JSONObject>();
	public List<string> keys = new List<string>();
	public string str;
	public float n;
	public bool b;

	public float f { get { return n; } }
	public int Count { get { return list.Count; } }

	public JSONObject() { }

	public JSONObject(Type t) { type = t; }

	public JSONObject(string json) : this(json, -2, false, false) { }

	/// <summary>maxDepth, storeExcessLevels and strict are taken and ignored: every level is read.</summary>
	public JSONObject(string json, int maxDepth, bool storeExcessLevels, bool strict)
	{
		try
		{
			using (JsonDocument doc = JsonDocument.Parse(json ?? ""))
				Read(doc.RootElement);
		}
		catch (JsonException)
		{
			type = Type.NULL;
		}
	}

	private void Read(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.Object:
				type = Type.OBJECT;
				foreach (JsonProperty p in e.EnumerateObject())
				{
					JSONObject child = new JSONObject();
					child.Read(p.Value);
					keys.Add(p.Name);
					list.Add(child);
				}
				break;
			case JsonValueKind.Array:
				type = Type.ARRAY;
				foreach (JsonElement item in e.EnumerateArray())
				{
					JSONObject child = new JSONObject();
					child.Read(item);
					list.Add(child);
				}
				break;
			case JsonValueKind.String: type = Type.STRING; str = e.GetString(); break;
			case JsonValueKind.Number: type = Type.NUMBER; n = float.Parse(e.GetRawText(), NumberStyles.Float, CultureInfo.InvariantCulture); break;
			case JsonValueKind.True: type = Type.BOOL; b = true; break;
			case JsonValueKind.False: type = Type.BOOL; b = false; break;
			default: type = Type.NULL; break;
		}
	}

	public JSONObject this[string name] { get { return GetField(name); } }
	public JSONObject this[int index] { get { return list[index]; } }

	/// <summary>The field's value, null when there is none.</summary>
	public JSONObject GetField(string name)
	{
		int i = type == Type.OBJECT ? keys.IndexOf(name) : -1;
		return i < 0 ? null : list[i];
	}

	public void Add(JSONObject obj)
	{
		if (type == Type.NULL) type = Type.ARRAY;
		list.Add(obj);
	}

	/// <summary>Adds a field to an object (a NULL object becomes one); on an array it appends the value.</summary>
	public void AddField(string name, JSONObject obj)
	{
		if (type == Type.NULL) type = Type.OBJECT;
		if (type == Type.OBJECT) keys.Add(name);
		list.Add(obj);
	}

	public void AddField(string name, string val) { AddField(name, new JSONObject(Type.STRING) { str = val }); }
	public void AddField(string name, float val) { AddField(name, new JSONObject(Type.NUMBER) { n = val }); }
	public void AddField(string name, int val) { AddField(name, (float)val); }
	public void AddField(string name, bool val) { AddField(name, new JSONObject(Type.BOOL) { b = val }); }

	public void SetField(string name, JSONObject obj)
	{
		RemoveField(name);
		AddField(name, obj);
	}

	public void SetField(string name, string val) { SetField(name, new JSONObject(Type.STRING) { str = val }); }
	public void SetField(string name, float val) { SetField(name, new JSONObject(Type.NUMBER) { n = val }); }
	public void SetField(string name, int val) { SetField(name, (float)val); }
	public void SetField(string name, bool val) { SetField(name, new JSONObject(Type.BOOL) { b = val }); }

	public void RemoveField(string name)
	{
		int i = type == Type.OBJECT ? keys.IndexOf(name) : -1;
		if (i < 0) return;
		keys.RemoveAt(i);
		list.RemoveAt(i);
	}

	private static readonly JsonSerializerOptions StringOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

	public string Print(bool pretty = false)
	{
		StringBuilder sb = new StringBuilder();
		Print(sb, pretty, 0);
		return sb.ToString();
	}

	private void Print(StringBuilder sb, bool pretty, int depth)
	{
		switch (type)
		{
			case Type.STRING: sb.Append(JsonSerializer.Serialize(str ?? "", StringOptions)); break;
			case Type.NUMBER:
				sb.Append(float.IsNaN(n) || float.IsInfinity(n) ? "null" : n.ToString(CultureInfo.InvariantCulture));
				break;
			case Type.BOOL: sb.Append(b ? "true" : "false"); break;
			case Type.OBJECT:
			case Type.ARRAY:
				bool obj = type == Type.OBJECT;
				sb.Append(obj ? '{' : '[');
				for (int i = 0; i < list.Count; i++)
				{
					if (i > 0) sb.Append(',');
					if (pretty) sb.Append('\n').Append('\t', depth + 1);
					if (obj) sb.Append(JsonSerializer.Serialize(keys[i], StringOptions)).Append(pretty ? ": " : ":");
					list[i].Print(sb, pretty, depth + 1);
				}
				if (pretty && list.Count > 0) sb.Append('\n').Append('\t', depth);
				sb.Append(obj ? '}' : ']');
				break;
			default: sb.Append("null"); break;
		}
	}

	public override string ToString() { return Print(); }
}
