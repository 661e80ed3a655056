using UnityEngine;

/// <summary>
/// A ticker: the label's whole text runs from startX leftwards until it has passed endX, then
/// starts again, or hides when it ran once.
/// </summary>
public class ScrollLabel : MonoBehaviour {
	public UILabel label;
	public float speed = 120f;
	public float startX = 400f;
	public float endX = -400f;
	private bool isScrolling;
	private bool isOneshot;

	public void Scroll(string key){
		Show(key, false);
	}

	public void ScrollOneshot(string key){
		Show(key, true);
	}

	public void HideScroll(){
		isScrolling = false;
		NGUITools.SetActive(label.gameObject, false);
	}

	private void Show(string key, bool oneshot){
		NGUITools.SetActive(label.gameObject, true);
		label.text = Localization.Get(key);
		isOneshot = oneshot;
		isScrolling = true;
		SetX(startX);
	}

	void Update(){
		if(!isScrolling){
			return;
		}
		float x = label.transform.localPosition.x - speed * Time.deltaTime;
		if(x < endX - label.width){
			if(isOneshot){
				HideScroll();
				return;
			}
			x = startX;
		}
		SetX(x);
	}

	private void SetX(float x){
		Vector3 pos = label.transform.localPosition;
		pos.x = x;
		label.transform.localPosition = pos;
	}
}
