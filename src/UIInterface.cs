/*
 * Serialized per-view settings: the UI type and an always-on-top flag.
 */
using UnityEngine;

public class UIInterface : MonoBehaviour
{
    [SerializeField]
    public EnumDataDef.EUI_TYPE mUIType;
    [SerializeField]
    public bool mIsAwaysOnTop = false;

}
