/*
 * Turns a tap on this object into a dash target for the ninja. A touch that begins on its collider
 * sets MovementCoroutine.Target to the hit point lifted 0.5 up. When the touch ends, newTarget is
 * copied to oldPosition, and DirectionControlScript compares the two to decide which way the ninja
 * faces.
 */
using UnityEngine;

public class ClickSetPosition : MonoBehaviour
{

    private GameStart game;
    private DeathManager death;

    public GameObject gameManager;
    public Vector3 newTarget;
    public RaycastHit hit;
    public GameObject ninja;
    public Vector3 oldPosition;

    public Touch myTouch;

    public MovementCoroutine coroutineScript;

    // Use this for initialization
    void Start()
    {
        game = gameManager.GetComponent<GameStart>();
        death = gameManager.GetComponent<DeathManager>();
    }

    private Vector3 touchOrigin = -Vector3.one;

    // Update is called once per frame
    void Update()
    {
        // Input.GetTouch(0) below needs at least one touch, so frames with none return here.
        if (Input.touchCount == 0)
        {
            return;
        }

        // Setup Ray for Hit
        if (game.isStart && !death.died)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                Physics.Raycast(ray, out hit);
            }

        }

        // Set up touch position
        if (game.isStart && !death.died)
        {
            // Relies on the raycast just above in the same frame; a miss leaves hit.collider null,
            // and hits on other colliders are ignored.
            if (Input.GetTouch(0).phase == TouchPhase.Began && hit.collider != null && hit.collider.gameObject == gameObject)
            {
                newTarget = hit.point + new Vector3(0, 0.5f, 0);
                coroutineScript.Target = newTarget;
            }


        }


        // Old Position

        if (Input.GetTouch(0).phase == TouchPhase.Ended)
        {
            oldPosition = newTarget;
        }


    }
}
