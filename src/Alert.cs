using UnityEngine;

/// <summary>
/// The fight's warning: line tension too high, too low, or a jump (lower the rod).
/// </summary>
public class Alert : MonoBehaviour
{
	public static bool isAlerting = false;
	public UILabel label;

	public void SetAlert(bool isHide, bool isHigh, bool isJump)
	{
		if(isHide)
		{
			HideAlert();
			return;
		}
		isAlerting = true;
		if(isJump)
			label.text = "Jump! Rod down!";
		else if(isHigh)
			label.text = "High tension!";
		else
			label.text = "Low tension!";
		NGUITools.SetActive(label.gameObject, true);
	}

	public void HideAlert()
	{
		isAlerting = false;
		NGUITools.SetActive(label.gameObject, false);
	}
}
