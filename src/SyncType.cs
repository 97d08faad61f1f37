namespace Melrotra.Sync
{
    /// <summary>
    /// The names are the values of the --TYP: command line parameter.
    /// </summary>
    public enum SyncType
    {
        CheckVersion,
        IgnoreVersion
    }
}
