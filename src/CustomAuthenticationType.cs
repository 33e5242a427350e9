/// <summary>
/// Backed by a byte. None takes 255, apart from the real types 0–2.
/// </summary>
public enum CustomAuthenticationType : byte
{
    /// <summary>Use a custom authentication service.</summary>
    Custom = 0,

    /// <summary>Authenticates users by their Steam Account.</summary>
    Steam = 1,

    /// <summary>Authenticates users by their Facebook Account.</summary>
    Facebook = 2,

    /// <summary>Disables custom authentication.</summary>
    None = byte.MaxValue
}
