using UnityEngine;

/// <summary>
/// The session's HUD: cast power gauge, bite and appeal signs, the run arrows, the tired-fish sign
/// and the lure shown while the tackle is open. Tagged "GUIController".
/// </summary>
public class GUIController : MonoBehaviour
{
	public GameManager manager;
	public RodManager rod;
	public ReelScript reel;

	public GameObject hud;
	public UISlider gauge;
	public GameObject byteSign;
	public GameObject appealSign;
	public GameObject piyopiyo;
	public UISprite yajirusi;
	public GameObject rureView;

	float power;
	bool isGauge = false;
	float gaugeTime;

	public void AsignObj()
	{
		manager = GameObject.FindGameObjectWithTag("Manager").GetComponent<GameManager>();
		rod = manager.rod;
		reel = manager.reel;
	}

	void Update()
	{
		if(isGauge)
		{
			// One full swing, 0 to 1 and back, each second.
			gaugeTime += Time.deltaTime;
			power = Mathf.PingPong(gaugeTime * 2f, 1f);
			gauge.value = power;
		}
	}

	/// <summary>
	/// The reel button was pressed to cast: the power gauge starts swinging.
	/// </summary>
	public void OnCast()
	{
		isGauge = true;
		gaugeTime = 0;
		power = 0;
		gauge.value = 0;
		NGUITools.SetActive(gauge.gameObject, true);
	}

	/// <summary>
	/// The reel button was let go: a swinging gauge stops and casts with its power.
	/// </summary>
	public void OnCastRelease()
	{
		if(!isGauge)
			return;
		isGauge = false;
		NGUITools.SetActive(gauge.gameObject, false);
		manager.OnCastEvent(power);
	}

	public void OnByte()
	{
		NGUITools.SetActive(byteSign, true);
	}

	public void HideByte()
	{
		NGUITools.SetActive(byteSign, false);
	}

	public void HideHUD(bool isHide)
	{
		NGUITools.SetActive(hud, !isHide);
	}

	public void InitRure()
	{
		NGUITools.SetActive(rureView, true);
	}

	public void HideRure()
	{
		NGUITools.SetActive(rureView, false);
	}

	public void HideYajirusi()
	{
		NGUITools.SetActive(yajirusi.gameObject, false);
	}

	/// <summary>
	/// The arrow's sprite names the run: "yajirusi_jump", or "yajirusi" followed by _left, _right,
	/// _down and _oku (away) for each part of the run. A stop hides it.
	/// </summary>
	public void OnDirectionChanged(bool stop, bool isJump, bool isLeft, bool isRight, bool isDown, bool isOku)
	{
		if(stop)
		{
			HideYajirusi();
			return;
		}
		string spriteName = "yajirusi";
		if(isJump)
		{
			spriteName += "_jump";
		}
		else
		{
			if(isLeft)
				spriteName += "_left";
			if(isRight)
				spriteName += "_right";
			if(isDown)
				spriteName += "_down";
			if(isOku)
				spriteName += "_oku";
		}
		yajirusi.spriteName = spriteName;
		NGUITools.SetActive(yajirusi.gameObject, true);
	}

	/// <summary>
	/// The tired-fish sign: shown with false (the fish rests or is spent), hidden with true.
	/// </summary>
	public void ShowPiyoPiyo(bool isHide)
	{
		NGUITools.SetActive(piyopiyo, !isHide);
	}

	public void Appeal(bool isOn)
	{
		NGUITools.SetActive(appealSign, isOn);
	}
}
