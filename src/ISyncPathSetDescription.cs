using Melrotra.Solution;

namespace Melrotra.Sync
{
    /// <summary>
    /// The part of a path set that an instruction reads.
    /// </summary>
    public interface ISyncPathSetDescription
    {
        ILocation SourceLocation { get; }
    }
}
