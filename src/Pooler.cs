/*
 * Pre-instantiates fixed-size pools of scene objects so gameplay code can reuse them instead of
 * creating them at runtime. Awake publishes the instance through the static field. Start fills
 * every pool by cloning each prefab a configured number of times under its parent transform.
 * Callers pass one of the public lists to GetInactiveObjFromList to borrow an object. An object
 * counts as free while it is inactive in the hierarchy, so a returned object stays free until the
 * caller activates it; the pools never grow.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;
using Random = UnityEngine.Random;

public class Pooler : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the instance that woke most recently; it is null until some Pooler has run
    /// Awake, and other scripts reach the pool lists through it.
    /// </summary>
    public static Pooler i;
    
    [Header("RockPrefabs", order = 0)]
    [SerializeField] private Transform LRocksTransform;
    [SerializeField] private Transform RRocksTransform;
    /// <summary>
    /// Shared size of all twelve rock pools, so the default of 20 gives 12 × 20 = 240 rock objects;
    /// a value set in the Inspector replaces this default.
    /// </summary>
    [SerializeField] private int countRocks = 20;
    /// <summary>
    /// Hidden from the Inspector but public so callers can pass it to GetInactiveObjFromList. It
    /// stays empty until Start has run, and, like every list here, it pairs with the prefab field
    /// declared right after it.
    /// </summary>
    [HideInInspector] public List<GameObject> LRock1List= new List<GameObject>();
    [Header("LeftRocks", order = 1)] [Space(10)] [SerializeField] private GameObject LRock1;
    [HideInInspector] public List<GameObject> LRock2List= new List<GameObject>();
    [SerializeField] private GameObject LRock2;
    [HideInInspector] public List<GameObject> LRock3List= new List<GameObject>();
    [SerializeField] private GameObject LRock3;
    [HideInInspector] public List<GameObject> LRock4List= new List<GameObject>();
    [SerializeField] private GameObject LRock4;
    [HideInInspector] public List<GameObject> LRock5List= new List<GameObject>();
    [SerializeField] private GameObject LRock5;
    [HideInInspector] public List<GameObject> LRock6List= new List<GameObject>();
    [SerializeField] private GameObject LRock6;
    [HideInInspector] public List<GameObject> RRock1List= new List<GameObject>();
    [Header("RightRocks", order = 2)] [Space(10)] [SerializeField] private GameObject RRock1;
    [HideInInspector] public List<GameObject> RRock2List= new List<GameObject>();
    [SerializeField] private GameObject RRock2;
    [HideInInspector] public List<GameObject> RRock3List= new List<GameObject>();
    [SerializeField] private GameObject RRock3;
    [HideInInspector] public List<GameObject> RRock4List= new List<GameObject>();
    [SerializeField] private GameObject RRock4;
    [HideInInspector] public List<GameObject> RRock5List= new List<GameObject>();
    [SerializeField] private GameObject RRock5;
    [HideInInspector] public List<GameObject> RRock6List= new List<GameObject>();
    [SerializeField] private GameObject RRock6;
    
    [Header("Corals", order = 3)]
    [SerializeField] private Transform LCoralsTransform;
    [SerializeField] private Transform RCoralsTransform;
    /// <summary>
    /// Shared by the six coral pools, so the default of 20 gives 6 × 20 = 120 objects.
    /// </summary>
    [SerializeField] private int countCorals = 20;
    [HideInInspector] public List<GameObject> LCoral1List= new List<GameObject>();
    [Header("LeftCorals", order = 4)] [Space(10)] [SerializeField] private GameObject LCoral1;
    [HideInInspector] public List<GameObject> LCoral2List= new List<GameObject>();
    [SerializeField] private GameObject LCoral2;
    [HideInInspector] public List<GameObject> LCoral3List= new List<GameObject>();
    [SerializeField] private GameObject LCoral3;
    [HideInInspector] public List<GameObject> RCoral1List= new List<GameObject>();
    [Header("RightCorals", order = 5)] [Space(10)] [SerializeField] private GameObject RCoral1;
    [HideInInspector] public List<GameObject> RCoral2List= new List<GameObject>();
    [SerializeField] private GameObject RCoral2;
    [HideInInspector] public List<GameObject> RCoral3List= new List<GameObject>();
    [SerializeField] private GameObject RCoral3;
    
    [Header("WaterGlows", order = 6)]
    [SerializeField] private Transform WaterGlowsTransform;
    /// <summary>
    /// Each of the four glow pools gets this many, so the default gives 400 objects.
    /// </summary>
    [SerializeField] private int countWaterGlows = 100;
    [HideInInspector] public List<GameObject> WaterGlow1List= new List<GameObject>();
    [Space(10)] [SerializeField] private GameObject WaterGlow1;
    [HideInInspector] public List<GameObject> WaterGlow2List= new List<GameObject>();
    [SerializeField] private GameObject WaterGlow2;
    [HideInInspector] public List<GameObject> WaterGlow3List= new List<GameObject>();
    [SerializeField] private GameObject WaterGlow3;
    [HideInInspector] public List<GameObject> WaterGlow4List= new List<GameObject>();
    [SerializeField] private GameObject WaterGlow4;
    
    [Header("Fishes", order = 7)]
    [SerializeField] private Transform FishesTransform;
    /// <summary>
    /// There is only one fish prefab, so this is the size of the whole fish pool: 300 objects by
    /// default.
    /// </summary>
    [SerializeField] private int countFishes = 300;
    [HideInInspector] public List<GameObject> FishList = new List<GameObject>();
    [Space(10)] [SerializeField] private GameObject Fish;
    
    [Header("Gems", order = 8)]
    [SerializeField] private Transform GemsTransform;
    /// <summary>
    /// Four gem pools of this size give 4 × 300 = 1,200 gem objects by default, the largest group
    /// here.
    /// </summary>
    [SerializeField] private int countGems = 300;
    [HideInInspector] public List<GameObject> Gem1List = new List<GameObject>();
    [Space(10)] [SerializeField] private GameObject Gem1;
    [HideInInspector] public List<GameObject> Gem2List = new List<GameObject>();
    [SerializeField] private GameObject Gem2;
    [HideInInspector] public List<GameObject> Gem3List = new List<GameObject>();
    [SerializeField] private GameObject Gem3;
    [HideInInspector] public List<GameObject> Gem4List = new List<GameObject>();
    [SerializeField] private GameObject Gem4;

    [Header("Chests", order = 9)]
    [SerializeField] private Transform ChestsTransform;
    [SerializeField] private int countChests = 100;
    [HideInInspector] public List<GameObject> ChestList= new List<GameObject>();
    [Space(10)] [SerializeField] private GameObject Chest;
    
    [Header("Trash", order = 10)]
    [SerializeField] private Transform TrashTransform;
    /// <summary>
    /// Four trash pools of this size give 800 objects by default.
    /// </summary>
    [SerializeField] private int countTrash = 200;
    [HideInInspector] public List<GameObject> Trash1List= new List<GameObject>();
    [Space(10)] [SerializeField] private GameObject Trash1;
    [HideInInspector] public List<GameObject> Trash2List= new List<GameObject>();
    [SerializeField] private GameObject Trash2;
    [HideInInspector] public List<GameObject> Trash3List= new List<GameObject>();
    [SerializeField] private GameObject Trash3;
    [HideInInspector] public List<GameObject> Trash4List= new List<GameObject>();
    [SerializeField] private GameObject Trash4;
    
    [Header("ObjToCollect", order = 11)]
    [SerializeField] private Transform ObjToCollectTransform;
    [SerializeField] private int countObjToCollect = 50;
    [HideInInspector] public List<GameObject> ObjToCollectList = new List<GameObject>();
    [Space(10)] [SerializeField] private GameObject ObjToCollect;

    [Header("PriceText", order = 12)]
    [SerializeField] private Transform PriceTextTransform;
    [SerializeField] private int countPriceText = 50;
    [HideInInspector] public List<GameObject> PriceTextList = new List<GameObject>();
    [Space(10)] [SerializeField] private GameObject PriceText;

    [Header("RemoveScoreText", order = 13)]
    [SerializeField] private Transform RemoveScoreTransform;
    [SerializeField] private int countRemoveScore = 50;
    [HideInInspector] public List<GameObject> RemoveScoreList = new List<GameObject>();
    [Space(10)] [SerializeField] private GameObject RemoveScoreText;
    
    private void Awake()
    {
        // Assigned in Awake so the reference exists before any Start runs. The pools are filled
        // only in this object's Start, so a script whose Start runs first finds every list empty
        // and gets null from GetInactiveObjFromList.
        i = this;
    }

    void Start()
    {
        // Fills every pool once. With all default counts this instantiates 240 + 120 + 400 + 300 +
        // 1200 + 100 + 800 + 50 + 50 + 50 = 3,310 objects in a single frame. Running it a second
        // time would append another full set to each list.
        PoolObjects(LRock1List, countRocks, LRock1, LRocksTransform);
        PoolObjects(LRock2List, countRocks, LRock2, LRocksTransform);
        PoolObjects(LRock3List, countRocks, LRock3, LRocksTransform);
        PoolObjects(LRock4List, countRocks, LRock4, LRocksTransform);
        PoolObjects(LRock5List, countRocks, LRock5, LRocksTransform);
        PoolObjects(LRock6List, countRocks, LRock6, LRocksTransform);
        PoolObjects(RRock1List, countRocks, RRock1, RRocksTransform);
        PoolObjects(RRock2List, countRocks, RRock2, RRocksTransform);
        PoolObjects(RRock3List, countRocks, RRock3, RRocksTransform);
        PoolObjects(RRock4List, countRocks, RRock4, RRocksTransform);
        PoolObjects(RRock5List, countRocks, RRock5, RRocksTransform);
        PoolObjects(RRock6List, countRocks, RRock6, RRocksTransform);
        
        PoolObjects(LCoral1List, countCorals, LCoral1, LCoralsTransform);
        PoolObjects(LCoral2List, countCorals, LCoral2, LCoralsTransform);
        PoolObjects(LCoral3List, countCorals, LCoral3, LCoralsTransform);
        PoolObjects(RCoral1List, countCorals, RCoral1, RCoralsTransform);
        PoolObjects(RCoral2List, countCorals, RCoral2, RCoralsTransform);
        PoolObjects(RCoral3List, countCorals, RCoral3, RCoralsTransform);

        PoolObjects(WaterGlow1List, countWaterGlows, WaterGlow1, WaterGlowsTransform);
        PoolObjects(WaterGlow2List, countWaterGlows, WaterGlow2, WaterGlowsTransform);
        PoolObjects(WaterGlow3List, countWaterGlows, WaterGlow3, WaterGlowsTransform);
        PoolObjects(WaterGlow4List, countWaterGlows, WaterGlow4, WaterGlowsTransform);
        
        PoolObjects(FishList, countFishes, Fish, FishesTransform);
        
        PoolObjects(Gem1List, countGems, Gem1, GemsTransform);
        PoolObjects(Gem2List, countGems, Gem2, GemsTransform);
        PoolObjects(Gem3List, countGems, Gem3, GemsTransform);
        PoolObjects(Gem4List, countGems, Gem4, GemsTransform);
        
        PoolObjects(ChestList, countChests, Chest, ChestsTransform);
        
        PoolObjects(Trash1List, countTrash, Trash1, TrashTransform);
        PoolObjects(Trash2List, countTrash, Trash2, TrashTransform);
        PoolObjects(Trash3List, countTrash, Trash3, TrashTransform);
        PoolObjects(Trash4List, countTrash, Trash4, TrashTransform);
        
        PoolObjects(ObjToCollectList, countObjToCollect, ObjToCollect, ObjToCollectTransform);
        
        PoolObjects(PriceTextList, countPriceText, PriceText, PriceTextTransform);
        
        PoolObjects(RemoveScoreList, countRemoveScore, RemoveScoreText, RemoveScoreTransform);
    }

    /// <summary>
    /// Appends count new clones of prefab to list and keeps any entries already there; a count of
    /// zero or less adds nothing.
    /// </summary>
    private void PoolObjects(List<GameObject> list, int count, GameObject prefab, Transform parent)
    {
        for (var i = 0; i < count; i++)
        {
            var poolObj = Instantiate(prefab);
            // Passing false keeps the clone's local position, rotation and scale as they are, so
            // they are read relative to parent instead of being adjusted to keep the clone's world
            // pose.
            poolObj.transform.SetParent(parent, false);
            // Deactivated before it is added, so every new entry is at once available to
            // GetInactiveObjFromList.
            poolObj.SetActive(false);
            list.Add(poolObj);
        }
    }

    /// <summary>
    /// Scans the list in order and returns the first entry that is not active in the hierarchy, so
    /// earlier objects are reused first. Nothing is marked as taken: the caller must activate the
    /// result, or the next call returns the same object.
    /// </summary>
    public GameObject GetInactiveObjFromList(List<GameObject> objList)
    {
        for (var i = 0; i < objList.Count; i++)
        {
            // activeInHierarchy is also false when an ancestor is inactive. Deactivating a pool's
            // parent transform therefore makes all its objects look free, even those whose own
            // active flag is set.
            if (!objList[i].activeInHierarchy)
            {

                return objList[i];
            }
        }

        // Reached when the list is empty or every object is in use. Callers must handle null
        // because the pool never grows.
        return null;
    }
}
