/*
 * Obstacle whose box collider is made a trigger on init, while collection, attacks and trigger
 * exits do nothing.
 */
using UnityEngine;

public class WoodenBoxObs : ObstacleBase
{

    private const string TAG = "WoodenBox";

    protected override void OnInit()
    {
        // This replaces the base OnInit without calling it.
        GetComponent<BoxCollider>().isTrigger = true;
    }

    protected override void OnGetItem(float sqrtDis)
    {

    }

    public override void BeAttack(int hpDecrease)
    {
    }

    void OnTriggerExit(Collider other)
    {
    }
}
