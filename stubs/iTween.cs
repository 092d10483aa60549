// Stand-in for the iTween tweening plug-in (not its code): MoveFrom and MoveTo on x or y, as
// DialogAnimation uses them, done by a component that moves its object over "time" seconds.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 from, to;
	float time, elapsed;
	string oncomplete;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	/// <summary>Jumps to the given x or y and moves back to where the object was.</summary>
	public static void MoveFrom(GameObject target, Hashtable args)
	{
		Vector3 home = target.transform.position;
		Start(target, args, Moved(home, args), home);
	}

	/// <summary>Moves to the given x or y, then sends the "oncomplete" message.</summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		Vector3 at = target.transform.position;
		Start(target, args, at, Moved(at, args));
	}

	static Vector3 Moved(Vector3 p, Hashtable args)
	{
		if (args.ContainsKey("x")) p.x = Convert.ToSingle(args["x"]);
		if (args.ContainsKey("y")) p.y = Convert.ToSingle(args["y"]);
		return p;
	}

	static void Start(GameObject target, Hashtable args, Vector3 from, Vector3 to)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.from = from;
		tween.to = to;
		tween.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		tween.oncomplete = args["oncomplete"] as string;
		target.transform.position = from;
	}

	void OnDisable()
	{
		Destroy(this);
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		transform.position = Vector3.Lerp(from, to, elapsed / time);
		if (elapsed < time) return;
		Destroy(this);
		if (oncomplete != null) gameObject.SendMessage(oncomplete);
	}
}
