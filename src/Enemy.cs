/*
 * Moves an enemy along its own velocity, pinned to the z = 0 plane. When a throwing star calls
 * Hit, the enemy turns off its collider and plays its death clip if the music object's id is 0. It
 * then launches upward and falls back, sinking and spinning, while Player's hit count goes up by
 * one.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {
    public GameObject mesh;
    public AudioClip dead;
    private GameObject music;
    bool isHit=false;
    Vector3 dir=Vector3.zero;
    float gravity=0;
    GameObject player;
	// Use this for initialization
	void Start () {
        music =GameObject.Find("_Musik(Clone)");
        player = GameObject.Find("Ninja");
	
	}
	
	// Update is called once per frame
	void Update () {
        transform.position = new Vector3(transform.position.x,transform.position.y,0);
        if (isHit)
        {
            mesh.transform.Rotate(Vector3.forward * -100 * Time.deltaTime);
            transform.Translate(new Vector3(0, -10, 0) * Time.deltaTime);
        }
        dir.y -= gravity * Time.deltaTime;

       
        transform.Translate(dir * Time.deltaTime);

	}


    public void Hit()
    {
        // The guard keeps a second Hit from replaying the sound or counting the same enemy twice.
        if (isHit)
            return;
        collider.enabled = false;
        try
        {
            if (music.GetComponent<Musik>().id == 0)
            {
                GetComponent<AudioSource>().volume = .35f;
                GetComponent<AudioSource>().clip = dead;
                GetComponent<AudioSource>().Play();
            }
        }
        catch (System.Exception ex)
        {
            Debug.Log(ex.ToString());
        }
        dir.y = 15;
        gravity = 20;

        isHit = true;
        player.GetComponent<Player>().AddHitNinja();
    }
}
