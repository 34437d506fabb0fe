/*
 * Holds a serialized 3D logic type; the death override does nothing.
 */
using UnityEngine;

public class Monster3D : ObstacleBase
{
	[SerializeField] protected EMONSTER3D_LOGIC mLogicType; 

	protected override void OnInit()
	{
		base.OnInit();

	}

    protected override void OnDead()
    {     
    }
}
