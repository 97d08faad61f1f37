namespace Melrotra.Solution
{
    /// <summary>
    /// A plain local path, such as a data item's primary or repository path. It is a destination
    /// only, never synchronized from.
    /// </summary>
    public class PathLocation : ILocation
    {
        public PathLocation(string path)
        {
            this.PathFromDataItemLocation = path;
        }

        public string PathFromDataItemLocation { get; private set; }

        public bool Synchronizable
        {
            get { return false; }
        }
    }
}
