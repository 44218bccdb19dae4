/*
 * Serializable pairing of a Wheeles choice with a float connectedAnchor, editable in the
 * Inspector.
 */
using UnityEngine;

[System.Serializable]
public class WheelesSettings
{
    public Wheeles wheeles;
    public float connectedAnchor;
}
