/*
 * Spawns animated background objects at random spots far behind the play area and scrolls them
 * downward with the level speed, keeping only a bounded number alive. Update limits spawning with
 * a roll each frame and a two-second cooldown through spawnable and resetSpawnable. It then trims
 * the oldest object through cleanUp and moves the rest.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParallaxAnimations : MonoBehaviour {

    public bool bActive;
    public List<Transform> animationPrefabs;
    public List<Transform> animationObjects; 
    public WallSpawnScript level;
    public MenuControlScript menu;

    public bool startgame = false;
    private float currentSpeed;
    private float random;
    private bool spawnable = true;

    //----------------------------------------------------------------
    void Start()
    {
        animationObjects = new List<Transform>();
        currentSpeed = 0;
    }
    //---------------------------------------------------------
    public void spawnNext()
    {
        // prefabIndex never changes, so every spawn uses the first prefab in the list.
        int prefabIndex = 0;
        // Integer ranges exclude the upper bound: y lands between -15 and -1 and x between -4 and
        // 3, all at depth 19.
        int posY = Random.Range(-15, 0);
        int posX = Random.Range(-4, 4);

        if (animationPrefabs.Count > 0)
        {
            Transform anim = Instantiate(animationPrefabs[prefabIndex], new Vector3(posX, posY, 19), Quaternion.identity) as Transform;
            anim.parent = transform;
            animationObjects.Add(anim);
        }
    }

    //---------------------------------------------------------
    void cleanUp()
    {
        // Once more than ten children exist, each call removes one object, the oldest, from the
        // front of the list.
        if (transform.childCount > 10)
        {
            Destroy(animationObjects[0].gameObject);
            animationObjects.RemoveAt(0);
        }
    }
    //---------------------------------------------------
    private void moveAnimations()
    {
        if (transform.childCount != 0)
        {
            foreach (Transform aObj in animationObjects)
            {
                // A quarter of the current speed: at speed 8, objects move 2 units per second.
                aObj.Translate(-Vector3.up * (currentSpeed * 0.25f) * Time.deltaTime);
            }
        }
    }
    //----------------------------------------------------
    void Update()
    {
        // && binds tighter than ||, so this runs when bActive is set and the menu is closed, or
        // when the menu is in the death state and startgame is set.
        if (bActive && menu.CurrentMenuState == MenuControlScript.MenuState.closed || menu.CurrentMenuState == MenuControlScript.MenuState.death && startgame)
        { 
            currentSpeed = level.currentSpeed + level.temporarySpeedBoost;

            int random = Random.Range(0, 100);
            if (random > 90 && spawnable )
            {
                Invoke("resetSpawnable", 2f);
                spawnable = false;
                spawnNext();
                
            }
            cleanUp();
            
            moveAnimations();
        }
    }

    void resetSpawnable()
    {
        spawnable = true;
    }
}
