/*
 * Every 0.75 seconds, unless the static _lock is set, spawns cube at a random child point. Objects
 * tagged Cube that enter its trigger are destroyed.
 */
using UnityEngine;

public class FallingObjController : MonoBehaviour {
	public Transform cube;
	
	void Start () {
		InvokeRepeating("SpawnCube", 0.0f, 0.75f);
	}
	int lastInstantiationPointIndex;
	void Update () {
	
	}
	public static bool _lock = false;
	public void SpawnCube(){
		if (_lock)
			return;
		int randPoint = Random.Range(0, transform.childCount);
		// A repeated pick moves to the next child, wrapping to 0, so with two or more points no
		// point is used twice in a row.
		if (randPoint == lastInstantiationPointIndex){
			if (randPoint+1 < transform.childCount){
				randPoint++;
			}else{
				randPoint = 0;
			}
		}
		lastInstantiationPointIndex = randPoint;

		Instantiate(cube, transform.GetChild(randPoint).position, Quaternion.identity);
	}
	void OnTriggerEnter(Collider other){
		switch(other.tag){
		case "Cube":
			Destroy(other.gameObject);
			break;

		}
	}

	
}
