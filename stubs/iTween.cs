// Stand-in for the iTween animation library: Hash, MoveTo and MoveFrom with the keys "x", "y",
// "time" and "oncomplete". The object moves in a straight line over that time in scaled time,
// then the oncomplete message is sent to it.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Move(target, args, false); }

	/// <summary>
	/// The object starts at the given place and moves back to where it is now.
	/// </summary>
	public static void MoveFrom(GameObject target, Hashtable args) { Move(target, args, true); }

	static void Move(GameObject target, Hashtable args, bool backwards)
	{
		Vector3 start = target.transform.position, end = start;
		if (args.Contains("x"))
			end.x = Convert.ToSingle(args["x"]);
		if (args.Contains("y"))
			end.y = Convert.ToSingle(args["y"]);
		if (backwards)
			(start, end) = (end, start);
		var tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
		tween.StopAllCoroutines();
		target.transform.position = start;
		tween.StartCoroutine(tween.Run(start, end, Convert.ToSingle(args["time"]), args["oncomplete"] as string));
	}

	IEnumerator Run(Vector3 start, Vector3 end, float duration, string oncomplete)
	{
		for (float elapsed = 0; elapsed < duration; )
		{
			elapsed += Time.deltaTime;
			transform.position = Vector3.Lerp(start, end, elapsed / duration);
			yield return null;
		}
		if (oncomplete != null)
			gameObject.SendMessage(oncomplete);
	}
}
