/*
 * Each FixedUpdate spins rureTip about houkou and, if isLine is set, slides lineTip along
 * houkouline; each reverses direction after accumulating its kyori, so both swing back and forth.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {
	public GameObject lineTip;
	public GameObject rureTip;
	public float speed = 0.2f;
	public float speedline = 0.2f;
	public float kyori= 2;
	public float kyoriline= 2;
	float movedline = 2;
	float moved = 2;
	public bool isLine = true;
	
	Vector3 houkou = Vector3.up;
	Vector3 houkouline = Vector3.up;
	void FixedUpdate () {
		
		
		rureTip.transform.Rotate(houkou  * Time.deltaTime * speed);
		moved  += Time.deltaTime* speed; 
		if(moved > kyori){
			moved  =0;
			houkou = -houkou;
		}

		if(isLine){
			lineTip.transform.Translate(houkouline  * Time.deltaTime * speedline);
			movedline  +=  Time.deltaTime * speedline; 
			if(movedline > kyoriline){
				movedline  =0;
				houkouline = -houkouline;
			}
		}
	}
}
