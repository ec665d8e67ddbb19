/*
 * Colors a spawned obstacle and, when it is destroyed, resets the trail quads its spawner tinted.
 */
using UnityEngine;

public class ObstacleController : MonoBehaviour {
    public Color _color;
    public Color _defaultColor;
    public Transform line;
    public int quadNumber;
    public int trailLength;

    void Start () {
        renderer.material.color = _color;
    }

    void FixedUpdate () {
    }

    void OnDestroy () {
        // Covers children quadNumber through quadNumber + trailLength - 1 of line.
        for (int i = quadNumber; i < quadNumber + trailLength; i++) {
            line.GetChild(i).renderer.material.color = _defaultColor;
        }
    }
}
