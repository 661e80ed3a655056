using UnityEngine;

/// <summary>
/// Shakes its object around its rest position while the reel wears the fish down.
/// </summary>
public class Shaker : MonoBehaviour
{
	public float haba = 3f;
	bool isShaking = false;
	Vector3 defaultPosition;

	void Awake()
	{
		defaultPosition = transform.localPosition;
	}

	void Update()
	{
		if(isShaking)
			transform.localPosition = defaultPosition + new Vector3(Random.Range(-haba, haba), Random.Range(-haba, haba), 0);
	}

	public void Shake(bool isStop)
	{
		isShaking = !isStop;
		if(isStop)
			transform.localPosition = defaultPosition;
	}
}
