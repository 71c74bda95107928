/*
 * Runs one fishing cast with the hook. When the game is Running and the fishing state is Waiting,
 * it resets the round and moves the hook toward a target set by the current depth. Swipes steer
 * the hook sideways, it gathers what it touches, and then it is pulled home and the catch is paid
 * into the score. Velocity is set in FixedUpdate and the RectTransform is moved in Update, and
 * each step acts only in its own GameController.FishingState, so a round passes through Waiting,
 * BaitCasting, Fishing, Pulling and BoardingCatch in that order. The shared distance field carries
 * swipe input to the physics step, and collectedObjs holds the round's catches until the
 * CollectFishes coroutine pays them out and returns the game to the main menu.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Hook : MonoBehaviour
{
    #region Fields

    /// <summary>
    /// Assigned in Awake, so if several Hook objects exist, the last one to wake is the one stored
    /// here.
    /// </summary>
    public static Hook i;

    private Rigidbody2D rigidBody2D;

    [Header("HookMovement")]

    [SerializeField] private float baitCastingSpeed;
    /// <summary>
    /// Target vertical velocity that the Fishing physics step eases toward.
    /// </summary>
    [SerializeField] private float pullingSpeed;
    /// <summary>
    /// Scales the world-space length of a swipe into the distance value.
    /// </summary>
    [SerializeField] private float horizontalSpeedMultiplicator;
    [SerializeField] private float rigidBodyVelocityY;
    /// <summary>
    /// Horizontal push from the latest swipe. The next BaitCasting or Fishing physics step reads it
    /// and sets it back to zero, so one swipe affects a single FixedUpdate.
    /// </summary>
    private float distance;

    /// <summary>
    /// Overwritten in Start with the hook's starting anchored y. It is the resting height that
    /// PullingTransform returns to and the base of the casting target.
    /// </summary>
    [SerializeField] private float hookOffset;
    /// <summary>
    /// This and position are copied from the body and the transform every Update; nothing in this
    /// class reads them back.
    /// </summary>
    [SerializeField] private Vector2 velocity;
    [SerializeField] private float position;

    /// <summary>
    /// Copied from GameController when a cast starts and multiplied by GetDepthUnit to get the
    /// casting target's offset from hookOffset.
    /// </summary>
    [SerializeField] private float fishingDepth;

    /// <summary>
    /// Its world-space height is the level at which StopFishing ends the Fishing phase.
    /// </summary>
    [SerializeField] private RectTransform maxFishingPosition;

    private RectTransform rectTransform;

    private EdgeCollider2D collider2D;

    private Animator animator;

    [SerializeField] private Button playButton;

    /// <summary>
    /// Catches of the current round, in the order they were taken; CollectFishes pays them out in
    /// that order.
    /// </summary>
    private List<Collectable> collectedObjs;

    /// <summary>
    /// One-shot latch so BoardingCatch starts CollectFishes only once per round even though it runs
    /// every frame; StartHookMovement sets it back to true.
    /// </summary>
    private bool collect;

    /// <summary>
    /// Seconds CollectFishes waits between items: 0.2 at each cast start and 0.02 after
    /// SpeedUpFishLoadTime.
    /// </summary>
    private float fishLoadTime;

    #endregion

    #region Methods

    private void Awake()
    {
        i = this;
        SwipeDetector.OnSwipe += SwipeDetector_OnSwipe;
    }

    /// <summary>
    /// Caches components and records the resting height, then hides every pooled payout object and
    /// price label and clears the sprites on the hook so the first round starts empty.
    /// </summary>
    private void Start()
    {
        rigidBody2D = GetComponent<Rigidbody2D>();
        distance = 0;
        rectTransform = GetComponent<RectTransform>();
        hookOffset = rectTransform.anchoredPosition.y;

        animator = GetComponent<Animator>();
        collider2D = GetComponent<EdgeCollider2D>();

        fishLoadTime = 0.2f;

        collectedObjs = new List<Collectable>();
        collect = true;
        collectedObjs = null;
        collectedObjs = new List<Collectable>();

        foreach (GameObject g in Pooler.i.ObjToCollectList)
            g.SetActive(false);

        foreach (GameObject d in Pooler.i.PriceTextList)
            d.SetActive(false);

        foreach (GameObject o in HookObjsRoration.i.objsOnHook)
            o.GetComponent<SpriteRenderer>().sprite = null;
    }

    private void FixedUpdate()
    {
        HookMovement();
    }
    /// <summary>
    /// The order matters. BaitCastingTransform can switch to Fishing before StopFishing checks the
    /// height, and PullingTransform can switch to BoardingCatch so the payout starts in the same
    /// frame.
    /// </summary>
    private void Update()
    {
        velocity = rigidBody2D.velocity;
        position = transform.position.y;
        BaitCastingTransform();
        StopFishing();
        PullingTransform();
        BoardingCatch();
    }

    /// <summary>
    /// CollectFishes reads the field at each wait, so calling this during a payout speeds up the
    /// remaining items.
    /// </summary>
    public void SpeedUpFishLoadTime()
    {
        fishLoadTime = 0.02f;
    }

    /// <summary>
    /// Does nothing unless the game is Running. StartHookMovement can leave Waiting so that
    /// BaitCastingVelocity acts in the same step, and Fishing can switch to Pulling so that
    /// PullingVelocity stops the body at once.
    /// </summary>
    private void HookMovement()
    {
        if (GameController.i.GetGameState().Equals(GameController.GameState.Running))
        {
            StartHookMovement();
            BaitCastingVelocity();
            Fishing();
            PullingVelocity();
        }
    }

    /// <summary>
    /// Runs once per round because it leaves Waiting immediately. It resets the latch, the catch
    /// list, the payout delay, the pooled objects and the spawner.
    /// </summary>
    private void StartHookMovement()
    {
        if (GameController.i.GetFishingState().Equals(GameController.FishingState.Waiting))
        {
            MusicManager.i.PlayFishingMusicLoop();

            SoundManager.i.PlayWaterSound();
            SoundManager.i.PlayBaitCastingSound();

            GameController.i.SetFishingState(GameController.FishingState.BaitCasting);
            fishingDepth = GameController.i.GetCurrentDepth();

            collect = true;
            collectedObjs = null;
            collectedObjs = new List<Collectable>();

            fishLoadTime = 0.2f;

            foreach (GameObject g in Pooler.i.ObjToCollectList)
                g.SetActive(false);

            foreach (GameObject d in Pooler.i.PriceTextList)
                d.SetActive(false);

            Spawner.i.ResetSpawnerParameters();
        }
    }

    private void BaitCastingTransform()
    {
        if (GameController.i.GetFishingState().Equals(GameController.FishingState.BaitCasting))
        {
            // The target y is hookOffset + fishingDepth * GetDepthUnit. Each frame the Lerp closes
            // the fraction Time.deltaTime * baitCastingSpeed of the remaining gap; with a factor
            // of 0.1 and a gap of 200, the hook moves 20 and 180 remains.
            rectTransform.anchoredPosition = new Vector2(rectTransform.anchoredPosition.x, Mathf.Lerp(rectTransform.anchoredPosition.y, 
                (hookOffset + (fishingDepth * (GameController.i.GetDepthUnit()))), (Time.deltaTime * baitCastingSpeed)));

            // Because the Lerp only approaches the target, the state changes once y is no more
            // than 5 units above it.
            if (rectTransform.anchoredPosition.y <= (hookOffset + (fishingDepth * (GameController.i.GetDepthUnit())) + 5f))
            {
                GameController.i.SetFishingState(GameController.FishingState.Fishing);
                SoundManager.i.PlayFishingSound();
            }
        }
    }

    private void BaitCastingVelocity()
    {
        if (GameController.i.GetFishingState().Equals(GameController.FishingState.BaitCasting))
        {
            // Vertical velocity is zero here, so in this phase the hook moves vertically only
            // through the Lerp in BaitCastingTransform. For example, with distance -2 and a fixed
            // step of 0.02, the x velocity is -0.12.
            rigidBody2D.velocity = new Vector2(distance * 3 * Time.fixedUnscaledDeltaTime, 0);
            distance = 0;
        }
    }

    private void Fishing()
    {
        if (GameController.i.GetFishingState().Equals(GameController.FishingState.Fishing))
        {
            // The Lerp factor is Time.fixedUnscaledTime * 0.01, which grows with time since
            // startup. Vector2.Lerp clamps it to 1, so after 100 seconds the y velocity is simply
            // pullingSpeed.
            rigidBody2D.velocity = new Vector2(distance * Time.fixedUnscaledDeltaTime, Vector2.Lerp(new Vector2(0, rigidBody2D.velocity.y), 
            new Vector2(0, pullingSpeed), (Time.fixedUnscaledTime * 0.01f)).y);
            distance = 0;

            // An empty bucket ends the Fishing phase with the same state change, animation and
            // audio as StopFishing and a trash catch.
            if (PlayerPrefsManager.i.GetBucketActualValue().Equals(0))
            {
                GameController.i.SetFishingState(GameController.FishingState.Pulling);
                GameController.i.PlayFishermanFishing();

                MusicManager.i.PlayMainMenuMusicLoop();

                SoundManager.i.PlayPullingSound();
            }
        }
    }

    private void StopFishing()
    {
        if (GameController.i.GetFishingState().Equals(GameController.FishingState.Fishing))
        {
            // Compares world-space positions, not anchored positions.
            if (rectTransform.position.y >= maxFishingPosition.position.y)
            {
                GameController.i.SetFishingState(GameController.FishingState.Pulling);
                GameController.i.PlayFishermanFishing();

                MusicManager.i.PlayMainMenuMusicLoop();

                SoundManager.i.PlayPullingSound();
            }
        }
    }

    private void PullingTransform()
    {
        if (GameController.i.GetFishingState().Equals(GameController.FishingState.Pulling))
        {
            // Both axes close the fraction Time.deltaTime * 5 of their gap each frame, toward x =
            // 0 and the resting height.
            rectTransform.anchoredPosition = new Vector2(Mathf.Lerp(rectTransform.anchoredPosition.x, 0, (Time.deltaTime * 5f)), 
                Mathf.Lerp(rectTransform.anchoredPosition.y, hookOffset, (Time.deltaTime * 5f)));

            // The Lerp never lands exactly on hookOffset, so arriving within 1 unit below it
            // counts as home.
            if (rectTransform.anchoredPosition.y >= hookOffset - 1)
                GameController.i.SetFishingState(GameController.FishingState.BoardingCatch);
        }
    }

    private void PullingVelocity()
    {
        // Stops the body so physics does not keep moving the hook while PullingTransform brings it
        // home.
        if (GameController.i.GetFishingState().Equals(GameController.FishingState.Pulling))
            rigidBody2D.velocity = new Vector2(0, 0);
    }

    private void BoardingCatch()
    {
        if (GameController.i.GetFishingState().Equals(GameController.FishingState.BoardingCatch) && collect)
        {
            SoundManager.i.StopWaterSound();
            SoundManager.i.StopFishingPlayer();

            StartCoroutine(CollectFishes());

            collect = false;
        }
    }

    /// <summary>
    /// For each collected item, clears one hook sprite, shows a pooled object with the item's
    /// sprite and a price label, adds the price to the total score and waits fishLoadTime.
    /// Afterwards it returns to Waiting and MainMenu and refills the actual bucket value from the
    /// bucket value.
    /// </summary>
    IEnumerator CollectFishes()
    {
        UiManager.i.ActivateSpeedLoadTimeButton();

        for (int i = 0; i < collectedObjs.Count; i++)
        {
            // Slots map to the last items caught. With 3 slots and 5 items, items 0 and 1 clear
            // nothing and items 2, 3 and 4 clear slots 0, 1 and 2.
            if (collectedObjs.Count - 1 <= HookObjsRoration.i.objsOnHook.Length - 1)
            {
                HookObjsRoration.i.objsOnHook[i].GetComponent<SpriteRenderer>().sprite = null;
            }
            else
            {
                if (collectedObjs.Count - 1 - i <= HookObjsRoration.i.objsOnHook.Length - 1)
                    HookObjsRoration.i.objsOnHook[HookObjsRoration.i.objsOnHook.Length - 1 - (collectedObjs.Count - 1 - i)].GetComponent<SpriteRenderer>().sprite = null;
            }

            SoundManager.i.PlayMoneyCountSound();

            GameObject objToCollect = Pooler.i.GetInactiveObjFromList(Pooler.i.ObjToCollectList);
            objToCollect.SetActive(true);
            objToCollect.GetComponent<SpriteRenderer>().sprite = collectedObjs[i].sprite;
            objToCollect.GetComponent<BoardingObj>().SetScale();

            GameObject priceText = Pooler.i.GetInactiveObjFromList(Pooler.i.PriceTextList);
            priceText.SetActive(true);
            TextMeshProUGUI priceTextTMP = priceText.GetComponent<TextMeshProUGUI>();
            // A price of zero shows in red; every other price uses one fixed colour.
            if (collectedObjs[i].price.Equals(0))
                priceTextTMP.color = Color.red;
            else
            {
                Color color = (Color)new Vector4(0f, 0.5372549f, 0.8156863f, 1f);
                priceTextTMP.color = color;
            }
            // For example, a price of 50 shows as "+50$".
            priceTextTMP.text = "+" + collectedObjs[i].price.ToString() + "$";
            PlayerPrefsManager.i.AddTotalScore(collectedObjs[i].price);
            TextManager.i.SetTotalScoreText();

            yield return new WaitForSeconds(fishLoadTime);
        }

        UiManager.i.ActivateSpeedLoadTimeButton();
        GameController.i.SetFishingState(GameController.FishingState.Waiting);
        GameController.i.SetGameState(GameController.GameState.MainMenu);

        UiManager.i.MainMenuActive();

        PlayerPrefsManager.i.SetBucketActualValue(PlayerPrefsManager.i.GetBucketValue());
        TextManager.i.SetBucketActualValue();
        
        animator.enabled = true;
        GameController.i.PlayFishermanWaiting();
    }

    /// <summary>
    /// Screen positions become world positions through the main camera. Distance is (start.x -
    /// end.x) * multiplier, so a swipe from x 1 to x 3 with a multiplier of 2 gives -4, and a
    /// rightward swipe gives a negative push.
    /// </summary>
    private void SwipeDetector_OnSwipe(SwipeData data)
    {
        if (GameController.i.GetGameState().Equals(GameController.GameState.Running))
        {
            Vector2 startPos = Camera.main.ScreenToWorldPoint(new Vector2(data.StartPosition.x, data.StartPosition.y));
            Vector2 endPos = Camera.main.ScreenToWorldPoint(new Vector2(data.EndPosition.x, data.EndPosition.y));

            distance = (startPos.x - endPos.x) * horizontalSpeedMultiplicator;
        }
    }

    /// <summary>
    /// Works like OnTriggerEnter2D but hides the object at once, with no fade. Catches happen only
    /// in the Fishing state, for tags other than Boundary, and only while the actual bucket value
    /// is above zero; the hook sound plays even when the bucket is empty.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (GameController.i.GetFishingState().Equals(GameController.FishingState.Fishing))
        {
            if (!collision.gameObject.tag.Equals("Boundary"))
            {
                SoundManager.i.PlayFishOnHookSound();

                if (PlayerPrefsManager.i.GetBucketActualValue() > 0)
                {
                    collision.gameObject.SetActive(false);

                    Sprite sprite = collision.gameObject.GetComponent<SpriteRenderer>().sprite;
                    HookObjsRoration.i.ActivateObj(sprite);
                    if (collision.gameObject.tag.Equals("Fish"))
                    {
                        float basePrice = collision.gameObject.GetComponent<Fish>().Price;
                        // The upgrade value is a percentage. A price of 40 at 25 gives 40 + 0.4 *
                        // 25 = 50, and 33 at 10 gives 36.3, which the cast truncates to 36.
                        basePrice += (basePrice / 100) * PlayerPrefsManager.i.GetFishPriceValue();
                        collectedObjs.Add(new Collectable((int)basePrice, sprite));

                        // Trophies are keyed by sprite name, so the unlocked count rises only the
                        // first time a sprite is caught.
                        if (PlayerPrefsManager.i.GetFishTrophyUnlocked(sprite.name).Equals(0))
                        {
                            PlayerPrefsManager.i.SetFishTrophyUnlocked(sprite.name);
                            PlayerPrefsManager.i.AddFishTrophyUnlockedCount();
                        }
                    }
                    else if (collision.gameObject.tag.Equals("Chest1"))
                    {
                        Chest chest = collision.gameObject.GetComponent<Chest>();
                        collectedObjs.Add(new Collectable(chest.Price1, sprite));
                    }
                    else if (collision.gameObject.tag.Equals("Chest2"))
                    {
                        Chest chest = collision.gameObject.GetComponent<Chest>();
                        collectedObjs.Add(new Collectable(chest.Price2, sprite));
                    }
                    else if (collision.gameObject.tag.Equals("Chest3"))
                    {
                        Chest chest = collision.gameObject.GetComponent<Chest>();
                        collectedObjs.Add(new Collectable(chest.Price3, sprite));
                    }
                    else if (collision.gameObject.tag.Equals("Trash"))
                    {
                        // Catching trash ends the Fishing phase immediately with the same
                        // transition as an empty bucket.
                        Trash trash = collision.gameObject.GetComponent<Trash>();
                        collectedObjs.Add(new Collectable(trash.Price, sprite));

                        GameController.i.SetFishingState(GameController.FishingState.Pulling);
                        GameController.i.PlayFishermanFishing();

                        MusicManager.i.PlayMainMenuMusicLoop();

                        SoundManager.i.PlayPullingSound();
                    }
                    else if (collision.gameObject.tag.Equals("Gem1"))
                    {
                        Gem gem = collision.gameObject.GetComponent<Gem>();
                        collectedObjs.Add(new Collectable(gem.Price1, sprite));
                    }
                    else if (collision.gameObject.tag.Equals("Gem2"))
                    {
                        Gem gem = collision.gameObject.GetComponent<Gem>();
                        collectedObjs.Add(new Collectable(gem.Price2, sprite));
                    }
                    else if (collision.gameObject.tag.Equals("Gem3"))
                    {
                        Gem gem = collision.gameObject.GetComponent<Gem>();
                        collectedObjs.Add(new Collectable(gem.Price3, sprite));
                    }
                    else if (collision.gameObject.tag.Equals("Gem4"))
                    {
                        Gem gem = collision.gameObject.GetComponent<Gem>();
                        collectedObjs.Add(new Collectable(gem.Price4, sprite));
                    }

                    // Every accepted catch reaches this point, including tags outside this chain
                    // that add nothing to collectedObjs.
                    PlayerPrefsManager.i.RemoveBucketActualValue();
                    TextManager.i.SetBucketActualValue();
                }
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (GameController.i.GetFishingState().Equals(GameController.FishingState.Fishing))
        {
            if (!collision.gameObject.tag.Equals("Boundary"))
            {
                SoundManager.i.PlayFishOnHookSound();

                if (PlayerPrefsManager.i.GetBucketActualValue() > 0)
                {
                    Sprite sprite = collision.gameObject.GetComponent<SpriteRenderer>().sprite;

                    // StartCoroutine runs the fade up to its first yield at once, so the hook
                    // sprite is shown and the collider disabled before the price code below runs.
                    StartCoroutine(FadeOutCatchedObject(collision.gameObject, collision.gameObject.GetComponent<SpriteRenderer>(), sprite));

                    if (collision.gameObject.tag.Equals("Fish"))
                    {
                        float basePrice = collision.gameObject.GetComponent<Fish>().Price;
                        basePrice += (basePrice / 100) * PlayerPrefsManager.i.GetFishPriceValue();
                        collectedObjs.Add(new Collectable((int)basePrice, sprite));

                        if (PlayerPrefsManager.i.GetFishTrophyUnlocked(sprite.name).Equals(0))
                        {
                            PlayerPrefsManager.i.SetFishTrophyUnlocked(sprite.name);
                            PlayerPrefsManager.i.AddFishTrophyUnlockedCount();
                        }
                    }
                    else if (collision.gameObject.tag.Equals("Chest1"))
                    {
                        Chest chest = collision.gameObject.GetComponent<Chest>();
                        collectedObjs.Add(new Collectable(chest.Price1, sprite));
                    }
                    else if (collision.gameObject.tag.Equals("Chest2"))
                    {
                        Chest chest = collision.gameObject.GetComponent<Chest>();
                        collectedObjs.Add(new Collectable(chest.Price2, sprite));
                    }
                    else if (collision.gameObject.tag.Equals("Chest3"))
                    {
                        Chest chest = collision.gameObject.GetComponent<Chest>();
                        collectedObjs.Add(new Collectable(chest.Price3, sprite));
                    }
                    else if (collision.gameObject.tag.Equals("Trash"))
                    {
                        Trash trash = collision.gameObject.GetComponent<Trash>();
                        collectedObjs.Add(new Collectable(trash.Price, sprite));

                        GameController.i.SetFishingState(GameController.FishingState.Pulling);
                        GameController.i.PlayFishermanFishing();

                        MusicManager.i.PlayMainMenuMusicLoop();

                        SoundManager.i.PlayPullingSound();
                    }
                    else if (collision.gameObject.tag.Equals("Gem1"))
                    {
                        Gem gem = collision.gameObject.GetComponent<Gem>();
                        collectedObjs.Add(new Collectable(gem.Price1, sprite));
                    }
                    else if (collision.gameObject.tag.Equals("Gem2"))
                    {
                        Gem gem = collision.gameObject.GetComponent<Gem>();
                        collectedObjs.Add(new Collectable(gem.Price2, sprite));
                    }
                    else if (collision.gameObject.tag.Equals("Gem3"))
                    {
                        Gem gem = collision.gameObject.GetComponent<Gem>();
                        collectedObjs.Add(new Collectable(gem.Price3, sprite));
                    }
                    else if (collision.gameObject.tag.Equals("Gem4"))
                    {
                        Gem gem = collision.gameObject.GetComponent<Gem>();
                        collectedObjs.Add(new Collectable(gem.Price4, sprite));
                    }

                    PlayerPrefsManager.i.RemoveBucketActualValue();
                    TextManager.i.SetBucketActualValue();
                }
            }
        }
    }

    IEnumerator FadeOutCatchedObject(GameObject gameObject, SpriteRenderer spriteRenderer, Sprite sprite)
    {
        HookObjsRoration.i.ActivateObj(sprite);
        // Out of the hook's trigger while it fades, so OnTriggerStay2D does not catch it again.
        gameObject.GetComponent<Collider2D>().enabled = false;

        // Alpha drops in steps of 0.05, about twenty steps. Each wait is shorter than a frame, so
        // each step lasts at least one frame.
        for (float f = 1f; f >= 0f; f -= 0.05f)
        {
            Color color = spriteRenderer.material.color;
            color.a = f;
            spriteRenderer.material.color = color;
            yield return new WaitForSeconds(0.0002f);
        }

        // Float steps can stop just above zero, so alpha is forced to 0 before the object is
        // hidden. The collider is then re-enabled so the object can be caught again if it is
        // reactivated.
        Color color1 = spriteRenderer.material.color;
        color1.a = 0f;
        spriteRenderer.material.color = color1;
        gameObject.SetActive(false);
        gameObject.GetComponent<Collider2D>().enabled = true;
    }
    #endregion
}
