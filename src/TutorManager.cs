/*
 * Shows one tutorial page at a time. Init must run first: it sets page 0. Next and back each move
 * one step inside the pages array, play the menu's selection sound, and redraw both the pages and
 * the buttons.
 */
using UnityEngine;

/// <summary>
/// The tutorial window: one page shown at a time, stepped with next and back.
/// </summary>
public class TutorManager : MonoBehaviour {
	public MenuManager menu;
	public GameObject[] pages;
	public UIButton nextBtn;
	public UIButton backBtn;
	private int page;

	public void Init(){
		page = 0;
		ShowPage();
	}

	public void OnNext(){
		if(page < pages.Length - 1){
			page++;
			menu.OnSelected();
			ShowPage();
		}
	}

	public void OnBack(){
		if(page > 0){
			page--;
			menu.OnSelected();
			ShowPage();
		}
	}

	private void ShowPage(){
		for(int i = 0; i < pages.Length; i++){
			NGUITools.SetActive(pages[i], i == page);
		}
		nextBtn.isEnabled = page < pages.Length - 1;
		backBtn.isEnabled = page > 0;
	}

	public void OnClose(){
		// isBtnEnabled is cleared before the close is requested. Until the menu enables buttons
		// again, a repeated close tap fails this check and does nothing.
		if(MenuManager.currentState == MenuState.Tutorial && menu.isBtnEnabled){
			menu.ButtonSoundCancel();
			menu.isBtnEnabled = false;
			menu.OnTutorialClose();
		}
	}
}
