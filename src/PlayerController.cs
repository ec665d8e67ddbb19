/*
 * Moves the player forward each physics step at the GameRules speed, turning toward a target
 * point. PathPoint triggers advance the target to their nextPoint, and a trigger named End asks
 * the Spawner's SectionSpawnManager for a new section.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {
    Vector3 _targetPosition;
    Quaternion _direction = Quaternion.identity;
    Vector3 _position;
    Vector3 LookDirection = Vector3.right;
    PathPointInfo pathPoint;
    SectionSpawnManager spawner;
    public float distance;
    public float speed = 5;
    public float rotationForce = 6;
    // Use this for initialization
    void Start() {
        distance = 0;
        spawner = GameObject.Find("Spawner").GetComponent<SectionSpawnManager>();
        _direction = transform.rotation;
        // Before the first PathPoint trigger, the target is one unit along world X from the start.
        _targetPosition = transform.position + Vector3.right;
    }

    void FixedUpdate() {
        Translate();
        DistanceCalculate();
        speed = GameRules.GetCurrentSpeed();
		Camera.main.fieldOfView = GameRules.GetCurrentFOV ();
    }

    void Translate() {
        _position = _targetPosition;
        LookDirection = _targetPosition - transform.position;
        float angle = Quaternion.FromToRotation(transform.forward, LookDirection).eulerAngles.y;
        // Wraps yaw into -180..180 so the turn takes the short way; 350 becomes -10.
        if (angle > 180)
            angle -= 360;
        // Per-step turn limit; it only bites when speed exceeds rotationForce, e.g. angle 30,
        // speed 12, rotationForce 6 gives a 15 degree turn.
        float force = Mathf.Abs(angle) / speed * rotationForce;
        angle = Mathf.Clamp(angle, -force, force);
        transform.rotation *= Quaternion.Euler(0, angle, 0);
        transform.Translate(Vector3.forward * Time.fixedDeltaTime * speed);
    }

    void OnTriggerEnter(Collider other) {
        if (other.tag == "PathPoint") {
            pathPoint = other.GetComponent<PathPointInfo>();
            _direction = pathPoint.nextPoint.rotation;
            _targetPosition = pathPoint.nextPoint.position;
        }
        if (other.name == "End") {
            spawner.SpawnSection();
        }
    }

    void DistanceCalculate() {
        distance += Time.fixedDeltaTime * speed;
    }
}
