namespace EnumDataDef
{
    /// <summary>
    /// The role's animation state: running, jumping, sliding down, and the two bed poses.
    /// </summary>
    public enum AnimState
    {
        Run = 0,
        Jump,
        Down,
        bed1,
        bed2,
    }
}
