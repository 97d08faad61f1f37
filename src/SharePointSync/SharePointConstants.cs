/*
 * Paths of the SharePoint web service endpoints, each appended to a site URL.
 */
namespace Melrotra.Sync.SharePointSync
{
    public class SharePointConstants
    {
        public const string AuthenticationPath = "/_vti_bin/authentication.asmx";

        public const string ListsPath = "/_vti_bin/lists.asmx";

        public const string VersionsPath = "/_vti_bin/versions.asmx";
    }
}
