/// <summary>The JoinMode enum used for the join calls.</summary>
public enum JoinMode : byte
{
    /// <summary>
    /// Explicit byte values, with Default as 0.
    /// </summary>
    Default = 0,
    CreateIfNotExists = 1,
    JoinOrRejoin = 2,
    RejoinOnly = 3
}
