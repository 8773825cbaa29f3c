using UnityEngine;

public class hitControl : MonoBehaviour {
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
            // The sound is played later by AJControl once the hitEffect state is reached.
            AJControl.Anim.SetTrigger(AJControl.hitHash);
            AJControl.hit = true;
        }
    }
}
