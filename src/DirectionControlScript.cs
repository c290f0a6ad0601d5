/*
 * Flips the ninja to face its latest tap target: newTarget left of oldPosition gives x scale 1,
 * right gives -1, and an equal x leaves the scale unchanged. GameStart calls DirectionCheck each
 * frame during play.
 */
using UnityEngine;

public class DirectionControlScript : MonoBehaviour {

    public GameObject wall;

    private ClickSetPosition clickPosScript;
    public GameObject ninja;



    // Use this for initialization
    void Start () {
        clickPosScript = wall.GetComponent<ClickSetPosition>();
	}
	
	// Update is called once per frame
	void Update () {
	
    }

    public void DirectionCheck()
    {
        if(clickPosScript.oldPosition.x > clickPosScript.newTarget.x)
        {
            ninja.transform.localScale = new Vector3(1, 1, 1);
        }

        if (clickPosScript.oldPosition.x < clickPosScript.newTarget.x)
        {
            ninja.transform.localScale = new Vector3(-1, 1, 1);
        }
    }




}
