// Stand-in for the ad service's banner that InGameUI drives: no ads are fetched or shown, each
// change of the banner is printed.
using UnityEngine;

public class AdmobIngameController : MonoBehaviour {
	bool shown;

	public void Activate() {
		if (!shown)
			Debug.Log("[ad] banner shown");
		shown = true;
	}

	public void Deactivate() {
		if (shown)
			Debug.Log("[ad] banner hidden");
		shown = false;
	}
}
