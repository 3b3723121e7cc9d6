/*
 * Keeps an endless vertical strip of background tiles at depth 10 scrolling downward at 0.4 of the
 * level speed. Start seeds the list with the scene's lastSpawn tile, places one more above it and
 * registers this component with the main camera's menu script. Update replaces tiles as they
 * scroll away.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParallaxBg1 : MonoBehaviour {

    public bool bActive;
    public List<Transform> background1Prefabs;
    public List<Transform> background1Objects;
    public Transform lastSpawn;
    public WallSpawnScript level;

    public bool startgame = false;

    private float currentSpeed;
    private float distanceSpawn = 30;
    private float random;

    void Start() {
        background1Objects = new List<Transform>();
        background1Objects.Add(lastSpawn);
        spawnNext();
        currentSpeed = 0;

        Camera.main.GetComponent<MenuControlScript>().PBg1 = this;
    }

    public void spawnNext()
    {
        int bgNumber = Random.Range(0, background1Prefabs.Count);
        // Each new tile goes 30 units above the newest one and keeps the prefab's own x.
        Transform background = Instantiate(background1Prefabs[bgNumber], new Vector3(background1Prefabs[bgNumber].position.x, lastSpawn.position.y + distanceSpawn, 10), Quaternion.identity) as Transform;
        background.parent = transform;
        lastSpawn = background;
        background1Objects.Add(background);
    }
    private void moveBackground()
    {
        if (transform.childCount != 0)
        {
            foreach (Transform bgObject in background1Objects)
            {
                bgObject.Translate(-Vector3.up * (currentSpeed * 0.4f) * Time.deltaTime);
            }
        }
    }
    void Update()
    {
        if (bActive && startgame)
        {
            currentSpeed = level.currentSpeed + level.temporarySpeedBoost;
            // When the newest tile drops below y -5, one tile is added on top and the oldest is
            // destroyed. The list starts with two tiles, so it stays at two.
            if (lastSpawn.position.y < -5) { spawnNext(); Destroy(background1Objects[0].gameObject); background1Objects.RemoveAt(0); }
            moveBackground();
        }
    }

}
