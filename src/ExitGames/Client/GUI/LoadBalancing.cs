using ExitGames.Client.Photon;
using UnityEngine;

/// <summary>
/// Lobby types available. When creating rooms they get bound to a lobby and its type.
/// </summary>
public enum LobbyType : byte
{
    /// <summary>This lobby type is used by default.</summary>
    Default = 0,

    /// <summary>This lobby type uses a SQL-like string to filter rooms.</summary>
    SqlLobby = 2,

    /// <summary>This lobby type is for rare use.</summary>
    AsyncRandomLobby = 3
}

/// <summary>
/// Modes used to matchmake players into rooms.
/// </summary>
public enum MatchmakingMode : byte
{
    /// <summary>
    /// Backed by a byte. FillRoom is 0 and so the default.
    /// </summary>
    FillRoom = 0,

    SerialMatching = 1,

    RandomMatching = 2
}

namespace ExitGames.Client.GUI
{
    /// <summary>
    /// Shapes that can be drawn as gizmos.
    /// </summary>
    public enum GizmoType
    {
        /// <summary>
        /// Explicit values, with WireSphere as the default.
        /// </summary>
        WireSphere = 0,
        Sphere = 1,
        WireCube = 2,
        Cube = 3
    }
}
