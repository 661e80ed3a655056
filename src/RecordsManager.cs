using UnityEngine;

/// <summary>
/// The records window: catches in each of the six size bands and the best size in inches.
/// </summary>
public class RecordsManager : MonoBehaviour {
	public UILabel[] recLabels = new UILabel[6];
	public UILabel bestLabel;

	public void InitRecords(int[] records, float best){
		for(int i = 0; i < recLabels.Length; i++){
			recLabels[i].text = records[i].ToString();
		}
		bestLabel.text = (best * 0.394f).ToString("F2") + "in";
	}
}
