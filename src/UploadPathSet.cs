using Melrotra.Solution;

namespace Melrotra.Sync
{
    /// <summary>
    /// A local file and the location it is pushed to.
    /// </summary>
    public class UploadPathSet
    {
        public ILocation DestinationLocation { get; set; }

        public string DataItemId { get; set; }

        public string SourcePath { get; set; }

        public string TypeName { get; set; }
    }
}
