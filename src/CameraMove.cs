/*
 * Keeps the camera no lower than two units above the player and turns the camera's climb into a
 * whole-number distance once StartGame has been called. It also draws the top bar with that
 * distance, a music icon and a pause button. Pausing sets Time.timeScale to 0, which brings up
 * Menu, Retry and Resume buttons, and each of them puts the time scale back to 1 before acting.
 * Player calls StartGame on the first tap and reads distance when the run ends, so the run's
 * distance is the camera's climb.
 */
using UnityEngine;
using System;

public class CameraMove : MonoBehaviour {
    public GUISkin skin;
    public GUISkin skin2;
    public Texture2D top;
    public Texture2D[] musicTexture;
    public Texture2D[] stopStartTexture;
    GameObject music;
    public Transform player;
    public float startPlayerPos;
    public int distance;
    public bool start;
	// Use this for initialization
	void Start () {
        startPlayerPos = player.position.y;
        music = GameObject.Find("_Musik(Clone)");

        

	}
	
	// Update is called once per frame
	void Update () {

        // The camera only ever moves up: it follows when the player rises above the camera height
        // minus 2 and stays put when the player falls, so the player can drop off the bottom of
        // the view.
        if (player.position.y + 2 > transform.position.y)
        {
            transform.position = new Vector3(transform.position.x, player.position.y + 2, transform.position.z);
        }

            

        // Distance runs from (0, start height, -10) to the camera, so any x or z offset of the
        // camera adds to it; e.g. a camera at (0, 13.7, -10) with start height 1 gives 12.7, cast
        // down to 12.
        if(start)
            distance=(int)Vector3.Distance(new Vector3(0,startPlayerPos,-10),transform.position);

	}

    void OnGUI()
    {
        GUI.skin=skin;
        GUI.DrawTexture(new Rect(0, 0, Screen.width, 60), top);
        GUI.Label(new Rect(20, 8, 100, 100), distance.ToString()); 
        try
        {
            // A missing music object throws here and the exception is swallowed, so the icon is
            // simply not drawn that frame.
            if (music.GetComponent<Musik>().id == -1)
            {

                GUI.DrawTexture(new Rect(Screen.width - 60, 5, 40, 40), musicTexture[0]);

            }
            else
            {
                GUI.DrawTexture(new Rect(Screen.width - 60, 5, 40, 40), musicTexture[1]);
            }
        }
        catch (Exception ex)
        {
            
        }

        // The toggle is an empty-label button whose area contains the pause/play icon drawn below.
        if (GUI.Button(new Rect(Screen.width - 130, 0, 60, 60), string.Empty))
        {
            if (Time.timeScale == 1)
                Time.timeScale = 0;
            else
                Time.timeScale = 1;
        }
        GUI.skin = skin2;
        if (Time.timeScale == 1)
        {

           
            GUI.DrawTexture(new Rect(Screen.width - 120, 5, 40, 40), stopStartTexture[0]);

        }
        else
        {
            GUI.DrawTexture(new Rect(Screen.width - 120, 5, 40, 40), stopStartTexture[1]);
            if (GUI.Button(new Rect(Screen.width / 2 - 140, Screen.height - 150, 260, 60), "Menu"))
            {
                Time.timeScale = 1;
                Application.LoadLevel("Menu");
            }
            if (GUI.Button(new Rect(Screen.width / 2 - 140, Screen.height - 220, 260, 60), "Retry"))
            {
                Time.timeScale = 1;
                Application.LoadLevel("Level 1");
            }

            if (GUI.Button(new Rect(Screen.width / 2 - 140, Screen.height - 290, 260, 60), "Resume"))
            {
                // Resume only restores the time scale; the menu vanishes on the next OnGUI because
                // the time scale is 1 again.
                Time.timeScale = 1;
                
            }
        }
             
    }


    public void StartGame()
    {
        start = true; 
    }

} 
