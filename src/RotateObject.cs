using UnityEngine;

public class RotateObject : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // This quaternion is not unit length, and the step is applied every frame, so the turn
        // speed depends on the frame rate.
        Quaternion valuetoaddQuaternian = new Quaternion(0, 0, 1.1f, 1.1f);
        transform.rotation = transform.rotation * valuetoaddQuaternian ;
        Debug.Log(valuetoaddQuaternian);
        Debug.Log(transform.rotation);

	
	}
}
