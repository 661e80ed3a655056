using UnityEngine;

/// <summary>
/// Water effects: splashes placed where the fish break the surface, and the ripple where the lure
/// landed.
/// </summary>
public class water_splashHandler : MonoBehaviour
{
	public ParticleSystem splash;
	public GameObject ripple;

	/// <summary>
	/// size is the splash's extra spread (0 for a small spray), scale the fish's size.
	/// </summary>
	public void SetSplashAt(Vector3 position, float size, float scale)
	{
		splash.transform.position = position;
		splash.transform.localScale = Vector3.one * scale * (1f + size);
		splash.Play();
	}

	public void SetRure(Vector3 position)
	{
		ripple.transform.position = position;
		NGUITools.SetActive(ripple, true);
	}

	public void RemoveRure()
	{
		NGUITools.SetActive(ripple, false);
	}
}
