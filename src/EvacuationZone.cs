/*
 * Counts tagged cars that sit decoupled inside the trigger toward the CarEvacuated task item,
 * takes the count back when one leaves, and shows a detach message while a tagged car is inside.
 */
using UnityEngine;
using System.Collections.Generic;

public class EvacuationZone : MonoBehaviour {

	public GameObject	detachMessage;

	private List<GameObject> evacuatedCars = new List<GameObject>();

	void OnTriggerStay(Collider other) {
		if (other.tag == "CarToEvacuate" && !detachMessage.activeSelf) {
			detachMessage.SetActive(true);
		}

		// The list keeps a car from being counted again on every stay frame.
		if (other.tag == "CarToEvacuate"
			&& !evacuatedCars.Contains(other.gameObject)
			&& other.GetComponent<CarEvacuation>().State == EvacuationState.Decoupled) {

			evacuatedCars.Add(other.gameObject);
			GameManager.instance.taskController.IncrementItem(ItemType.CarEvacuated, 1);
		}
	}

	void OnTriggerExit(Collider other) {
		if (other.tag == "CarToEvacuate") {
			detachMessage.SetActive(false);

			if (evacuatedCars.Contains(other.gameObject)) {
				evacuatedCars.Remove(other.gameObject);
				GameManager.instance.taskController.IncrementItem(ItemType.CarEvacuated, -1);
			}

		}
	}
}
