using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// One weighted follow-up: chosen when the random roll lies in probabilityStart..probabilityEnd
/// inclusive.
/// </summary>
public class FollowingOnLogic
{
    public int logicType;
    public int logicId;
    public int probabilityStart;
    public int probabilityEnd;
}

/// <summary>
/// Shared boss step settings; ranges in logicList should not overlap, since the first match wins.
/// </summary>
public class BossLogicDataBase
{
    public int id;
    public float duration;        //how long the logic will do
    /// <summary>
    /// Also used as the lead time before duration at which BL_Enter starts choosing its next logic.
    /// </summary>
    public float resetTime;       //when change logic till how long boss could move;
    /// <summary>
    /// Position the boss returns to during the reset period.
    /// </summary>
    public Vector3 startPos;
    public List<FollowingOnLogic> logicList;
}

public class RoleLogicDataBase
{
    public int id;
    public float duration;        //how long the logic will do
    public float resetTime;       //when change logic till how long boss and role could move;
    public Vector3 startPos;
}

//Taunt data
public class BL_TauntData : BossLogicDataBase
{
    public float tauntDistance;     //The distance bosst taunt to role
}

//Attack data
public class BL_AttackData : BossLogicDataBase
{
    public List<AttackActionData> atkActionList;
    public List<AttackActionData> bossAtkActionList;
    public List<AttackActionData> bossLessBloodAtkActionList;
    public float tauntDistance;      //The distance boss line action
    public float lessduration;     //稍弱化的攻击
}

public class RoleAttackActionData
{
    public Vector3 roleLocalPos;
    public float timeKey;
}

//Role attack data
public class RL_AttackData : RoleLogicDataBase
{
    public List<RoleAttackActionData> roleAtkActionList;
    public List<RoleAttackActionData> roleBackAtkActionList;
    /// <summary>
    /// Compared against the z gap only, not full distance.
    /// </summary>
    public float attackDistance;      //The distance boss line action
}

public class BeAttackActionData
{
    public Vector3 localPos;
    public float timeKey;
}


public class BL_BeAttackData : BossLogicDataBase
{
    public List<BeAttackActionData> beAtkActionList;
    public float attackDistance;      //The distance boss line action
}


public class BL_StandData : BossLogicDataBase
{
}


public class BL_DeadData : BossLogicDataBase
{
    public float recycleTime;
    public string deadEffectId;
}

/// <summary>
/// Waypoint reached at timeKey; keys must increase along the list for interpolation to progress.
/// </summary>
public class EnterActionData
{
    public Vector3 localPos;
    public float timeKey;
}

//Enter data
public class BL_EnterData : BossLogicDataBase
{
    /// <summary>
    /// Needs at least one entry; with one, the boss simply sits at that point.
    /// </summary>
    public List<EnterActionData> enterActionList;
}
