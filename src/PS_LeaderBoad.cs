/*
 * Loads a Google Play leaderboard in two steps, first the top scores and then the score around the
 * local player, and hands both results to one caller callback. LoadLeaderBoadData starts the
 * LoadLeaderBoad coroutine, which sends each request and then polls isLoadnigReaderBoad or
 * isLoadnigReaderBoad2 once per frame. Both requests raise the same ActionScoresListLoaded event,
 * so ActionScoreRequestReceived routes it by whether the first flag is still 0. SetLoadedScore and
 * SetPlayerScore build the results and set their flag to 1 or -1, which ends the wait. Start must
 * have run first, or the event never reaches this component.
 */
using UnityEngine;
using System.Collections;
using SA.Common.Pattern;
using System.Collections.Generic;

public class PS_LeaderBoad:MonoBehaviour
{
	public bool isDebugLog = false;

	/// <summary>
	/// The same collection and time span are used both to send the requests and to read the lists
	/// back in the handlers, so they are set before the coroutine starts.
	/// </summary>
	GPCollectionType displayCollection;
	GPBoardTimeSpan displayTime = GPBoardTimeSpan.ALL_TIME;

	private PlayerScore playerScore = new PlayerScore ();
	private LeaderboadScore loadedScore;
	private int maxNumToLoad=10;

	public Texture2D defaultIcon;
	bool isSuccess;
	string loadingLeaderBoardID = string.Empty;
	/// <summary>
	/// Each flag is -1 when idle or failed, 0 while waiting and 1 when loaded. The first flag
	/// covers the top-score request and the second covers the player-centred request.
	/// </summary>
	int isLoadnigReaderBoad = -1;
	int isLoadnigReaderBoad2 = -1;
	public float maxTimeToLoad = 20;
	
	private event Callback_Loaded m_loaded;

	/// <summary>
	/// Stays true from LoadLeaderBoadData until after the callback has run, so no second load can
	/// start in between.
	/// </summary>
	bool isInvoking=false;

	public void LogPlayerScores ()
	{
		playerScore.Log ();
	}

	public void LogScores ()
	{
		loadedScore.Log ();
	}

