// Stands in for the game's score/ghost/player web server (the *.php endpoints the game's WWW calls
// name), for local runs: HttpListener on http://127.0.0.1:PORT/, all state in memory.
// Usage: GameServer [PORT (default 8765)] [CURRENCY_JSON (default Resources/currency/currency,
// looked for from the working folder upwards)].
// Fields come from the query string and from a POST body (multipart/form-data or urlencoded).
//
//   saveghosttph.php, saveflagbearer.php  POST id, data (ghost bytes), world, mountain, time
//       stores data and time as id's record on that mountain (replacing the old one) -> "ok",
//       or "error: ..." when a field is missing or not a number.
//   getghosttph.php?id=&world=&mountain=  -> the stored ghost bytes, empty when none.
//   getranktph.php?record=&mountain=&id=  -> 1 + number of other players with a lower time on
//       that mountain than record (or, when record is not above 0, than id's stored time; with
//       neither, than no time, so every other player is better).
//   getrecordtph.php?mountain=&record=&id= -> {"above":[...],"below":[...]} of {"id":"..","time":".."}
//       (strings), other players only, both lists in ascending time: "above" the (up to) 10 closest
//       with a lower time, "below" the (up to) 10 first with an equal or higher time; "0" when both
//       are empty.
//   getcurrency.php  -> the currency JSON list the server was started with, "0" when it has none.
//
// Player endpoints (for PlayerService):
//   createplayer.php  POST data = the player's JSON object; gives it the next id (1, 2, ...), stored
//       as its "id" field (a string if "id" was a string, otherwise a number); replies the id as
//       plain text, or "error" when data is not a JSON object.
//   getplayer.php?id=N  -> the stored JSON of player N, or "error" when unknown.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

class Ghost { public int Id; public int World; public float Time; public byte[] Data; }

static class Program
{
	const int AroundCount = 10;
	static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
	static readonly Dictionary<(int mountain, int id), Ghost> ghosts = new Dictionary<(int, int), Ghost>();
	static readonly Dictionary<int, string> players = new Dictionary<int, string>();
	static string currency = "0";

	static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 8765;
		string currencyFile = args.Length > 1 ? args[1] : FindUp(Path.Combine("Resources", "currency", "currency"));
		if (currencyFile != null && File.Exists(currencyFile))
		{
			string text = File.ReadAllText(currencyFile).Trim();
			if (JsonNode.Parse(text) is JsonArray list && list.Count > 0)
				currency = text;
		}

		var listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Console.WriteLine("GameServer listening on http://127.0.0.1:" + port + "/");

