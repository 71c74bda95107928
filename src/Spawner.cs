using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fills the sea one depth unit at a time as the hook travels: scenery below it while the bait is
/// cast, fish, gems, trash and chests above it while fishing. Everything comes from Pooler and
/// turns itself off again.
/// </summary>
public class Spawner : MonoBehaviour
{
    public static Spawner i;

    [SerializeField] private RectTransform hook;
    /// <summary>
    /// The pool parents' x runs from 0 at the view's left edge to this at its right edge.
    /// </summary>
    [SerializeField] private float visibleWidth = 1080f;
    [SerializeField] private int fishPerDepthUnit = 8;
    [SerializeField] private float gemChance = 0.3f;
    [SerializeField] private float trashChance = 0.25f;
    [SerializeField] private float chestChance = 0.15f;

    /// <summary>
    /// The hook's anchored y at rest. Unit k spans restY + (k - 1) to restY + k depth units.
    /// </summary>
    private float restY;
    private int castingUnit;
    private int fishingUnit;
    private readonly HashSet<GameObject> usedGlows = new HashSet<GameObject>();

    private void Awake()
    {
        i = this;
    }

    /// <summary>
    /// Called as each cast begins, while the hook is at rest, so the new dive fills its units
    /// again.
    /// </summary>
    public void ResetSpawnerParameters()
    {
        restY = hook.anchoredPosition.y;
        castingUnit = 0;
        fishingUnit = 0;
    }

    private void Update()
    {
        int unit = (int)((hook.anchoredPosition.y - restY) / GameController.i.GetDepthUnit()) + 1;

        if (GameController.i.GetFishingState().Equals(GameController.FishingState.BaitCasting))
        {
            // The cast fills unit 1 as it begins, and entering unit k fills unit k + 1 below the
            // hook.
            while (castingUnit < unit)
            {
                castingUnit++;
                if (castingUnit.Equals(1))
                {
                    SpawnScenery(1);
                }
                SpawnScenery(castingUnit + 1);
            }
        }
        else if (GameController.i.GetFishingState().Equals(GameController.FishingState.Fishing))
        {
            // Fishing fills the hook's unit and the one above as it begins, and rising into unit k
            // fills unit k - 1 above the hook.
            if (fishingUnit.Equals(0))
            {
                fishingUnit = unit;
                SpawnCatchables(unit);
                SpawnCatchables(unit - 1);
            }
            while (fishingUnit > unit)
            {
                fishingUnit--;
                SpawnCatchables(fishingUnit - 1);
            }
        }
    }

    private void SpawnScenery(int unit)
    {
        if (unit > GameController.i.GetDepthUnitCount())
        {
            return;
        }
        Pooler p = Pooler.i;

        Take(RandomList(p.LRock1List, p.LRock2List, p.LRock3List, p.LRock4List, p.LRock5List, p.LRock6List, p.LCoral1List, p.LCoral2List, p.LCoral3List), 0f, unit)?.SetActive(true);
        Take(RandomList(p.RRock1List, p.RRock2List, p.RRock3List, p.RRock4List, p.RRock5List, p.RRock6List, p.RCoral1List, p.RCoral2List, p.RCoral3List), visibleWidth, unit)?.SetActive(true);

        GameObject glow = Take(RandomList(p.WaterGlow1List, p.WaterGlow2List, p.WaterGlow3List, p.WaterGlow4List), Random.Range(0f, visibleWidth), unit);
        if (glow != null)
        {
            glow.SetActive(true);
            // A glow's own Start sets it drifting the first time only.
            if (!usedGlows.Add(glow))
            {
                glow.GetComponent<WaterGlow>().StartMovement(GameObjectsHelper.RanomDirection());
            }
        }
    }

    private void SpawnCatchables(int unit)
    {
        if (unit < 1)
        {
            return;
        }
        Pooler p = Pooler.i;

        // Each fish type owns two depth units: 1 and 2 give appearance 1, 39 and 40 give 39.
        int appearance = unit % 2 == 1 ? unit : unit - 1;
        for (int f = 0; f < fishPerDepthUnit; f++)
        {
            GameObject fish = Take(p.FishList, Random.Range(0f, visibleWidth), unit);
            if (fish != null)
            {
                fish.GetComponent<Fish>().StartMovement(GameObjectsHelper.RanomDirection(), appearance);
            }
        }

        if (Random.value < gemChance)
        {
            StartFalling(Take(RandomList(p.Gem1List, p.Gem2List, p.Gem3List, p.Gem4List), Random.Range(0f, visibleWidth), unit));
        }
        if (Random.value < trashChance)
        {
            StartFalling(Take(RandomList(p.Trash1List, p.Trash2List, p.Trash3List, p.Trash4List), Random.Range(0f, visibleWidth), unit));
        }
        if (Random.value < chestChance)
        {
            GameObject chests = Take(p.ChestList, Random.Range(0f, visibleWidth), unit);
            if (chests != null)
            {
                // A chest hooked on an earlier dive was faded out and turned off inside its group.
                for (int c = 0; c < chests.transform.childCount; c++)
                {
                    GameObject chest = chests.transform.GetChild(c).gameObject;
                    Opaque(chest);
                    chest.SetActive(true);
                }
                chests.SetActive(true);
            }
        }
    }

    private void StartFalling(GameObject obj)
    {
        if (obj != null)
        {
            obj.SetActive(true);
            obj.GetComponent<AbstractFallingObject>().StartFalling();
        }
    }

    /// <summary>
    /// Takes a free object from the list and places it at x and a random height in the unit, or
    /// gives null when the pool is used up.
    /// </summary>
    private GameObject Take(List<GameObject> list, float x, int unit)
    {
        GameObject obj = Pooler.i.GetInactiveObjFromList(list);
        if (obj == null)
        {
            return null;
        }
        float depthUnit = GameController.i.GetDepthUnit();
        obj.GetComponent<RectTransform>().anchoredPosition = new Vector2(x, Random.Range(restY + (unit - 1) * depthUnit, restY + unit * depthUnit));
        Opaque(obj);
        return obj;
    }

    /// <summary>
    /// A catch is faded to alpha 0 in Hook.FadeOutCatchedObject; a reused object gets it back.
    /// </summary>
    private void Opaque(GameObject obj)
    {
        SpriteRenderer spriteRenderer = obj.GetComponent<SpriteRenderer>();
        if (spriteRenderer != null)
        {
            Color color = spriteRenderer.material.color;
            color.a = 1f;
            spriteRenderer.material.color = color;
        }
    }

    private List<GameObject> RandomList(params List<GameObject>[] lists)
    {
        return lists[Random.Range(0, lists.Length)];
    }
}
