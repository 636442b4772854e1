// Stand-in for the game's server (Constants.BASE_URL, paths /state and /meta): a small HTTP server
// on 127.0.0.1 that answers the methods NetworkHandler posts from its data folder (config.json,
// metadata.json, state.json, offers.json) and from what it was sent, with status 2000. A saved
// game state is what getGameStats returns next for that device; daily challenges are dated from
// today on; a purchase verification always answers unverified.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

public sealed class GameServer : IDisposable
{
	readonly HttpListener listener = new HttpListener();
	readonly string dataFolder;
	readonly Dictionary<string, JsonNode> savedStates = new Dictionary<string, JsonNode>();
	readonly List<JsonObject> received = new List<JsonObject>();
	static readonly JsonSerializerOptions plain = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

	public static string DefaultDataFolder
	{
		get { return Path.Combine(AppContext.BaseDirectory, "server", "data"); }
	}

	public string Url { get; }

	public GameServer(string dataFolder)
	{
		this.dataFolder = dataFolder;
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		Url = "http://127.0.0.1:" + port;
		listener.Prefixes.Add(Url + "/");
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	// The requests received so far, oldest first.
	public List<JsonObject> Received()
	{
		lock (received)
			return new List<JsonObject>(received);
	}

	public void Dispose()
	{
		listener.Close();
	}

	void Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext context;
			try
			{
				context = listener.GetContext();
			}
			catch (Exception)
			{
				return;
			}
			string answer;
			try
			{
				string body = new StreamReader(context.Request.InputStream).ReadToEnd();
				JsonObject request = JsonNode.Parse(body).AsObject();
				lock (received)
					received.Add(request);
				answer = Answer(request).ToJsonString(plain);
			}
			catch (Exception e)
			{
				answer = new JsonObject { ["status"] = 5000, ["message"] = e.Message }.ToJsonString(plain);
			}
			byte[] bytes = Encoding.UTF8.GetBytes(answer);
			context.Response.ContentType = "text/json";
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}
	}

	JsonNode Read(string file)
	{
		return JsonNode.Parse(File.ReadAllText(Path.Combine(dataFolder, file)));
	}

	static JsonObject Ok(JsonNode data)
	{
		return new JsonObject { ["status"] = 2000, ["data"] = data };
	}

	static long Now()
	{
		return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
	}

	JsonObject Answer(JsonObject request)
	{
		string deviceId = (string)request["deviceId"] ?? string.Empty;
		switch ((string)request["method"])
		{
			case "getConfigs":
				JsonObject config = Read("config.json").AsObject();
				config["UpdateParams"] = config["UpdateParams"].ToJsonString(plain);
				config["rateApp"] = config["rateApp"].ToJsonString(plain);
				config["serverTime"] = Now();
				return Ok(config);
			case "getMetadata":
				JsonObject metadata = Read("metadata.json").AsObject();
				foreach (JsonNode challenge in metadata["dailyChallenges"].AsArray())
					challenge["date"] = DateTime.Now.Date.AddDays((int)challenge["day"]).ToString("yyyy-MM-dd");
				return Ok(metadata);
			case "getGameStats":
				JsonNode state;
				lock (savedStates)
					state = savedStates.TryGetValue(deviceId, out JsonNode saved) ? saved.DeepClone() : FirstState(deviceId);
				return new JsonObject { ["status"] = 2000, ["resetState"] = 0, ["player"] = state["player"].DeepClone() };
			case "saveGameStats":
				// The game escapes the quotes of the state it sends as a string.
				string gameState = ((string)request["bodyParams"]["gameState"]).Replace("\\\"", "\"");
				lock (savedStates)
					savedStates[deviceId] = JsonNode.Parse(gameState);
				return Ok(new JsonObject { ["serverTime"] = Now().ToString() });
			case "getUserStats":
				return Ok(new JsonObject { ["coins"] = Read("offers.json")["coins"].DeepClone() });
			case "receiptConsumed":
				return Ok(new JsonObject());
			case "verifyInAppPurchase":
				return Ok(new JsonObject { ["verified"] = false });
			default:
				return new JsonObject { ["status"] = 4004, ["message"] = "unknown method" };
		}
	}

	JsonNode FirstState(string deviceId)
	{
		JsonNode state = Read("state.json");
		state["player"]["player"]["deviceId"] = deviceId;
		state["player"]["player"]["gameId"] = "game-" + deviceId;
		return state;
	}
}