		while (true)
		{
			HttpListenerContext ctx = listener.GetContext();
			byte[] reply;
			try { reply = Handle(ctx.Request); }
			catch (Exception e) { reply = Encoding.UTF8.GetBytes("error: " + e.Message); }
			ctx.Response.ContentLength64 = reply.Length;
			ctx.Response.OutputStream.Write(reply, 0, reply.Length);
			ctx.Response.Close();
		}
	}

	static string FindUp(string relative)
	{
		for (var dir = new DirectoryInfo(Directory.GetCurrentDirectory()); dir != null; dir = dir.Parent)
		{
			string path = Path.Combine(dir.FullName, relative);
			if (File.Exists(path)) return path;
		}
		return null;
	}

	static byte[] Handle(HttpListenerRequest req)
	{
		Dictionary<string, byte[]> f = ReadFields(req);
		string Text(string name) => f.TryGetValue(name, out byte[] b) ? Encoding.UTF8.GetString(b).Trim() : null;
		int? Int(string name) => int.TryParse(Text(name), NumberStyles.Integer, Inv, out int v) ? v : null;
		float? Float(string name) => float.TryParse(Text(name), NumberStyles.Float, Inv, out float v) ? v : null;

		string endpoint = req.Url.AbsolutePath.TrimStart('/');
		switch (endpoint)
		{
			case "saveghosttph.php":
			case "saveflagbearer.php":
			{
				int? id = Int("id"), world = Int("world"), mountain = Int("mountain");
				float? time = Float("time");
				if (id == null || world == null || mountain == null || time == null || !f.ContainsKey("data"))
					return Utf8("error: needs id, data, world, mountain and time");
				ghosts[(mountain.Value, id.Value)] = new Ghost { Id = id.Value, World = world.Value, Time = time.Value, Data = f["data"] };
				return Utf8("ok");
			}
			case "getghosttph.php":
			{
				return ghosts.TryGetValue((Int("mountain") ?? 0, Int("id") ?? 0), out Ghost g) ? g.Data : new byte[0];
			}
			case "getranktph.php":
			{
				int mountain = Int("mountain") ?? 0, id = Int("id") ?? 0;
				// A player with no time is ranked below everyone, as getrecordtph lists them.
				float time = PlayerTime(mountain, id, Float("record")) ?? float.MaxValue;
				int better = Others(mountain, id).Count(g => g.Time < time);
				return Utf8((1 + better).ToString(Inv));
			}
			case "getrecordtph.php":
			{
				int mountain = Int("mountain") ?? 0, id = Int("id") ?? 0;
				float time = PlayerTime(mountain, id, Float("record")) ?? float.MaxValue;
				List<Ghost> sorted = Others(mountain, id).OrderBy(g => g.Time).ThenBy(g => g.Id).ToList();
				List<Ghost> above = sorted.Where(g => g.Time < time).ToList();
				above = above.Skip(Math.Max(0, above.Count - AroundCount)).ToList();
				List<Ghost> below = sorted.Where(g => g.Time >= time).Take(AroundCount).ToList();
				if (above.Count == 0 && below.Count == 0) return Utf8("0");
				return Utf8("{\"above\":" + RecordList(above) + ",\"below\":" + RecordList(below) + "}");
			}
			case "getcurrency.php":
				return Utf8(currency);
			case "createplayer.php":
			{
				JsonObject player = (Text("data") is string data && data.Length > 0) ? JsonNode.Parse(data) as JsonObject : null;
				if (player == null) return Utf8("error: data is not a JSON object");
				int newId = players.Count + 1;
				bool idIsString = player["id"] is JsonValue old && old.GetValueKind() == JsonValueKind.String;
				player["id"] = idIsString ? JsonValue.Create(newId.ToString(Inv)) : JsonValue.Create(newId);
				players[newId] = player.ToJsonString(new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping });
				return Utf8(newId.ToString(Inv));
			}
			case "getplayer.php":
				return Utf8(players.TryGetValue(Int("id") ?? 0, out string json) ? json : "error");
		}
		return Utf8("error: unknown endpoint " + endpoint);
	}

	// The time the player is ranked by: the record sent when above 0, else the stored one, else none.
	static float? PlayerTime(int mountain, int id, float? record)
	{
		if (record > 0f) return record;
		return ghosts.TryGetValue((mountain, id), out Ghost g) ? g.Time : null;
	}

	static IEnumerable<Ghost> Others(int mountain, int id) =>
		ghosts.Where(kv => kv.Key.mountain == mountain && kv.Key.id != id).Select(kv => kv.Value);

	static string RecordList(List<Ghost> list) =>
		"[" + string.Join(",", list.Select(g => "{\"id\":\"" + g.Id.ToString(Inv) + "\",\"time\":\"" + g.Time.ToString(Inv) + "\"}")) + "]";

	static byte[] Utf8(string s) => Encoding.UTF8.GetBytes(s);

	// Query string fields, then the POST body's (multipart/form-data or urlencoded), as bytes.
	static Dictionary<string, byte[]> ReadFields(HttpListenerRequest req)
	{
		var fields = new Dictionary<string, byte[]>();
		AddUrlEncoded(fields, req.Url.Query.TrimStart('?'));
		if (!req.HasEntityBody) return fields;

		byte[] body;
		using (var ms = new MemoryStream()) { req.InputStream.CopyTo(ms); body = ms.ToArray(); }
		string type = req.ContentType ?? "";
		if (type.StartsWith("multipart/form-data", StringComparison.OrdinalIgnoreCase))
			AddMultipart(fields, body, Param(type, "boundary"));
		else
			AddUrlEncoded(fields, Encoding.UTF8.GetString(body));
		return fields;
	}

	static void AddUrlEncoded(Dictionary<string, byte[]> fields, string text)
	{
		foreach (string pair in text.Split('&', StringSplitOptions.RemoveEmptyEntries))
		{
			int eq = pair.IndexOf('=');
			string name = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
			string value = eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1));
			fields[name] = Encoding.UTF8.GetBytes(value);
		}
	}

	// Parts are "--boundary\r\n" headers "\r\n\r\n" content, each content ending at "\r\n--boundary".
	static void AddMultipart(Dictionary<string, byte[]> fields, byte[] body, string boundary)
	{
		if (string.IsNullOrEmpty(boundary)) return;
		byte[] delimiter = Encoding.ASCII.GetBytes("\r\n--" + boundary);
		byte[] headerEnd = Encoding.ASCII.GetBytes("\r\n\r\n");
		// Prefixing "\r\n" lets the first boundary be found like the others.
		byte[] data = new byte[body.Length + 2];
		data[0] = (byte)'\r'; data[1] = (byte)'\n';
		Buffer.BlockCopy(body, 0, data, 2, body.Length);

		int pos = IndexOf(data, delimiter, 0);
		while (pos >= 0)
		{
			int start = pos + delimiter.Length;
			if (start + 2 <= data.Length && data[start] == '-' && data[start + 1] == '-') break;
			int headersEnd = IndexOf(data, headerEnd, start);
			int next = headersEnd < 0 ? -1 : IndexOf(data, delimiter, headersEnd + headerEnd.Length);
			if (next < 0) break;
			string headers = Encoding.UTF8.GetString(data, start, headersEnd - start);
			string disposition = headers.Split("\r\n").FirstOrDefault(h => h.StartsWith("Content-Disposition", StringComparison.OrdinalIgnoreCase));
			string name = disposition == null ? null : Param(disposition, "name");
			if (name != null)
			{
				int contentStart = headersEnd + headerEnd.Length;
				fields[name] = data.AsSpan(contentStart, next - contentStart).ToArray();
			}
			pos = next;
		}
	}

	// The value of `key=value` or `key="value"` in a header such as Content-Type or Content-Disposition.
	static string Param(string header, string key)
	{
		foreach (string part in header.Split(';'))
		{
			string p = part.Trim();
			if (p.StartsWith(key + "=", StringComparison.OrdinalIgnoreCase))
				return p.Substring(key.Length + 1).Trim('"');
		}
		return null;
	}

	static int IndexOf(byte[] data, byte[] pattern, int from)
	{
		int i = data.AsSpan(Math.Min(from, data.Length)).IndexOf(pattern);
		return i < 0 ? -1 : i + from;
	}
}
