/*
 * Question-set payload serialized to and from JSON: qds holds the question strings, and FlyTimer
 * defaults to 65 unless given.
 */
using UnityEngine;
public class RqQdBehaviorState
{
    public string[] qds;
    public double FlyTimer;//飞机飞行时长
    public RqQdBehaviorState()
    {
        qds = new string[0];
        FlyTimer = 65;
    }
    public RqQdBehaviorState(string[] qds)
    {
        this.qds = qds;
        FlyTimer = 65;
    }
    public RqQdBehaviorState(string[] qds,double FlyTimer)
    {
        this.qds = qds;
        this.FlyTimer = FlyTimer;
    }
}
