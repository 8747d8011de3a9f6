/*
 * Pushes a platform to z 0 once the player reaches its trigger point and back to z 1 when the
 * player drops below it. When move is set, it slides the platform back and forth between screen
 * margins and destroys it once it has dropped below the bottom of the view.
 */
using UnityEngine;

public class Platform : MonoBehaviour {
    public bool move;
    public bool destroy;
    public bool trigger;
    public GameObject mesh;
    public Transform triggerPos;
    Transform player;
    string moveDir = "left";
    public float speed=1;
    public int screenX;
    public Vector3 screen;
	// Use this for initialization
	void Start () {
        player = GameObject.Find("Ninja").transform;
	
	}
	
	// Update is called once per frame
	void Update () {
        screen = Camera.main.WorldToScreenPoint(transform.position);
        // Setting trigger at the trigger height but clearing it only one unit below leaves a gap,
        // so the platform does not flip between z 0 and 1 every frame while the player hovers near
        // the trigger point.
        if (!trigger&&player!=null)
        {
            if (player.position.y >= triggerPos.position.y)
            {
                trigger = true;
                transform.position = new Vector3(transform.position.x, transform.position.y, 0);
            }
        }
        else if (player!=null)
        {
            if (player.position.y < triggerPos.position.y-1)
            {
                trigger = false;
                transform.position = new Vector3(transform.position.x, transform.position.y, 1);
            }
        }

        if (move&&moveDir=="left")
        {
            // Direction flips once the platform is within screenX pixels of an edge, but it still
            // moves that frame in the old direction.
            if (screen.x > Screen.width-screenX)
            {
                moveDir = "right";
            }
            transform.Translate(new Vector3(0.2f * speed * Time.deltaTime, 0,0));
        }
        else if (move && moveDir == "right")
        {
            if (screen.x < screenX)
            {
                moveDir = "left";
            }
            transform.Translate(new Vector3(0.2f *-speed* Time.deltaTime, 0, 0));
        }
        if (screen.y+80 < 0)
        {
            Destroy(gameObject);
        }
        
	}
}
