// Plays Unity's part, as Unity is not here: builds the scenes that the scripts find by name or have
// wired, loads the scene that SceneManager.LoadScene or a SceneTransition asks for, calls Awake, Start
// and Update, and hands the scripts a user's presses, typing and keys.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using Ricimi;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Host keeps two pieces of shared state. quit is set by Application.Quit and read by the wait
/// command and by Program's input loop. pending holds the scene that a script asked for, and it is
/// loaded only once the caller has returned.
/// </summary>
public static class Host {
	public const float frameTime = 1f / 60f;
	public const string gameScene = "GameScene";
	public static bool quit;
	/// <summary>
	/// SceneManager.LoadScene only stores the name here, and each later request overwrites it, so
	/// only the last request made before Settle runs is loaded.
	/// </summary>
	static string pending;

	/// <summary>
	/// An unknown name makes Load throw KeyNotFoundException after the old scene has already been
	/// cleared, so no objects are left.
	/// </summary>
	static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> {
		{ "SplashScene", () => Add<EmptyManager>("EmptyManager") },
		{ "TitleScene", BuildTitleScene },
		{ gameScene, BuildGameScene },
	};

	/// <summary>
	/// These hooks are installed before Host is first used, so a LoadScene call from a script never
	/// builds a scene while that script is still running.
	/// </summary>
	static Host() {
		SceneManager.loader = name => pending = name;
		Application.quitting += () => quit = true;
	}

