using UnityEngine;

public class RotateObject : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // A quarter turn a second, scaled by the frame's time
        Quaternion valuetoaddQuaternian = Quaternion.Euler(0, 0, 90f * Time.deltaTime);
        transform.rotation = transform.rotation * valuetoaddQuaternian ;
        Debug.Log(valuetoaddQuaternian);
        Debug.Log(transform.rotation);

	
	}
}
