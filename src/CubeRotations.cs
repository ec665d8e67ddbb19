/*
 * Shifts the start position slightly at random, then rotates and translates by fixed amounts each
 * physics step.
 */
using UnityEngine;

public class CubeRotations : MonoBehaviour {

	public Vector3 rotation;
	public Vector3 translation;

	void Start () {
		transform.position += Random.insideUnitSphere / 100;
	}

	void FixedUpdate () {
		transform.Rotate(rotation);
		transform.position += translation;
	}
}
