/*
 * Tracks the car tagged CarToEvacuate that sits in this tow tip's trigger, and clears it only when
 * that same object leaves.
 */
using UnityEngine;

public class Tow : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "CarToEvacuate")
        {
            carToEvacuate = other.gameObject;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject == carToEvacuate)
        {
            carToEvacuate = null;
        }
    }

    public GameObject carToEvacuate;
}
