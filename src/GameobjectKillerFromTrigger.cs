/*
 * Once a collider named Mindy or Toby enters the trigger, each physics step destroys every child.
 * On a later step with no children left, the object itself is destroyed after 0.1 seconds.
 */
using UnityEngine;


public class GameobjectKillerFromTrigger : MonoBehaviour {

	bool collisionTobyIsTrue;
	bool collisionMindyIsTrue;
	
	void FixedUpdate()
	{
		if (collisionMindyIsTrue || collisionTobyIsTrue) {
			foreach (Transform child in transform){
				Destroy(child.gameObject);
			}
			if(transform.childCount == 0){
				Destroy(gameObject, 0.1f);
			}

		}
	}
	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.name == "Mindy") {
			collisionMindyIsTrue = true;
		}
		if (col.name == "Toby") {
			collisionTobyIsTrue = true;
		}
	}
}
