/// <summary>
/// Defines how much logging you want to see.
/// </summary>
public enum PhotonLogLevel
{
    /// <summary>Show only errors. Minimal output.</summary>
    ErrorsOnly = 0,
    /// <summary>Logs some of the workflow, calls and results. Includes ErrorsOnly.</summary>
    Informational = 1,
    /// <summary>Every available log call gets into the console/log. Includes ErrorsOnly and Informational.</summary>
    Full = 2
}
