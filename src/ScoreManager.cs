/*
 * Keeps the run score. While play is active and the player is alive, it shows the score labels and
 * adds frame time to scoreFloat. Every frame it writes scoreRounded to the score text and
 * recomputes it. BoxKill calls PrintHiScore at death.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour
{

    public GameObject scoreObject;
    public GameObject hiscoreObject;
    public GameObject prevscoreObject;
    public float scoreFloat;
    public float hiscoreFloat;
    public float prevscoreFloat;
    public float scoreRounded;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (this.gameObject.GetComponent<GameStart>().isStart && !this.gameObject.GetComponent<DeathManager>().died)
        {
            scoreObject.SetActive(true);
            hiscoreObject.SetActive(true);
            prevscoreObject.SetActive(true);
            DisplayScore();
            Debug.Log(prevscoreFloat);
        }

        ScoreToString();

    }

    void ScoreToString()
    {
        scoreObject.GetComponent<Text>().text = scoreRounded.ToString();
        // Rounds to two decimals: 3.14159 becomes 314.159, rounds to 314, giving 3.14.
        scoreRounded = Mathf.Round(scoreFloat * 100f) / 100f;
    }

    void DisplayScore()
    {
        scoreFloat += Time.deltaTime;
    }

    public void PrintHiScore()
    {
        hiscoreObject.GetComponent<Text>().text = "Hi Score: " + hiscoreFloat.ToString();
        prevscoreObject.GetComponent<Text>().text = "Prev Score: " + prevscoreFloat.ToString();
    }
}
