using UnityEngine;

/// <summary>
/// The fight's warning: line tension too high, too low, or a jump (lower the rod).
/// </summary>
public class Alert : MonoBehaviour
{
	public static bool isAlerting = false;
	public UILabel label;
	bool isJumpAlert = false;

	public void SetAlert(bool isHide, bool isHigh, bool isJump)
	{
		if(isHide)
		{
			// The tension's hide (isHigh) leaves a jump warning up.
			if(!(isHigh & isJumpAlert))
				HideAlert();
			return;
		}
		isAlerting = true;
		isJumpAlert = isJump;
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
