namespace Melrotra.Sync.com.melrotra.sharePoint2010Authentication
{
    using System.Xml.Serialization;

    /// <summary>
    /// The result of a forms login.
    /// </summary>
    [XmlType(Namespace = "http://schemas.microsoft.com/sharepoint/soap/")]
    public class LoginResult
    {
        public LoginErrorCode ErrorCode { get; set; }
    }
}
