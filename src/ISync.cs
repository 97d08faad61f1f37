namespace Melrotra.Sync
{
    /// <summary>
    /// One synchronization pass of the solution and its data items.
    /// </summary>
    public interface ISync
    {
        void Synchronize();
    }
}
