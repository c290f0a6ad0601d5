/*
 * Moves the ninja toward Target. Each assignment stops the running Movement coroutine and starts a
 * new one. That coroutine eases the position toward the point until it is within 0.5 units,
 * toggling the Animator's isMoving flag and copying the tap target into
 * ClickSetPosition.oldPosition as it goes.
 */
using UnityEngine;
using System.Collections;

public class MovementCoroutine : MonoBehaviour
{

    public Animator animController;
    private DirectionControlScript dcs;

    public GameObject wall;
    private ClickSetPosition clickPosScript;

    public bool isDashing;

    private Vector3 target;
    public float smoothing = 7f;

    public Vector3 Target
    {
        get { return target; }
        set
        {
            target = value;
            // The string overload of StopCoroutine only stops coroutines started by name, which is
            // why StartCoroutine below also uses the name.
            StopCoroutine("Movement");
            StartCoroutine("Movement", target);
        }
    }



    void Start()
    {
        clickPosScript = wall.GetComponent<ClickSetPosition>();
        animController = GetComponent<Animator>();
        isDashing = false;
    }

    IEnumerator Movement(Vector3 target)
    {
        while (Vector3.Distance(transform.position, target) > 0.5f)
        {
            
            isDashing = true;
            // Each frame covers smoothing × deltaTime of the remaining gap: at 7 and 60 fps that
            // is about 11.7%, so a 10-unit gap shrinks to about 8.8.
            transform.position = Vector3.Lerp(transform.position, target, smoothing * Time.deltaTime);
            animController.SetBool("isWalking", false);
            animController.SetBool("isMoving", true);

            yield return null;
            animController.SetBool("isMoving", false);
            clickPosScript.oldPosition = clickPosScript.newTarget;
            isDashing = false;

        }
    } // End of Movment




}
