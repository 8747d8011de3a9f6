/*
 * Drives the ninja. A first click or touch starts the run and the first jump, after which the
 * ninja bounces off platforms found by two short downward raycasts. It steers with A/D in the
 * Windows editor or with device tilt elsewhere, and throws stars toward the click or touch point
 * at most twice a second. A wind power-up suspends gravity for four seconds, an enemy contact
 * makes the ninja fall spinning, and dropping below the screen ends the run. The score then comes
 * from CameraMove's distance plus hits and is saved and merged into high-score slots S1 to S10.
 */
using UnityEngine;
using System;

public partial class Player : MonoBehaviour
{
    /// <summary>
    /// Velocity in units per second, applied through Translate; jumps and the power-up set dir.y
    /// and gravity lowers it.
    /// </summary>
    Vector3 dir = Vector3.zero;
    GameObject music;
    Vector3 screen;
    public GUISkin skin;
    ///////////////////////////////////

    public GameObject[] ray;
    public float moveSpeed;
    public float jumpSpeed;
    public float gravity;
    public AudioClip audioJump;
    public AudioClip audioDead;
    public GameObject mesh;

    //move Texture
    public Texture2D[] moveTexture;

    ////////////////////////////////////   
    int distance = 0;
    int score = 0;
    int bestDistance = 0;
    


 

    ///////////////////////////////// power
    public GameObject goPower;
    public Texture2D[] powerTexture;

  

    /////////////////////////////////// Ataque
    public GameObject throwingStar;
    int ninjasHit = 0;
    float tmpPowerTime = 0;
    float tmpThrowingTime = 0;



    /// <summary>
    /// UpdateRay clears this only while it calls Jump, and Jump always sets it back, so it is true
    /// again at the end of each frame.
    /// </summary>
    bool updateRay = true;
    /// <summary>
    /// canJump stays false until the first input, which keeps movement, attacks and bounces off and
    /// shows the start label.
    /// </summary>
    bool canJump = false;
    bool start = false;
    bool isHit = false;
    bool isPower = false;
    bool isDead = false;
	// Use this for initialization
    void Start()
    {
        try
        {
            music = GameObject.Find("_Musik(Clone)");
        }
        catch (Exception ex)
        {
        }

    }


