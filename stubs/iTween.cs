// Stand-in for the iTween animation library: a tween sets its end value at once (scale, position;
// local with "islocal"); a punch or a shake leaves none and is only logged.
using System;
using System.Collections;
using UnityEngine;

public static class iTween
{
	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	static Vector3 EndValue(Vector3 from, Hashtable args)
	{
		if (args.ContainsKey("x")) from.x = Convert.ToSingle(args["x"]);
		if (args.ContainsKey("y")) from.y = Convert.ToSingle(args["y"]);
		if (args.ContainsKey("z")) from.z = Convert.ToSingle(args["z"]);
		return from;
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		target.transform.localScale = EndValue(target.transform.localScale, args);
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		if (args.ContainsKey("islocal") && (bool)args["islocal"])
			target.transform.localPosition = EndValue(target.transform.localPosition, args);
		else
			target.transform.position = EndValue(target.transform.position, args);
	}

	public static void PunchScale(GameObject target, Hashtable args)
	{
		Debug.Log("iTween.PunchScale(" + target.name + ")");
	}

	public static void ShakePosition(GameObject target, Vector3 amount, float time)
	{
		Debug.Log("iTween.ShakePosition(" + target.name + ", " + amount + ", " + time + ")");
	}
}
