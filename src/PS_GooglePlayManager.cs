using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SA.Common.Pattern;

/// <summary>
/// Play Games part of the plug-in hub: signs in, loads every board of APPDATA.LEADERBOAD.IDS one
/// after another and keeps each board and the player's own score and rank per board.
/// </summary>
public class PS_GooglePlayManager : PS_PluginBase
{
	[HideInInspector]
	public PS_LeaderBoad boad;
	public PlayerData playerDatas = new PlayerData();

	Dictionary<string, LeaderboadScore> boadDatas = new Dictionary<string, LeaderboadScore>();
	Callback_Updated m_updated;
	bool isUpdating = false;
	bool isUpdateRequested = false;
	bool isBoadLoaded = false;

	public delegate void Callback_Updated(string log, bool isSucess);

	void Awake()
	{
		boad = GetComponent<PS_LeaderBoad>();
	}

	public override void Init(Callback_Initted Initted)
	{
		// The callback is stored before signing in; the plug-in answers on a later frame.
		base.Init(Initted);
		GooglePlayManager.ActionPlayerConnected += OnPlayerConnected;
		Singleton<GooglePlayManager>.Instance.Connect();
	}

	void OnPlayerConnected()
	{
		GooglePlayManager.ActionPlayerConnected -= OnPlayerConnected;
		GooglePlayerTemplate player = Singleton<GooglePlayManager>.Instance.player;
		playerDatas.NAME = player.name;
		playerDatas.ICON = player.icon;
		playerDatas.ID = player.playerId;
		OnInited("Play Games signed in: " + player.name, true);
	}

	/// <summary>
	/// Calls back once per board. Only the latest caller is called back; a call during a pass runs
	/// one more pass after it.
	/// </summary>
	public void UpdateAllBoadDatas(Callback_Updated updated)
	{
		m_updated = updated;
		if (isUpdating) {
			isUpdateRequested = true;
			return;
		}
		StartCoroutine(UpdateBoads());
	}

	IEnumerator UpdateBoads()
	{
		isUpdating = true;
		do {
			isUpdateRequested = false;
			for (int i = 0; i < APPDATA.LEADERBOAD.IDS.Length; i++) {
				isBoadLoaded = false;
				boad.LoadLeaderBoadData(APPDATA.LEADERBOAD.IDS[i], OnBoadLoaded, 10, GPCollectionType.GLOBAL, GPBoardTimeSpan.ALL_TIME);
				while (!isBoadLoaded) {
					yield return null;
				}
			}
		} while (isUpdateRequested);
		isUpdating = false;
	}

	void OnBoadLoaded(LeaderboadScore loadedScore, PlayerScore playerScore, string ID)
	{
		isBoadLoaded = true;
		if (loadedScore == null) {
			if (m_updated != null) { m_updated("Leaderboard not loaded: " + ID, false); }
			return;
		}
		boadDatas[ID] = loadedScore;
		if (playerScore != null) {
			playerDatas.SetScore(ID, playerScore.SCORE);
			playerDatas.SetRank(ID, playerScore.RANK);
		}
		if (isDebugLog) { playerDatas.Log(); }
		if (m_updated != null) { m_updated("Leaderboard loaded: " + ID, true); }
	}

	public LeaderboadScore GetLeaderBoadData(string id)
	{
		if (boadDatas.ContainsKey(id)) {
			return boadDatas[id];
		}
		return null;
	}

	/// <summary>
	/// -1 while the player has no score on the board.
	/// </summary>
	public long GetPlayerBoadScore(string id)
	{
		if (playerDatas.SCORES.ContainsKey(id)) {
			return playerDatas.SCORES[id];
		}
		return -1;
	}

	public void UnlockAchievement(string id)
	{
		Singleton<GooglePlayManager>.Instance.UnlockAchievementById(id);
	}
}
