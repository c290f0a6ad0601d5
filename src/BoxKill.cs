/*
 * Handles the player touching this trigger. It records the finished run's rounded score as the
 * previous score and raises the high score if it was beaten, then refreshes the score labels and
 * flags death on the game manager's DeathManager. Finally it zeroes the running score and destroys
 * every north and east circle.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BoxKill : MonoBehaviour
{
    public GameObject environ;
    public GameObject ninja;
    public GameObject gameManager;
    public float currentHiScore;

    /// <summary>
    /// Score recording happens only while this is false; Start clears it and each player contact
    /// sets it, so later contacts go straight to the label refresh.
    /// </summary>
    public bool recordprevscore;

    // Use this for initialization
    void Start()
    {
        gameManager = GameObject.Find("Game Manager");
        ninja = GameObject.Find("Char_Player_Ninja V2");
        recordprevscore = false;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            // Update Prev Score
            if (!recordprevscore)
            {
                gameManager.GetComponent<ScoreManager>().prevscoreFloat = gameManager.GetComponent<ScoreManager>().scoreRounded;

                // Example: hiscore 10 and a run of 12.34 gives a new hiscore of 12.34, while an
                // equal score leaves it alone.
                if (gameManager.GetComponent<ScoreManager>().hiscoreFloat < gameManager.GetComponent<ScoreManager>().scoreRounded)
                {
                    gameManager.GetComponent<ScoreManager>().hiscoreFloat = gameManager.GetComponent<ScoreManager>().scoreRounded;
                }
            }

            gameManager.GetComponent<ScoreManager>().PrintHiScore();


            gameManager.GetComponent<DeathManager>().died = true;
            recordprevscore = true;
            gameManager.GetComponent<ScoreManager>().scoreFloat = 0;

            // Destroy Box North
            foreach (GameObject circleNorth in GameObject.FindGameObjectsWithTag("CircleNorth"))
            {
                Destroy(circleNorth);
            }

            // Destroy Box East
            foreach (GameObject circleEast in GameObject.FindGameObjectsWithTag("CircleEast"))
            {
                Destroy(circleEast);
            }


        }


    }
}
