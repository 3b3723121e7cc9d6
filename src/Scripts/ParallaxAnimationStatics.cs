/*
 * Spawns decorative objects in three size tiers behind the play area and scrolls them downward at
 * speeds tied to the level's current speed. Start creates empty instance lists and registers this
 * component with the menu script on the object named Main Camera. Once both bActive and startgame
 * are set, Update rolls a chance each frame to call spawnNext. After a spawn, the spawnable flag
 * and resetSpawnable hold off further spawns for eight seconds. moveAnimations moves each tier by
 * its own fraction of the speed, so the tiers drift apart in depth.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParallaxAnimationStatics : MonoBehaviour {

    public bool bActive;
    /// <summary>
    /// Prefab pools, one per tier. spawnNext indexes the pool of the tier it rolls, so an empty
    /// pool for a rolled tier makes the list indexing throw.
    /// </summary>
    public List<Transform> animationPrefabsBig;
    public List<Transform> animationPrefabsMiddle;
    public List<Transform> animationPrefabsSmall;
    /// <summary>
    /// Live instances, one list per tier. This class only ever adds to these lists, and
    /// moveAnimations moves every entry each frame.
    /// </summary>
    public List<Transform> animationObjectsBig;
    public List<Transform> animationObjectsMiddle;
    public List<Transform> animationObjectsSmall; 
    public WallSpawnScript level;
    public MenuControlScript menu;

    public bool startgame = false;
    private float currentSpeed;
    private float random;
    /// <summary>
    /// Cooldown gate: cleared when a spawn happens and set again by resetSpawnable eight seconds
    /// later.
    /// </summary>
    private bool spawnable;
    private Transform temp;

    //----------------------------------------------------------------
	void Start () {
        animationObjectsBig = new List<Transform>();
        animationObjectsMiddle = new List<Transform>();
        animationObjectsSmall = new List<Transform>();
        // The camera is looked up by name, so the object must be called exactly Main Camera for
        // the menu reference to be found.
        menu = GameObject.Find("Main Camera").GetComponent<MenuControlScript>();
        menu.PBg3 = this;
        currentSpeed = 0;
        spawnable = true;
    }

    //---------------------------------------------------------
    public void spawnNext()
    {
        int prefabIndex = 0;
        // Integer Random.Range excludes the upper bound, so rand is 1, 2 or 3, giving each tier an
        // equal one-in-three chance.
        int rand = Random.Range(1, 4);
        switch (rand)
        {
            case 1:
                prefabIndex = Random.Range(0, animationPrefabsBig.Count);
                // Big objects sit at z 15, middle ones at 16 and small ones at 17, so the three
                // tiers are layered by depth.
                Transform anim = Instantiate(animationPrefabsBig[prefabIndex], new Vector3(0, 0, 15), Quaternion.identity) as Transform;
                anim.gameObject.AddComponent<AnimationObjectStrafe>();
                // The strafing component is added at runtime and given its start position and the
                // menu reference before the object joins its tier list.
                anim.gameObject.GetComponent<AnimationObjectStrafe>().setStartPos();
                anim.gameObject.GetComponent<AnimationObjectStrafe>().MCS = menu;
                anim.parent = transform;
                animationObjectsBig.Add(anim);
                break;
            case 2:
                prefabIndex = Random.Range(0, animationPrefabsMiddle.Count);
                Transform animM = Instantiate(animationPrefabsMiddle[prefabIndex], new Vector3(0, 0, 16), Quaternion.identity) as Transform;
                animM.gameObject.AddComponent<AnimationObjectStrafe>();
                animM.gameObject.GetComponent<AnimationObjectStrafe>().setStartPos();
                animM.gameObject.GetComponent<AnimationObjectStrafe>().MCS = menu;
                animM.parent = transform;
                animationObjectsMiddle.Add(animM);
                break;
            case 3:
                prefabIndex = Random.Range(0, animationPrefabsSmall.Count);
                Transform animS = Instantiate(animationPrefabsSmall[prefabIndex], new Vector3(0, 0, 17), Quaternion.identity) as Transform;
                animS.gameObject.AddComponent<AnimationObjectStrafe>();
                animS.gameObject.GetComponent<AnimationObjectStrafe>().MCS = menu;
                animS.gameObject.GetComponent<AnimationObjectStrafe>().setStartPos();
                animS.parent = transform;
                animationObjectsSmall.Add(animS);
                break;
        }
    }
    

    //---------------------------------------------------
    private void moveAnimations()
    {
        if (transform.childCount != 0)
        {
            foreach (Transform aObj in animationObjectsBig)
            {
                // Speed fractions rise from big to small. With currentSpeed 10, big objects move 2
                // units per second, middle ones 3 and small ones 4, and deltaTime makes the rate
                // independent of frame rate.
                aObj.Translate(-Vector3.up * (currentSpeed * 0.2f) * Time.deltaTime);
            }
            foreach (Transform aObj in animationObjectsMiddle)
            {
                aObj.Translate(-Vector3.up * (currentSpeed * 0.3f) * Time.deltaTime);
            }
            foreach (Transform aObj in animationObjectsSmall)
            {
                aObj.Translate(-Vector3.up * (currentSpeed * 0.4f) * Time.deltaTime);
            }
        }
    }

    //----------------------------------------------------
	void Update () {
        if (bActive && startgame) { 
            // The level's base speed plus its temporary boost, so boosts speed up this layer too.
            currentSpeed = level.currentSpeed + level.temporarySpeedBoost;
            int random = Random.Range(0, 100);
            // random is 0 to 99, so only 91 to 99 pass, a 9 percent chance per frame. A spawn also
            // needs a height below 4500 meters and a closed menu.
            if (random > 90 && spawnable && level.currentHeightMeters < 4500 && menu.CurrentMenuState == MenuControlScript.MenuState.closed)
            {
                spawnable = false;
                // spawnable is cleared before the timed reset, so no further spawn can happen for
                // eight seconds after this one.
                Invoke("resetSpawnable",8f);
                spawnNext();
            }
            // Movement also continues in the death state, so objects keep drifting after the
            // player dies but stop in any other menu state.
            if (menu.CurrentMenuState == MenuControlScript.MenuState.closed || menu.CurrentMenuState == MenuControlScript.MenuState.death)
            {
                moveAnimations();
            }
        }
	}

    void resetSpawnable(){
        spawnable = true;
    }
}
