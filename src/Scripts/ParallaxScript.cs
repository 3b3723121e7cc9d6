/*
 * Spawns foreground pieces at their prefab's own position and scrolls them downward at 1.2 times
 * the level speed, faster than every other layer here. Unlike the other layers, it runs whenever
 * bActive is set and has no startgame flag. Each frame, Update spawns, trims and moves, in that
 * order.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParallaxScript : MonoBehaviour
{

    public bool bActive;
    public List<Transform> foregroundPrefabs;
    public List<Transform> foregroundObjects;
    public WallSpawnScript level;

    private float currentSpeed;
    private float random;
    private bool spawnable;

    //----------------------------------------------------------------
    void Start()
    {
        foregroundObjects = new List<Transform>();
        currentSpeed = 0;
        spawnable = true;
    }
    //---------------------------------------------------------
    public void spawnNext()
    {
        int foregroundNumber = Random.Range(0, foregroundPrefabs.Count);
        // The spawn point is the position stored on the prefab itself.
        Transform foreground = Instantiate(foregroundPrefabs[foregroundNumber], foregroundPrefabs[foregroundNumber].position, Quaternion.identity) as Transform;

        foreground.parent = transform;
        foregroundObjects.Add(foreground);
    }
    //---------------------------------------------------
    private void moveForeground()
    {
        if (transform.childCount != 0)
        {
            foreach (Transform fgObject in foregroundObjects)
            {
                fgObject.Translate(-Vector3.up * (currentSpeed * 1.2f) * Time.deltaTime);
            }
        }
    }
    //---------------------------------------------------------
    void cleanUp()
    {
        // Once more than five children exist, each call destroys only the oldest piece.
        if (transform.childCount > 5)
        {
            Destroy(foregroundObjects[0].gameObject);
            foregroundObjects.RemoveAt(0);
        }
    }

    void resetSpawnable()
    {
        spawnable = true;
    }

    //----------------------------------------------------
    void Update()
    {
        if (bActive)
        {
            currentSpeed = level.currentSpeed + level.temporarySpeedBoost;
            // Integer Random.Range(1, 100) gives 1 to 99, which is always above 0, so only the
            // two-second cooldown limits spawning.
            random = Random.Range(1, 100);
            if (random > 0 && spawnable)
            {
                spawnNext();
                spawnable = false;
                Invoke("resetSpawnable", 2f);
            }
            cleanUp();
            moveForeground();
        }
    }
}
