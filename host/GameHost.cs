// The engine player's part: starts the server stand-in, registers the two scenes, loads the
// loading scene and runs frames, and takes a player's commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public sealed class GameHost : IDisposable
{
	/// <summary>
	/// Launch reads these once. When serverUrl is null, Launch starts a GameServer on
	/// serverDataFolder; when serverUrl is set, serverDataFolder goes unused.
	/// </summary>
	public sealed class Options
	{
		public string dataFolder = "player-data";
		public string serverDataFolder = GameServer.DefaultDataFolder;
		public string serverUrl;
		/// <summary>
		/// Any value other than iphone5, ipad or android falls to Launch's default branch, so
		/// "iphone" and unknown names both give an iPhone4S.
		/// </summary>
		public string device = "iphone";
		public bool storeReady = true;
	}

	/// <summary>
	/// Run returns this for an empty line, an unknown word such as "help", or a known word with the
	/// wrong number of words.
	/// </summary>
	const string Help = "commands: tap X Z | click [WINDOW/]BUTTON | shake | trigger OBJECT TAG | hit OBJECT NAME | "
		+ "send OBJECT METHOD [VALUE] | wait SECONDS | net on|off | show | quit";

	readonly Options options;
	readonly Action<string> write;
	/// <summary>
	/// Null when Options.serverUrl was given; Dispose only disposes it when it was started here.
	/// </summary>
	GameServer server;

	public GameHost(Options options, Action<string> write)
	{
		this.options = options;
		this.write = write;
	}

	/// <summary>
	/// Set either by the quit command or the first time Execute sees Application.isQuitting.
	/// Program's read loop stops on it.
	/// </summary>
	public bool HasQuit { get; private set; }
	public GameServer Server { get { return server; } }

	public void Launch()
	{
		// With the invariant culture, numbers parsed from commands and numbers joined into text
		// use "." whatever the machine's locale is.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Every log line goes to write with a "log: " prefix. Execute swaps this sink for the
		// length of one command.
		Debug.sink = line => write("log: " + line);
		Application.persistentDataPath = Path.GetFullPath(options.dataFolder);
		switch (options.device)
		{
			case "iphone5": SetDevice(RuntimePlatform.IPhonePlayer, iPhoneGeneration.iPhone5); break;
			case "ipad": SetDevice(RuntimePlatform.IPhonePlayer, iPhoneGeneration.iPad3Gen); break;
			case "android": SetDevice(RuntimePlatform.Android, iPhoneGeneration.Unknown); break;
			default: SetDevice(RuntimePlatform.IPhonePlayer, iPhoneGeneration.iPhone4S); break;
		}
		StoreKitHandler.storeReady = options.storeReady;
		// The ?? on the next line reads server.Url only when serverUrl is null, which is the only
		// case where server was created.
		if (options.serverUrl == null)
			server = new GameServer(options.serverDataFolder);
		Constants.BASE_URL = options.serverUrl ?? server.Url;
		write("server: " + Constants.BASE_URL + ", data: " + Application.persistentDataPath + ", device: " + options.device);
		// The builders are stored under the names that the LoadLevel call and
		// LoadingScene.GAME_SCENE load later.
		Engine.RegisterScene("LoadingScene", Scenes.BuildLoadingScene);
		Engine.RegisterScene(LoadingScene.GAME_SCENE, Scenes.BuildGameScene);
		Engine.Reset();
		Application.LoadLevel("LoadingScene");
		Engine.Frame();
		write(Help);
	}

	static void SetDevice(RuntimePlatform platform, iPhoneGeneration generation)
	{
		Application.platform = platform;
		iPhoneSettings.generation = generation;
	}

	// Runs one command and returns what was printed meanwhile.
	public string Execute(string line)
	{
		// Log lines reach write as they happen and are also gathered here in order. The command's
		// answer comes last in the returned text.
		List<string> printed = new List<string>();
		Action<string> sink = Debug.sink;
		Debug.sink = text => { printed.Add("log: " + text); write("log: " + text); };
		try
		{
			// RemoveEmptyEntries keeps repeated spaces from making empty words, so "tap  3 4" is
			// still three words.
			string answer = Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
			// Quitting is checked after the command has run. The HasQuit guard adds the note only
			// once.
			if (Application.isQuitting && !HasQuit)
			{
				HasQuit = true;
				answer += Environment.NewLine + "the game has quit";
			}
			printed.Add(answer);
			write(answer);
		}
		finally
		{
			// The old sink comes back even when Run throws, for example float.Parse on "tap a b".
			// The exception still propagates to the caller.
			Debug.sink = sink;
		}
		return string.Join(Environment.NewLine, printed);
	}

	string Run(string[] words)
	{
		if (words.Length == 0)
			return Help;
		// The key joins the command word and the word count, so "tap 10 20" becomes "tap/3". A
		// wrong count matches no case and falls to Help.
		switch (words[0] + "/" + words.Length)
		{
			case "tap/3":
				// The position is set before Fire1 is pressed and a frame runs, so that frame
				// reads the tap at X, Z.
				Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
				Input.PressButton("Fire1");
				Engine.Frame();
				return "tapped " + words[1] + " " + words[2];
			case "click/2":
				return Click(words[1]);
			case "shake/1":
				// An upward spike lasting exactly one frame, after which the resting value (0, 0,
				// -1) is put back.
				Input.acceleration = new Vector3(0, 3, 0);
				Engine.Frame();
				Input.acceleration = new Vector3(0, 0, -1);
				return "shaken";
			case "trigger/3":
				return Touch(words[1], words[2], true);
			case "hit/3":
				return Touch(words[1], words[2], false);
			case "send/3":
			case "send/4":
				GameObject target = GameObject.Find(words[1]);
				if (target == null)
					return "no object " + words[1];
				if (words.Length == 4)
					target.SendMessage(words[2], Value(words[3]));
				else
					target.SendMessage(words[2]);
				Engine.Frame();
				return "sent " + words[2] + " to " + words[1];
			case "wait/2":
				Engine.RunFor(Number(words[1]));
				return "waited " + words[1] + " s";
			case "net/2":
				// Any word other than "off" turns the network on, so "net maybe" reports "network
				// on".
				Application.internetReachability = words[1] == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
				return "network " + (words[1] == "off" ? "off" : "on");
			case "show/1":
				return Show();
			case "quit/1":
				PlayerPrefs.Save();
				HasQuit = true;
				return "bye";
			default:
				return Help;
		}
	}

	static float Number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Tries int first, so "5" becomes int 5, "2.5" becomes float 2.5 and "abc" stays a string.
	/// </summary>
	static object Value(string word)
	{
		if (int.TryParse(word, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i))
			return i;
		if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float f))
			return f;
		return word;
	}

	static List<GameObject> Visible()
	{
		// activeInHierarchy leaves out the children of inactive windows, even when the children
		// themselves are active.
		return Engine.Objects().Where(o => o.activeInHierarchy).ToList();
	}

	static string Window(GameObject o)
	{
		// The search starts at the parent and stops at the nearest UIPanel. A close-btn under the
		// Menu panel gives "Menu/close-btn"; with no panel above, only the name is returned.
		for (Transform t = o.transform.parent; t != null; t = t.parent)
			if (t.gameObject.GetComponent<UIPanel>() != null)
				return t.gameObject.name + "/" + o.name;
		return o.name;
	}

	static bool Clickable(GameObject o)
	{
		// A missing collider also counts as clickable. GetMethod with these flags also finds a
		// private OnClick.
		return (o.collider == null || o.collider.enabled)
			&& o.GetComponents<MonoBehaviour>().Any(c => c.GetType().GetMethod("OnClick", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null);
	}

	// NGUI sends "OnClick" to the visible button the player clicked.
	string Click(string path)
	{
		// Only the first and last parts are used, so in "A/B/C" the middle part is ignored.
		string[] parts = path.Split('/');
		string name = parts[parts.Length - 1];
		// The "/" after the window name stops "Menu" from matching a window named "MenuX".
		List<GameObject> found = Visible().Where(o => o.name == name && Clickable(o)
			&& (parts.Length == 1 || Window(o).StartsWith(parts[0] + "/"))).ToList();
		if (found.Count == 0)
			return "no visible button " + path;
		// The window-qualified names let the player repeat the click as WINDOW/BUTTON.
		if (found.Count > 1)
			return "which one: " + string.Join(", ", found.Select(Window));
		found[0].SendMessage("OnClick");
		Engine.Frame();
		return "clicked " + Window(found[0]);
	}

	// A coin or prize entering a trigger, or an object hitting another one.
	string Touch(string objectName, string other, bool trigger)
	{
		GameObject target = GameObject.Find(objectName);
		if (target == null)
			return "no object " + objectName;
		// A trigger always makes a new toucher tagged OTHER. A hit uses the object named OTHER
		// when one exists, and otherwise a temporary untagged one.
		GameObject toucher = trigger ? null : GameObject.Find(other);
		bool made = toucher == null;
		if (made)
		{
			toucher = new GameObject(trigger ? "Touching " + other : other);
			toucher.tag = trigger ? other : "Untagged";
			toucher.AddComponent<Collider>();
			toucher.AddComponent<Rigidbody>();
		}
		if (trigger)
			target.SendMessage("OnTriggerEnter", toucher.collider);
		else
			target.SendMessage("OnCollisionEnter", new Collision(toucher));
		// Only a toucher made here is destroyed, and that happens before the frame runs.
		if (made)
			UnityEngine.Object.Destroy(toucher);
		Engine.Frame();
		return (trigger ? "a " + other + " entered " : other + " hit ") + objectName;
	}

	// Not shrunk away, as the tweens hide a popup.
	static bool Shown(GameObject o)
	{
		// The walk starts at the object itself. One shrunk ancestor is enough to hide it, such as
		// Scenes.Tiny's 0.0001 scale, which is below 0.01.
		for (Transform t = o.transform; t != null; t = t.parent)
			if (t.localScale.x < 0.01f)
				return false;
		return true;
	}

	string Show()
	{
		List<string> lines = new List<string> { "scene: " + Engine.loadedLevel };
		List<GameObject> visible = Visible();
		lines.Add("panels: " + string.Join(", ", visible.Where(o => o.GetComponent<UIPanel>() != null).Select(o => o.name)));
		foreach (GameObject o in visible)
		{
			UILabel label = o.GetComponent<UILabel>();
			// Empty labels are skipped, and newlines become spaces so each label stays on one
			// line.
			if (label != null && label.text.Length > 0 && Shown(o))
				lines.Add("label " + Window(o) + ": " + label.text.Replace("\n", " "));
		}
		// The user stats are read only in the game scene.
		if (Engine.loadedLevel == LoadingScene.GAME_SCENE)
		{
			UserStats stats = GameStateController.GetGameStateController().GetUserStats();
			lines.Add("coins: " + stats.GetCoins() + ", xp: " + stats.GetXp() + ", level: " + stats.GetLevel());
		}
		return string.Join(Environment.NewLine, lines);
	}

	public void Dispose()
	{
		if (server != null)
			server.Dispose();
	}
}
