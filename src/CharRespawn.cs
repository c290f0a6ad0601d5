/*
 * Picks one of four edge spawn points at random, along with the matching facing for the ninja.
 * Update rerolls the choice every frame, and CharSpawnLocation, when called, applies whichever
 * value is current.
 */
using UnityEngine;

public class CharRespawn : MonoBehaviour
{

    private int randomNumber;
    public Vector3[] spawnLocation;
    public Vector3[] dashLocation;
    public Vector3 charSpawn;
    public GameObject ninja;


    // Use this for initialization
    void Start()
    {
        // Overwrites the first four entries, so both arrays must already hold at least four
        // elements when Start runs.
        spawnLocation[0] = new Vector3(29.34f, 1.33f, -4.86f);
        spawnLocation[1] = new Vector3(-27.9f, 1.33f, -4.86f);
        spawnLocation[2] = new Vector3(1.2f, -23.2f, -4.86f);
        spawnLocation[3] = new Vector3(1.2f, 24.6f, -4.86f);

        dashLocation[0] = new Vector3(0.2f, 1.33f, -4.86f); // East 
        dashLocation[1] = new Vector3(-4.9f, 1.33f, -4.86f); // West
        dashLocation[2] = new Vector3(1.2f, 1.33f, -4.86f); // South 
        dashLocation[3] = new Vector3(1.2f, 1.33f, -4.86f); // North

    }

    // Update is called once per frame
    void Update()
    {
        RandomNumber();
    }

    public void CharSpawnLocation()
    {
        // Example: randomNumber 2 selects (-27.9, 1.33, -4.86) and mirrors the ninja with an x
        // scale of -1, while the other cases keep scale 1. The point is stored in charSpawn
        // without moving the ninja.
        switch (randomNumber)
        {
            case 1:
                charSpawn = spawnLocation[0];
                ninja.transform.localScale = new Vector3(1, 1, 1);
                break;
            case 2:
                charSpawn = spawnLocation[1];
                ninja.transform.localScale = new Vector3(-1, 1, 1);
                break;
            case 3:
                charSpawn = spawnLocation[2];
                ninja.transform.localScale = new Vector3(1, 1, 1);
                break;
            case 4:
                charSpawn = spawnLocation[3];
                ninja.transform.localScale = new Vector3(1, 1, 1);
                break;
        }

    }

    void RandomNumber()
    {
        // Integer Range excludes 5, giving 1 to 4, which matches the switch cases.
        randomNumber = Random.Range(1,  5);
    }

}
