/*
 * Wing prop whose initialisation only runs the inherited PropsBase setup.
 */
using UnityEngine;


/// <summary>
/// 翅膀
/// </summary>
public class WingProp : PropsBase
{
    protected override void OnInit()
    {
        base.OnInit();

    }
}
