using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using GooglePlayGames;
using Soomla.Store;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Runs the game in the engine stand-in and reads the host's commands. Tests drive this same
/// runner: Run(line) returns what the command printed.
/// </summary>
public class Host
{
	const float FRAME = 1f / 60f;
	static Action<Scene> builder;
	readonly StringBuilder output = new StringBuilder();
	readonly int seed;
	readonly string prefs;

	public bool Quit { get; private set; }

	public Host(int seed = 1, string prefs = null)
	{
		this.seed = seed;
		this.prefs = prefs;
	}

	/// <summary>
	/// Resets the engine and the game's static state, makes the kept store object, adds the one
	/// quest and loads Menu.
	/// </summary>
	public string Start()
	{
		return Capture(() => {
			StandIn.Reset();
			ResetStatics(typeof(Manager).Assembly, t => true);
			ResetStatics(typeof(LeanTween).Assembly, t => t.Namespace == null || !t.Namespace.StartsWith("UnityEngine"));
			StandIn.PrefsFile = prefs;
			UnityEngine.Random.InitState(seed);
			if (builder != null) SceneManager.sceneLoaded -= builder;
			builder = scene => Scenes.Build(scene.name);
			SceneManager.sceneLoaded += builder;
			var store = _Singleton<IStoreEvents>.Instance;
			PlayGamesPlatform.Instance.AddQuest("quest_star", "Star collector", "star", 10, "{\"bonusStars\":50}");
			SceneManager.LoadScene("Menu");
			StandIn.Frame(FRAME);
			StandIn.Frame(FRAME);
			Status();
		});
	}

