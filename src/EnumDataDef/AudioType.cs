namespace EnumDataDef
{
    /// <summary>
    /// A background music track or a sound effect.
    /// </summary>
    public enum AudioType
    {
        BgMusic = 0,
        Sound,
    }
}
