// Stand-in for the iTween tweening plugin: MoveTo really moves the object along the path each
// frame (linear easing, the path taken as straight segments) and at its end sends onComplete to
// onCompleteTarget.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }

	Vector3[] path;
	float duration, elapsed;
	GameObject completeTarget;
	string onComplete;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static float PathLength(Vector3[] path)
	{
		float length = 0;
		for (int i = 1; i < path.Length; i++) length += Vector3.Distance(path[i - 1], path[i]);
		return length;
	}

	static Vector3 PointOnPath(Vector3[] path, float percent)
	{
		float left = PathLength(path) * Math.Max(0, Math.Min(1, percent));
		for (int i = 1; i < path.Length; i++)
		{
			float segment = Vector3.Distance(path[i - 1], path[i]);
			if (left <= segment && segment > 0) return path[i - 1] + (path[i] - path[i - 1]) * (left / segment);
			left -= segment;
		}
		return path[path.Length - 1];
	}

	public static void PutOnPath(GameObject target, Vector3[] path, float percent)
	{
		target.transform.position = PointOnPath(path, percent);
	}

	/// <summary>Takes "path" and either "time" or "speed"; a new move stops the one running.</summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		Stop(target);
		iTween tween = target.AddComponent<iTween>();
		tween.path = (Vector3[])args["path"];
		tween.duration = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : PathLength(tween.path) / Convert.ToSingle(args["speed"]);
		tween.completeTarget = args["onCompleteTarget"] as GameObject ?? target;
		tween.onComplete = args["onComplete"] as string;
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>()) Destroy(tween);
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float percent = duration > 0 ? elapsed / duration : 1;
		transform.position = PointOnPath(path, percent);
		if (percent < 1) return;
		Destroy(this);
		if (onComplete != null) completeTarget.SendMessage(onComplete);
	}
}
