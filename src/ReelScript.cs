using UnityEngine;

/// <summary>
/// The reel button. In cast mode a press starts the cast and the release ends the power gauge; in
/// reel mode it reels while held. Input is ignored while isEnable is false or the script is
/// disabled.
/// </summary>
public class ReelScript : MonoBehaviour
{
	public GameManager manager;
	public UISprite button;
	public Transform handle;
	public GameObject dragSign;
	public bool isEnable = true;
	public bool isSlacking = false;
	bool isReelMode = false;
	bool isRotating = false;

	void Update()
	{
		if(isRotating)
			handle.Rotate(0, 0, -360f * Time.deltaTime);
	}

	void OnPress(bool isDown)
	{
		if(!isEnable | !enabled)
			return;
		if(isReelMode)
		{
			manager.Reeling(isDown);
		}
		else if(isDown)
		{
			manager.OnCastStart();
		}
		else
		{
			manager.gui.OnCastRelease();
		}
	}

	/// <summary>
	/// false is cast mode, true is reel mode. Either turns input back on.
	/// </summary>
	public void SetMode(bool isReel)
	{
		isReelMode = isReel;
		isEnable = true;
		if(!isReel)
			ReelRotate(false);
	}

	public void ReelRotate(bool isRotate)
	{
		isRotating = isRotate;
	}

	public void SetButtonCasted()
	{
		button.spriteName = "btn_reel";
	}

	public void SetButtonDefault()
	{
		button.spriteName = "btn_cast";
	}

	public void SetDrag(bool isOn)
	{
		NGUITools.SetActive(dragSign, isOn);
	}

	/// <summary>
	/// The drag pays out line: the handle turns back one turn per unit.
	/// </summary>
	public void SetDragSpeed(float speed)
	{
		handle.Rotate(0, 0, speed * 360f);
	}
}
