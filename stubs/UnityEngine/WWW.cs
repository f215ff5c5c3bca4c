// Stand-in for the engine's WWW and WWWForm: real HTTP through HttpClient (GET, or a multipart POST
// when a form is given). The request is sent without blocking when the WWW is created; it is done no
// sooner than the next frame, when the reply is waited for. Setting WWW_SERVER (like
// http://127.0.0.1:8765) replaces scheme, host and port of every request, so the addresses the code
// names reach the server stand-in on this machine.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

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
		private readonly Task<HttpResponseMessage> _request;
		private readonly int _frame = Engine.FrameCount;
		private bool _done;
		private string _error;
		private byte[] _bytes;
		public string url { get; private set; }
		public bool isDone { get { if (!_done && Engine.FrameCount > _frame) Finish(); return _done; } }
		public string error { get { return isDone ? _error : null; } }
		public byte[] bytes { get { return isDone ? _bytes : null; } }
		public string text { get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); } }
		public float progress { get { return isDone ? 1f : 0f; } }

		public WWW(string url) : this(url, (WWWForm)null) { }
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			Uri target = Rewrite(url);
			_request = form == null ? Client.GetAsync(target) : Client.PostAsync(target, form.content);
		}

		private void Finish()
		{
			try
			{
				HttpResponseMessage response = _request.Result;
				_bytes = response.Content.ReadAsByteArrayAsync().Result;
				if (!response.IsSuccessStatusCode) _error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				_error = (e.InnerException ?? e).Message;
				_bytes = new byte[0];
			}
			_done = true;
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
