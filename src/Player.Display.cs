/*
 * Draws the end-of-run window that Player's OnGUI opens once the ninja is dead, showing distance,
 * hit count, score and best score. It also counts enemy hits for that score.
 */
using UnityEngine;

public partial class Player
{
    public Texture2D display;


    /// <summary>
    /// Draw Window on Dead Ninja
    /// </summary>
    void DoMyWindow(int windowID)
    {

        GUI.DrawTexture(new Rect(0, 0, 300, 340), display);

        GUI.Label(new Rect(40, 25, 280, 100), "Distance: " + distance);
        GUI.Label(new Rect(40, 65, 280, 100), "Ninjas Hit: " + ninjasHit);
        GUI.Label(new Rect(40, 105, 280, 100), ninjasHit + " * 10 = " + (ninjasHit * 10));
        // Each hit enemy adds ten points; e.g. distance 120 with 3 hits gives 150, the same sum
        // Player saves as Score.
        GUI.Label(new Rect(40, 150, 280, 100), "Score: " + (distance + (ninjasHit * 10)));
        GUI.Label(new Rect(40, 185, 280, 100), "Best Score: " + bestDistance);

        if (GUI.Button(new Rect(40, 220, 210, 50), "Retry"))
        {

            Application.LoadLevel("Level 1");

        }
        if (GUI.Button(new Rect(40, 280, 210, 40), "Menu"))
        {
            Application.LoadLevel("Menu");
        }
    }


    /// <summary>
    /// for update score
    /// </summary>
    public void AddHitNinja()
    {
        ninjasHit++;
    }

   
}
