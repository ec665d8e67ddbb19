using UnityEngine;

/// <summary>
/// Keeps the track going: its children are the sections, laid one after another, each with an
/// "End" at the point where the next one starts.
/// </summary>
public class SectionSpawnManager : MonoBehaviour {
	int passed;	// The section the player is leaving

	// Called when the player enters a section's "End". The section just passed moves ahead of the
	// last one; switching it off and on again clears its obstacles and spawns new ones.
	public void SpawnSection(){
		Transform section = transform.GetChild(passed);
		Transform end = transform.GetChild((passed + transform.childCount - 1) % transform.childCount).FindChild("End");
		section.gameObject.SetActive(false);
		section.position = end.position;
		section.rotation = end.rotation;
		section.gameObject.SetActive(true);
		passed = (passed + 1) % transform.childCount;
	}
}
