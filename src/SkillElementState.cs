/// <summary>
/// The state of an in-run skill button.
/// </summary>
public enum SkillElementState
{
    WhatIsThis = 0,
    InUse,
    DisUse,
}
