/*
 * Keeps the player cube on the surface under rayPoint by easing its rotation and position toward
 * the ray hit. It also handles trigger hits: enemy cubes set the static death flag that other
 * scripts read, and coins are counted and destroyed.
 */
using UnityEngine;

public class CubeController : MonoBehaviour {
	public Transform rayPoint;
	Vector3 _forward;
	public static bool isDeathEvent = false;

	RaycastHit hit;
	int frameCounter;
	void Start () {
		coins = 0;
		isDeathEvent = false;
	}

	void FixedUpdate () {
		// Raycasts only every sixth physics step; between casts the cached hit keeps steering the
		// cube.
		if (frameCounter % 6 == 0){
			Physics.Raycast(rayPoint.position, -rayPoint.up, out hit);
			frameCounter = 0;
		}
		frameCounter++;
		_forward = Vector3.Cross(rayPoint.right, hit.normal);
		Quaternion cubeRot = Quaternion.LookRotation(_forward, hit.normal);
		transform.rotation = Quaternion.Slerp(transform.rotation, cubeRot, 0.1f);
		transform.position = Vector3.Lerp(transform.position, hit.point + transform.up*0.6f, 0.1f);
		
		Debug.DrawLine(rayPoint.position, hit.point + transform.forward, Color.yellow);
		
	}

	void OnTriggerEnter(Collider other){
		if (other.tag == "EnemyCube"){
			Debug.Log("isDeathEvent_Switched");
			isDeathEvent = true;
			SoundController.Instance.PlayDeathEventSound();
		}
		if (other.tag == "coin"){
			SoundController.Instance.PlayCrystal();
			coins++;
			Destroy(other.gameObject);
		}
	}

	public int coins;
}
