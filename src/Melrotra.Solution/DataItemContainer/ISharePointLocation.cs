/*
 * Declares what a SharePoint location exposes: site and absolute URL, credentials, list name,
 * version filter and sign-in type. SharePointLocation implements it with settable properties.
 */
namespace Melrotra.Solution.DataItemContainer
{
    using System;

    /// <summary>
    /// A location in a SharePoint document library.
    /// </summary>
    public interface ISharePointLocation : ILocation
    {
        string SiteUrl { get; }

        Uri AbsoluteUrl { get; }

        string Username { get; }

        string Password { get; }

        string SharePointList { get; }

        bool SyncMajorVersionsOnly { get; }

        RootConnectorConnectionAuthenticationType AuthenticationType { get; }
    }
}
