/*
 * Switches a car between coupled, with a kinematic rigidbody and the halo shown, and decoupled,
 * with physics on and the halo hidden.
 */
using UnityEngine;

public class CarEvacuation : MonoBehaviour {

	public GameObject	halo;

	public EvacuationState State { get; private set; }
	private Rigidbody rb;

	private void Awake() {
		rb = GetComponent<Rigidbody>();

		State = EvacuationState.Decoupled;
	}


	public void ChangeState(EvacuationState newState) {
		Debug.Log("CarNewState " + newState.ToString());
		State = newState;

		// Any state other than Decoupled counts as coupled.
		if (State == EvacuationState.Decoupled) {
			rb.isKinematic = false;
			halo.SetActive(false);
		} else {
			rb.isKinematic = true;
			halo.SetActive(true);
		}
	}




}
