namespace Melrotra.Solution.DataItemContainer
{
    /// <summary>
    /// One file in a SharePoint document library.
    /// </summary>
    public class FileSharePointLocation : SharePointLocation
    {
    }
}
