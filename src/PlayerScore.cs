/*
 * Holds the local player's score and rank on one board, with -1 meaning no entry was found.
 */
using UnityEngine;

public class PlayerScore
{
	public string ID;
	public long SCORE=-1;
	public int RANK=-1;

	public PlayerScore ()
	{
	}
	public void Log(){
		Debug.Log ("プレイヤ "+SCORE+" ランク＝"+RANK);
	}
}
