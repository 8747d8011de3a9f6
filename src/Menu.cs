/*
 * Draws a full-screen menu with Unity's immediate-mode GUI, switching between main, high-score,
 * help and about pages through the show string that OnGUI reads each frame. Buttons only set show,
 * so the new page appears on the next GUI pass. Ten high scores are read from PlayerPrefs keys S1
 * to S10 into the S array at Start and again after a reset, and the high-score page draws that
 * cached array rather than reading prefs each frame. A second string, showReset, holds a two-step
 * confirmation before scores are zeroed.
 */
using UnityEngine;

public class Menu : MonoBehaviour {

	public GUISkin skinMain;
	public GUISkin skinHighScore;
	public GUISkin skinHighScore2;
	public GUISkin skinSettings;
	public GUISkin skinSettings2;
	public GUISkin skinHelp;
	public GUISkin skinAbout;
	public Texture2D display;
	public Texture2D[] musicTexture;
	public Texture2D enemy;
	public Texture2D cloud;
	private GameObject music;
	/// <summary>
	/// Page selector read by OnGUI; only Main, HighScore, Help and About draw anything, so any
	/// other value leaves the screen empty.
	/// </summary>
	private string show="Main";
	/// <summary>
	/// Confirmation state for the high-score page: Main shows the Reset button, AreYouSure shows
	/// Yes and No instead.
	/// </summary>
	private string showReset="Main";
	/// <summary>
	/// Cached scores, index 0 holding key S1 through index 9 holding S10; an entry stays 0 while
	/// its key is absent.
	/// </summary>
	private  int[] S=new int[10];
	// Use this for initialization
	void Start () {
		// Looked up by name once here; WindowMenu reads its Musik component every frame to choose
		// the icon.
		music = GameObject.Find("_Musik(Clone)");
		UpdateHighScore();
	}
	#region OnGUI
	void OnGUI () {
		GUI.skin = skinMain;
		// Every page uses window id 0 and the whole screen, so exactly one page is drawn per
		// frame.
		if(show=="Main") GUI.Window(0, new Rect(0, 0, Screen.width, Screen.height),WindowMenu," "); 
		else if(show=="HighScore") GUI.Window(0, new Rect(0, 0, Screen.width, Screen.height),WindowHighScore," "); 
		else if(show=="Help") GUI.Window(0, new Rect(0, 0, Screen.width, Screen.height),WindowHelp," "); 
		else if(show=="About") GUI.Window(0, new Rect(0, 0, Screen.width, Screen.height),WindowAbout," "); 
	}
	#endregion
	
