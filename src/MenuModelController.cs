/*
 * SelectModel records a model index in one static field shared by every instance.
 */
using UnityEngine;

public class MenuModelController : MonoBehaviour {
    private static int currentIndex;

    void Start () {}

	void Update () {}

    public static void SelectModel (int modelIndex) {
        currentIndex = modelIndex;
    }
}
