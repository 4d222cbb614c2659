/*
 * Loads the saved lifetime stats once in Awake, then each OnGUI pass draws them as caption and
 * value label pairs on a 480x320 layout scaled to the real screen size.
 */
using UnityEngine;

/// <summary>
/// Menu screen displaying the lifetime stats from the save game
/// </summary>
public class StatsScreen : MonoBehaviour
{
	
	public GUIStyle midGUI;
	public GUIStyle leftGUI;
	public GUIStyle rightGUI;
	
	void Awake ()
	{
		// Runs once before any OnGUI, so every frame draws the totals Load reads instead of
		// reloading them each frame.
		_PlayerStats.Load ();
	}
	
	void OnGUI ()
	{
		//adjust for aspect 
		GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(Screen.width / 480f, Screen.height / 320f, 1));
		// Labels take whatever transparency LoadNextScene.textAlpha holds.
		GUI.color = new Color(1,1,1, LoadNextScene.textAlpha);
		
		//display basic stats
		GUI.Label(new Rect(0,10,480,40),"STATISTICS", midGUI);
		GUI.Label(new Rect(20,70,200,40),"Games Played", leftGUI);
		GUI.Label(new Rect(20,120,200,40),"Targets Hit", leftGUI);
		GUI.Label(new Rect(20,170,200,40),"Bull's Eyes Hit", leftGUI);
		GUI.Label(new Rect(20,220,200,40),"Longest Chain", leftGUI);
		// Each value reuses its caption's Rect and differs only by rightGUI style, so the styles
		// alone decide how caption and value sit apart.
		GUI.Label(new Rect(20,70,200,40),_PlayerStats.gamesPlayed.ToString(), rightGUI);
		GUI.Label(new Rect(20,120,200,40),_PlayerStats.targetsDestroyed.ToString(), rightGUI);
		GUI.Label(new Rect(20,170,200,40),_PlayerStats.bullsHit.ToString(), rightGUI);
		GUI.Label(new Rect(20,220,200,40),_PlayerStats.longestChain.ToString(), rightGUI);
		GUI.Label(new Rect(250,70,200,40),"Shots Fired", leftGUI);
		GUI.Label(new Rect(250,120,200,40),"Shots Landed", leftGUI);
		GUI.Label(new Rect(250,170,200,40),"Accuracy", leftGUI);
		GUI.Label(new Rect(250,220,200,40),"Time Played", leftGUI);
		GUI.Label(new Rect(260,70,200,40),_PlayerStats.shotsFired.ToString(), rightGUI);
		GUI.Label(new Rect(260,120,200,40),_PlayerStats.shotsHit.ToString(), rightGUI);
		// The int cast truncates, so an accuracy of 87.9 shows as 87%.
		GUI.Label(new Rect(260,170,200,40),((int)(_PlayerStats.accuracy)).ToString() + "%", rightGUI);
		// Seconds are truncated the same way, so 125.7 shows as 125s.
		GUI.Label(new Rect(260,220,200,40),((int)(_PlayerStats.timePlayed)).ToString() + "s", rightGUI);
	
		//return to main menu
		GUI.Label(new Rect(0,280,480,40),"BACK TO TITLE", midGUI);
		
	}
}