	public void LoadLeaderBoadData (string ID, Callback_Loaded loaded, int maxNum, GPCollectionType displayCollection, GPBoardTimeSpan displayTime)
	{
		// When a load is already running, the caller is answered at once with nulls, and the
		// running load keeps its own caller.
		if(isInvoking||isLoadnigReaderBoad==0||isLoadnigReaderBoad2==0){
			if(loaded!=null)	loaded(null,null,string.Empty);
			return;
		}
		ClearAllCallBackes ();

		this.displayCollection = displayCollection;
		this.displayTime = displayTime;
		maxNumToLoad=maxNum;
		isInvoking=true;

		// Only one callback is kept: the one of the load that runs.
		m_loaded=loaded;
		loadedScore = new LeaderboadScore ();
		loadedScore.IDs=ID;
		playerScore = new PlayerScore ();
		loadedScore.Init (maxNumToLoad);
		StartCoroutine (LoadLeaderBoad (ID));
	}


	
	IEnumerator LoadLeaderBoad (string ID)
	{

		if(isLoadnigReaderBoad==0||isLoadnigReaderBoad2==0){
			yield break;
		}

		// The second flag is reset to -1 here, so while the first flag is 0 any score event is
		// routed to SetLoadedScore.
		isLoadnigReaderBoad = 0;
		isLoadnigReaderBoad2 = -1;

		loadingLeaderBoardID = ID;
		loadedScore = new LeaderboadScore ();

		if(isDebugLog)	Debug.LogError("トッププレイヤのスコア開始 "+displayTime.ToString()+" "+displayCollection.ToString()+" "+maxNumToLoad);
		Singleton<GooglePlayManager>.Instance.LoadTopScores (ID, displayTime, displayCollection, maxNumToLoad);
		
		// There is no timeout in this wait; the loop only ends when SetLoadedScore changes the
		// flag.
		while (isLoadnigReaderBoad == 0) {
			yield return null;
		}

		if (isLoadnigReaderBoad == -1) {
			if(isDebugLog)		Debug.LogError ("一般ボードはnull");
		}
		else {

			if(isDebugLog)	LogScores ();
		} 



		if(isDebugLog)	Debug.LogError ("プレイヤのスコア開始 ");
		// The second request is sent only after the first one has settled, because the shared
		// event is told apart solely by the first flag, which is now 1 or -1. The count of 1 asks
		// for a single entry centred on the player.
		isLoadnigReaderBoad2 = 0;
		Singleton<GooglePlayManager>.Instance.LoadPlayerCenteredScores (loadingLeaderBoardID, displayTime, displayCollection, 1);
		while (isLoadnigReaderBoad2 == 0) {
			yield return null;
		}
		if (isLoadnigReaderBoad2 == -1) {
			if(isDebugLog)	Debug.LogError ("プレイヤのボードはnull");
		} 

		yield return null;


		if (m_loaded != null) {
			// A failed step is passed as null. For example, if the top scores loaded but the
			// player request failed, the callback receives (loadedScore, null, ID).
			m_loaded ((isLoadnigReaderBoad == -1) ? null : loadedScore, (isLoadnigReaderBoad2 == -1) ? null : playerScore, loadingLeaderBoardID);
		}
		// Resetting all three values lets the next LoadLeaderBoadData call through its guard.
		isLoadnigReaderBoad=-1;
		isLoadnigReaderBoad2=-1;
		isInvoking=false;
	}
	public void ClearAllCallBackes ()
	{
		m_loaded = null;
	}
	void SetLoadedScore (GPLeaderBoard loadedLeaderBoard)
	{
		//一般スコアのロードに失敗
		if (loadedLeaderBoard == null) {
			isSuccess = false;
			if (isDebugLog) {
				Debug.LogError (" ----完了 エラー---- ");
			}
		
			// The flag only moves from 0, so a late event after the wait has ended cannot change a
			// finished load.
			if (isLoadnigReaderBoad == 0) {
				isLoadnigReaderBoad = -1;
			}
			return;

		}

		//一般スコアのロードに成功
		isSuccess = true;
		List<GPScore> scoreList = loadedLeaderBoard.GetScoresList (displayTime, displayCollection);
		if(isDebugLog)	Debug.Log ("ロード成功 " + loadedLeaderBoard.Name);
		LeaderboadScore loadedScore = new LeaderboadScore ();
		// One slot more than requested is allocated; slots past the list's count stay empty.
		loadedScore.Init (maxNumToLoad+1);
		loadedScore.Tittle = loadedLeaderBoard.Name;
		loadedScore.IDs = loadedLeaderBoard.Id;
		if (maxNumToLoad != scoreList.Count) {
			Debug.LogError ("MaxNumの数とロードデータの数が違う！！！" + scoreList.Count);
		} 

		for (int i = 0; i < scoreList.Count; i++) {
			
			GooglePlayerTemplate player = Singleton<GooglePlayManager>.Instance.GetPlayerById (scoreList [i].PlayerId);
		
			if(isDebugLog)	Debug.LogError ("プレイヤデータのロード　" + i+" " + scoreList [i].PlayerId);
			// If the manager knows no player for an entry, that slot stays empty with hasData
			// false and rank -1.
			if (player != null) {
				loadedScore.hasData [i] = true;
				loadedScore.rank [i] = scoreList [i].Rank;
				loadedScore.scores [i] = scoreList [i].LongScore;
				loadedScore.names [i] =  player.name;
				loadedScore.isUserData [i] = false;
				loadedScore.ids [i] = player.playerId;
				if(isDebugLog)	Debug.LogError ("IDをセット "+player.playerId );
				if (player.playerId == Singleton<GooglePlayManager>.Instance.player.playerId) {
					if(isDebugLog)	Debug.LogError (" プレイヤのスコア！！！");
					loadedScore.isUserData [i] = true;
				}



				

				if (player.icon != null) {
					if(isDebugLog)		Debug.LogError ("アイコンあり " + player.name);
					loadedScore.icon [i] = player.icon;
				} else {
					if(isDebugLog)		Debug.LogError ("アイコンなし " + player.name);
					loadedScore.icon [i] = defaultIcon;
				}



			}

		}



		// The local variable hides the field; assigning it here publishes the finished page for
		// the coroutine's callback.
		this.loadedScore = loadedScore;


		// This log runs whether or not isDebugLog is set.
		LogScores ();


		if(isDebugLog)	Debug.Log ( " ----完了---- ");
		if (isLoadnigReaderBoad == 0) {
			isLoadnigReaderBoad = 1;
		}
	}
	/// <summary>
	/// Success turns the second flag to 1 even for an empty list. In that case the caller receives
	/// a non-null PlayerScore whose SCORE and RANK are still -1.
	/// </summary>
	void SetPlayerScore (GPLeaderBoard loadedLeaderBoard)
	{
		//プレイヤスコアのロードに失敗
		if (loadedLeaderBoard == null) {
			if(isDebugLog)	Debug.LogError ( " ----完了 エラー---- ");

			if (isLoadnigReaderBoad2 == 0) {
				isLoadnigReaderBoad2 = -1;
			}
			return;
		}


		//プレイヤスコアのロードに成功

		List<GPScore> scoreList = loadedLeaderBoard.GetScoresList (displayTime, displayCollection);
		if(isDebugLog)	Debug.Log ("ロード成功 " + loadedLeaderBoard.Name);
		if (scoreList.Count > 1) {
			Debug.LogError ("MaxNumの数とロードデータの数が違う！！！" + scoreList.Count);
		} 

		PlayerScore playerScore = new PlayerScore ();
		if (scoreList.Count <= 0) {
			this.playerScore = playerScore;
		}else {
			for (int i = 0; i < scoreList.Count; i++) {
				GooglePlayerTemplate player = Singleton<GooglePlayManager>.Instance.GetPlayerById (scoreList [i].PlayerId);
				
				// Only an entry whose player ID matches the local player is copied. If none
				// matches, the result keeps -1 values and no ID.
				if ((player != null)&&(player.playerId == Singleton<GooglePlayManager>.Instance.player.playerId)) {

					if(isDebugLog)		Debug.LogError (" プレイヤのスコアあり！！！"+loadedLeaderBoard.Id);
					playerScore.ID = loadedLeaderBoard.Id;
					playerScore.RANK = scoreList [i].Rank;
					playerScore.SCORE = scoreList [i].LongScore;
				
				}
			}
		}
		this.playerScore = playerScore;
		playerScore.Log ();
		
		
		if(isDebugLog)	Debug.Log ( " ----完了---- ");

		if (isLoadnigReaderBoad2 == 0) {
			isLoadnigReaderBoad2 = 1;
		}
	}



