// Stand-in for the iTween plugin's iTweenPath component: a named path of nodes that registers by
// name when it wakes. nodes is an array, as the scripts write nodes[i] inside a foreach.
using System;
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
	static readonly Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>(StringComparer.OrdinalIgnoreCase);

	public string pathName = "";
	public Vector3[] nodes = new Vector3[0];

	void OnEnable() { paths[pathName] = this; }

	void OnDisable()
	{
		iTweenPath registered;
		if (paths.TryGetValue(pathName, out registered) && registered == this) paths.Remove(pathName);
	}

	/// <summary>A copy of the named path's nodes, or null when no such path is awake.</summary>
	public static Vector3[] GetPath(string requestedName)
	{
		iTweenPath path;
		if (paths.TryGetValue(requestedName, out path)) return (Vector3[])path.nodes.Clone();
		Debug.Log("No path with that name (" + requestedName + ") exists! Are you sure you wrote it correctly?");
		return null;
	}
}