	void  WindowHelp (int windowID) {
		GUI.skin=skinHelp;
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),display);
		GUI.Label(new Rect(0,60,Screen.width,100),"Guide the ninja by tilting the screen left and right.");
		GUI.Label(new Rect(0,160,Screen.width,100),"Touch the screen to shoot.");
		GUI.Label(new Rect(0,260,Screen.width,100),"Enemy:");
		GUI.DrawTexture(new Rect(Screen.width / 2 -40,280 ,80 ,80),enemy);
		GUI.Label(new Rect(0,390,Screen.width,100),"Power ups:");
		GUI.DrawTexture(new Rect(Screen.width / 2 -50,410 ,100 ,100),cloud);
		if (GUI.Button(new Rect(Screen.width / 2 -130, Screen.height - 150, 260, 50), "Back")) {
			show="Main";
		}
	}
	
	void  WindowAbout (int windowID) {
		GUI.skin=skinAbout;
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),display);
		GUI.Label(new Rect(0,60,Screen.width,100),"Copyright Â© 2012");
		GUI.Label(new Rect(0,100,Screen.width,100),"Bluefield Studio. All rights reserved.");
		GUI.Label(new Rect(0,190,Screen.width,100),"Published by Bluefield Studio");
		GUI.Label(new Rect(0,230,Screen.width,100),"Developed by Bluefield Studio");
		if (GUI.Button(new Rect(Screen.width / 2 -130, Screen.height - 150, 260, 50), "Back")) {
			show="Main";
		}
	}
	/// <summary>
	/// Zeroes all ten keys and then reloads S, because the high-score page draws the cached array
	/// and would otherwise keep showing the old values.
	/// </summary>
	private void ResetGame () {
		PlayerPrefs.SetInt("S1", 0);
		PlayerPrefs.SetInt("S2", 0);
		PlayerPrefs.SetInt("S3", 0);
		PlayerPrefs.SetInt("S4", 0);
		PlayerPrefs.SetInt("S5", 0);
		PlayerPrefs.SetInt("S6", 0);
		PlayerPrefs.SetInt("S7", 0);
		PlayerPrefs.SetInt("S8", 0);
		PlayerPrefs.SetInt("S9", 0);
		PlayerPrefs.SetInt("S10", 0);
		UpdateHighScore();
	}
	private void WindowHighScore (int windowID) {
		GUI.skin=skinHighScore;
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),display);
		GUI.Label(new Rect((Screen.width / 2) - 140,40,Screen.width,100),"Local High Score");
		GUI.Label(new Rect(40,100,Screen.width,100),"1.");
		GUI.Label(new Rect(40,140,Screen.width,100),"2.");
		GUI.Label(new Rect(40,180,Screen.width,100),"3.");
		GUI.Label(new Rect(40,220,Screen.width,100),"4.");
		GUI.Label(new Rect(40,260,Screen.width,100),"5.");
		GUI.Label(new Rect(40,300,Screen.width,100),"6.");
		GUI.Label(new Rect(40,340,Screen.width,100),"7.");
		GUI.Label(new Rect(40,380,Screen.width,100),"8.");
		GUI.Label(new Rect(40,420,Screen.width,100),"9.");
		GUI.Label(new Rect(40,460,Screen.width,100),"10.");
		// The score column is drawn with a second skin at x -40 across the full width, so where
		// the numbers land depends on that skin's label alignment.
		GUI.skin=skinHighScore2;
		GUI.Label(new Rect(-40,100,Screen.width,100),S[0].ToString());
		GUI.Label(new Rect(-40,140,Screen.width,100),S[1].ToString());
		GUI.Label(new Rect(-40,180,Screen.width,100),S[2].ToString());
		GUI.Label(new Rect(-40,220,Screen.width,100),S[3].ToString());
		GUI.Label(new Rect(-40,260,Screen.width,100),S[4].ToString());
		GUI.Label(new Rect(-40,300,Screen.width,100),S[5].ToString());
		GUI.Label(new Rect(-40,340,Screen.width,100),S[6].ToString());
		GUI.Label(new Rect(-40,380,Screen.width,100),S[7].ToString());
		GUI.Label(new Rect(-40,420,Screen.width,100),S[8].ToString());
		GUI.Label(new Rect(-40,460,Screen.width,100),S[9].ToString());
		
		// Yes resets and No cancels; both set showReset back to Main so the single Reset button
		// returns.
		if (showReset=="Main") {
			if (GUI.Button(new Rect(Screen.width / 2 -55, Screen.height - 210, 110, 50), "Reset")) {
				showReset="AreYouSure";
			}
		} else if (showReset=="AreYouSure") {
			GUI.Label(new Rect(Screen.width / 2 -200, Screen.height - 250, 300, 40), "Are you sure");
			if (GUI.Button(new Rect(Screen.width / 2 -115, Screen.height - 210, 110, 50), "Yes")) {
				ResetGame();
				showReset="Main";
			}
			if (GUI.Button(new Rect(Screen.width / 2 +15, Screen.height - 210, 110, 50), "No")) {
				showReset="Main";
			}
		}
		
		if (GUI.Button(new Rect(Screen.width / 2 -130, Screen.height - 150, 260, 60), "Back")) {
			show="Main";
		}
	}
	/// <summary>
	/// Builds each key from the loop index, for example a=2 reads S3 into S[2]; a missing key
	/// leaves whatever S already held.
	/// </summary>
	private void UpdateHighScore() {
		for (int a=0;a<10;a++) {
			if(PlayerPrefs.HasKey("S"+(a+1).ToString())) {
				S[a]=PlayerPrefs.GetInt("S"+(a+1).ToString());
			}
		}
	}
	private void WindowMenu (int windowID) {
		GUI.skin=skinMain;
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),display);
		GUI.Label(new Rect(0,40,Screen.width,100),"Ninja Jump");
		if (GUI.Button(new Rect(Screen.width / 2 -150, 170, 300, 70), "Play")) {
			Application.LoadLevel("Level 1");
		}
		if (GUI.Button(new Rect(Screen.width / 2 -150, 250, 300, 70), "Local High Score")) {
			show="HighScore";
		}
		if (GUI.Button(new Rect(Screen.width / 2 -150, 330, 300, 70), "How to Play")) {
			show="Help";
		}
		if (GUI.Button(new Rect(Screen.width / 2 -150, 410, 300, 70), "About")) {
			show="About";
		}
		if (GUI.Button(new Rect(Screen.width / 2 -150, 490, 300, 70), "Exit")) {
			Application.Quit();
		}
		// musicTexture needs at least two entries: index 1 is drawn when the Musik id equals -1,
		// index 0 otherwise.
		if(music.GetComponent<Musik>().id==-1) {
			GUI.DrawTexture(new Rect(Screen.width-50,10,40,40),musicTexture[1]);
		} else {
			GUI.DrawTexture(new Rect(Screen.width-50,10,40,40),musicTexture[0]);
		}
	}
}
