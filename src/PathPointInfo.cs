/*
 * Path waypoint whose nextPoint becomes the player's next steering target.
 */
using UnityEngine;

public class PathPointInfo : MonoBehaviour {
    public Transform nextPoint;

	void Start () {}
	
	void Update () {}
}
