/*
 * Shows caught items stacked on the hook and tilts the stack with the parent's motion. ActivateObj
 * fills hook slots in order and, once all are full, shifts every sprite down one slot so the
 * newest catch takes the last one. Update resets the fill position in the main menu or while bait
 * casting and, only while fishing, turns toward the parent's direction of travel.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;

public class HookObjsRoration : MonoBehaviour
{
    public static HookObjsRoration i;

    private Vector2 currentPosition;
    private Vector2 previousPosition;
    [SerializeField]
    public GameObject[] objsOnHook;
    [SerializeField]
    private Sprite[] sprites;
    private int index;
    private GameObject parent;

    void Awake()
    {
        i = this;
    }

    void Start()
    {
        parent = transform.parent.gameObject;
        previousPosition = parent.transform.position;
        index = 0;
    }
    
    public void ActivateObj(Sprite sprite)
    {
        if (index < objsOnHook.Length)
        {  
            // sprites must hold an entry named 0 plus the caught sprite's name; otherwise
            // FindIndex yields -1 and the array access throws.
            objsOnHook[index].GetComponent<FishOnHook>().Activate(sprites[Array.FindIndex(sprites, s => s.name == "0" + sprite.name)]);
            StartCoroutine(FadeInSprite(objsOnHook[index].GetComponent<SpriteRenderer>()));
            index++;
        }
        else if (index >= objsOnHook.Length)
        {
            // Example with three slots holding A, B and C and a new catch D: the slots become B, C
            // and D, and only the last one fades in.
            for (int i = 0; i < objsOnHook.Length - 1; i++)
            {
                objsOnHook[i].GetComponent<FishOnHook>().Activate(objsOnHook[i + 1].GetComponent<SpriteRenderer>().sprite);
            }
            objsOnHook[objsOnHook.Length - 1].GetComponent<FishOnHook>().Activate(sprites[Array.FindIndex(sprites, s => s.name == "0" + sprite.name)]);
            StartCoroutine(FadeInSprite(objsOnHook[objsOnHook.Length - 1].GetComponent<SpriteRenderer>()));
         }
    }

    IEnumerator FadeInSprite(SpriteRenderer spriteRenderer)
    {
        // Reading material gives this renderer its own material instance, so fades on different
        // slots do not affect each other.
        Color newColor = spriteRenderer.material.color;
        newColor.a = 0f;
        spriteRenderer.material.color = newColor;
        Color newColor1;
        // The 0.0002 s wait is shorter than a frame, so alpha climbs by 0.05 about once per frame,
        // roughly 20 frames in all; the final assignment pins it at exactly 1 despite float
        // rounding.
        for (float f = 0.05f; f <= 1f; f += 0.05f)
        {
            newColor1 = spriteRenderer.material.color;
            newColor1.a = f;
            spriteRenderer.material.color = newColor1;
            yield return new WaitForSeconds(0.0002f);
        }
        newColor1 = spriteRenderer.material.color;
        newColor1.a = 1f;
        spriteRenderer.material.color = newColor1;
    }

    void Update()
    {
        if (GameController.i.GetGameState().Equals(GameController.GameState.MainMenu) || GameController.i.GetFishingState().Equals(GameController.FishingState.BaitCasting))
        {
            // The next catch then starts again from slot 0, overwriting old sprites in place.
            index = 0;
        }

        if (GameController.i.GetFishingState().Equals(GameController.FishingState.Fishing))
        {
            currentPosition = parent.transform.position;
            // Unsigned angle between the motion and straight up; moving straight down gives 180.
            float angleBetweenFloatingPoint = Vector2.Angle(currentPosition - previousPosition, Vector2.up);

            // The direction picks the sign: a 135-degree move down and to the right turns toward
            // -135; the lerp closes 10 * deltaTime of the gap each frame.
            if (currentPosition.x > previousPosition.x)
            {
                transform.eulerAngles = new Vector3(0, 0, Mathf.LerpAngle(transform.eulerAngles.z, -angleBetweenFloatingPoint, 10 * Time.deltaTime));
            }
            else
            {
                transform.eulerAngles = new Vector3(0, 0, Mathf.LerpAngle(transform.eulerAngles.z, angleBetweenFloatingPoint, 10 * Time.deltaTime));
            }
            // Stored after turning so the next frame measures only that frame's movement.
            previousPosition = parent.transform.position;
        }
        else
        {
            transform.eulerAngles = new Vector3(0, 0, 0);
        }
    }
}
