/*
 * Shows the warning object while any unlocked fish trophy is unclaimed, rechecking the saved count
 * on Start and whenever the object is re-enabled; ButtonManager lowers that count as trophies are
 * claimed.
 */
using UnityEngine;

public class FishButton : MonoBehaviour
{
    [SerializeField] private GameObject warning;

    void Start()
    {
        if (PlayerPrefsManager.i.GetFishTrophyUnlockedCount() > 0)
        {
            warning.SetActive(true);
        }
        else
        {
            warning.SetActive(false);
        }
    }

    void OnEnable()
    {
        if (PlayerPrefsManager.i.GetFishTrophyUnlockedCount() > 0)
        {
            warning.SetActive(true);
        }
        else
        {
            warning.SetActive(false);
        }
    }
}
