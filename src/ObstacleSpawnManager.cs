/*
 * Spawns obstacles and octahedra over lines that are children of this object, each holding quads
 * whose first child is a spawn anchor. Even-indexed lines get random obstacle picks, spaced by
 * RebuildMatrix and spawned by chance; odd-indexed lines get octahedra on every fourth quad.
 * Obstacles tint a fading quad trail, and all spawns go into the sibling Obstacles container that
 * OnDisable empties.
 */
using UnityEngine;
using System.Collections;

public class ObstacleSpawnManager : MonoBehaviour {
    public Transform[] obstacles;
    public Transform octaedr;
    public int obstaclesPerLine = 2;
    public int spawnPercent = 60;
    public int octaedrSpawnPercent = 30;
    public int trailLength = 6;
    public int trailColorFoce = 15;
    Color _defaultColor;
    Transform _obstacleContainer;

    void Start() {
        _defaultColor = transform.GetChild(0).GetChild(0).renderer.material.color;
        _obstacleContainer = transform.parent.FindChild("Obstacles");
    }

    void OnEnable() {
        // The one-second delay lets Start fill _defaultColor and _obstacleContainer first, since
        // OnEnable runs before Start on the first enable.
        Invoke("SpawnObstacle", 1f);
    }

    void OnDisable() {
        // Destroy takes effect at the end of the frame, so childCount and the indices stay stable
        // during this loop.
        for (int i = 0; i < _obstacleContainer.childCount; i++) {
            Destroy(_obstacleContainer.GetChild(i).gameObject);
        }
    }

    void SpawnObstacle() {
        spawnPercent = GameRules.GetCurrentObstacleSpawnPercent();
        octaedrSpawnPercent = GameRules.GetCurrentOctaedrSpawnPercent();
        // Holds even-line picks as (line, y), with room for 24; entries left unset or later
        // cleared keep y 0 and count as empty.
        Vector2[] obstaclePositions = new Vector2[24];
        int j = 0;

        for (int i = 0; i < transform.childCount; i++) { //linesPerRow
            int currentObjectIndex = 0;
            int currentObjectInObstaclesPerLineIndex = 0;
            int _quadCount = transform.GetChild(i).childCount;

            for (int i1 = 0; i1 < obstaclesPerLine; i1++) {
                // Splits the line into obstaclesPerLine bands, each pick at least trailLength past
                // the last; e.g. 40 quads, 2 per line, trailLength 6: first in 6..19, second from
                // first+6 up to 39.
                int _objectNumber = Random.Range(currentObjectInObstaclesPerLineIndex + trailLength, _quadCount / obstaclesPerLine * (currentObjectIndex + 1));
                if (_objectNumber - currentObjectInObstaclesPerLineIndex < trailLength) {
                    _objectNumber += trailLength - (_objectNumber - currentObjectInObstaclesPerLineIndex);
                }
                currentObjectInObstaclesPerLineIndex = _objectNumber;
                if (i % 2 == 0) {
                    obstaclePositions[j] = new Vector2(i, _objectNumber);
                    j++;
                }

                currentObjectIndex++;
            }
            if (i % 2 > 0) {
                for (int z = 0; z < _quadCount; z++) {
                    // Random.Range(0, 100) yields 0..99, so a percent of 30 succeeds on 31 of 100
                    // values; the z-scaled delay staggers spawns along the line.
                    if (z  % 4 == 0 && Random.Range(0, 100) <= octaedrSpawnPercent ) {
                        StartCoroutine(SpawnOctaedrWithDelay(i, z, z * Time.fixedDeltaTime));
                    }
                }
            }
        }

        // Run twice because one shift can leave a pair still close; e.g. a second-pick y of 7
        // against 8 moves to 10, then to 12 on the next pass.
        obstaclePositions = RebuildMatrix(obstaclePositions);
        obstaclePositions = RebuildMatrix(obstaclePositions);

        for (int i = 0; i < obstaclePositions.Length; i++) {
            if (obstaclePositions[i].y != 0 && Random.Range(0, 100) <= spawnPercent) {
                // y counts quads back from the end of the line, since SpawnObstacleWithDelay
                // indexes childCount - y.
                StartCoroutine(SpawnObstacleWithDelay((int)obstaclePositions[i].x, (int)obstaclePositions[i].y, i * Time.fixedDeltaTime));
            }
        }

    }

