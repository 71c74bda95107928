/*
 * Rock keeps the inherited bottom-area deactivation unchanged.
 */
using UnityEngine;

public class Rock : AbstractDeactivation
{
    public override void Start()
    {
        base.Start();
    }
    public override void Update()
    {
        base.Update();
    }
}
