using UnityEngine;

public class MovingObjectEndScene : MonoBehaviour {

	public float speed;
	public float direction;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Moves by speed times direction every frame with no deltaTime, so travel speed depends on
		// frame rate.
		transform.Translate (Vector2.right * direction * speed);
	}
}
