/*
 * Base for items that sink down the screen: StartFalling starts a coroutine and keeps its handle,
 * and each Update passes that handle to the shared bounds check, which stops it and hides the
 * object once it is out of range.
 */
using System.Collections;
using UnityEngine;

public abstract class AbstractFallingObject : MonoBehaviour
{
    public RectTransform rect;
    public Coroutine coroutine;

    public virtual void Update()
    {
        GameObjectsHelper.i.DisableOnScreenBounds(this.gameObject, rect, GameObjectsHelper.Direction.Left, coroutine);
    }

    public virtual void StartFalling()
    {
        coroutine = StartCoroutine(Falling());
    }

    IEnumerator Falling()
    {
        rect = GetComponent<RectTransform>();

        // Chosen once per fall; the wait is far shorter than a frame, so the object drops 0.5
        // local units about once per frame.
        float random = Random.Range(0.000000001f, 0.0005f);

        while (true)
        {
            rect.localPosition = new Vector3(rect.localPosition.x, rect.localPosition.y - 0.5f, rect.localPosition.z);
            yield return new WaitForSeconds(random);
        }
    }
}
