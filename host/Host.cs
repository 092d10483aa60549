// The host: plays the engine's part. It registers the scenes (Scenes.cs), loads scene 0, and turns
// each typed command into what the engine would do, then runs a frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
	static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

	/// <summary>A clean engine with the scenes registered; the first scene goes on to the given one.</summary>
	public static void Start(string scene, string prefsPath)
	{
		Engine.Reset(prefsPath);
		Scenes.Register();
		if (scene != null) GameConstants.currentScene = scene;
		SceneManager.LoadScene(Engine.SceneAt(0));
		Engine.Frame();
	}

	public static void Run(string line)
	{
		string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		int frames = 1;
		switch (w[0])
		{
			case "tap": Tap(Get(w[1]), w[2], w.Skip(3).ToArray()); break;
			case "key": Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); break;
			case "axis": Input.SetAxis(string.Join(" ", w, 1, w.Length - 2), Num(w[w.Length - 1])); break;
			case "touch": Engine.Touch(Get(w[1]), Get(w[2])); break;
			case "place": Get(w[1]).transform.position = new Vector3(Num(w[2]), Num(w[3]), Num(w[4])); break;
			case "spawn":
				Vector3 at = w.Length > 4 ? new Vector3(Num(w[2]), Num(w[3]), Num(w[4])) : Vector3.zero;
				UnityEngine.Object.Instantiate(Scenes.prefabs[w[1]], at, Quaternion.identity);
				break;
			case "gui": GUI.clicked = line.Substring(4).Trim(); break;
			case "wait": frames = Math.Max(1, (int)Math.Round(Num(w[1]) / Engine.FrameTime)); break;
			case "show": Console.Write(w.Length > 1 ? Show(Get(w[1]), "") : ShowScene()); break;
			default: throw new ArgumentException("unknown command: " + w[0]);
		}
		for (int i = 0; i < frames; i++) Engine.Frame();
	}

	static float Num(string s) { return float.Parse(s, Inv); }

	/// <summary>An object by its path from a root object, inactive ones included.</summary>
	public static GameObject Get(string path)
	{
		int slash = path.IndexOf('/');
		string rootName = slash < 0 ? path : path.Substring(0, slash);
		GameObject root = Engine.Roots().Find(go => go.name == rootName);
		Transform t = root == null ? null : slash < 0 ? root.transform : root.transform.Find(path.Substring(slash + 1));
		if (t == null) throw new ArgumentException("no object " + path);
		return t.gameObject;
	}

	/// <summary>What a UI button does: calls the method that takes as many parameters as are typed on the object's components.</summary>
	static void Tap(GameObject target, string method, string[] args)
	{
		bool found = false;
		foreach (MonoBehaviour mb in target.GetComponents<MonoBehaviour>())
		{
			MethodInfo m = mb.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
			if (m == null) continue;
			found = true;
			ParameterInfo[] parameters = m.GetParameters();
			Engine.Call(mb, method, args.Select((arg, i) => Arg(parameters[i].ParameterType, arg)).ToArray());
		}
		if (!found) throw new ArgumentException("no method " + method + " on " + target.name);
	}

	static object Arg(Type type, string arg)
	{
		if (type == typeof(GameObject)) return Get(arg);
		if (typeof(Component).IsAssignableFrom(type)) return Get(arg).GetComponent(type);
		if (type.IsEnum) return Enum.Parse(type, arg);
		return Convert.ChangeType(arg, type, Inv);
	}

	static string ShowScene()
	{
		string s = "scene " + Engine.sceneName + "\n";
		foreach (GameObject go in Engine.Roots()) s += "  " + go.name + (go.activeSelf ? "" : " (inactive)") + "\n";
		return s;
	}

	/// <summary>The object and its children: whether each is active, and its components' plain public fields.</summary>
	public static string Show(GameObject go, string indent)
	{
		string s = indent + go.name + (go.activeSelf ? "" : " (inactive)") + " at " + go.transform.position + "\n";
		foreach (Component c in go.GetComponents<Component>())
		{
			if (c is Transform) continue;
			List<string> parts = new List<string>();
			if (c is Behaviour && !((Behaviour)c).enabled) parts.Add("enabled=False");
			if (c is Image) parts.Add("sprite=" + ((Image)c).sprite);
			if (c is Slider) parts.Add("value=" + ((Slider)c).value.ToString(Inv) + "/" + ((Slider)c).maxValue.ToString(Inv));
			foreach (FieldInfo f in c.GetType().GetFields())
			{
				Type t = f.FieldType;
				if (t.IsPrimitive || t.IsEnum || t == typeof(string))
					parts.Add(f.Name + "=" + Convert.ToString(f.GetValue(c), Inv));
			}
			s += indent + "  - " + c.GetType().Name + (parts.Count > 0 ? ": " + string.Join(", ", parts) : "") + "\n";
		}
		foreach (Transform child in go.transform) s += Show(child.gameObject, indent + "  ");
		return s;
	}
}
