/*
 * Plays the star's sound when the music object's id is 0, and Look turns the star toward the click
 * or touch point. Each frame the star faces lookGO on the z = 0 plane, moves forward at speed,
 * spins its mesh, and destroys itself once it is more than 10 pixels beyond any screen edge. The
 * first enemy it touches gets Hit.
 */
using UnityEngine;
using System;
public class ThrowingStar : MonoBehaviour {
    public GameObject lookGO;
    public float speed;
    public GameObject mesh;
    Vector3 screen;
    Vector3 lookTarget;
    GameObject music;
    bool hit;
	// Use this for initialization
	void Start () {
        try
        {
            music = GameObject.Find("_Musik(Clone)");
            if (music.GetComponent<Musik>().id == 0)
            {
                GetComponent<AudioSource>().Play();
            }
        }
        catch (Exception ex)
        {
           
        }
	
	}
	
	// Update is called once per frame
	void Update () {
        // The target's z is flattened to 0, so the star turns only within the play plane.
        transform.LookAt(new Vector3(lookGO.transform.position.x, lookGO.transform.position.y, 0));
        transform.Translate(Vector3.forward * speed * Time.deltaTime);
        mesh.transform.Rotate(Vector3.right * 360 * Time.deltaTime);
        screen = Camera.main.WorldToScreenPoint(transform.position);
        if (screen.x < -10 || screen.x > Screen.width + 10 || screen.y < -10 || screen.y > Screen.height + 10)
        {
            Destroy(gameObject);
        }

	}

    public void Look()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            lookTarget = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
        }
        else
        {
            // Touch 0 must exist here; Player calls Look only when touchCount is non-zero.
            lookTarget = Camera.main.ScreenToWorldPoint(new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 0));
        }

        transform.LookAt(new Vector3(lookTarget.x, lookTarget.y, 0));
    }


    /// <summary>
    /// Only the first enemy touched is hit; the star then destroys itself.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        // The hit flag stops a second overlapping enemy from also being hit before the Destroy
        // takes effect at the end of the frame.
        if (other.tag == "Enemy" && !hit)
        {
            hit = true;
            other.GetComponent<Enemy>().Hit();
            Destroy(gameObject);
        }
    }
}
