/*
 * An abstract prop with a double-precision countdown. While PState is Using, the timer drops by
 * frame time, and once it is at or below zero Dispose sets UseEnd.
 */
using UnityEngine;

public abstract class Prop : ISystem
{
    public double EffectTimer;
    public UsingState UState;
    public PropState PState;
    protected double timer;

    public override void Update()
    {
        if (PState == PropState.Using)
        {
            // The check comes before the decrement, so Dispose fires on the frame after the timer
            // reaches zero.
            if (timer <= 0)
            {
                Dispose();
                return;
            }
            timer -= Time.deltaTime;
        }
    }
    public override void Dispose()
    {
        PState = PropState.UseEnd;
        Debug.Log(NAME + "END------");
    }
}
