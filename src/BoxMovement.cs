/*
 * Spawns and drives the obstacle circles while a round is running. During play, CountDown ticks a
 * timer each frame. When it expires, BoxLocationSelect picks one of twelve slots and clears
 * isSpawn. While the player is alive, BoxSpawning then instantiates one prefab for that slot and
 * BoxMoving slides every tagged object. The GameStart and DeathManager on the game manager gate
 * all of this.
 */
using UnityEngine;

public class BoxMovement : MonoBehaviour
{

    private GameStart game;
    private DeathManager death;

    public GameObject gameManager;
    /// <summary>
    /// Needs at least twelve entries: slots 0 to 5 get north circles and slots 6 to 11 get east
    /// circles.
    /// </summary>
    public GameObject[] spawnLocations;
    /// <summary>
    /// Refreshed after each spawn with every object tagged CircleNorth, not just the new one;
    /// spawnEast is refreshed the same way for CircleEast.
    /// </summary>
    public GameObject[] spawnNorth;
    public GameObject[] spawnEast;

    public GameObject whiteBoxNorthPrefab;
    public GameObject whiteBoxEastPrefab;
    public GameObject whiteBoxSouthPrefab;
    public GameObject whiteBoxWestPrefab;
    public GameObject whiteCircleEastPrefab;
    public GameObject whiteCircleNorthPrefab;

    /// <summary>
    /// CountDown clears this when a new slot is chosen and BoxSpawning sets it after instantiating,
    /// so each chosen slot yields a single circle.
    /// </summary>
    public bool isSpawn;

    /// <summary>
    /// Seconds until the next slot is picked: 0.5 before the first pick, then 0.2 between picks.
    /// </summary>
    public float timer;

    private int randomNumber;

    public float speed;

    public Vector3 left = new Vector3(-1.0f, 0.0f, 0.0f);
    private Vector3 Right = new Vector3(1.0f, 0.0f, 0.0f);
    private Vector3 Up = new Vector3(0.0f, 1.0f, 0.0f);
    private Vector3 Down = new Vector3(0.0f, -1.0f, 0.0f);

    // Use this for initialization
    void Start()
    {
        speed = 0.2f;
        timer = 0.5f;
        game = gameManager.GetComponent<GameStart>();
        death = gameManager.GetComponent<DeathManager>();
    }

    // Update is called once per frame
    void Update()
    {
        if (game.isStart)
        {
            // The timer keeps ticking after death, so new slots are still chosen; only spawning
            // and moving stop while died is true.
            CountDown();


            if (!death.died)
            {
                BoxSpawning();
                BoxMoving();
            }

        }


    }

