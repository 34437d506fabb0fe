/*
 * A serialized 2D logic type is exposed read-only, and death is overridden to do nothing.
 */
using UnityEngine;

public class Monster2D : ObstacleBase
{
	[SerializeField] protected EMONSTER2D_LOGIC mLogicType; 

	public EMONSTER2D_LOGIC pLogicType { get { return mLogicType; } }

	protected override void OnInit()
	{
		base.OnInit();
		
	}

    protected override void OnDead()
    {     
    }
}
