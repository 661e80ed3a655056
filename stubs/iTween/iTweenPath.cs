// Stand-in for iTween's path component: named lists of nodes that a scene holds.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
	public string pathName = "";
	public List<Vector3> nodes = new List<Vector3>();

	public static Vector3[] GetPath(string name)
	{
		foreach (iTweenPath p in FindObjectsOfType(typeof(iTweenPath)))
			if (p.pathName == name) return p.nodes.ToArray();
		return null;
	}
}