    IEnumerator SpawnOctaedrWithDelay(int currentLine, int i, float delay) {
        yield return new WaitForSeconds(delay);
        Transform _obstacle = Instantiate(octaedr, transform.GetChild(currentLine).GetChild(i).GetChild(0).position, transform.GetChild(currentLine).GetChild(i).GetChild(0).rotation) as Transform;
        _obstacle.parent = _obstacleContainer;
    }

    IEnumerator SpawnObstacleWithDelay(int _lineNum, int _quadNum, float delay) {
        yield return new WaitForSeconds(delay);

        Transform _obstacle = Instantiate(obstacles[Random.Range(0, obstacles.Length)], transform.GetChild(_lineNum).GetChild(transform.GetChild(_lineNum).childCount - _quadNum).GetChild(0).position, transform.GetChild(_lineNum).GetChild(transform.GetChild(_lineNum).childCount - _quadNum).GetChild(0).rotation) as Transform;
        _obstacle.parent = _obstacleContainer;
        ObstacleController _oc = _obstacle.GetComponent<ObstacleController>();

        // The trail blend weight is 1 - i/trailLength, e.g. 1, 0.83 down to 0.17 over six quads,
        // toward this boosted opaque color.
        Color _color = _oc._color * trailColorFoce;
        _color.a = 1;

        _oc.line = transform.GetChild(_lineNum);
        _oc.quadNumber = transform.GetChild(_lineNum).childCount - _quadNum;
        _oc.trailLength = trailLength;
        _oc._defaultColor = _defaultColor;

        for (int i = 0; i < trailLength; i++) {
            transform.GetChild(_lineNum).GetChild(transform.GetChild(_lineNum).childCount - _quadNum + i).renderer.material.color = Color.Lerp(transform.GetChild(_lineNum).GetChild(transform.GetChild(_lineNum).childCount - _quadNum + i).renderer.material.color, _color, 1 - (1f / trailLength) * i);
        }
    }

    Vector2[] RebuildMatrix(Vector2[] _matrix) {
        int distance = 4;
        // Compares each entry with the one two slots back, which at 2 per line is the same pick on
        // the previous even line; a gap under distance is widened by the shortfall if the bound
        // test passes, else the entry is cleared.
        for (int x = 2; x < _matrix.Length; x++) {
            if (_matrix[x].y != 0) {
                if (x % 2 == 0) {
                    if (_matrix[x - 2].y != 0 && Mathf.Abs(_matrix[x].y - _matrix[x - 2].y) < distance) {
                        if (_matrix[x].y - (distance - Mathf.Abs(_matrix[x].y - _matrix[x - 2].y)) - trailLength > 1) {
                            _matrix[x].y += distance - Mathf.Abs(_matrix[x].y - _matrix[x - 2].y);
                        }
                        else {
                            _matrix[x] = Vector2.zero;
                        }
                    }
                }
                else {
                    if (_matrix[x - 2].y != 0 && Mathf.Abs(_matrix[x].y - _matrix[x - 2].y) < distance) {
                        if (_matrix[x].y + (distance - Mathf.Abs(_matrix[x].y - _matrix[x - 2].y)) + trailLength <= transform.GetChild((int)_matrix[x].x).childCount) {
                            _matrix[x].y += distance - Mathf.Abs(_matrix[x].y - _matrix[x - 2].y);
                        }
                        else {
                            _matrix[x] = Vector2.zero;
                        }
                    }
                }
            }
        }
        return _matrix;
    }
}
