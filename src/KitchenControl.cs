/*
 * Moves the tagged player up one unit on one collision and back down one unit on the next,
 * alternating for as long as such collisions occur.
 */
using UnityEngine;

public class KitchenControl : MonoBehaviour {

    /// <summary>
    /// Kept per instance, so each such object tracks its own up or down state.
    /// </summary>
    private bool above = false;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnCollisionEnter(Collision col)
    {
        
        if(col.gameObject.tag == "AJColider")
        {
            Debug.Log("HI");
            if (!above)
            {
                AJControl.player.transform.position = new Vector3(AJControl.player.transform.position.x, AJControl.player.transform.position.y + 1f, AJControl.player.transform.position.z);
                above = true;
            }
            else
            {
                AJControl.player.transform.position = new Vector3(AJControl.player.transform.position.x, AJControl.player.transform.position.y - 1f, AJControl.player.transform.position.z);
                above = false;
            }
        }
    }
}
