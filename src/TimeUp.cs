using UnityEngine;

/// <summary>
/// The time-up panel: the session's earnings and catches, and a button back to the menu.
/// </summary>
public class TimeUp : MonoBehaviour
{
	public GameManager manager;
	public UILabel houshuLabel;
	public UILabel catchLabel;

	public void ShowTimeUp(int houshu, int catched)
	{
		houshuLabel.text = houshu.ToString();
		catchLabel.text = catched.ToString();
		AudioController.Play("success");
	}

	// The back button's click.
	public void OnBack()
	{
		AudioController.Play("buttonYes");
		manager.BackToMain();
	}
}
