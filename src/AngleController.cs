/*
 * Turns an A, D or mouse-half press into a 30-degree roll that FixedUpdate uses up in steps of
 * 2*forceMultiplier, tilting the model the other way. While idle, it resets the model's tilt and
 * spins the current model child by player speed.
 */
using UnityEngine;

public class AngleController : MonoBehaviour {
	public Transform model;
	PlayerController PC;
	float degrees;
	public float forceMultiplier = 1.0f;
	void Start(){
		PC = transform.parent.GetComponent<PlayerController>();
		forceMultiplier = ModelSwitcher.steering;
	}
	
	void FixedUpdate () {
		if (degrees != 0) {
			transform.rotation *= Quaternion.Euler(degrees > 0 ? 2*forceMultiplier : -2*forceMultiplier, 0, 0);
			model.localRotation *= Quaternion.Euler(0, 0, degrees > 0 ? -12*forceMultiplier : 12*forceMultiplier);
			// With forceMultiplier 1, a roll of 30 reaches 0 after 15 steps, which lets input
			// start a new one.
			degrees -= degrees > 0 ? 2*forceMultiplier : -2*forceMultiplier;
		} else {
			model.localRotation = Quaternion.identity;
			model.FindChild(""+ModelSwitcher.currentModel).rotation *= Quaternion.Euler(PC.speed*1.4f*forceMultiplier, 0, 0);
		}

		if (Input.GetKey(KeyCode.A) && degrees == 0){
			degrees = -30f;
		}
		if (Input.GetKey(KeyCode.D) && degrees == 0){
			degrees = 30f;
		}
		if (Input.GetKey(KeyCode.Mouse0) && degrees == 0){
			if (Input.mousePosition.x < Screen.width / 2){
				degrees = -30f;
			} else {
				degrees = 30f;
			}
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
