using UnityEngine;

/// <summary>
/// One row of the menu's ranking. An empty slot has no name or a score below 0 and shows "--".
/// </summary>
public class SetRankingData : MonoBehaviour {
	public UILabel rankLabel;
	public UILabel nameLabel;
	public UILabel scoreLabel;
	public UITexture iconTexture;
	public GameObject playerMark;

	public void SetScoreData(int rank, string name, long score, Texture2D icon, string id, bool isPlayer){
		NGUITools.SetActive(playerMark, isPlayer);
		iconTexture.mainTexture = icon;
		if(string.IsNullOrEmpty(name) || score < 0){
			rankLabel.text = "--";
			nameLabel.text = "--";
			scoreLabel.text = "--";
			return;
		}
		rankLabel.text = (rank + 1).ToString();
		nameLabel.text = name;
		scoreLabel.text = score.ToString();
	}
}
