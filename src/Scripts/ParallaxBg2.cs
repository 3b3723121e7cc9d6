/*
 * Scrolls a strip of far background tiles at depth 20 at a tenth of the level speed, the slowest
 * layer here. Instead of picking prefabs at random, it walks through them in list order. Start
 * seeds the list with the scene's lastSpawn, spawns the first follow-up tile and registers with
 * the main camera's menu script.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParallaxBg2 : MonoBehaviour
{
    public bool bActive;
    public List<Transform> background2Prefabs;
    public List<Transform> background2Objects;
    public Transform lastSpawn;
    public WallSpawnScript level;

    private float currentSpeed;
    private float distanceSpawn = 30;
    private float random;
    /// <summary>
    /// Next prefab to use. It starts at 1, so the first spawn takes the second prefab in the list.
    /// </summary>
    private int index = 1;

    public bool startgame = false;
    /// <summary>
    /// Counts tiles including the seed tile, which is why it starts at 1.
    /// </summary>
    public int bgsSpawned = 1;

    //----------------------------------------------------------------
    void Start()
    {
        background2Objects = new List<Transform>();
        background2Objects.Add(lastSpawn);
        spawnNext();
        currentSpeed = 0;

        Camera.main.GetComponent<MenuControlScript>().PBg2 = this;
    }
    //----------------------------------------------------------------
    public void spawnNext()
    {
        Transform background = Instantiate(background2Prefabs[index], new Vector3(background2Prefabs[index].position.x, lastSpawn.position.y + distanceSpawn, 20), Quaternion.identity) as Transform;

        background.parent = transform;
        lastSpawn = background;
        background2Objects.Add(background);
        // index stops at the last prefab, which then repeats: with three prefabs, the spawns use
        // indexes 1, 2, 2, 2 and so on.
        if (index < background2Prefabs.Count-1)
        {
            index++;
        }
        bgsSpawned++;
    }

    //---------------------------------------------------
    private void moveBackground()
    {
        if (transform.childCount != 0)
        {
            foreach (Transform bgObject in background2Objects)
            {
                bgObject.Translate(-Vector3.up * (currentSpeed * 0.1f) * Time.deltaTime);
            }
        }
    }

    //-----------------------------------------------------------------
    void Update()
    {
        if (bActive && startgame)
        {
            currentSpeed = level.currentSpeed + level.temporarySpeedBoost;
            // Same swap as the nearer layer: a tile is added 30 units up and the oldest is
            // destroyed, which keeps two tiles in the list.
            if (lastSpawn.position.y < -5) { 
                spawnNext(); 
                Destroy(background2Objects[0].gameObject); 
                background2Objects.RemoveAt(0); 
            }
            moveBackground();
        }
    }
}