	public string Run(string line)
	{
		return Capture(() => {
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) return;
			switch (words[0]) {
				case "quit": Quit = true; return;
				case "show": StandIn.Print(Format(Show(words[1], words.Length > 2 ? words[2].TrimStart('@') : null))); return;
				case "pref": StandIn.Print(words[1] + " = " + Pref(words[1])); return;
				case "frames": for (int i = 0; i < int.Parse(words[1]); i++) StandIn.Frame(FRAME); break;
				case "click": Click(words); break;
				case "down": Scroll(words[0], 0); StandIn.MouseDown(new Vector3(Number(words[1]), 0, 0)); break;
				case "move": Scroll(words[0], Number(words[1])); StandIn.MouseMove(new Vector3(Number(words[1]), 0, 0)); break;
				case "up": Scroll(words[0], 0); StandIn.MouseUp(); break;
				case "enter": Touch(words[1], "OnTriggerEnter2D"); break;
				case "exit": Touch(words[1], "OnTriggerExit2D"); break;
				default: StandIn.Print("unknown command: " + words[0]); return;
			}
			StandIn.Frame(FRAME);
			Quit |= StandIn.QuitRequested;
			Status();
		});
	}

	string Capture(Action action)
	{
		output.Clear();
		var before = StandIn.Output;
		StandIn.Output = text => output.Append(text).Append('\n');
		try {
			action();
		} catch (Exception e) {
			if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			StandIn.Print("error: " + e.Message);
		} finally {
			StandIn.Output = before;
		}
		return output.ToString();
	}

	static void Status()
	{
		int stars = SoomlaStore.Initialized ? IStore.GetBalance(IStoreIDS.VIRTUAL_CURRENCY) : 0;
		string line = "[" + SceneManager.GetActiveScene().name + "] score " + ScoreManager.score
			+ " | best " + PlayerPrefs.GetInt("key_hs") + " | stars " + stars;
		Notification n = Notification.Notify;
		if (n && n.isOpened) {
			line += " | popup " + n.CURRENT_ACTION + ": " + n.UIPopUpTitle.text + " / " + n.UIPopUpDescription.text;
		}
		StandIn.Print(line);
	}

	/// <summary>
	/// A button tap: the public method of the first active component of the type (or of the one on
	/// the object named after @), or a static method, with the words converted to its parameters.
	/// </summary>
	static void Click(string[] words)
	{
		string target = words.Length > 2 && words[words.Length - 1].StartsWith("@") ? words[words.Length - 1].Substring(1) : null;
		string[] args = words.Skip(2).Take(words.Length - 2 - (target == null ? 0 : 1)).ToArray();
		int dot = words[1].LastIndexOf('.');
		Type type = FindType(words[1].Substring(0, dot));
		MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance | BindingFlags.FlattenHierarchy)
			.First(m => m.Name == words[1].Substring(dot + 1) && m.GetParameters().Length == args.Length);
		object self = method.IsStatic ? null : Find(type, target);
		if (!method.IsStatic && self == null) {
			StandIn.Print("no active " + type.Name + (target == null ? "" : " on " + target));
			return;
		}
		ParameterInfo[] parameters = method.GetParameters();
		object[] values = new object[args.Length];
		for (int i = 0; i < args.Length; i++) {
			Type p = parameters[i].ParameterType;
			values[i] = p.IsEnum ? Enum.Parse(p, args[i]) : Convert.ChangeType(args[i], p, CultureInfo.InvariantCulture);
		}
		method.Invoke(self, values);
	}

	/// <summary>
	/// The engine's scroll view in the Level scene: its event triggers start and end the carousel's
	/// drag, and while the finger is down the panel follows it at 100 panel units a world unit.
	/// </summary>
	static void Scroll(string command, float x)
	{
		ScrollRectSnap snap = ScrollRectSnap.instance;
		if (!snap) return;
		RectTransform panel = snap.itemView.GetComponent<RectTransform>();
		if (command == "down") snap.StartDragging();
		if (command == "move" && Input.GetMouseButton(0)) {
			panel.anchoredPosition = new Vector2(panel.anchoredPosition.x + (x - Input.mousePosition.x) * 100, panel.anchoredPosition.y);
		}
		if (command == "up") snap.EndDragging();
	}

	/// <summary>
	/// The player touches or leaves the first active object tagged so, else the first one.
	/// </summary>
	static void Touch(string tag, string message)
	{
		var tagged = StandIn.Objects.Where(o => o.CompareTag(tag)).ToList();
		GameObject other = tagged.FirstOrDefault(o => o.activeInHierarchy) ?? tagged.FirstOrDefault();
		PlayerMovement player = PlayerMovement.Instance;
		if (other == null || !player || !player.gameObject.activeInHierarchy) {
			StandIn.Print("no contact");
			return;
		}
		player.gameObject.SendMessage(message, other.GetComponent<Collider2D>());
	}

	static object Show(string path, string objectName)
	{
		string[] names = path.Split('.');
		Type type = FindType(names[0]);
		object value = null;
		for (int i = 1; i < names.Length; i++) {
			Type on = i == 1 ? type : value?.GetType();
			if (on == null) return null;
			const BindingFlags ALL = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance | BindingFlags.FlattenHierarchy;
			MemberInfo member = on.GetMember(names[i], ALL).FirstOrDefault(m => m is FieldInfo || m is PropertyInfo);
			if (member == null) return "no member " + names[i];
			bool isStatic = member is FieldInfo f ? f.IsStatic : ((PropertyInfo)member).GetGetMethod(true).IsStatic;
			object self = i == 1 && !isStatic ? (objectName != null ? Find(type, objectName) : Find(type, null) ?? Find(type, "")) : value;
			if (!isStatic && self == null) return null;
			value = member is FieldInfo field ? field.GetValue(self) : ((PropertyInfo)member).GetValue(self);
		}
		return value;
	}

	static string Format(object value)
	{
		if (value is Text text) return text.text;
		if (value is GameObject go) return go.name + (go.activeSelf ? " active" : " inactive");
		if (value is UnityEngine.Object o && !o) return "null";
		return value == null ? "null" : Convert.ToString(value, CultureInfo.InvariantCulture);
	}

	static string Pref(string key)
	{
		if (!PlayerPrefs.HasKey(key)) return "(none)";
		string s = PlayerPrefs.GetString(key, "");
		if (s != "") return s;
		float f = PlayerPrefs.GetFloat(key, 0);
		return f != 0 ? f.ToString(CultureInfo.InvariantCulture) : PlayerPrefs.GetInt(key, 0).ToString();
	}

	static Component Find(Type type, string objectName)
	{
		var found = StandIn.Objects
			.Where(o => objectName == null ? o.activeInHierarchy : objectName == "" || o.name == objectName)
			.Select(o => o.GetComponent(type)).Where(c => c);
		return found.FirstOrDefault();
	}

	static Type FindType(string name)
	{
		foreach (var asm in new[] { typeof(Manager).Assembly, typeof(LeanTween).Assembly }) {
			Type t = asm.GetTypes().FirstOrDefault(x => x.Name == name || x.FullName == name);
			if (t != null) return t;
		}
		throw new ArgumentException("no type " + name);
	}

	static float Number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Puts every static field of the chosen types back to the value it had when the first run
	/// began, so that a new run (a test) starts as a fresh program does.
	/// </summary>
	static void ResetStatics(Assembly asm, Func<Type, bool> which)
	{
		foreach (Type t in asm.GetTypes()) {
			if (!which(t) || t.ContainsGenericParameters || t.IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute))) continue;
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
				if (f.IsLiteral || f.IsInitOnly) continue;
				if (!initial.ContainsKey(f)) initial[f] = Copy(f.GetValue(null));
				f.SetValue(null, Copy(initial[f]));
			}
		}
	}

	/// <summary>
	/// Arrays and collections are copied, so that what a run adds to them is not kept.
	/// </summary>
	static object Copy(object value)
	{
		if (value is Array array) return array.Clone();
		return value?.GetType().Namespace == "System.Collections.Generic" ? Activator.CreateInstance(value.GetType(), value) : value;
	}

	static readonly Dictionary<FieldInfo, object> initial = new Dictionary<FieldInfo, object>();
}
