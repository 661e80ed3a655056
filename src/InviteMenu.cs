using UnityEngine;

/// <summary>
/// The invite window: a share that earns a gem, and the offer wall. One share each time the
/// window opens.
/// </summary>
public class InviteMenu : MonoBehaviour {
	public MenuManager menu;
	private bool isShared;

	public void Init(){
		isShared = false;
	}

	public void OnShare(){
		if(MenuManager.currentState == MenuState.Invite && !isShared){
			menu.ButtonSoundEnter();
			isShared = true;
			PS_SingletonBehaviour<PS_Plugin>.Instance.PostTextIntent(OnPosted, Localization.Get("InviteCaption"),
				Localization.Get("InviteMessage") + " " + APPDATA.DATA.APP_URL);
		}
	}

	private void OnPosted(string log, bool isSuccess){
		if(isSuccess){
			menu.EarnShare();
		}else{
			isShared = false;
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
			menu.isBtnEnabled = false;
			menu.OnInviteClose();
		}
	}
}
