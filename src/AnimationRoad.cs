using UnityEngine;
using DG.Tweening;
/// <summary>
/// 道路资源是动画
/// 自定义出现后的动画
/// </summary>
public class AnimationRoad : RoadBase
{
    /// <summary>
    /// Empty by default; subclasses override it to play their appear animation.
    /// </summary>
    public virtual void ShowAnimation()
    {
    }

}
