/*
 * Copies the inspector's per-layer distances onto this object's Camera once at start, so each
 * layer gets its own cull distance.
 */
using UnityEngine;

public class CullDistances : MonoBehaviour
{
    public float[] distances;


	private void Start()
    {
        Camera cam = GetComponent<Camera>();
		cam.layerCullDistances = distances;
	}
}
