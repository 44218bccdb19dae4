using UnityEngine;

public class AlignCar : MonoBehaviour {

	// Use this for initialization
	void OnEnable () {
	
		// Every enable puts the car back at the world origin with no rotation.
		transform.position = Vector3.zero;
		transform.rotation = Quaternion.Euler(Vector3.zero);
	
	}
	
}
