/*
 * Shows a negative money amount on a TextMeshPro label, then hides its own object once the
 * Animator on layer 0 settles into a state other than its starting one.
 */
using UnityEngine;
using TMPro;

public class RemoveScoreText : MonoBehaviour
{
    private Animator animator;

    [SerializeField]
    private TextMeshProUGUI textMeshProUGUI;

    protected int lastAnimState { get; set; }
    private void Start()
    {
        animator = GetComponent<Animator>();
        textMeshProUGUI = GetComponent<TextMeshProUGUI>();
        // Get last animation state
        lastAnimState = animator.GetCurrentAnimatorStateInfo(0).nameHash;
    }

    public void SetText(int value)
    {
        // For example, SetText(25) displays "-25$".
        textMeshProUGUI.text = "-" + value.ToString() + "$";
    }

    private void OnDisable()
    {
        gameObject.SetActive(false);
    }

    private void Update()
    {
        int currentState = animator.GetCurrentAnimatorStateInfo(0).nameHash;
        // Checking for a transition keeps the label visible while states blend, so it hides only
        // after fully settling in a new state.
        if (!animator.IsInTransition(0) && currentState != lastAnimState)
        {
            gameObject.SetActive(false);
        }
    }
}
