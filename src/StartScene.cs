/*
 * Seeds missing high-score keys S1 to S10 with 0, keeping existing scores, then after about 0.3
 * seconds spawns the music prefab and loads Menu.
 */
using UnityEngine;

public class StartScene : MonoBehaviour {
	public GameObject music;
	public float tmpTime;
	// Use this for initialization
	void Start () {
		if(!PlayerPrefs.HasKey("S1")) PlayerPrefs.SetInt("S1", 0);
		if(!PlayerPrefs.HasKey("S2")) PlayerPrefs.SetInt("S2", 0);
		if(!PlayerPrefs.HasKey("S3")) PlayerPrefs.SetInt("S3", 0);
		if(!PlayerPrefs.HasKey("S4")) PlayerPrefs.SetInt("S4", 0);
		if(!PlayerPrefs.HasKey("S5")) PlayerPrefs.SetInt("S5", 0);
		if(!PlayerPrefs.HasKey("S6")) PlayerPrefs.SetInt("S6", 0);
		if(!PlayerPrefs.HasKey("S7")) PlayerPrefs.SetInt("S7", 0);
		if(!PlayerPrefs.HasKey("S8")) PlayerPrefs.SetInt("S8", 0);
		if(!PlayerPrefs.HasKey("S9")) PlayerPrefs.SetInt("S9", 0);
		if(!PlayerPrefs.HasKey("S10")) PlayerPrefs.SetInt("S10", 0);
	}
	
	// Update is called once per frame
	void Update () {
	 // tmpTime sums frame times until it reaches 0.3; at 60 fps that is about 18 frames.
	 if (tmpTime>=0.3f) {
			Instantiate(music,Vector3.zero,Quaternion.identity);
			Application.LoadLevel("Menu");
		} else tmpTime+=1 * Time.deltaTime;
	}
}