    /// <summary>
    /// Each branch matches one value of randomNumber, and the first match sets isSpawn, so at most
    /// one circle is created per call. randomNumber starts at 0, so before the first timer expiry a
    /// north circle appears at slot 0 unless isSpawn was already true.
    /// </summary>
    void BoxSpawning()
    {
        // North Spawn Controller
        if (randomNumber == 0 && !isSpawn)
        {
            Instantiate(whiteCircleNorthPrefab, spawnLocations[0].transform.position, spawnLocations[0].transform.rotation);
            spawnNorth = GameObject.FindGameObjectsWithTag("CircleNorth");
            isSpawn = true;
        }

        if (randomNumber == 1 && !isSpawn)
        {
            Instantiate(whiteCircleNorthPrefab, spawnLocations[1].transform.position, spawnLocations[1].transform.rotation);
            spawnNorth = GameObject.FindGameObjectsWithTag("CircleNorth");
            isSpawn = true;
        }

        if (randomNumber == 2 && !isSpawn)
        {
            Instantiate(whiteCircleNorthPrefab, spawnLocations[2].transform.position, spawnLocations[2].transform.rotation);
            spawnNorth = GameObject.FindGameObjectsWithTag("CircleNorth");
            isSpawn = true;
        }

        if (randomNumber == 3 && !isSpawn)
        {
            Instantiate(whiteCircleNorthPrefab, spawnLocations[3].transform.position, spawnLocations[3].transform.rotation);
            spawnNorth = GameObject.FindGameObjectsWithTag("CircleNorth");
            isSpawn = true;
        }

        if (randomNumber == 4 && !isSpawn)
        {
            Instantiate(whiteCircleNorthPrefab, spawnLocations[4].transform.position, spawnLocations[4].transform.rotation);
            spawnNorth = GameObject.FindGameObjectsWithTag("CircleNorth");
            isSpawn = true;
        }

        if (randomNumber == 5 && !isSpawn)
        {
            Instantiate(whiteCircleNorthPrefab, spawnLocations[5].transform.position, spawnLocations[5].transform.rotation);
            spawnNorth = GameObject.FindGameObjectsWithTag("CircleNorth");
            isSpawn = true;
        }

        // East Spawn Controller

        if (randomNumber == 6 && !isSpawn)
        {
            Instantiate(whiteCircleEastPrefab, spawnLocations[6].transform.position, spawnLocations[6].transform.rotation);
            spawnEast = GameObject.FindGameObjectsWithTag("CircleEast");
            isSpawn = true;
        }

        if (randomNumber == 7 && !isSpawn)
        {
            Instantiate(whiteCircleEastPrefab, spawnLocations[7].transform.position, spawnLocations[7].transform.rotation);
            spawnEast = GameObject.FindGameObjectsWithTag("CircleEast");
            isSpawn = true;
        }

        if (randomNumber == 8 && !isSpawn)
        {
            Instantiate(whiteCircleEastPrefab, spawnLocations[8].transform.position, spawnLocations[8].transform.rotation);
            spawnEast = GameObject.FindGameObjectsWithTag("CircleEast");
            isSpawn = true;
        }

        if (randomNumber == 9 && !isSpawn)
        {
            Instantiate(whiteCircleEastPrefab, spawnLocations[9].transform.position, spawnLocations[9].transform.rotation);
            spawnEast = GameObject.FindGameObjectsWithTag("CircleEast");
            isSpawn = true;
        }

        if (randomNumber == 10 && !isSpawn)
        {
            Instantiate(whiteCircleEastPrefab, spawnLocations[10].transform.position, spawnLocations[10].transform.rotation);
            spawnEast = GameObject.FindGameObjectsWithTag("CircleEast");
            isSpawn = true;
        }

        if (randomNumber == 11 && !isSpawn)
        {
            Instantiate(whiteCircleEastPrefab, spawnLocations[11].transform.position, spawnLocations[11].transform.rotation);
            spawnEast = GameObject.FindGameObjectsWithTag("CircleEast");
            isSpawn = true;
        }


    }
    void BoxLocationSelect()
    {
        // Random.Range with integer bounds excludes the upper one, giving 0 to 11 to match the
        // twelve branches.
        randomNumber = Random.Range(0, 12);
    }

    /// <summary>
    /// Translate moves each object along its own local axes, and by speed per frame rather than per
    /// second: at 0.2 a circle covers 12 units in 60 frames, however long those frames take.
    /// </summary>
    void BoxMoving()
    {
        // North Box Move
        foreach (GameObject circleNorth in GameObject.FindGameObjectsWithTag("CircleNorth"))
        {
            circleNorth.transform.Translate(Down * speed);
        }

        // East Box Move
        foreach (GameObject circleEast in GameObject.FindGameObjectsWithTag("CircleEast"))
        {
            circleEast.transform.Translate(left * speed);
        }

        // South Box Move
        foreach (GameObject south in GameObject.FindGameObjectsWithTag("BoxSouth"))
        {
            south.transform.Translate(Up * speed);
        }

        // West Box Move
        foreach (GameObject west in GameObject.FindGameObjectsWithTag("BoxWest"))
        {
            west.transform.Translate(Right * speed);
        }
    }

    void CountDown()
    {
        timer -= Time.deltaTime;

        // Example: timer 0.05 with a 0.06 s frame drops to -0.01, fires, and restarts at 0.2, so
        // the overshoot is not carried over.
        if (timer <= 0)
        {
            BoxLocationSelect();
            isSpawn = false;
            timer = 0.2f;
        }
    }
}