    void Update()
    {
        if (isPower)
        {
            // Power time keeps counting even while the ninja is hit or dead.
            PowerUpdate();
        }
       
        if (canJump && !isDead && !isHit)
        {


            MoveUpdate();

            AttackUpdate();



        }
        else if (isHit)
        {
            // After an enemy hit the ninja stops steering and bouncing, keeps its vertical speed
            // and falls under gravity using deltaTime, whereas MoveUpdate uses smoothDeltaTime.
            mesh.transform.Rotate(Vector3.forward * -100 * Time.deltaTime);
            dir.x = 0;
            dir.y -= gravity * Time.deltaTime;
            transform.Translate(dir * Time.deltaTime);
        }

        UpdateRay();
        

        screen = Camera.main.WorldToScreenPoint(transform.position);

        // Falling five pixels below the bottom edge ends the run; isDead makes the saving and the
        // high-score merge happen only once.
        if (screen.y < -5 && !isDead)
        {
            score = GameObject.Find("Main Camera").GetComponent<CameraMove>().distance + (ninjasHit * 10);
            distance = GameObject.Find("Main Camera").GetComponent<CameraMove>().distance;
            PlayerPrefs.SetInt("Score", score);
            try
            {
                // The death sound is skipped here when the hit has already played it.
                if (!isHit && music.GetComponent<Musik>().id == 0)
                {
                    GetComponent<AudioSource>().volume = .35f;

                    GetComponent<AudioSource>().clip = audioDead;
                    GetComponent<AudioSource>().Play();
                }
            }
            catch (Exception ex)
            {

            }
            isDead = true;
            
            mesh.renderer.enabled = false;
            // S1 holds the top stored score, so best is the larger of this score and that one; a
            // missing S1 reads as 0.
            if (score > PlayerPrefs.GetInt("S1"))
            {
                bestDistance = score;
            }
            else
            {
                bestDistance = PlayerPrefs.GetInt("S1");
            }
            UpdateHighScore();
        }
        
        if (!start)
        {
            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    start = true;
                    canJump = true;
                    // The first input also gives the first upward push, because before it
                    // MoveUpdate never runs and the ninja does not move.
                    dir.y = jumpSpeed;
                    GameObject.Find("Main Camera").GetComponent<CameraMove>().StartGame();
                }
            }
            else
            {
                if (Input.touchCount != 0)
                {
                    start = true;
                    canJump = true;
                    dir.y = jumpSpeed;
                    GameObject.Find("Main Camera").GetComponent<CameraMove>().StartGame();
                }
            }
        }
    }


    void OnGUI()
    {

        GUI.skin = skin;
        if (isDead)
        {

           
            GUI.Window(0, new Rect(Screen.width / 2 - 150, 150, 300, 340), DoMyWindow, " ");
        }

        if (!canJump)
        {

            GUI.Label(new Rect(Screen.width / 2 - 100, 100, 300, 300), "Touch To Start");
        }
    }

    //Hit Test between Ninja Enemy and the Wind Power Paket
    void OnTriggerEnter(Collider other)
    {

        // During the power-up the ninja ignores both enemies and further power pickups.
        if (!isPower && other.tag == "Enemy")
        {
            Hit();
        }
        else if (!isPower && other.tag == "Power")
        {

            isPower = true;
            // This upward speed of 10 stays constant for the power-up because MoveUpdate skips
            // gravity while isPower is true.
            dir.y = 10;
            Destroy(other.gameObject);
            goPower.renderer.enabled = true;

        }
    }

    void MoveUpdate()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {

            if (Input.GetKey(KeyCode.A))
            {
                dir.x = -5;
                mesh.renderer.material.mainTexture = moveTexture[0];

                if (isPower)
                {
                    goPower.renderer.material.mainTexture = powerTexture[0];
                }
            }
            else if (Input.GetKey(KeyCode.D))
            {
                dir.x = 5;
                mesh.renderer.material.mainTexture = moveTexture[1];
                if (isPower)
                {
                    goPower.renderer.material.mainTexture = powerTexture[1];
                }
            }
            else
            {
                dir.x = 0;
            }

        }
        else
        {
            // Tilt beyond 0.1 either way steers at a speed proportional to the tilt; e.g.
            // acceleration.y 0.3 with moveSpeed 10 gives dir.x -3. Within 20 pixels of an edge,
            // steering toward that edge stops.
            if (Input.acceleration.y > .1 && screen.x > 20)
            {
                dir.x = -Input.acceleration.y * moveSpeed;
                mesh.renderer.material.mainTexture = moveTexture[0];
                if (isPower)
                {
                    goPower.renderer.material.mainTexture = powerTexture[0];
                }


            }
            else if (Input.acceleration.y < -.1 && screen.x < Screen.width - 20)
            {
                dir.x = -Input.acceleration.y * moveSpeed;
                mesh.renderer.material.mainTexture = moveTexture[1];
                if (isPower)
                {
                    goPower.renderer.material.mainTexture = powerTexture[1];
                }
            }
            else
            {
                dir.x = 0;
            }
        }

       
        if (!isPower)
        {
            dir.y -= gravity * Time.smoothDeltaTime;
        }
        transform.Translate(dir * Time.smoothDeltaTime);
    }



    //cheech platform under ninja
    void UpdateRay()
    {
        if (updateRay)
        {
            RaycastHit hit1;

            // The two points in ray each cast 0.5 units down, so the ninja can land with either
            // side on a platform; when both hit, only the first ray's hit is used.
            if (Physics.Raycast(ray[0].transform.position, -Vector3.up, out hit1, .5f))
            {

                updateRay = false;
                Jump(hit1);
                return;
            }


            RaycastHit hit2;

            if (Physics.Raycast(ray[1].transform.position, -Vector3.up, out hit2, .5f))
            {
                updateRay = false;
                Jump(hit2);
              
            }

        }
    }

    //update wind power time
    void PowerUpdate()
    {
        // The check runs before the add, so the power ends on the first frame whose accumulated
        // time is already at or past 4 seconds.
        if (tmpPowerTime >= 4)
        {
            isPower = false;
            goPower.renderer.enabled = false;
            tmpPowerTime = 0;
        }
        else
        {
            tmpPowerTime += 1 * Time.deltaTime;
        }
    }

    //New Throwing Star every 0.5 seconds
    void AttackUpdate()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            
            // The timer stops at 0.5 seconds until input arrives, so holding the button fires as
            // soon as it is ready, at most two stars per second.
            if (tmpThrowingTime >= 0.5f)
            {
                if (Input.GetMouseButton(0))
                {
                    tmpThrowingTime = 0;
                    GameObject tmp = (GameObject)Instantiate(throwingStar, transform.position, Quaternion.identity);
                    // Look turns the new star toward the pointer's world point on the z = 0 plane.
                    tmp.GetComponent<ThrowingStar>().Look();
                }
            }
            else
            {
                tmpThrowingTime += 1 * Time.deltaTime;
            }
        }
        else
        {
            if (tmpThrowingTime >= 0.5f)
            {
                if (Input.touchCount!=0)
                {
                   
                    tmpThrowingTime = 0;
                    GameObject tmp = (GameObject)Instantiate(throwingStar, transform.position, Quaternion.identity);
                    tmp.GetComponent<ThrowingStar>().Look();

                }
            }
            else
            {
                tmpThrowingTime += 1 * Time.deltaTime;
            }

        }
    }



    void Hit()
    {
        if (!isHit)
        {
            isHit = true;
            try
            {
                if (music.GetComponent<Musik>().id == 0)
                {
                    GetComponent<AudioSource>().volume = .35f;

                    GetComponent<AudioSource>().clip = audioDead;
                    GetComponent<AudioSource>().Play();
                }
            }
            catch (Exception ex)
            {

            }
            // Moving to z -1 takes the ninja off the z = 0 plane where enemies are held and
            // triggered platforms sit.
            transform.position = new Vector3(transform.position.x, transform.position.y, -1);

        }
    }


    void Jump(RaycastHit _hit)
    {

        // Only Platform-tagged hits bounce, and only after the run has started and before any
        // enemy hit; a platform with destroy set is removed after one bounce.
        if (_hit.transform.gameObject.tag == "Platform" && canJump && !isHit)
        {
            dir.y = jumpSpeed;
            try
            {
                if (music.GetComponent<Musik>().id == 0)
                {
                    GetComponent<AudioSource>().volume = .6f;

                    GetComponent<AudioSource>().clip = audioJump;
                    GetComponent<AudioSource>().Play();
                }
            }
            catch (Exception ex)
            {

            }

            if (_hit.transform.gameObject.GetComponent<Platform>().destroy)
            {
               
              
                Destroy(_hit.transform.gameObject);
            }
        }


        updateRay = true;
    }


    void UpdateHighScore()
    {
        // Eleven slots hold the ten stored scores plus this run, with missing keys left at 0.
        // After an ascending sort, index 0 (the smallest) is dropped and the rest are written
        // largest first. E.g. stored 50 and 40 with the other keys missing, plus a new 45, gives
        // S1 50, S2 45, S3 40 and the rest 0.
        int[] highscore = new int[11];
        for (int i = 0; i < 10; i++)
        {
            if (PlayerPrefs.HasKey("S" + (i + 1).ToString()))
            {
                highscore[i] = PlayerPrefs.GetInt("S" + (i + 1).ToString());
            }
        }

        highscore[10] = distance + (ninjasHit * 10);
        Array.Sort(highscore);

        int[] tmp = new int[10];
        tmp[0] = highscore[10];
        tmp[1] = highscore[9];
        tmp[2] = highscore[8];
        tmp[3] = highscore[7];
        tmp[4] = highscore[6];
        tmp[5] = highscore[5];
        tmp[6] = highscore[4];
        tmp[7] = highscore[3];
        tmp[8] = highscore[2];
        tmp[9] = highscore[1];

        for (int i = 0; i < 10; i++)
        {
            PlayerPrefs.SetInt("S" + (i + 1), tmp[i]);
        }

    }
}
