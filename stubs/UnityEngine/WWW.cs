// Stand-in for Unity's WWW and WWWForm: the HTTP request is really sent (HttpClient), at once.
// Engine.WwwRedirect (the WWW_REDIRECT environment variable, e.g. http://127.0.0.1:8080) sends
// every request to that server instead, keeping path and query.
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
	}

	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

		public bool isDone { get; private set; }
		public string text { get; private set; }
		public string data { get { return text; } }
		public string error { get; private set; }

		public WWW(string url) : this(url, null) { }

		public WWW(string url, WWWForm form)
		{
			if (!string.IsNullOrEmpty(Engine.WwwRedirect)) url = Engine.WwwRedirect.TrimEnd('/') + new Uri(url).PathAndQuery;
			HttpRequestMessage request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, url);
			if (form != null) request.Content = new FormUrlEncodedContent(form.fields);
			try
			{
				HttpResponseMessage response = client.Send(request);
				text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				text = "";
				error = e.Message;
			}
			isDone = true;
		}
	}
}
