// Stand-in for the engine's WWW and WWWForm: real HTTP through HttpClient (GET, or a multipart POST
// when a form is given). The request is made when the WWW is created, so it is done by the next
// frame. Setting WWW_SERVER (like http://127.0.0.1:8765) replaces scheme, host and port of every
// request, so the addresses the code names reach the server stand-in on this machine.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public partial class WWWForm
	{
		internal MultipartFormDataContent content = new MultipartFormDataContent();
		public void AddField(string fieldName, string value) { content.Add(new StringContent(value ?? "", Encoding.UTF8), fieldName); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		public void AddBinaryData(string fieldName, byte[] contents) { AddBinaryData(fieldName, contents, fieldName + ".dat"); }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType = "application/octet-stream")
		{
			ByteArrayContent part = new ByteArrayContent(contents ?? new byte[0]);
			part.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(mimeType);
			content.Add(part, fieldName, fileName);
		}
	}

	public partial class WWW : IDisposable
	{
		private static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		public string url { get; private set; }
		public bool isDone { get; private set; }
		public string error { get; private set; }
		public byte[] bytes { get; private set; }
		public string text { get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); } }
		public float progress { get { return isDone ? 1f : 0f; } }

		public WWW(string url) : this(url, (WWWForm)null) { }
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			try
			{
				Uri target = Rewrite(url);
				HttpResponseMessage response = form == null ? Client.GetAsync(target).Result : Client.PostAsync(target, form.content).Result;
				bytes = response.Content.ReadAsByteArrayAsync().Result;
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = (e.InnerException ?? e).Message;
				bytes = new byte[0];
			}
			isDone = true;
		}

		private static Uri Rewrite(string url)
		{
			Uri uri = new Uri(url);
			string server = Environment.GetEnvironmentVariable("WWW_SERVER");
			if (string.IsNullOrEmpty(server)) return uri;
			Uri s = new Uri(server);
			return new UriBuilder(uri) { Scheme = s.Scheme, Host = s.Host, Port = s.Port }.Uri;
		}

		public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
		public void Dispose() { }
	}
}
