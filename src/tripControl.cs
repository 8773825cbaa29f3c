/*
 * On contact with the tagged player, plays the hit reaction if layer 0 is in the backWords state
 * and the trip reaction otherwise, raising the matching flag so AJControl plays the sounds.
 */
using UnityEngine;

public class tripControl : MonoBehaviour {
    
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "AJColider")
        {
            if (AJControl.Anim.GetCurrentAnimatorStateInfo(0).IsName("backWords"))
            {
                AJControl.Anim.SetTrigger(AJControl.hitHash);
                AJControl.hit = true;
            }
            else
            {
                AJControl.Anim.SetTrigger(AJControl.tripHash);
                AJControl.trip = true;
            }
        }
    }
}
