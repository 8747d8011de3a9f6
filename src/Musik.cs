using UnityEngine;

/// <summary>
/// Music object that StartScene spawns once; the other scripts find it as _Musik(Clone) and read
/// id: 0 plays the sounds, -1 is muted.
/// </summary>
public class Musik : MonoBehaviour {
	public int id;
	// Awake, not Start: StartScene loads the menu in the same frame that spawns this object.
	void Awake () {
		DontDestroyOnLoad(gameObject);
		if (id==0) GetComponent<AudioSource>().Play();
	}
}
