using ExitGames.Client.Photon;

/// <summary>Groups of receivers for events.</summary>
public enum ReceiverGroup : byte
{
    /// <summary>
    /// Implicit values 0, 1 and 2. Reordering the members changes them.
    /// </summary>
    Others,
    All,
    MasterClient
}

/// <summary>
/// Types of servers a client connects to.
/// </summary>
public enum ServerConnection
{
    /// <summary>The common Master Server to find Game Servers and Join/Create Room services.</summary>
    MasterServer = 0,

    /// <summary>The server that handles a group of users and their Rooms.</summary>
    GameServer = 1,

    /// <summary>The server that directs clients to the right instance.</summary>
    NameServer = 2
}


/// <summary>Kinds of join operations.</summary>
internal enum JoinType
{
	/// <summary>
	/// Explicit values, with CreateRoom as 0.
	/// </summary>
	CreateRoom		= 0,
	JoinRoom		= 1,
	JoinRandomRoom 	= 2,
	JoinOrCreateRoom= 3,
}

public enum OwnershipOption
{
    /// <summary>
    /// Implicit 0 to 2. Fixed is the default.
    /// </summary>
    Fixed,

    Takeover,

    Request
}