	void ActionScoreRequestReceived (GooglePlayResult obj)
	{
		if(isDebugLog)Debug.Log ("スコアのロード完了"+loadingLeaderBoardID);

		// The board is read by loadingLeaderBoardID from the manager, not from obj, so it depends
		// on that field being set before the request.
		GPLeaderBoard loadedLeaderBoard = Singleton<GooglePlayManager>.Instance.GetLeaderBoard (loadingLeaderBoardID);
		if (isLoadnigReaderBoad == 0) {	if(isDebugLog)Debug.Log (" 一般へセット "); SetLoadedScore (loadedLeaderBoard);} else {if(isDebugLog)Debug.Log (" プレイヤへセット "); SetPlayerScore (loadedLeaderBoard);}

	}

	
	public Texture2D GetPlayerIcon ()
	{
		return Singleton<GooglePlayManager>.Instance.player.icon;
	}

	public string GetPlayerName ()
	{
		return Singleton<GooglePlayManager>.Instance.player.name;
	}

	public string GetPlayerID ()
	{
		return Singleton<GooglePlayManager>.Instance.player.playerId;
	}

	
	/// <summary>
	/// Subscribing in Start and unsubscribing in OnDestroy keeps the static events from calling a
	/// destroyed component.
	/// </summary>
	void Start ()
	{
		GooglePlayManager.ActionScoreSubmited += OnScoreSbumitted;
		GooglePlayManager.ActionScoresListLoaded += ActionScoreRequestReceived;
	}
	void OnDestroy(){
		GooglePlayManager.ActionScoreSubmited -= OnScoreSbumitted;
		GooglePlayManager.ActionScoresListLoaded -= ActionScoreRequestReceived;
	}

	public void OpenUI(string ID){
		Singleton<GooglePlayManager>.Instance.ShowLeaderBoardById (ID);

	}
	
	public void SubmitScore (string ID, long score)
	{
		if (Singleton<GooglePlayManager>.Instance != null) {
			Singleton<GooglePlayManager>.Instance.SubmitScoreById (ID, score);
		}
		if(isDebugLog)	Debug.Log ("SubmitScor to"+ID+" "+score);
	}
	
	private void OnScoreSbumitted (GP_LeaderboardResult result)
	{
		if (result.IsSucceeded) {
			// This log always reads the all-time global score, whatever filter was last displayed.
			if(isDebugLog)	Debug.Log ("Score Submited:  " + result.Message + " LeaderboardId: " + result.Leaderboard.Id + " LongScore: " + result.Leaderboard.GetCurrentPlayerScore (GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL).LongScore);
		} else {
			if(isDebugLog)	Debug.Log ("Score Submit Fail:  " + result.Message);
		}
	}

	public delegate void Callback_Loaded (LeaderboadScore loadedScore, PlayerScore playerScore, string ID);
}
