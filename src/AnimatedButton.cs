using UnityEngine;

/// <summary>
/// A button of the yes/no dialog that pops in when shown.
/// </summary>
public class AnimatedButton : MonoBehaviour
{
	public void Show()
	{
		NGUITools.SetActive(gameObject, true);
		transform.localScale = Vector3.zero;
		iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one, "time", 0.3f));
	}

	public void Hide()
	{
		NGUITools.SetActive(gameObject, false);
	}
}
