using System;
using EnumDataDef;

/// <summary>
/// Gift packs of the older skin: which pack is open (giftState), the RolePackagePanel that shows
/// it, and the callback run when it closes.
/// </summary>
public class GiftManager : MonoSingleton<GiftManager>
{
    public GiftState giftState = GiftState.Nagative;

    /// <summary>
    /// Run once by ExcuteGiftOverCallBack when the pack closes, bought or not.
    /// </summary>
    public Action GiftOpenOverCallBack;

    /// <summary>
    /// Pages are built when first opened, so nothing is loaded ahead.
    /// </summary>
    public void PreloadPage_Select()
    {
    }

    /// <summary>
    /// Opens the pack for this state.
    /// </summary>
    public void ChangeGiftState(GiftState state)
    {
        giftState = state;
        RolePackagePanel panel = UIManager.Instance.CreateAndGetUIPage<RolePackagePanel>();
        if (panel != null)
        {
            panel.Show();
        }
    }

    /// <summary>
    /// The first-open pack of the sign-in or character screen.
    /// </summary>
    public void GetDailyOrCharaUIFirstOpenGift(GiftState state)
    {
        ChangeGiftState(state);
    }

    public void PetUIFirstOpenGift()
    {
        ChangeGiftState(GiftState.PetUIFirstOpenGift);
    }

    /// <summary>
    /// The pack of one role: roles 1xxx to 4xxx have their own pack, the others the level-up pack.
    /// </summary>
    public void OpenSignleCharaGiftUI(int roleId)
    {
        switch (roleId / 1000)
        {
            case 1:
                ChangeGiftState(GiftState.CharaterFeiFei);
                break;
            case 2:
                ChangeGiftState(GiftState.CharaterChaorenqiang);
                break;
            case 3:
                ChangeGiftState(GiftState.CharacterBobi);
                break;
            case 4:
                ChangeGiftState(GiftState.CharacterXiaodaidai);
                break;
            default:
                ChangeGiftState(GiftState.MaxLevelUpGift);
                break;
        }
    }

    /// <summary>
    /// Runs and forgets GiftOpenOverCallBack.
    /// </summary>
    public void ExcuteGiftOverCallBack()
    {
        Action callBack = GiftOpenOverCallBack;
        GiftOpenOverCallBack = null;
        if (callBack != null)
        {
            callBack();
        }
    }
}
