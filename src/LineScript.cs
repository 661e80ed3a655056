using UnityEngine;
using Vectrosity;

/// <summary>
/// The fishing line from the rod tip to the lure, and the cast. L is the line let out; lineSlack
/// is L less the distance from the rod tip to the lure, below 0 when the line is taut. While the
/// lure is free on the water the line follows it; while a fish holds it only the fish's code
/// changes L (reeling in, the drag paying out).
/// </summary>
public class LineScript : MonoBehaviour
{
	public static float L = 0;
	public static float lineSlack = 0;

	public GameManager manager;
	public bool isCastMode = false;
	public bool isSlacking = false;
	// Cast distance per unit of power: 400 gives 10, a popper's 1040 gives 26, 1800 gives 45.
	public float castKyori = 0.025f;
	// How far the wind moves the lure per unit of cast distance.
	public float windRitsu = 0.25f;
	// A lure this close to the angler, across the water, is back at the bank.
	public float bankKyori = 3f;

	VectorLine line;
	bool isFlying = false;
	float flyTime;
	float flyDuration;
	float flyHeight;
	Vector3 flyFrom;
	Vector3 flyTo;

	void Awake()
	{
		line = new VectorLine("FishingLine", new Vector3[2], Color.white, 1f);
	}

	void Update()
	{
		if(line == null)
			return;
		Transform tip = manager.RodTip;
		Transform lure = manager.rureOBJ.transform;
		if(isFlying)
		{
			flyTime += Time.deltaTime;
			float k = Mathf.Clamp01(flyTime / flyDuration);
			Vector3 pos = Vector3.Lerp(flyFrom, flyTo, k);
			pos.y += flyHeight * 4f * k * (1f - k);
			lure.position = pos;
			if(k >= 1f)
			{
				isFlying = false;
				isCastMode = false;
				manager.rure.isOnWater = true;
				manager.rure.isEbnableByte = true;
				manager.waterHundler.SetRure(lure.position);
				manager.ZoomCamera(true);
				manager.OnChakusui();
			}
		}
		float kyori = Vector3.Distance(tip.position, lure.position);
		if(lure.parent == null)
		{
			if(manager.rure.isOnWater)
			{
				L = kyori;
				Vector3 toBank = lure.position - manager.player.position;
				toBank.y = 0;
				if(manager.state == GameState.reeling & toBank.magnitude < bankKyori)
					manager.OnReelingEnd(false);
			}
			else if(!isFlying)
			{
				// At rest the lure hangs at the rod tip.
				lure.position = tip.position;
				kyori = 0;
			}
		}
		else
		{
			manager.SetMeter(kyori);
		}
		lineSlack = L - kyori;
		line.points3[0] = tip.position;
		line.points3[1] = lure.position;
		line.Draw3D();
	}

	/// <summary>
	/// The lure flies from the rod tip along the angler's facing, power * castKyori far, moved by the
	/// wind, and lands on the water; then GameManager.OnChakusui runs.
	/// </summary>
	public void Cast(float power, Vector3 wind)
	{
		float kyori = power * castKyori;
		Vector3 forward = manager.player.forward;
		forward.y = 0;
		flyFrom = manager.RodTip.position;
		flyTo = flyFrom + forward.normalized * kyori + wind * kyori * windRitsu;
		flyTo.y = manager.Suimen.position.y;
		flyDuration = 0.5f + kyori * 0.02f;
		flyHeight = 2f + kyori * 0.2f;
		flyTime = 0;
		isFlying = true;
		manager.rure.isOnWater = false;
	}

	public void CancelSlack()
	{
		isSlacking = false;
	}

	/// <summary>
	/// The lure back at the rod tip, off the water, and the line hidden until the next cast.
	/// </summary>
	public void SetLureDefault()
	{
		isFlying = false;
		isCastMode = false;
		isSlacking = false;
		manager.rure.isOnWater = false;
		manager.rure.isEbnableByte = false;
		manager.rure.OnReeling(false);
		manager.rureOBJ.transform.position = manager.RodTip.position;
		manager.waterHundler.RemoveRure();
		L = 0;
		lineSlack = 0;
		HideLine(true);
	}

	public void SetLineWidth(float width, Color color)
	{
		line.lineWidth = width;
		line.color = color;
	}

	public void HideLine(bool isHide)
	{
		// The line is gone once the session has ended (DestroyLine).
		if(line != null)
			line.active = !isHide;
	}

	public void DestroyLine()
	{
		VectorLine.Destroy(ref line);
	}
}
