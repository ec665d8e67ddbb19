using UnityEngine;

public class HaloColorController : MonoBehaviour {

	
	
	int count;
	public ColorSwitcher cs;
	void Start () {
		// A random start value staggers the halos so they don't all copy the colour on the same
		// frame. After that each copies it every 25 frames.
		count = Random.Range(0, 20);
	}
	
	// Update is called once per frame
	void Update () {
		if (count == 25){
			light.color = cs.current;
			count = 0;
		}
		count++;
	}
}
