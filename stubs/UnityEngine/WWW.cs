// Stand-in for the Unity engine: WWW. Real HTTP for http(s) URLs and files for file URLs; the request completes
// when it is made, so a coroutine that waits for it goes on at the next frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };

		readonly byte[] m_Bytes = new byte[0];

		public WWW(string url) : this(url, null, null) { }

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			responseHeaders = new Dictionary<string, string>();
			try
			{
				var uri = new Uri(url);
				if (uri.IsFile)
				{
					m_Bytes = File.ReadAllBytes(uri.LocalPath);
					return;
				}
				var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, uri);
				if (postData != null) request.Content = new ByteArrayContent(postData);
				if (headers != null)
					foreach (var h in headers)
						if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null) request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
				using (var response = s_Client.Send(request))
				{
					m_Bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
					foreach (var h in response.Headers.Concat(response.Content.Headers)) responseHeaders[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
					responseHeaders["STATUS"] = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
					if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}

		public string url { get; }

		public bool isDone { get { return true; } }

		public string error { get; }

		public byte[] bytes { get { return m_Bytes; } }

		public string text { get { return Encoding.UTF8.GetString(m_Bytes); } }

		public Dictionary<string, string> responseHeaders { get; }

		public Texture2D texture { get { var t = new Texture2D(2, 2); t.LoadImage(m_Bytes); return t; } }

		public void LoadImageIntoTexture(Texture2D tex) { tex.LoadImage(m_Bytes); }

		/// <summary>
		/// Does nothing in this stub; Unity's Dispose aborts an unfinished download and frees its
		/// resources.
		/// </summary>
		public void Dispose() { }

		public static string EscapeURL(string s) { return Uri.EscapeDataString(s).Replace("%20", "+"); }

		public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s.Replace("+", " ")); }
	}
}
