/*
 * Runs the same side-to-side patrol and off-screen cleanup as Platform, but sliding starts only
 * after Move is called, and the turn margin defaults to 50 pixels.
 */
using UnityEngine;

public class PlatformEnemy : MonoBehaviour {
    public bool move;
    public Vector3 screen;
    public float speed=1;
    public int screenX = 50;
    string moveDir = "left";
    public void Move()
    {
        move = true;
    }


    // Update is called once per frame
    void Update()
    {
        screen = Camera.main.WorldToScreenPoint(transform.position);

        if (move && moveDir == "left")
        {
            if (screen.x > Screen.width - screenX)
            {
                moveDir = "right";
            }
            transform.Translate(new Vector3(0.2f * speed * Time.deltaTime, 0, 0));
        }
        else if (move && moveDir == "right")
        {
            if (screen.x < screenX)
            {
                moveDir = "left";
            }
            transform.Translate(new Vector3(0.2f * -speed * Time.deltaTime, 0, 0));
        }
        // The 80-pixel allowance lets the object drop fully out of view first; e.g. at screen y
        // -81 it is destroyed, at -79 it stays.
        if (screen.y + 80 < 0)
        {
            Destroy(gameObject);
        }

    }
}
