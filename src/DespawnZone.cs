using UnityEngine;

/// <summary>
/// Removes a circle when one of its child colliders enters this zone.
/// </summary>
public class DespawnZone : MonoBehaviour {

    private BoxMovement boxMoveScript;
    public GameObject environment;

    // Use this for initialization
    void Start()
    {
        boxMoveScript = environment.GetComponent<BoxMovement>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {

        if (other.gameObject.tag == "BoxChild")
        {

            // The child must have a parent; destroying the parent removes the whole circle with
            // it.
            Destroy(other.transform.parent.gameObject);

        }
    }

    // Update is called once per frame
    void Update() {

    }
}
