using UnityEngine;

/// <summary>
/// A pick-up on the track (stars, fruit, magnet, function props). Section pulls it to the role and
/// calls GetItem(sqrDis) within 2.5 units: the base pick-up scores TDPropData.getScore, counts the
/// star or fruit for the level's missions, starts the magnet for the magnet prop, counts the prop
/// in GameData and returns the item to the pool.
/// </summary>
public class PropsBase : ItemBase
{
    private const string EAT_EFFECT = EffectNameDef.EatParticle;

    /// <summary>
    /// Set once the prop has been taken, so it is taken once per use.
    /// </summary>
    [HideInInspector]
    public bool mTrigger;

    protected override void OnInit()
    {
        base.OnInit();
        mTrigger = false;
    }

    protected override void OnRecycle()
    {
        base.OnRecycle();
        mTrigger = false;
    }

    protected override void OnGetItem(float sqrDis)
    {
        base.OnGetItem(sqrDis);
        if (!mInit || mTrigger)
        {
            return;
        }
        mTrigger = true;

        GameData data = GameData.Instance;
        TDPropData prop;
        if (ConfigDataT<TDPropData>.dataMap.TryGetValue(mId, out prop) && null != prop)
        {
            data.AddScore(prop.getScore, mId);
        }
        bool star = CountStar(data);
        if ((int)EnumDataDef.TDPropDataName.ownMagnet == mId)
        {
            Role role = RoleService.Instance.GetRunningRole();
            if (null != role)
            {
                role.Magnet(mId);
            }
        }
        data.AddProp(mId);
        if (star)
        {
            Vector3 pos = transform.position;
            DLPropTotalInfo info = new DLPropTotalInfo(UseInScope.UIScope, DLGameInfo.PropStar, 1, pos.x, pos.y, pos.z);
            MonoSingleton<PropManager>.Instance.PropDetailItem(info);
        }
        PlayEffect(EAT_EFFECT);
        Recycle(true);
    }

    /// <summary>
    /// The mission counters of the stars and fruit (TDPropDataName 70003-70009).
    /// </summary>
    private bool CountStar(GameData data)
    {
        switch ((EnumDataDef.TDPropDataName)mId)
        {
            case EnumDataDef.TDPropDataName.SpecStar_Shuangjinxing:
                data.SpecStar_Shuangjinxing++;
                return true;
            case EnumDataDef.TDPropDataName.SpecStar_Jinxing:
                data.SpecStar_Jinxing++;
                return true;
            case EnumDataDef.TDPropDataName.SpecStar_Huluobo:
                data.SpecStar_Huluobo++;
                return true;
            case EnumDataDef.TDPropDataName.SpecStar_Xiguapian:
                data.SpecStar_Xiguapian++;
                return true;
            case EnumDataDef.TDPropDataName.SpecStar_Putao:
                data.SpecStar_Putao++;
                return true;
            case EnumDataDef.TDPropDataName.SpecStar_Xiangjiao:
                data.SpecStar_Xiangjiao++;
                return true;
            case EnumDataDef.TDPropDataName.SpecStar_Yumi:
                data.SpecStar_Yumi++;
                return true;
        }
        return false;
    }

    /// <summary>
    /// The pick-up effect on the role; while the magnet is on, the magnet's own.
    /// </summary>
    protected virtual void PlayEffect(string effect)
    {
        Role role = RoleService.Instance.GetRunningRole();
        if (null == role)
        {
            return;
        }
        if (GameData.Instance.magnetTime > 0f)
        {
            MonoSingleton<EffectManager>.Instance.PlayEffect(role.transform, EffectNameDef.MagnetEatParticle, false, true, true);
        }
        else
        {
            MonoSingleton<EffectManager>.Instance.PlayEffect(role.transform, effect, false, true, true);
        }
    }
}