	/// <summary>A launch: each [RuntimeInitializeOnLoadMethod] once, then the splash scene.</summary>
	public static void Launch() {
		// quit is reset because a process can launch more than once, and an earlier Quit must not
		// stop the next run.
		quit = false;
		// Every static method marked with the attribute in the scripts' assembly is invoked with
		// no arguments, in the order in which GetTypes returns the types.
		foreach (MethodInfo method in typeof(TitleManager).Assembly.GetTypes()
			.SelectMany(type => type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			.Where(method => method.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute)))) {
			method.Invoke(null, null);
		}
		// A scene that the splash scene asks for during Start is loaded by the Settle at the end
		// of Load.
		Load("SplashScene");
	}

	/// <summary>Destroys the old scene's objects (OnDestroy), builds the new one's, then Awake and Start.</summary>
	public static void Load(string sceneName) {
		// OnDestroy reaches only active objects, and it is sent before the list is cleared, so the
		// old scene's scripts can still find their objects.
		Send("OnDestroy");
		GameObject.scene.Clear();
		// The name is set before the build, so Awake and Start already read the new scene's name.
		Application.loadedLevelName = sceneName;
		scenes[sceneName]();
		// Every active object receives Awake before any object receives Start. Objects that are
		// inactive now are never sent either message, even if they are activated later.
		Send("Awake");
		Send("Start");
		// A LoadScene call made in Awake or Start loads here, through a nested Load that settles
		// in turn.
		Settle();
	}

	public static void Frame(float deltaTime = frameTime) {
		Time.deltaTime = deltaTime;
		Send("Update");
		// The keys are cleared after Update, so a key typed with "key" is seen by exactly one
		// frame's Update.
		Input.keysDown.Clear();
		Settle();
	}

	/// <summary>A typed line; a scene that it asks for is loaded before the next frame.</summary>
	public static void Run(string line) {
		// The line is split at the first space into a command and the rest. For example, "press
		// TitleManager.ToGameScene" gives "press" and "TitleManager.ToGameScene".
		string[] words = line.TrimStart().Split(' ', 2);
		string rest = words.Length > 1 ? words[1] : string.Empty;
		switch (words[0]) {
			case "press":
				// Everything before the first dot is the object name; after it come the method and
				// an optional argument. A line with no dot gives -1, and Substring then throws,
				// which Program catches and prints.
				int dot = rest.IndexOf('.');
				string[] call = rest.Substring(dot + 1).Split(' ', 2);
				// SendMessage converts a text argument to the parameter's type, so "press A.B 3"
				// passes 3 to an int parameter.
				object result = Find(rest.Substring(0, dot)).SendMessage(call[0], call.Length > 1 ? call[1] : null);
				if (result != null) Console.WriteLine(result);
				break;
			case "set":
				string[] target = rest.Split(' ', 2);
				string value = target.Length > 1 ? target[1] : string.Empty;
				// An InputField takes the value as text; otherwise the object must hold a Slider,
				// and "0.5" is parsed with the invariant culture. The Slider fires onValueChanged
				// only when the value actually changes.
				InputField field = Find(target[0]).GetComponent<InputField>();
				if (field != null) field.text = value;
				else Find(target[0]).GetComponent<Slider>().value = float.Parse(value, CultureInfo.InvariantCulture);
				break;
			case "key":
				Input.keysDown.Add(Enum.Parse<KeyCode>(rest));
				break;
			case "wait":
				// Frames of 1/60 s run until their sum reaches the requested seconds, so "wait 1"
				// runs about 60 frames. The loop stops early if a frame quits the application.
				for (float waited = 0; waited < float.Parse(rest, CultureInfo.InvariantCulture) && !quit; waited += frameTime) Frame();
				break;
			case "show":
				Show(Find(rest));
				break;
			default:
				Console.WriteLine("press Object.Method [argument] | set Object value | key Escape | wait seconds | show Object");
				break;
		}
		// A scene asked for by a pressed method is loaded here, before the next frame.
		Settle();
	}

	static GameObject Find(string name) {
		// Unlike GameObject.Find, this also finds inactive objects, so hidden buttons can still be
		// pressed or shown.
		return GameObject.scene.Find(o => o.name == name) ?? throw new ArgumentException("no object " + name + " in " + Application.loadedLevelName);
	}

	static void Show(GameObject o) {
		Console.WriteLine(o.name + (o.activeSelf ? " (active)" : " (inactive)"));
		foreach (Component component in o.components) {
			const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
			// Only members declared on the component's own type are listed, and only those holding
			// value types or strings. Inherited fields such as name, and references to other
			// objects, are left out.
			IEnumerable<string> state = component.GetType().GetFields(flags).Select(f => (f.Name, f.FieldType, f.GetValue(component)))
				.Concat(component.GetType().GetProperties(flags).Select(p => (p.Name, p.PropertyType, p.GetValue(component))))
				.Where(m => m.Item2.IsValueType || m.Item2 == typeof(string))
				.Select(m => m.Item1 + "=" + m.Item3);
			Console.WriteLine("  " + component.GetType().Name + ": " + string.Join(", ", state));
		}
	}

	static void Send(string message) {
		// The snapshot lets a handler create or clear objects without breaking the loop, but
		// objects created during this send do not receive the message.
		foreach (GameObject o in GameObject.scene.ToList()) {
			if (o.activeSelf) o.SendMessage(message);
		}
	}

	static void Settle() {
		if (pending == null) return;
		string next = pending;
		// pending is cleared before loading, so a request made by the new scene's Start is caught
		// by the nested Settle instead of being lost.
		pending = null;
		Load(next);
	}

	static GameObject Make(string name, bool active = true) {
		GameObject o = new GameObject(name);
		o.SetActive(active);
		return o;
	}

	static T Add<T>(string name, bool active = true) where T : Component, new() {
		return Make(name, active).AddComponent<T>();
	}

	static GameObject PlayButton(string name, bool active) {
		SceneTransition transition = Add<SceneTransition>(name, active);
		transition.scene = gameScene;
		transition.gameObject.AddComponent<AudioSource>();
		return transition.gameObject;
	}

	/// <summary>
	/// The text object is made separately from its button, which starts inactive.
	/// </summary>
	static GameObject HistoryButton(int number) {
		Add<Text>("HistoryButtonText" + number);
		return Make("HistoryButton" + number, false);
	}

	/// <summary>
	/// Objects are created in the order in which they will receive Awake and Start. The references
	/// set here are in place before those messages are sent.
	/// </summary>
	static void BuildTitleScene() {
		GameObject gameId = Add<GameId>("GameId").gameObject;
		Add<GameDirector>("GameDirector");
		Add<Text>("RateText");
		Add<InputField>("NameInputField").textComponent = Add<Text>("NameText");
		Add<InputField>("RoomInputField");
		Add<AudioSource>("BubbleButtonSound");
		Add<AudioSource>("ButtonSound");
		Add<AudioSource>("MainSoundScript");
		Add<DOTweenAnimation>("SettingPanel");
		Make("CloseButton");

		TitleManager title = Add<TitleManager>("TitleManager");
		title.nameBackPanel = Make("NameBackPanel", false);
		title.namePanel = Make("NamePanel");
		title.titleText1 = Add<TextMeshProUGUI>("TitleText1").gameObject;
		title.titleText2 = Add<TextMeshProUGUI>("TitleText2").gameObject;
		title.playButton = PlayButton("PlayButton", true);
		title.playButtoniPad = PlayButton("PlayButtoniPad", false);
		title.rankingButton = Add<AudioSource>("RankingButton").gameObject;
		title.reviewButton = Make("ReviewButton");

		FriendMatchInfo friend = Add<FriendMatchInfo>("FriendMatchInfo");
		friend.historyButton1 = HistoryButton(1);
		friend.historyButton2 = HistoryButton(2);
		friend.historyButton3 = HistoryButton(3);
		friend.friendTextJap1 = Make("FriendTextJap1");
		friend.friendTextJap2 = Make("FriendTextJap2");
		friend.friendTextJap3 = Make("FriendTextJap3");
		friend.friendTextEn1 = Make("FriendTextEn1");
		friend.friendTextEn2 = Make("FriendTextEn2");

		SettingViewDirector setting = Add<SettingViewDirector>("SettingViewDirector");
		setting.bgmVolumeSlider = Add<Slider>("BGMSlider");
		// The sliders call the director's handlers only through a change of value.
		setting.bgmVolumeSlider.onValueChanged = setting.BGMSliderValueChanged;
		setting.soundVolumeSlider = Add<Slider>("SoundSlider");
		setting.soundVolumeSlider.onValueChanged = setting.SoundSliderValueChanged;
		setting.priceTitle = Add<Text>("PriceTitle");
		setting.restoreTitle = Add<Text>("RestoreTitle");
		setting.purchaseRemoveadsButton = Make("PurchaseRemoveadsButton");
		setting.restoreButton = Make("RestoreButton");

		// BanCheck is given the GameId object made at the top of this scene.
		Add<BanCheck>("BanCheck").gameId = gameId;
		Add<VersionChecker>("VersionChecker");
	}

	static void BuildGameScene() {
		Add<AnimalGenerator>("AnimalGenerator");
		Add<Camera>("Main Camera").gameObject.AddComponent<CameraController>();
	}
}
