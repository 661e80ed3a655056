using UnityEngine;
using Vectrosity;

/// <summary>
/// The tackle preview's line from the rod tip (T1) to the previewed lure (T2), drawn each frame.
/// </summary>
public class LineMain : MonoBehaviour {
	public Transform T1;
	public Transform T2;
	public float lineWidth = 1f;
	public Color lineColor = Color.white;
	private bool isHidden;
	private VectorLine line;

	void Awake(){
		line = new VectorLine("TackleLine", new Vector3[2], lineColor, lineWidth);
	}

	void Update(){
		if(line == null){
			return;
		}
		line.points3[0] = T1.position;
		line.points3[1] = T2.position;
		line.lineWidth = lineWidth;
		line.color = lineColor;
		line.active = !isHidden;
		line.Draw3D();
	}

	public void SetLineWidth(float width, Color color){
		lineWidth = width;
		lineColor = color;
	}

	public void HideLine(bool isHide){
		isHidden = isHide;
	}

	public void DestroyLine(){
		VectorLine.Destroy(ref line);
	}
}
