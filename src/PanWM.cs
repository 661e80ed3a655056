/*
 * Tilts this object from its start rotation toward the mouse. The cursor's offset from the screen
 * centre is divided by range, clamped to -1..1, smoothed over time and turned into pitch and yaw
 * of up to the given degrees.
 */
using UnityEngine;

public class PanWM : MonoBehaviour {
	private Transform mTrans;
	private Quaternion mStart;
	public Vector2 degrees = new Vector2(5f, 3f);
	public float range = 1f;
	private Vector2 mRot = Vector2.zero;
	
	void Start ()
	{
		mTrans = transform;
		mStart = mTrans.localRotation;
	}
	
	void Update ()
	{
		float deltaTime = Time.deltaTime;
		Vector3 pos = Input.mousePosition;

		float halfWidth =Screen.width * 0.5f;
		float halfHeight = Screen.height * 0.5f;

		if(range<0.1f){range=0.1f;}
		// For example, with width 800, range 1 and mouse x at 600, (600-400)/400 gives 0.5, which
		// eases toward a yaw of 2.5 degrees.
		float x = Mathf.Clamp((pos.x - halfWidth) / halfWidth/range, -1f, 1f);
		float y = Mathf.Clamp((pos.y - halfHeight) / halfHeight/range, -1f, 1f);
		mRot = Vector2.Lerp(mRot, new Vector2(x, y),deltaTime*5f);
		mTrans.localRotation = mStart * Quaternion.Euler(-mRot.y * degrees.y, mRot.x * degrees.x, 0f);
		transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 0);
	}
}
