/*
 * Each button acts only while MenuManager.currentState is Invite. A share posts localized text
 * plus the app URL, and only a successful post reaches menu.EarnShare; the offer button goes to
 * menu.OnCoin.
 */
using UnityEngine;

/// <summary>
/// The invite window: a share that earns a gem, and the offer wall.
/// </summary>
public class InviteMenu : MonoBehaviour {
	public MenuManager menu;

	public void Init(){
	}

	public void OnShare(){
		if(MenuManager.currentState == MenuState.Invite){
			menu.ButtonSoundEnter();
			PS_SingletonBehaviour<PS_Plugin>.Instance.PostTextIntent(OnPosted, Localization.Get("InviteCaption"),
				Localization.Get("InviteMessage") + " " + APPDATA.DATA.APP_URL);
		}
	}

	private void OnPosted(string log, bool isSuccess){
		if(isSuccess){
			menu.EarnShare();
		}
	}

	public void OnOffer(){
		if(MenuManager.currentState == MenuState.Invite){
			menu.ButtonSoundEnter();
			menu.OnCoin();
		}
	}

	public void OnClose(){
		if(MenuManager.currentState == MenuState.Invite && menu.isBtnEnabled){
			menu.ButtonSoundCancel();
			// Cleared first, so any further close tap fails the check above until isBtnEnabled is
			// set true again.
			menu.isBtnEnabled = false;
			menu.OnInviteClose();
		}
	}
}
