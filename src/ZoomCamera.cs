using UnityEngine;

/// <summary>
/// The session camera: its rest pose, a zoom toward the water, and following the fish while it
/// is landed.
/// </summary>
public class ZoomCamera : MonoBehaviour
{
	public float zoom = 3f;
	public float time = 0.5f;
	Vector3 defaultPosition;
	Quaternion defaultRotation;
	Transform fish;

	void Awake()
	{
		defaultPosition = transform.localPosition;
		defaultRotation = transform.localRotation;
	}

	void LateUpdate()
	{
		if(fish != null)
			transform.LookAt(fish);
	}

	public void SetDefault()
	{
		fish = null;
		iTween.Stop(gameObject);
		transform.localPosition = defaultPosition;
		transform.localRotation = defaultRotation;
	}

	public void SetZoomCamera()
	{
		iTween.MoveTo(gameObject, iTween.Hash("position", defaultPosition + Vector3.forward * zoom, "islocal", true, "time", time));
	}

	public void BackCamera()
	{
		iTween.MoveTo(gameObject, iTween.Hash("position", defaultPosition, "islocal", true, "time", time));
	}

	public void RandingMode(Transform fish)
	{
		this.fish = fish;
	}
}
