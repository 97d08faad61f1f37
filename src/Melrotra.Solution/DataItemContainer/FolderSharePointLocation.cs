namespace Melrotra.Solution.DataItemContainer
{
    /// <summary>
    /// A folder in a SharePoint document library, synchronized with everything below it.
    /// </summary>
    public class FolderSharePointLocation : SharePointLocation
    {
    }
}
