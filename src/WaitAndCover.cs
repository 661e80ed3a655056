using UnityEngine;

/// <summary>
/// A cover over the screen while the offer wall loads, and the campaign window.
/// </summary>
public class WaitAndCover : PS_SingletonBehaviour<WaitAndCover> {
	public GameObject cover;
	public GameObject campaignWindow;

	public void ShowCover(){
		NGUITools.SetActive(cover, true);
	}

	public void HideCover(){
		NGUITools.SetActive(cover, false);
	}

	public void ShowCampain(bool isShow){
		NGUITools.SetActive(campaignWindow, isShow);
	}
}
