/*
 * Blinks the press-space prompt on the title screen until the GameStart on this object begins its
 * countdown, then hides both the prompt and the title.
 */
using UnityEngine;

public class TitleScreen : MonoBehaviour {

    public float timer;
    public GameObject title;
    public GameObject pressSpace;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        BlinkCheck();
	}

    void Blink()
    {
        timer -= Time.deltaTime;
        // Cycles with a 1-second period: shown while timer is above 0.5, hidden below it; at
        // exactly 0.5 both checks run and the prompt ends up hidden.
        if(timer <= 0)
        {
            timer = 1;
        }

        if (timer >= .5f)
        {
            pressSpace.SetActive(true);
        }

        if (timer <= .5f)
        {
            pressSpace.SetActive(false);
        }
    }

    void BlinkCheck()
    {
        if (!gameObject.GetComponent<GameStart>().beginCountDown)
        {
            Blink();
            title.SetActive(true);
        }

        if(gameObject.GetComponent<GameStart>().beginCountDown)
        {
            pressSpace.SetActive(false);
            title.SetActive(false);
        }
    }
}
