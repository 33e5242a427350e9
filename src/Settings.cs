/*
 * Enums that choose how an observed view synchronizes and which transform and rigidbody parts it
 * serializes. A flag set marks whether properties belong to the game, the actor or both.
 */
using System;
using System.Collections;
using ExitGames.Client.Photon;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

/// <summary>
/// Serialization options for a synchronized view.
/// </summary>
public enum ViewSynchronization
{
    /// <summary>
    /// Turns off synchronization
    /// </summary>
	Off,

	ReliableDeltaCompressed,

	Unreliable,

	UnreliableOnChange
}

public enum OnSerializeTransform
{
    OnlyPosition,
    OnlyRotation,
    OnlyScale,
    PositionAndRotation,
    All
}

public enum OnSerializeRigidBody
{
    OnlyVelocity,
    OnlyAngularVelocity,
    All
}

[Flags]
public enum PropertyTypeFlag : byte
{
    None = 0x00,
    Game = 0x01,
    Actor = 0x02,
    /// <summary>
    /// Equals 0x03, so it tests true for both the Game and the Actor bits.
    /// </summary>
    GameAndActor = Game | Actor,
}
