using UnityEngine;

/// <summary>
/// The struggle motions of the bass body: while actioning, the body's local rotation wobbles
/// around its rest pose. isInitpos is true while the body is at or near that pose.
/// </summary>
public class BassMover : MonoBehaviour
{
	public bool isActioning = false;
	public bool isInitpos = true;
	Quaternion defaultRotation;
	float time;
	float angle;
	float speed;

	void Awake()
	{
		defaultRotation = transform.localRotation;
	}

	void Update()
	{
		if(isActioning)
		{
			time += Time.deltaTime;
			float s = Mathf.Sin(time * speed);
			isInitpos = Mathf.Abs(s) < 0.5f;
			transform.localRotation = defaultRotation * Quaternion.Euler(0, s * angle, 0);
		}
	}

	public void SetDifault()
	{
		isActioning = false;
		isInitpos = true;
		transform.localRotation = defaultRotation;
	}

	// Head shakes at the surface.
	public void StartTeiou()
	{
		StartAction(25f, 15f);
	}

	// Body sways while pulling against the line.
	public void StartTeiouSwim()
	{
		StartAction(12f, 10f);
	}

	void StartAction(float angle, float speed)
	{
		this.angle = angle;
		this.speed = speed;
		time = 0;
		isActioning = true;
	}
}
