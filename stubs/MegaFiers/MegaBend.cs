// Stand-in for MegaFiers (mesh modifiers): the bend modifier's angle; no mesh work.
using UnityEngine;

public class MegaBend : MonoBehaviour
{
	public float angle;
}
