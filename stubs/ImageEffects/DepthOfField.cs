// Stand-in for the engine's image effects: the depth-of-field effect's focus target; no rendering.
using UnityEngine;

public class DepthOfField : MonoBehaviour
{
	public Transform focus;
}
