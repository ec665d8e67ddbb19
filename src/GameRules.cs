/*
 * Ramps speed, sound speed, FOV and two spawn percentages in a straight line from their start
 * values to their maxima over timeToFullAcceleration seconds. The values live in statics that
 * other code reads through the static getters. Start resets them, so each scene load begins at the
 * start values. In the menu the spawn percentages are held at -1.
 */
using UnityEngine;

public class GameRules : MonoBehaviour {

	public float startSpeed = 6f, maxSpeed = 10f;
	public float startSoundSpeed = 0.95f, maxSoundSpeed = 1.05f;
	
	public float startFOV = 60f, maxFOV = 100f;

	public float startObstacleSpawnPercent = 50f;
	public float startOctaedSpawnPercent = 25f;

	public bool isMenu;

	public float timeToFullAcceleration = 60f;
	void Start () {
		currentSpeed = startSpeed;
		currentSoundSpeed = startSoundSpeed;
		currentFOV = startFOV;
		currentObstacleSpawnPercent = startObstacleSpawnPercent;
		currentOctaedrSpawnPercent = startOctaedSpawnPercent;
	}

	static float currentSpeed;
	static float currentSoundSpeed;
	static float currentFOV;
	static float currentObstacleSpawnPercent;
	static float currentOctaedrSpawnPercent;
	void FixedUpdate () {
		if (isMenu){
			currentObstacleSpawnPercent = -1;
			currentOctaedrSpawnPercent = -1;
			return;
		}
		// Each step adds range/time*dt. For example, speed going from 6 to 10 over 60 s with a
		// 0.02 s step adds about 0.00133 per step and reaches 10 after 60 s.
		currentSpeed += (maxSpeed - startSpeed) / timeToFullAcceleration * Time.fixedDeltaTime;
		currentSoundSpeed += (maxSoundSpeed - startSoundSpeed) / timeToFullAcceleration * Time.fixedDeltaTime;
		currentFOV += (maxFOV - startFOV) / timeToFullAcceleration * Time.fixedDeltaTime;
		currentObstacleSpawnPercent += (100f - startObstacleSpawnPercent) / timeToFullAcceleration * Time.fixedDeltaTime;
		currentOctaedrSpawnPercent += (100f - startOctaedSpawnPercent) / timeToFullAcceleration * Time.fixedDeltaTime;

		// Clamping stops each value at its maximum once the ramp is complete.
		currentSpeed = Mathf.Clamp(currentSpeed, startSpeed, maxSpeed);
		currentSoundSpeed = Mathf.Clamp(currentSoundSpeed, startSoundSpeed, maxSoundSpeed);
		currentFOV = Mathf.Clamp(currentFOV, startFOV, maxFOV);
		currentObstacleSpawnPercent = Mathf.Clamp(currentObstacleSpawnPercent, startObstacleSpawnPercent, 100);
		currentOctaedrSpawnPercent = Mathf.Clamp(currentOctaedrSpawnPercent, startOctaedSpawnPercent, 100);
	}

	public static float GetCurrentSpeed(){
		return currentSpeed;
	}
	public static float GetSoundSpeed(){
		return currentSoundSpeed;
	}
	public static float GetCurrentFOV(){
		return currentFOV;
	}
	/// <summary>
	/// The cast truncates, so 74.9 percent is returned as 74.
	/// </summary>
	public static int GetCurrentObstacleSpawnPercent(){
		return (int)currentObstacleSpawnPercent;
	}
	public static int GetCurrentOctaedrSpawnPercent(){
		return (int)currentOctaedrSpawnPercent;
	}
}
