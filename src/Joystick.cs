using UnityEngine;

/// <summary>
/// The on-screen stick. The knob position is -1..1 on each axis, kept inside the unit circle; each
/// drag reports it to the rod and a release centres it.
/// </summary>
public class Joystick : MonoBehaviour
{
	public RodManager rod;
	public Transform knob;
	// Pixels of drag from the centre to the rim.
	public float radius = 100;
	public Vector2 position = Vector2.zero;

	void OnPress(bool isDown)
	{
		if(!isDown)
		{
			DefaultCenter();
			rod.OnJoystickTouchUp();
		}
	}

	void OnDrag(Vector2 delta)
	{
		position += delta / radius;
		if(position.magnitude > 1f)
			position = position.normalized;
		knob.localPosition = new Vector3(position.x * radius, position.y * radius, 0);
		rod.OnJoystickMove(position);
	}

	public void DefaultCenter()
	{
		position = Vector2.zero;
		knob.localPosition = Vector3.zero;
	}
}
