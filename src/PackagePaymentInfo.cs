/*
 * Groups values carried together for a package payment: transforms, UI text labels, integer IDs,
 * an effect path and an optional callback, with no methods, so callers set and read fields
 * directly.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class PackagePaymentInfo {
    public Vector4 V4;
    public Transform Tf;
    public EIAPAction payAction;
    public int onShowPetID;
    public Transform EffectNode1;
    public Vector3 V3;
    public string EffectPath;
    public int OnshowRoleID;
    public EnumDataDef.TDPropDataName PropID;
    public Transform NumImg;
    public UnityEngine.UI.Text Num_Txt;
    public Transform DiamondImg;
    public UnityEngine.UI.Text Diamond_Txt;
    public int ShopID;
    public int JumpFlag=0;
    public Action MaxUpGiftCallBack = null;
}
