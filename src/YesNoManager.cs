/*
 * ShowYesNo stores the question type and shows its text. Both answers do nothing unless the menu's
 * current state is the yes/no state. Only the stored type decides which action a yes runs.
 */
using UnityEngine;

/// <summary>
/// The confirmation window. It opens and closes through MenuManager.SetState(MenuState.YesNo);
/// yes carries out what was asked, no only closes.
/// </summary>
public class YesNoManager : MonoBehaviour {
	public GameObject window;
	public UILabel messageLabel;
	public MenuManager menu;
	public MapManager map;
	public TackleMenu tackle;
	// One key for each MessgaeType, in the enum's order.
	public string[] messageKeys = new string[]{ "YesNoQuit", "YesNoBuy", "YesNoRate", "YesNoSupport",
		"YesNoQuest", "YesNoBuyRuby", "YesNoBuyPoint" };
	public string supportURL = "https://www.example.com/support";
	private MessgaeType type;

	public void ShowYesNo(MessgaeType type){
		this.type = type;
		// The key is picked by the enum's number. For example, a type whose value is 1 reads
		// messageKeys[1], and a value past the array's end throws.
		messageLabel.text = Localization.Get(messageKeys[(int)type]);
		NGUITools.SetActive(window, true);
		menu.SetState(MenuState.YesNo);
	}

	public void OnYes(){
		if(MenuManager.currentState != MenuState.YesNo){
			return;
		}
		menu.OnYesNoSound();
		// The window is hidden and the menu state is set before the switch, so each chosen action
		// runs after the window has closed.
		Close();
		switch(type){
		case MessgaeType.buyPoint:
			map.OnBuyRubyComplete();
			break;
		case MessgaeType.buy:
			tackle.OnBuyComplete();
			break;
		case MessgaeType.buyRuby:
			tackle.OnBuyRubyComplete();
			break;
		case MessgaeType.rate:
			PS_SingletonBehaviour<PS_Plugin>.Instance.rateUs(Localization.Get("TittleRate"), Localization.Get("TittleRateMesage"));
			break;
		case MessgaeType.quit:
			Application.Quit();
			break;
		case MessgaeType.support:
			Application.OpenURL(supportURL);
			break;
		case MessgaeType.quest:
			menu.ShowCampaign();
			break;
		}
	}

	public void OnNo(){
		if(MenuManager.currentState != MenuState.YesNo){
			return;
		}
		menu.ButtonSoundCancel();
		Close();
	}

	private void Close(){
		NGUITools.SetActive(window, false);
		menu.SetState(MenuState.YesNo);
	}
}
