// Stand-in for the game's survey server and the video-info web API: serves on 127.0.0.1, on the
// port given as its argument, from its own data file (data.json):
//   GET  /surveys/get?game_id=ID     the survey for that game, or 404
//   POST /surveys/submit             an answer (form fields), recorded and printed
//   GET  /youtube/v3/videos?...&id=ID  items[0].contentDetails.duration in ISO 8601 (PT1M15S); no items for an unknown id
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

public class StandInServer
{
	readonly HttpListener listener = new HttpListener();
	readonly JsonNode data = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")));

	/// <summary>Each answer posted, as its form fields.</summary>
	public readonly List<Dictionary<string, string>> Answers = new List<Dictionary<string, string>>();

	public static void Main(string[] args)
	{
		new StandInServer(int.Parse(args[0]));
		Console.WriteLine("Serving on http://127.0.0.1:" + args[0]);
		Thread.Sleep(Timeout.Infinite);
	}

	public StandInServer(int port)
	{
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	public void Stop() { listener.Stop(); }

	void Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext context;
			try { context = listener.GetContext(); }
			catch (HttpListenerException) { return; }
			catch (ObjectDisposedException) { return; }
			string body = Answer(context.Request, out int status);
			byte[] bytes = Encoding.UTF8.GetBytes(body);
			context.Response.StatusCode = status;
			context.Response.ContentType = "application/json";
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}
	}

	string Answer(HttpListenerRequest request, out int status)
	{
		status = 200;
		string path = request.Url.AbsolutePath;
		if (request.HttpMethod == "GET" && path == "/surveys/get" && request.QueryString["game_id"] == (string)data["game_id"])
		{
			JsonObject survey = new JsonObject
			{
				["survey_id"] = data["survey_id"].DeepClone(),
				["questions"] = data["questions"].DeepClone(),
				["options"] = data["options"].DeepClone(),
			};
			return survey.ToJsonString();
		}
		if (request.HttpMethod == "POST" && path == "/surveys/submit")
		{
			string form = new StreamReader(request.InputStream).ReadToEnd();
			Dictionary<string, string> fields = form.Split('&', StringSplitOptions.RemoveEmptyEntries)
				.Select(pair => pair.Split('=', 2))
				.ToDictionary(p => WebUtility.UrlDecode(p[0]), p => p.Length > 1 ? WebUtility.UrlDecode(p[1]) : "");
			lock (Answers) Answers.Add(fields);
			Console.WriteLine("Survey answer: " + string.Join(", ", fields.Select(f => f.Key + "=" + f.Value)));
			return "{\"status\":\"ok\"}";
		}
		// Only contentDetails is returned, whatever part is asked for, and no key is checked; the
		// YouTube Data API requires part and an API key or token, and returns only the parts asked
		// for.
		if (request.HttpMethod == "GET" && path == "/youtube/v3/videos")
		{
			JsonNode seconds = data["videos"][request.QueryString["id"] ?? ""];
			JsonArray items = new JsonArray();
			if (seconds != null)
				items.Add(new JsonObject { ["contentDetails"] = new JsonObject { ["duration"] = System.Xml.XmlConvert.ToString(TimeSpan.FromSeconds((int)seconds)) } });
			// The reply carries only items, without the kind, etag and pageInfo fields the API
			// also sends.
			return new JsonObject { ["items"] = items }.ToJsonString();
		}
		status = 404;
		return "{\"error\":\"not found\"}";
	}
}
