/// <summary>
/// Defines the OnPhotonSerializeView method, which writes and reads synchronization data of an observed object.
/// </summary>
public interface IPunObservable
{
    /// <summary>
    /// Writes or reads synchronization data.
    /// </summary>
    /// <param name="stream">Read or write from this stream.</param>
    /// <param name="info">Contains some info about this update.</param>
    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);
}
