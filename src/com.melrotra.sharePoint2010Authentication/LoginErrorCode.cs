namespace Melrotra.Sync.com.melrotra.sharePoint2010Authentication
{
    using System.Xml.Serialization;

    /// <summary>
    /// Why a forms login failed, or NoError.
    /// </summary>
    [XmlType(Namespace = "http://schemas.microsoft.com/sharepoint/soap/")]
    public enum LoginErrorCode
    {
        NoError,
        NotInFormsAuthenticationMode,
        PasswordNotMatch
    }
}
