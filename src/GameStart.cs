/*
 * Runs the sequence from the title screen into play and back to the menu. Releasing Jump, or
 * calling BeginCountDown, starts a 4-second timer. The stage methods called each Update fire once
 * the timer passes their thresholds, playing sounds, bringing the ninja in, switching off the
 * lights and finally setting isStart. Other scripts read isStart and this object's DeathManager to
 * decide whether play is active. Reset, reached through Cancel, returns everything to its
 * pre-start state.
 */
using UnityEngine;

public class GameStart : MonoBehaviour
{

    public bool isStart;
    public bool introDash;
    public bool inPosition;
    public GameObject audioParent;
    public GameObject audioObject_01;
    public GameObject audioObject_02;
    public GameObject audioObject;
    public GameObject music;
    public GameObject environWhite;
    public GameObject lightSwitch;
    public GameObject environBackground;
    public GameObject speakerIcon_01;
    public GameObject speakerIcon_02;
    public GameObject creditsButton;
    bool lightOn;
    public bool beginCountDown;
    AudioSource sound_01;
    AudioSource sound_02;
    public AudioClip glassSmash;
    public AudioClip powerDown;
    public AudioClip lightsOff;
    public bool isGlassAudio;
    public bool isPowerdownAudio;
    public bool isLightoffAudio;
    /// <summary>
    /// Counts down from 4 and is clamped at 0; before the countdown starts it stays at 4, so no
    /// timed stage fires.
    /// </summary>
    public float timer;
    Color invisible;
    private MovementCoroutine moveScript;
    DeathManager death;

    public GameObject ninja;

    // Use this for initialization
    void Start()
    {
        death = this.gameObject.GetComponent<DeathManager>();
        sound_01 = audioObject_01.GetComponent<AudioSource>();
        sound_02 = audioObject_02.GetComponent<AudioSource>();
        music.GetComponent<AudioSource>().enabled = true;
        isGlassAudio = false;
        isPowerdownAudio = false;
        isLightoffAudio = false;
        isStart = false;
        beginCountDown = false;
        inPosition = false;
        lightOn = false;
        timer = 4f;
        ninja.transform.localScale = new Vector3(1, 1, 1);
        moveScript = ninja.GetComponent<MovementCoroutine>();

        invisible = new Color(1f, 1f, 1f, 0f);

    }

    // Update is called once per frame
    void Update()
    {

        // Start Game
        if (Input.GetButtonUp("Jump") && !isStart)
        {
            beginCountDown = true;
        }

        // Countdown to Start Game

        if(beginCountDown)
        {
            // Only the speaker icon that matches whether audioParent is active is hidden, and
            // Reset shows that same one again.
            if (audioParent.activeSelf)
            {
                speakerIcon_01.SetActive(false);
            }

            if(!audioParent.activeSelf)
            {
                speakerIcon_02.SetActive(false);
            }

            creditsButton.SetActive(false);

            CountDown();

        }


        // Character Dash Into Position
        IntroAnimation();

        // Order matters once the timer reaches 1: LightSwitch sets isOn true, then LightsOff sets
        // it false and disables the switch in the same frame.
        LightSwitch();

        LightsOff();

        Commence();

        MainMenu();

        SoundCues();

        // Keeps the displayed score at 0 on the title screen and during the intro.
        if(!isStart )
        {
            this.gameObject.GetComponent<ScoreManager>().scoreRounded = 0;
        }

        if(isStart && !death.died)
        {
            ninja.GetComponent<DirectionControlScript>().DirectionCheck();
        }




    }

    public void BeginCountDown()
    {
        beginCountDown = true;
    }

    void IntroAnimation()
    {
        // From 3 seconds left until play begins, this reassigns Target every frame. The Target
        // setter restarts the movement coroutine each time, always toward the fixed point (0.2,
        // 1.33, -4.86).
        if (!isStart && timer <= 3)
        {
            ninja.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
            environBackground.GetComponent<ClickSetPosition>().enabled = true;
            moveScript.Target = new Vector3(0.2f, 1.33f, -4.86f);
        }

    }

    void LightSwitch()
    {
        if (!lightOn && timer <= 2f && !isStart)
        {
            lightSwitch.GetComponent<Animator>().SetBool("isOn", true);
        }
    }

    void LightsOff()
    {
        if (timer <= 1f && !isStart)
        {
            environWhite.SetActive(false);
            lightSwitch.GetComponent<Animator>().SetBool("isOn", false);
            lightSwitch.SetActive(false);
        }
    }

    void Commence()
    {
        if (timer <= 0 && !isStart)
        {
            isStart = true;
            music.GetComponent<AudioSource>().Play();
            ninja.GetComponent<Animator>().SetBool("isMoving", false);
            lightSwitch.GetComponent<SpriteRenderer>().color = invisible;

        }
    }

    void SoundCues()
    {
        // Each flag lets its clip play once per run; the thresholds 3.7, 1.9 and 1 are reached
        // about 0.3, 2.1 and 3 seconds into the countdown. Reset clears the flags.
        if (timer <= 3.7f && !isGlassAudio && !death.died)
        {
            sound_01.volume = .8f;
            sound_01.PlayOneShot(glassSmash);
            isGlassAudio = true;
        }

        if (timer <= 1.9f && !isPowerdownAudio && !death.died)
        {
            sound_01.volume = .3f;
            sound_01.PlayOneShot(powerDown);
            isPowerdownAudio = true;
        }

        if (timer <= 1f && !isLightoffAudio && !death.died)
        {
            sound_02.PlayOneShot(lightsOff);
            sound_02.volume = .3f;
            isLightoffAudio = true;
        }
    }

    void CountDown()
    {
        timer -= Time.deltaTime;
        // Clamping at 0 keeps Commence's timer <= 0 test true after the countdown, and isStart
        // then stops it from acting again.
        if (timer <= 0)
        {
            timer = 0f;
        }
    }

    void MainMenu()
    {
        if(Input.GetButtonUp("Cancel") && isStart)
        {
            Reset();
        }
    }

    /// <summary>
    /// Returns to the title state: sets both the movement target and the ninja's position to
    /// (29.34, 1.33, -4.86), clears the death flag and the running score, and restores the lights
    /// and menu. hiscoreFloat and prevscoreFloat are left unchanged.
    /// </summary>
    public void Reset()
    {
        timer = 4;
        this.gameObject.GetComponent<ScoreManager>().scoreObject.SetActive(false);
        this.gameObject.GetComponent<ScoreManager>().prevscoreObject.SetActive(false);
        this.gameObject.GetComponent<ScoreManager>().scoreFloat = 0;
        this.gameObject.GetComponent<DeathManager>().died = false;
        isGlassAudio = false;
        isPowerdownAudio = false;
        isLightoffAudio = false;
        environWhite.SetActive(true);
        music.GetComponent<AudioSource>().Stop();
        lightSwitch.SetActive(true);
        lightSwitch.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
        beginCountDown = false;
        ninja.transform.localScale = new Vector3(1, 1, 1);
        creditsButton.SetActive(true);
        environBackground.GetComponent<ClickSetPosition>().enabled = false;
        moveScript.Target = new Vector3(29.34f, 1.33f, -4.86f);
        ninja.transform.position = new Vector3(29.34f, 1.33f, -4.86f);
        isStart = false;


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

        if (audioParent.activeSelf)
        {
            speakerIcon_01.SetActive(true);
        }

        if (!audioParent.activeSelf)
        {
            speakerIcon_02.SetActive(true);
        }
    }
}
