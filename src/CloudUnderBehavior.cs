using UnityEngine;


public class CloudUnderBehavior : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.tag == "Player") {
			
			// Removes the parent, not this object, so the whole piece of scenery goes when a
			// Player-tagged collider enters.
			Destroy(transform.parent.gameObject);
		}
	}
}
