// Stand-in for the iTween library, which can't be had here: not a rebuild of it, only Hash,
// ScaleBy and ShakePosition as the game calls them, run by an iTween component on the target
// that the engine updates every frame.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum LoopType { none, pingPong }

	public enum EaseType { easeInOutSine }

	float time, elapsed;
	bool pingPong;
	System.Action<float> apply;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	/// <summary>Multiplies the scale by x, y and z (1 when left out) over "time" seconds, easing in and out.</summary>
	public static void ScaleBy(GameObject target, Hashtable args)
	{
		Vector3 from = target.transform.localScale;
		Vector3 to = new Vector3(from.x * Get(args, "x", 1), from.y * Get(args, "y", 1), from.z * Get(args, "z", 1));
		Run(target, args, t => target.transform.localScale = Vector3.Lerp(from, to, (1 - System.MathF.Cos(System.MathF.PI * t)) / 2));
	}

	/// <summary>Moves the object by random offsets of up to x and y for "time" seconds, then back.</summary>
	public static void ShakePosition(GameObject target, Hashtable args)
	{
		Vector3 start = target.transform.position;
		float x = Get(args, "x", 0), y = Get(args, "y", 0);
		Run(target, args, t => target.transform.position = t < 1 ? start + new Vector3(Random.Range(-x, x), Random.Range(-y, y), 0) : start);
	}

	static float Get(Hashtable args, string key, float otherwise) => args.ContainsKey(key) ? System.Convert.ToSingle(args[key]) : otherwise;

	static void Run(GameObject target, Hashtable args, System.Action<float> apply)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.time = Get(args, "time", 1);
		tween.pingPong = Equals(args["looptype"], LoopType.pingPong);
		tween.apply = apply;
	}

	/// <summary>Once: from 0 to 1, then off. pingPong: 0 to 1 and back for ever.</summary>
	void Update()
	{
		elapsed += Time.deltaTime;
		int lap = (int)(elapsed / time);
		float t = elapsed / time - lap;
		if (pingPong)
			apply(lap % 2 == 0 ? t : 1 - t);
		else if (lap == 0)
			apply(t);
		else
		{
			apply(1);
			enabled = false;
		}
	}
}
