using UnityEngine;

/// <summary>
/// The lure (tagged "Rure"). SetRure sets what the fish read from it. On the water a popper
/// floats and the other lures sink slowly to a floor above the bottom; reeled, the lure comes
/// toward the angler and appeals to the fish.
/// </summary>
public class RureScript : MonoBehaviour
{
	public GameManager manager;
	public RureType type = RureType.popper;
	public bool isFloating = true;
	public bool isDekabass = false;
	public bool isReactionByte = false;
	public bool isOnWater = false;
	public bool isChased = false;
	public bool isEbnableByte = false;
	public bool isAppealing = false;
	public bool isReeling = false;
	public bool isSlacking = false;
	public float reelSpeed = 3f;
	public float sinkSpeed = 0.3f;
	public float sokoY = -3f;
	// The appeal lasts this long after the reeling stops.
	public float appealTime = 1.5f;

	void Update()
	{
		bool isFree = transform.parent == null;
		if(!(isOnWater & isFree))
			return;
		Vector3 pos = transform.position;
		if(isReeling & manager.state == GameState.reeling)
		{
			Vector3 to = manager.player.position;
			to.y = pos.y;
			pos = Vector3.MoveTowards(pos, to, reelSpeed * Time.deltaTime);
		}
		if(isFloating)
			pos.y = Mathf.MoveTowards(pos.y, manager.Suimen.position.y, Time.deltaTime);
		else
			pos.y = Mathf.MoveTowards(pos.y, sokoY, sinkSpeed * Time.deltaTime);
		transform.position = pos;
	}

	public void SetRure(RureType type, RureColor col)
	{
		this.type = type;
		isFloating = type == RureType.popper;
		isDekabass = type == RureType.bigbad;
		isReactionByte = isReeling & IsReactionRure();
	}

	bool IsReactionRure()
	{
		return type == RureType.crank | type == RureType.minor;
	}

	public void OnReeling(bool isReel)
	{
		isReeling = isReel;
		isReactionByte = isReel & IsReactionRure();
		if(isReel)
		{
			if(isOnWater & transform.parent == null)
			{
				CancelInvoke("HideAppeal");
				isAppealing = true;
				manager.gui.Appeal(true);
			}
		}
		else if(isAppealing)
		{
			Invoke("HideAppeal", appealTime);
		}
	}

	public void OnChased()
	{
		isChased = true;
	}

	public void HideAppeal()
	{
		isAppealing = false;
		manager.gui.Appeal(false);
	}
}
