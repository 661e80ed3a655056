/*
 * Keeps one player's icon, name and ID, plus a score and a rank per leaderboard, in two
 * dictionaries keyed by board ID. SetScore and SetRank insert a new board or overwrite an existing
 * one, and Log prints the ranks first, then the scores.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class PlayerData
{
	public Texture2D ICON;
	public string NAME;
	public string ID;
	public IDictionary<string,long> SCORES=new Dictionary<string,long>();
	public IDictionary<string,int> RANKS=new Dictionary<string,int>();

	public PlayerData ()
	{
	}
	public void SetScore(string boadID ,long score){
		if(SCORES.Keys!=null){
			// A repeated board ID replaces the stored score, where a plain Add would throw.
			if(SCORES.Keys.Contains(boadID)){
				SCORES[boadID]=score;
			}
			else{
				SCORES.Add(boadID,score);
			}
		}
		else{
			SCORES=new Dictionary<string,long>();
			SCORES.Add(boadID,score);
		}
	}
	public void LogScore(){
		string str="スコア　";
		foreach(string Id in SCORES.Keys){
		str+=" "+Id+" :"+SCORES[Id];
		}
		Debug.Log (str);
	}
	public void SetRank(string boadID ,int rank){
		// Same upsert as SetScore: an existing rank is replaced, a new board is added.
		if(RANKS.Keys!=null){
			if(RANKS.Keys.Contains(boadID)){
				RANKS[boadID]=rank;
			}else{
				RANKS.Add(boadID,rank);
			}
		}	else{
			RANKS=new Dictionary<string, int>();
			RANKS.Add(boadID,rank);
		}
	}
	public void LogRank(){
		string str="ランキング　";
		foreach(string Id in RANKS.Keys){
			str+=" "+Id+" :"+RANKS[Id];
		}
		Debug.Log (str);
	}
	public void Log(){
		Debug.Log ("プレイヤ"+NAME+" ID="+ID);
		LogRank ();
		LogScore ();
	}
}
