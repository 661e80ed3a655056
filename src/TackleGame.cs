using UnityEngine;

/// <summary>
/// The tackle window during a session: browse the owned lures and lines and equip one. Equipping
/// saves it and applies it at once; the fish react to it when the window closes.
/// </summary>
public class TackleGame : MonoBehaviour
{
	public GameManager manager;
	public UILabel nameLabel;
	public UILabel haveLabel;
	public UILabel checkTxt;
	public UISprite selecSpriteRure;
	public UISprite selecSpriteLine;
	public string[] rureNameKeys = new string[16];
	public string[] lineNameKeys = new string[8];
	string filename = "Bass.txt";
	int[] haveRures;
	bool[] haveLines;
	int equippedRure;
	int equippedLine;
	int currentSelected;
	bool isRure = true;

	public void Init()
	{
		haveRures = ES2.LoadArray<int>(filename + "?tag=hasRure");
		haveLines = ES2.LoadArray<bool>(filename + "?tag=HaveLines");
		equippedRure = ES2.Load<int>(filename + "?tag=equippedRure");
		equippedLine = ES2.Load<int>(filename + "?tag=equippedLine");
		isRure = true;
		currentSelected = equippedRure;
		SetPointMarker();
	}

	/// <summary>
	/// A lure is owned with a count above 0, or -2 and below (never used up); a line when it is had.
	/// </summary>
	bool IsOwned(int num)
	{
		if(isRure)
			return haveRures[num] > 0 | haveRures[num] <= -2;
		return haveLines[num];
	}

	/// <summary>
	/// Steps to the next owned item in the given direction, round the list.
	/// </summary>
	void Move(int step)
	{
		int count = isRure ? haveRures.Length : haveLines.Length;
		int num = currentSelected;
		for(int i = 0; i < count; i++)
		{
			num = (num + step + count) % count;
			if(IsOwned(num))
			{
				currentSelected = num;
				break;
			}
		}
		AudioController.Play("buttonNo");
		SetPointMarker();
	}

	public void OnNext()
	{
		Move(1);
	}

	public void OnBack()
	{
		Move(-1);
	}

	/// <summary>
	/// Switches between the lure and line tabs, starting at the equipped one.
	/// </summary>
	public void SelectChange()
	{
		isRure = !isRure;
		currentSelected = isRure ? equippedRure : equippedLine;
		AudioController.Play("buttonNo");
		SetPointMarker();
	}

	void SetPointMarker()
	{
		selecSpriteRure.spriteName = isRure ? "Tab_selected" : "Tab_unselected";
		selecSpriteLine.spriteName = isRure ? "Tab_unselected" : "Tab_selected";
		if(isRure)
		{
			nameLabel.text = Localization.Get(rureNameKeys[currentSelected]);
			if(haveRures[currentSelected] <= -2)
				haveLabel.text = Localization.Get("TittleMugen");
			else
				haveLabel.text = Localization.Get("TittleKakeru") + haveRures[currentSelected];
			checkTxt.text = currentSelected == equippedRure ? "Equipped" : "Equip";
		}
		else
		{
			nameLabel.text = Localization.Get(lineNameKeys[currentSelected]);
			haveLabel.text = Localization.Get("LineHave");
			checkTxt.text = currentSelected == equippedLine ? "Equipped" : "Equip";
		}
	}

	public void OnEquip()
	{
		AudioController.Play("buttonYes");
		if(isRure)
		{
			equippedRure = currentSelected;
			ES2.Save(equippedRure, filename + "?tag=equippedRure");
			manager.SetRure(equippedRure);
		}
		else
		{
			equippedLine = currentSelected;
			ES2.Save(equippedLine, filename + "?tag=equippedLine");
			// GameManager.UpdateLine: the line's width, colour and cast factor.
			manager.SendMessage("UpdateLine", equippedLine);
		}
		checkTxt.text = "Equipped";
	}

	public void Close()
	{
		AudioController.Play("buttonNo");
		manager.OnCloseTackle();
	}
}
