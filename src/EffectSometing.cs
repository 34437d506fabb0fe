using UnityEngine;

/// <summary>
/// Handle of a UI effect from MiscUIAnimationManager.PlayEffect: its id (for StopEffect) and its
/// particle system.
/// </summary>
public class EffectSometing
{
    public int EffectID;
    public ParticleSystem pSystem;
}
