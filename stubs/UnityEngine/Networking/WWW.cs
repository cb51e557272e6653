// Stand-in for UnityEngine.WWW and WWWForm: real HTTP through HttpClient; an unreachable host gives an error text.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField(string fieldName, int value) { AddField(fieldName, value.ToString()); }
	}

	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		readonly Task<HttpResponseMessage> request;
		byte[] body;
		string failure;
		bool finished;

		public string url { get; private set; }

		public WWW(string url) : this(url, (HttpContent)null) { }
		public WWW(string url, byte[] postData) : this(url, new ByteArrayContent(postData)) { }
		public WWW(string url, WWWForm form) : this(url, new FormUrlEncodedContent(form.fields)) { }

		WWW(string url, HttpContent content)
		{
			this.url = url;
			try { request = content == null ? client.GetAsync(url) : client.PostAsync(url, content); }
			catch (Exception e) { failure = e.Message; finished = true; }
		}

		void Finish()
		{
			if (finished) return;
			finished = true;
			try
			{
				HttpResponseMessage response = request.GetAwaiter().GetResult();
				body = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
				if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e) { failure = e.InnerException?.Message ?? e.Message; }
		}

		public bool isDone { get { if (request != null && request.IsCompleted) Finish(); return finished; } }
		public override bool keepWaiting { get { return !isDone; } }
		/// <summary>
		/// Only 0 or 1 here, unlike Unity, which reports partial download progress.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }
		/// <summary>
		/// Reading error or bytes before the request completes blocks until it completes here,
		/// unlike Unity, which does not wait.
		/// </summary>
		public string error { get { Finish(); return failure; } }
		public byte[] bytes { get { Finish(); return body ?? new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public string data { get { return text; } }
		public Texture2D texture { get { return Texture2D.FromBytes(bytes); } }
		public void Dispose() { }
	}
}

namespace UnityEngine.Networking
{
	// Imported by the ad helper; no member of it is called.
	public static class UnityWebRequest { }
}
