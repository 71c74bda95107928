/*
 * Base for scene objects that switch themselves off once they sink below the bottom deactivation
 * area, checked each frame only while fishing or pulling; subclasses must call the base Start and
 * Update.
 */
using UnityEngine;

public abstract class AbstractDeactivation : MonoBehaviour
{
    [SerializeField]
    private float deactivationOffset = 2.5f;
    [SerializeField]
    private Transform deactivationArea;
    private GameController.FishingState fishingState;
    public virtual void Start()
    {
        // Replaces any Inspector-assigned area with the object tagged DeactivationAreaBottom.
        deactivationArea = GameObject.FindGameObjectWithTag("DeactivationAreaBottom").GetComponent<Transform>();
    }

    public virtual void Update()
    {
        fishingState = GameController.i.GetFishingState();
        if (fishingState.Equals(GameController.FishingState.Fishing) || fishingState.Equals(GameController.FishingState.Pulling))
        {
            // Example: an area at y = -10 with the default offset of 2.5 disables the object at y
            // <= -12.5.
            if (transform.position.y <= deactivationArea.position.y - deactivationOffset)
            {
                this.gameObject.SetActive(false);
            }
        }
    }
}
