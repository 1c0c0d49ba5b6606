// The start: does the engine's part. It registers the three scenes, loads scene 0, runs the frames
// and passes on the player's commands, read as lines from standard input (README.md lists them).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

static partial class Program
{
	static void Main()
	{
		// Parsing and printing use the invariant culture, so "wait 0.5" and printed floats use a
		// dot whatever the machine's locale.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.AddScene((int)GameContants.SceneNames.MainMenu, "MainMenu", MainMenu);
		Engine.AddScene((int)GameContants.SceneNames.GamePlay, "GamePlay", GamePlay);
		Engine.AddScene((int)GameContants.SceneNames.Loading, "Loading", Loading);
		// LoadScene only records the index; the Frame that follows builds scene 0 and sends Awake,
		// OnEnable and Start before any command is read.
		UnityEngine.SceneManagement.SceneManager.LoadScene(0);
		Engine.Frame();
		// Reading stops at the end of input, or once Application.Quit has set Engine.quit.
		for (string line; !Engine.quit && (line = Console.ReadLine()) != null; )
		{
			line = line.Trim();
			// Blank lines and lines starting with # are skipped, so a command script can carry
			// comments.
			if (line.Length == 0 || line.StartsWith("#"))
				continue;
			try
			{
				Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
			}
			catch (Exception e)
			{
				// Members are called through reflection, which wraps a script's exception, so the
				// inner message is printed; the loop then goes on with the next line.
				Console.WriteLine("error: " + ((e as TargetInvocationException)?.InnerException ?? e).Message);
			}
		}
	}

	/// <summary>
	/// The handlers that the menu's buttons call (the player buttons' with their number); as a
	/// click would, they run only while their button is shown and interactable.
	/// </summary>
	static readonly Dictionary<string, string> buttons = new Dictionary<string, string>
	{
		{ "MainMenus.GameStart", "GameStartButton" },
		{ "MainMenus.SelectPlayer", "PlayerButton" },
	};

	static void Run(string[] words)
	{
		switch (words[0])
		{
			case "wait":
				// Seconds become whole frames of 0.05: "wait 1" runs 20 frames, while "wait 0.02"
				// rounds to 0 and runs none.
				for (int frames = (int)Math.Round(float.Parse(words[1]) / Engine.FrameTime); frames > 0 && !Engine.quit; frames--)
					Engine.Frame();
				return;
			case "key":
				// The key counts as pressed for exactly one frame, because Frame clears the keys
				// at its end.
				Engine.Press(Enum.Parse<KeyCode>(words[1]));
				Engine.Frame();
				return;
			case "trigger":
				// Hands the second object's Collider to every OnTriggerEnter handler on the first
				// object.
				Named(words[1]).SendMessage("OnTriggerEnter", Named(words[2]).GetComponent<Collider>());
				return;
			case "spawn":
				if (!Engine.prefabs.ContainsKey(words[1]))
					throw new ArgumentException("no prefab " + words[1]);
				UnityEngine.Object.Instantiate(Engine.prefabs[words[1]]);
				return;
		}
		// Other commands take the form "Type.Member args" or "Object:Type.Member args"; for
		// example, "HUD:HUD.Pause" gives objectName HUD, typeName HUD and memberName Pause.
		string target = words[0], objectName = null;
		if (target.Contains(':'))
		{
			objectName = target.Substring(0, target.IndexOf(':'));
			target = target.Substring(objectName.Length + 1);
		}
		int dot = target.LastIndexOf('.');
		string typeName = dot > 0 ? target.Substring(0, dot) : target, memberName = target.Substring(dot + 1);
		// Types are matched by simple name, first in the game's assembly and then in the engine's,
		// and the first match wins.
		var type = new[] { typeof(HUD).Assembly, typeof(GameObject).Assembly }.SelectMany(a => a.GetTypes()).FirstOrDefault(t => t.Name == typeName);
		if (type == null || dot < 0)
			throw new ArgumentException("no type " + typeName);
		var member = type.GetMember(memberName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy)
			.FirstOrDefault(m => !(m is MethodInfo method) || method.GetParameters().Length == words.Length - 1);
		if (member == null)
			throw new ArgumentException("no member " + target + " taking " + (words.Length - 1) + " arguments");
		if (buttons.TryGetValue(target, out var buttonName))
		{
			// The arguments are joined onto the button name, so "MainMenus.SelectPlayer 2" checks
			// PlayerButton2.
			var button = Named(buttonName + string.Concat(words.Skip(1))).GetComponent<UnityEngine.UI.Button>();
			if (!button.gameObject.activeInHierarchy || !button.interactable)
				throw new ArgumentException(button.name + " can't be clicked now");
		}
		// Without an object name, an instance member runs on every active object that carries the
		// type, with one result line for each.
		var instances = IsStatic(member) ? new object[] { null }
			: objectName != null ? new object[] { Named(objectName).GetComponent(type) ?? throw new ArgumentException("no " + typeName + " on " + objectName) }
			: Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent(type)).Where(c => c != null).ToArray();
		if (instances.Length == 0)
			throw new ArgumentException("no active " + typeName);
		foreach (var instance in instances)
		{
			if (member is MethodInfo method)
			{
				var args = method.GetParameters().Select((p, i) => Convert(words[i + 1], p.ParameterType)).ToArray();
				var result = method.Invoke(instance, args);
				if (method.ReturnType != typeof(void))
					Console.WriteLine(words[0] + " = " + Show(result));
			}
			else
				Console.WriteLine(words[0] + " = " + Show((member as FieldInfo)?.GetValue(instance) ?? (member as PropertyInfo)?.GetValue(instance)));
		}
	}

	static bool IsStatic(MemberInfo member)
	{
		// A property counts as static by its getter.
		return (member as FieldInfo)?.IsStatic ?? (member as MethodInfo)?.IsStatic ?? (member as PropertyInfo)?.GetMethod.IsStatic ?? false;
	}

	static GameObject Named(string name)
	{
		// Engine.Find prefers an active object and falls back to an inactive one of that name that
		// is still in the scene.
		return Engine.Find(name) ?? throw new ArgumentException("no object " + name);
	}

	/// <summary>
	/// Turns a word into a parameter's type, as a button's OnClick hands on its argument.
	/// </summary>
	static object Convert(string word, Type type)
	{
		// A GameObject parameter takes an object's name.
		if (type == typeof(GameObject))
			return Named(word);
		// Enum names parse case-sensitively; other types go through Convert.ChangeType, so a bool
		// parameter takes true or false.
		return type.IsEnum ? Enum.Parse(type, word) : System.Convert.ChangeType(word, type, CultureInfo.InvariantCulture);
	}

	static string Show(object value)
	{
		// A destroyed object equals null through the engine's operator, so it prints as null.
		if (value is UnityEngine.Object obj)
			return obj == null ? "null" : obj.name;
		// Strings are IEnumerable too, but they print whole; other collections print comma-joined,
		// with each item shown the same way.
		if (value is IEnumerable list && !(value is string))
			return string.Join(", ", list.Cast<object>().Select(Show));
		return value?.ToString() ?? "null";
	}
}
