/// <summary>Simple state of a client's network connection to Photon.</summary>
public enum ConnectionState
{
    /// <summary>
    /// Values are explicit. Disconnected is 0, the default of an unset field.
    /// </summary>
    Disconnected = 0,
    Connecting = 1,
    Connected = 2,
    Disconnecting = 3,
    InitializingApplication = 4,
}
