namespace Melrotra.Solution
{
    /// <summary>
    /// Where a data item or solution file lives.
    /// </summary>
    public interface ILocation
    {
        string PathFromDataItemLocation { get; }

        bool Synchronizable { get; }
    }
}
