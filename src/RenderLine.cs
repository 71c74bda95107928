/*
 * Draws a two-point line from the rod to the hook every frame, also in edit mode, so it follows
 * both transforms.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

[ExecuteInEditMode]
public class RenderLine : MonoBehaviour
{
    private LineRenderer lineRenderer;

    [SerializeField]
    private Transform rod;
    [SerializeField]
    private Transform hook;
    private Vector3 startPoint;
    private Vector3 endPoint;
 
    void Start()
    {
        
        lineRenderer = GetComponent<LineRenderer>();
    }

   

    private void LateUpdate() 
    {
        // The start takes the hook's z instead of the rod's, so both ends lie at one depth.
        startPoint = new Vector3(rod.position.x, rod.position.y, hook.position.z);
        endPoint = new Vector3(hook.position.x, hook.position.y, hook.position.z);
        lineRenderer.positionCount= 2;
        lineRenderer.SetPosition(0, startPoint);
        lineRenderer.SetPosition(1, endPoint);
    }
}
