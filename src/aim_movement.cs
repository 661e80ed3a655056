using UnityEngine;

public class aim_movement : MonoBehaviour {

	private float rot;
	private float phase;
	private float speed;

	// Use this for initialization
	void Start () 
	{
		rot = Random.Range(-270f, 270f);
		phase = Random.Range(0f, 360f);
		speed = Random.Range(0.6f, 1f);
		this.transform.Rotate(Vector3.up, rot);
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The phase step is per frame, so the sway speed depends on frame rate.
		phase += speed*7;
		// phase/180 is treated as radians. At speed 1 one sway cycle takes 2π*180/7 ≈ 162 frames,
		// at up to 3 degrees per frame.
		this.transform.Rotate(Vector3.up, Mathf.Sin(phase/180)*3);
	}
}
