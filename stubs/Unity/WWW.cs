// Stand-in for UnityEngine.WWW and WWWForm: a real HTTP GET (or POST with a body) through HttpClient.
// Other URLs (file paths, jar:file://) end at once with an error.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		internal static List<WWW> pending = new List<WWW>();
		static readonly HttpClient http = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(30) };
		Task task;
		volatile bool done;
		byte[] data = new byte[0];
		string err;
		public readonly string url;
		public Dictionary<string, string> responseHeaders = new Dictionary<string, string>();

		public WWW(string url) : this(url, (byte[])null, null) { }
		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
		public WWW(string url, byte[] postData) : this(url, postData, null) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			if (url == null || !(url.StartsWith("http://") || url.StartsWith("https://")))
			{
				err = "Couldn't open " + url + ": not supported here";
				done = true;
				return;
			}
			task = Task.Run(() => fetch(postData, headers));
			lock (pending) pending.Add(this);
		}

		async Task fetch(byte[] post, Dictionary<string, string> headers)
		{
			try
			{
				HttpRequestMessage req = new HttpRequestMessage(post == null ? HttpMethod.Get : HttpMethod.Post, url);
				if (post != null)
				{
					req.Content = new ByteArrayContent(post);
					req.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
				}
				if (headers != null)
					foreach (var h in headers)
						if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value) && req.Content != null)
						{
							req.Content.Headers.Remove(h.Key);
							req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
						}
				using (HttpResponseMessage res = await http.SendAsync(req))
				{
					data = await res.Content.ReadAsByteArrayAsync();
					// Only the response's own headers are copied. HttpClient keeps content headers
					// such as Content-Type and Content-Length apart, so they are left out here,
					// whereas Unity's responseHeaders includes them.
					foreach (var h in res.Headers) responseHeaders[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
					if (!res.IsSuccessStatusCode) err = (int)res.StatusCode + " " + res.ReasonPhrase;
				}
			}
			catch (Exception e) { err = e.InnerException != null ? e.InnerException.Message : e.Message; }
			done = true;
		}

		public bool isDone { get { return done; } }
		public string error { get { return done ? err : null; } }
		public byte[] bytes { get { return done ? data : new byte[0]; } }
		public string text
		{
			get
			{
				if (!done) return "";
				string s = Encoding.UTF8.GetString(data);
				return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
			}
		}
		/// <summary>
		/// Always a new blank 2x2 texture, whatever was downloaded, whereas Unity decodes the
		/// fetched image.
		/// </summary>
		public Texture2D texture { get { return new Texture2D(2, 2); } }
		/// <summary>
		/// Does nothing, so the request keeps running, whereas Unity's Dispose aborts a download
		/// still in progress.
		/// </summary>
		public void Dispose() { }


		// a frame waits up to `seconds` real time for a pending request
		internal static void wait_pending(float seconds)
		{
			Task[] tasks;
			lock (pending)
			{
				pending.RemoveAll(w => w.done);
				tasks = pending.ConvertAll(w => w.task).ToArray();
			}
			if (tasks.Length > 0) Task.WaitAny(tasks, (int)(seconds * 1000));
		}
	}

	public class WWWForm
	{
		StringBuilder body = new StringBuilder();
		public Dictionary<string, string> headers = new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } };
		public void AddField(string field, string value)
		{
			if (body.Length > 0) body.Append('&');
			body.Append(Uri.EscapeDataString(field)).Append('=').Append(Uri.EscapeDataString(value ?? ""));
		}
		public void AddField(string field, int value) { AddField(field, value.ToString()); }
		public byte[] data { get { return Encoding.UTF8.GetBytes(body.ToString()); } }
	}
}
