namespace ExitGames.Client.Photon.Chat
{
#region Auth

    /// <summary>
    /// Custom authentication types.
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
        None = byte.MaxValue,
    }

#endregion

}
