// The start: does the engine's host part. It builds scenes 0 to 4 as objects, loads scene 0, runs frames and takes
// typed clicks from standard input.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	static bool quit;

	public static void Main()
	{
		Application.quitting += () => quit = true;
		start();
		string line;
		while (!quit && (line = Console.ReadLine()) != null)
			execute(line);
	}

	public static void start()
	{
		SceneManager.sceneBuilder = build;
		Application.LoadLevel(0);
		runFrames();
	}

	/// <summary>One typed line: "OBJECT METHOD [INT]" as a button's OnClick, "key KEY", or "show"; then a few frames.</summary>
	public static void execute(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			if (words.Length == 1 && words[0] == "show")
				show();
			else if (words.Length == 2 && words[0] == "key")
				Input.keysDown.Add(Enum.Parse<KeyCode>(words[1]));
			else if (words.Length >= 2)
				click(words[0], words[1], words.Skip(2).Select(int.Parse).ToArray());
		}
		catch (Exception e)
		{
			Console.WriteLine("error: " + (e.InnerException ?? e).Message);
		}
		runFrames();
	}

	static void runFrames()
	{
		for (int frame = 0; frame < 5; frame++)
			PlayerLoop.runFrame();
	}

	/// <summary>Calls the public method (or sets the property, as "enabled 0") on a component of the active object,
	/// and prints what it answers.</summary>
	static void click(string objectName, string method, int[] arguments)
	{
		var target = GameObject.Find(objectName) ?? throw new ArgumentException("no active object " + objectName);
		foreach (var component in target.GetComponents<Component>())
		{
			var type = component.GetType();
			var call = type.GetMethod(method) ?? type.GetProperty(method)?.SetMethod;
			if (call != null)
			{
				var result = call.Invoke(component, call.GetParameters().Select((p, i) => Convert.ChangeType(arguments[i], p.ParameterType)).ToArray());
				if (result != null)
					Console.WriteLine(objectName + " " + method + ": " + result);
				return;
			}
		}
		throw new ArgumentException(objectName + " has no " + method);
	}

	static void show()
	{
		Console.WriteLine("scene " + Application.loadedLevel + ":");
		foreach (var gameObject in GameObject.FindObjectsOfType<GameObject>())
			Console.WriteLine("  " + path(gameObject.transform) + (gameObject.GetComponent<Text>() is Text text ? ": " + text.text : ""));
	}

	static string path(Transform transform) => transform.parent == null ? transform.name : path(transform.parent) + "/" + transform.name;

	#region Scenes
	static GameObject make(string name, GameObject parent = null, bool active = true)
	{
		var gameObject = new GameObject(name);
		if (parent != null)
			gameObject.transform.SetParent(parent.transform);
		gameObject.SetActive(active);
		return gameObject;
	}

	/// <summary>What each scene holds, named as the scripts look it up. Children are made before the components,
	/// so a kept object's copy that destroys itself in Awake takes its children with it.</summary>
	public static void build(int scene)
	{
		if (scene == 0)
		{
			make("MainMenu").AddComponent<MainMenuManager>();
			var ads = make("AdsInAppManager").AddComponent<AdsCalling>();
			ads.BraviTix = true;
			ads.AdmobAndroidBannerID = "admob-banner-id";
			ads.AdmobAndroidInterstitialID = "admob-interstitial-id";
			ads.LeadboltAndroidID = "leadbolt-app-key";
			ads.UnityAndroidID = "unity-game-id";
			make("GlobalGameObject").AddComponent<GlobalGameObject>();
			var sound = make("SoundManager");
			sound.AddComponent<AudioSource>();
			sound.AddComponent<SoundManager>();
			var crossPromotion = make("CrossPromotion");
			var icon = make("CPIcon", crossPromotion);
			crossPromotion.AddComponent<CrossPromotion>().cpIcon = icon;
			popUps();
		}
		else if (scene == 1)
		{
			var levelSelect = make("LevelSelect");
			var statuses = Enumerable.Range(1, 12).Select(i => make("Status" + i, levelSelect)).ToArray();
			foreach (var status in statuses)
				status.AddComponent<Text>();
			levelSelect.AddComponent<LevelSelectManager>().statuses = statuses;
			popUps();
		}
		else if (scene == 2)
		{
			var controlSelect = make("ControlSelect");
			var buttons = Enumerable.Range(1, 3).Select(i => make("Control" + i, controlSelect)).ToArray();
			foreach (var button in buttons)
				make("check", button, button == buttons[0]);
			controlSelect.AddComponent<ControlSelectManager>().controlButtons = buttons;
		}
		else if (scene == 3)
			make("Loading").AddComponent<Loading>();
	}

	static void popUps()
	{
		var manager = make("PopupManager");
		var popUp = make("PopUp", manager, false);
		var popUps = manager.AddComponent<PopUpManager>();
		popUps.popUp = popUp;
		popUps.quitPopUp = make("QuitPopUp", manager, false);
		popUps.popUpHeadingText = make("Heading", popUp).AddComponent<Text>();
		popUps.popUpMessageText = make("Message", popUp).AddComponent<Text>();
	}
	#endregion
}
