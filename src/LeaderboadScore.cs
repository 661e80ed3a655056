/*
 * Holds one page of leaderboard entries as parallel arrays, where index i of rank, hasData, names,
 * ids, scores, isUserData and icon all describe the same entry. Init sizes every array to one
 * length and marks each slot empty. Set shares another instance's arrays, and Log writes all slots
 * as one debug line.
 */
using UnityEngine;

public class LeaderboadScore
{	
	public string IDs=string.Empty;
	public string Tittle=string.Empty;
	public Texture2D[] icon;
	public int[] rank=new int[10];
	public bool[] hasData=new bool[10];
	public string[] names=new string[10];
	public string[] ids=new string[10];
	public long[] scores=new long[10];
	public bool[] isUserData=new bool[10];

	public LeaderboadScore ()
	{
	}
	/// <summary>
	/// Every slot starts empty: hasData is false and score and rank are -1. Names become empty
	/// strings, but ids entries are left null.
	/// </summary>
	public void Init(int maxNum){
		hasData=new bool[maxNum];
		names=new string[maxNum];
		scores=new long[maxNum];
		isUserData=new bool[maxNum];
		ids=new string[maxNum];
		icon=new Texture2D[maxNum];
		rank=new int[maxNum];
		for(int i=0;i<maxNum;i++){
			hasData[i]=false;
			names[i]=string.Empty;
			scores[i]=-1;
			isUserData[i]=false;
			icon[i]=null;
			rank[i]=-1;
		}

	}
	/// <summary>
	/// Only references are assigned, so afterwards both instances share the same arrays, and a
	/// write through either one shows in both.
	/// </summary>
	public void Set(LeaderboadScore score){
		Tittle=score.Tittle;
		IDs=score.IDs;
		rank=score.rank;
		hasData=score.hasData;
		names=score.names;
		scores=score.scores;
		isUserData=score.isUserData;
		icon=score.icon;
		ids=score.ids;

	}
	public void Log(){
		string str =("データ: "+IDs+"-"+Tittle+" /") ;

		// The loop length comes from rank, so every other array must be at least as long as rank.
		for(int i=0;i<rank.Length;i++){

			if(hasData[i]){
				str+= "Name "+names[i]+" ";
				str+= "user? "+isUserData[i]+" ";
				str+= "score "+scores[i]+" ";
				str+= "rank "+rank[i]+" ";
				if(icon[i]==null){
					str+= "icon? true";
				}else{
					str+= "icon? false";
				}
			}else{
				str+="NO DATA";
			}
			str+=ids[i]+" /";
		}
		Debug.Log (str);
	}
}
