using UnityEngine;

/// <summary>
/// A button of the yes/no dialog, shown once the dialog has opened.
/// </summary>
public class AnimatedButton : MonoBehaviour
{
	public void Show()
	{
		NGUITools.SetActive(gameObject, true);
	}

	public void Hide()
	{
		NGUITools.SetActive(gameObject, false);
	}
}
