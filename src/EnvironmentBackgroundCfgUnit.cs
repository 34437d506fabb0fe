using UnityEngine;

/// <summary>
/// One row of EnvironmentBackgroundConfig.csv: fog and the sky material of an environment.
/// </summary>
public class EnvironmentBackgroundCfgUnit
{
    public string pName { get; set; }

    public bool pUseFog { get; set; }

    public Color pfogColor { get; set; }

    /// <summary>
    /// Sky material path.
    /// </summary>
    public string pResPath { get; set; }
}
