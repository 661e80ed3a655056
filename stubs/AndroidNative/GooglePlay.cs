// Stand-in for the Android native plug-in: Play Games sign-in, leaderboards and achievements, kept on this device for a signed-in local player.
using System;
using System.Collections.Generic;
using SA.Common.Pattern;
using UnityEngine;

public enum GPBoardTimeSpan { ALL_TIME }

public enum GPCollectionType { GLOBAL }

public class GooglePlayerTemplate
{
	public string playerId;
	public string name;
	public Texture2D icon;

	public GooglePlayerTemplate(string playerId, string name)
	{
		this.playerId = playerId;
		this.name = name;
	}
}

public class GPScore
{
	public string PlayerId;
	public int Rank;
	public long LongScore;
}

public class GPLeaderBoard
{
	public string Id;
	public string Name;
	// Each player's best score.
	public Dictionary<string, long> best = new Dictionary<string, long>();
	List<GPScore> loaded = new List<GPScore>();

	public GPLeaderBoard(string id)
	{
		Id = id;
		Name = id;
	}

	// The scores that the last load brought (one board here, whatever the span and collection).
	public List<GPScore> GetScoresList(GPBoardTimeSpan span, GPCollectionType collection)
	{
		return loaded;
	}

	public GPScore GetCurrentPlayerScore(GPBoardTimeSpan span, GPCollectionType collection)
	{
		foreach (GPScore s in Ranked()) {
			if (s.PlayerId == GooglePlayManager.Instance.player.playerId)
				return s;
		}
		return null;
	}

	// Every best score, highest first, ranked from 1.
	public List<GPScore> Ranked()
	{
		List<GPScore> all = new List<GPScore>();
		foreach (KeyValuePair<string, long> p in best) {
			GPScore s = new GPScore();
			s.PlayerId = p.Key;
			s.LongScore = p.Value;
			all.Add(s);
		}
		all.Sort((a, b) => b.LongScore.CompareTo(a.LongScore));
		for (int i = 0; i < all.Count; i++)
			all[i].Rank = i + 1;
		return all;
	}

	public void SetLoaded(List<GPScore> scores)
	{
		loaded = scores;
	}
}

public class GooglePlayResult
{
	public bool IsSucceeded;
	public string Message;

	public GooglePlayResult(bool isSucceeded, string message)
	{
		IsSucceeded = isSucceeded;
		Message = message;
	}
}

public class GP_LeaderboardResult : GooglePlayResult
{
	public GPLeaderBoard Leaderboard;

	public GP_LeaderboardResult(GPLeaderBoard board, bool isSucceeded, string message) : base(isSucceeded, message)
	{
		Leaderboard = board;
	}
}

public class GooglePlayManager : Singleton<GooglePlayManager>
{
	public static event Action ActionPlayerConnected;
	public static event Action<GP_LeaderboardResult> ActionScoreSubmited;
	public static event Action<GooglePlayResult> ActionScoresListLoaded;

	// The signed-in local player.
	public GooglePlayerTemplate player = new GooglePlayerTemplate("local_player", "Player");
	public Dictionary<string, GooglePlayerTemplate> players = new Dictionary<string, GooglePlayerTemplate>();
	public Dictionary<string, GPLeaderBoard> boards = new Dictionary<string, GPLeaderBoard>();
	// Ids of the unlocked achievements, in the order unlocked.
	public List<string> unlockedAchievements = new List<string>();

	void Awake()
	{
		players[player.playerId] = player;
	}

	/// <summary>
	/// Sign-in here always succeeds on the next frame as the fixed local player. The plug-in
	/// instead signs in to Play Games, which can fail.
	/// </summary>
	public void Connect()
	{
		Later(() => {
			Debug.Log("Play Games: signed in as " + player.name);
			if (ActionPlayerConnected != null)
				ActionPlayerConnected();
		});
	}

	public GooglePlayerTemplate GetPlayerById(string playerId)
	{
		GooglePlayerTemplate p;
		players.TryGetValue(playerId, out p);
		return p;
	}

	public GPLeaderBoard GetLeaderBoard(string id)
	{
		GPLeaderBoard b;
		if (!boards.TryGetValue(id, out b)) {
			b = new GPLeaderBoard(id);
			boards[id] = b;
		}
		return b;
	}

	public void SubmitScoreById(string id, long score)
	{
		SubmitScore(id, player, score);
		GP_LeaderboardResult r = new GP_LeaderboardResult(GetLeaderBoard(id), true, "Score submitted");
		Later(() => {
			if (ActionScoreSubmited != null)
				ActionScoreSubmited(r);
		});
	}

	// Keeps the player's best score on the board; a test may enter other players through it.
	public void SubmitScore(string id, GooglePlayerTemplate p, long score)
	{
		players[p.playerId] = p;
		GPLeaderBoard b = GetLeaderBoard(id);
		long old;
		if (!b.best.TryGetValue(p.playerId, out old) || old < score)
			b.best[p.playerId] = score;
	}

	/// <summary>
	/// span and collection are ignored. Each board holds a single ranking built from the scores
	/// kept on this device.
	/// </summary>
	public void LoadTopScores(string id, GPBoardTimeSpan span, GPCollectionType collection, int maxResults)
	{
		List<GPScore> all = GetLeaderBoard(id).Ranked();
		if (all.Count > maxResults)
			all.RemoveRange(maxResults, all.Count - maxResults);
		Loaded(id, all);
	}

	// Here the player's own entry only (none when the player has no score).
	public void LoadPlayerCenteredScores(string id, GPBoardTimeSpan span, GPCollectionType collection, int maxResults)
	{
		List<GPScore> own = new List<GPScore>();
		GPScore s = GetLeaderBoard(id).GetCurrentPlayerScore(span, collection);
		if (s != null)
			own.Add(s);
		Loaded(id, own);
	}

	void Loaded(string id, List<GPScore> scores)
	{
		Later(() => {
			GetLeaderBoard(id).SetLoaded(scores);
			if (ActionScoresListLoaded != null)
				ActionScoresListLoaded(new GooglePlayResult(true, "Scores loaded"));
		});
	}

	/// <summary>
	/// Writes the ranking to the log, where the plug-in would open the Play Games leaderboard
	/// screen.
	/// </summary>
	public void ShowLeaderBoardById(string id)
	{
		string text = "Leaderboard " + id + ":";
		foreach (GPScore s in GetLeaderBoard(id).Ranked())
			text += " " + s.Rank + ". " + GetPlayerById(s.PlayerId).name + " " + s.LongScore;
		Debug.Log(text);
	}

	/// <summary>
	/// The unlock is kept only in this list and the log. Unlike in the plug-in, it is not sent to
	/// Play Games.
	/// </summary>
	public void UnlockAchievementById(string id)
	{
		if (!unlockedAchievements.Contains(id))
			unlockedAchievements.Add(id);
		Debug.Log("Achievement unlocked: " + id);
	}
}
