// What every test shares: a clean engine, the game's static state as it was at the first start,
// PlayerPrefs on an empty file, and the host's commands as the one way in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
	static Dictionary<FieldInfo, object> statics;
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected Play()
	{
		if (statics == null)
		{
			statics = new Dictionary<FieldInfo, object>();
			foreach (Type t in typeof(GameConstants).Assembly.GetTypes())
				if (t.Namespace == null && !t.IsGenericTypeDefinition)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
						if (!f.IsLiteral && !f.IsInitOnly) statics[f] = Copy(f.GetValue(null));
		}
		foreach (KeyValuePair<FieldInfo, object> s in statics) s.Key.SetValue(null, Copy(s.Value));
		Console.SetOut(output);
	}

	static object Copy(object v) { return v is Array ? ((Array)v).Clone() : v; }

	/// <summary>The README's start, going on to the given scene, run until that scene has started;
	/// PlayerPrefs saved by an earlier run, as "key=value" lines, are read back.</summary>
	protected void Start(string scene = null, params string[] savedPrefs)
	{
		string prefs = Path.Combine(Path.GetTempPath(), "ninja-test-prefs.txt");
		File.WriteAllLines(prefs, savedPrefs);
		Host.Start(scene, prefs);
		Run("wait 0.1");
	}

	protected void Run(params string[] lines)
	{
		foreach (string line in lines) Host.Run(line);
	}

	protected static GameObject Get(string path) { return Host.Get(path); }
	protected static T Get<T>(string path) where T : class { return Host.Get(path).GetComponent<T>(); }
	protected static bool Active(string path) { return Host.Get(path).activeSelf; }
	protected string Output { get { return output.ToString(); } }

	public void Dispose()
	{
		Console.SetOut(console);
		if (Engine.Errors > 0) throw new Exception("the game logged exceptions:\n" + Output);
	}
}
