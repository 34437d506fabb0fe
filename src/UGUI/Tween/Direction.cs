/*
 * Tween play directions: Reverse and Forward are signed opposites, Toggle zero.
 */
using DG.Tweening;

namespace UGUI.Tween
{
    public enum Direction
    {
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
        Stop = 2,
    }
}
