/*
 * Reads the items of a SharePoint list through the list web service and turns each returned XML
 * row into a list item. GetListItems first resolves the list title to its ID. It then requests one
 * page after another, passing back the paging position from the previous response. Each row
 * becomes an item here, with file locations keeping only the row whose path matches the requested
 * URL. When a location asks for major versions only, each row also triggers a call to the versions
 * service, and the item's download path points at the highest whole-numbered version. A missing
 * list provider or an unknown list title yields an empty result instead of an exception.
 */
namespace Melrotra.Sync.SharePointSync
{
	using com.melrotra.sharePoint2010Lists;
	using com.melrotra.sharePoint2010Versions;
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Linq;
	using System.Net;
	using System.Xml;
	using System.Xml.Linq;

	using Melrotra.Common;
	using Melrotra.Common.Xml;
	using Melrotra.Solution;
	using Melrotra.Solution.DataItemContainer;

	public class SharePointLists : ISharePointLists
	{
		/// <summary>
		/// Row element name in the list service response; each such element carries the ows_
		/// attributes read below.
		/// </summary>
		const string RowName = "z:row";
		const string OwsFileRefName = "ows_FileRef";
		const string OwsFsobjTypeName = "ows_FSObjType";
		const string OwsModifiedName = "ows_Modified";
		const string TitleName = "Title";

		readonly ISharePointFactory sharePointFactory;
		readonly ILegacyLogger logger;

		public SharePointLists(ISharePointFactory sharePointFactory, ILegacyLogger logger)
		{
			this.sharePointFactory = sharePointFactory;
			this.logger = logger;
		}

		/// <summary>
		/// The result accumulates rows from every page requested, so for a folder it holds all
		/// items under that folder.
		/// </summary>
		public IList<ISharePointListItem> GetListItems(ISharePointLocation location)
		{
			var resultList = new List<ISharePointListItem>();
			var lists = sharePointFactory.GetListProvider(location.AuthenticationType).GetSharePointList(location);
			if (lists is null)
			{
				return resultList;
			}

			var listId = this.GetListId(location.SharePointList, lists);
			if (string.IsNullOrEmpty(listId))
			{
				return resultList;
			}

			// An empty position means the first page; the loop ends when the response has no
			// ListItemCollectionPositionNext attribute, or when a file location has found its file.
			var listItemCollectionPositionNext = string.Empty;
			do
			{
				var queryOptions = GetQueryOptions(location, listItemCollectionPositionNext);
				var response = lists.GetListItems(listId, null, null, null, null, queryOptions, null);

				resultList.AddRange(this.GetListItemsFromXmlListItems(response, location));
				// A null position means the response carried no paging attribute, which ends the
				// loop.
				listItemCollectionPositionNext = GetListItemCollectionPositionNext(response);
			}
			while (listItemCollectionPositionNext != null && !(location is FileSharePointLocation && resultList.Count > 0));

			return resultList;
		}

		/// <summary>
		/// Folder locations ask for everything beneath SharePointList plus the path, with scope
		/// RecursiveAll. Other locations ask for the folder that contains the file, with no scope.
		/// For example, "docs/a.txt" gives folder "docs", and "a.txt" gives index 0, an empty
		/// folder part, and so the list root.
		/// </summary>
		static XmlDocument GetQueryOptions(ISharePointLocation location, string listItemCollectionPositionNext)
		{
			var xmlDocument = new XmlDocument();
			if (location is FolderSharePointLocation) 
			{
				xmlDocument.LoadXml(CreateQueryOptionsString(location.SharePointList + location.PathFromDataItemLocation, listItemCollectionPositionNext, "RecursiveAll"));
				return xmlDocument;
			}

			var lastIndexOfFolderSeparator = location.PathFromDataItemLocation.LastIndexOf("/");
			if (lastIndexOfFolderSeparator == -1) {
				lastIndexOfFolderSeparator = 0;
			}

			var folder = location.PathFromDataItemLocation.Substring(0, lastIndexOfFolderSeparator);
			xmlDocument.LoadXml(CreateQueryOptionsString(location.SharePointList + folder, listItemCollectionPositionNext, null));
			return xmlDocument;
		}

		/// <summary>
		/// Builds a QueryOptions element with DatesInUtc set to TRUE and IncludeRootFolder set to
		/// FALSE. Folder and Paging are omitted when their values are empty, and the Scope
		/// attribute is omitted when scope is null or empty.
		/// </summary>
		static string CreateQueryOptionsString(string folder, string listItemCollectionPositionNext, string scope)
		{
			var queryOptions = new XElement("QueryOptions");
			queryOptions.Add(new XElement("DatesInUtc", "TRUE"));

			if (!string.IsNullOrEmpty(folder)) 
			{
				queryOptions.Add(new XElement("Folder", folder));
			}

			if (!string.IsNullOrEmpty(listItemCollectionPositionNext)) {
				queryOptions.Add(new XElement("Paging", new XAttribute("ListItemCollectionPositionNext", listItemCollectionPositionNext)));
			}

			var viewAttributes = new XElement("ViewAttributes", new XAttribute("IncludeRootFolder", "FALSE"));
			if (!string.IsNullOrEmpty(scope)) {
				viewAttributes.Add(new XAttribute("Scope", scope));
			}

			queryOptions.Add(viewAttributes);

			return queryOptions.ToString();
		}

		/// <summary>
		/// The XPath looks for the attribute on any child element of the response; its value is the
		/// opaque position to send back for the next page.
		/// </summary>
		static string GetListItemCollectionPositionNext(XmlNode response)
		{
			var listItemCollectionPositionNextAttributeParent = response.SelectSingleNode("./*/@ListItemCollectionPositionNext");
			if (listItemCollectionPositionNextAttributeParent != null)
			{
				return listItemCollectionPositionNextAttributeParent.Value;
			}

			return null;
		}

		/// <summary>
		/// Paths are compared with Uri.LocalPath, which begins with "/", so "sites/x/a.txt" becomes
		/// "/sites/x/a.txt".
		/// </summary>
		static string AddPrefixSlashIfNotExisting(string path)
		{
			if (!path.StartsWith("/"))
			{
				return "/" + path;
			}

			return path;
		}

		/// <summary>
		/// Strips a lookup-style prefix: "12;#sites/x/a.txt" becomes "sites/x/a.txt". A value
		/// without the separator, or one that starts with it, is returned unchanged.
		/// </summary>
		static string RemoveSharpPrefix(string value)
		{
			var index = value.IndexOf(";#");
			if (index <= 0)
			{
				return value;
			}

			return value.Substring(index + ";#".Length);
		}

		/// <summary>
		/// Looks for an exact match on the Title attribute among the collection's child elements,
		/// and the first match wins if titles repeat. A WebException is logged and reported as an
		/// empty ID, the same as no match.
		/// </summary>
		private string GetListId(string listTitle, Lists sharePointLists)
		{
			XmlNode listCollection;
			try
			{
				listCollection = sharePointLists.GetListCollection();
			}
			catch (WebException exception)
			{
				this.logger.LogCannotGetIdOfSharePointList(listTitle, exception);
				return string.Empty;
			}

			var listElement = XElement.Parse(listCollection.OuterXml)
				.Elements()
				.FirstOrDefault(list => list.GetAttributeValueAsString(TitleName) == listTitle);
			if (listElement != null)
			{
				return listElement.GetAttributeValueAsString("ID");
			}

			return string.Empty;
		}

		/// <summary>
		/// Rows are read in document order. The reader's indexer returns attributes of the current
		/// z:row, so the FileRef check compares the same row that produced the item.
		/// </summary>
		IList<ISharePointListItem> GetListItemsFromXmlListItems(XmlNode response, ISharePointLocation location)
		{
			var resultList = new List<ISharePointListItem>();
			var responseListReader = new XmlNodeReader(response);
			while (responseListReader.ReadToFollowing(RowName))
			{
				ISharePointListItem sharePointListItem;
				if (location.SyncMajorVersionsOnly)
				{
					sharePointListItem = GetMajorSharePointListItem(responseListReader, location);
				}
				else
				{
					sharePointListItem = GetSharePointListItem(responseListReader);
				}

				if (sharePointListItem != null)
				{
					// A file location still queries its whole parent folder, so only the row whose
					// path matches the requested URL is kept; once it is found the page stops
					// being read.
					if (location is FileSharePointLocation && 
						AddPrefixSlashIfNotExisting(RemoveSharpPrefix(responseListReader[OwsFileRefName])) == location.AbsoluteUrl.LocalPath)
					{
						resultList.Add(sharePointListItem);
						
						// There can be only one matching sharePointListItem.
						break;
					}
					
					if (!(location is FileSharePointLocation))
					{
						resultList.Add(sharePointListItem);
					}
				}
			}

			return resultList;
		}

		ISharePointListItem GetSharePointListItem(XmlNodeReader reader)
		{
			var fileReference = AddPrefixSlashIfNotExisting(RemoveSharpPrefix(reader[OwsFileRefName]));
			return CreateSharePointListItem(reader, fileReference, fileReference);
		}

		/// <summary>
		/// Returns null, so the row is skipped, when no version provider exists. It also returns
		/// null when versioning is on but no whole-numbered version exists. If versioning is off or
		/// not reported, the current file is used as-is.
		/// </summary>
		ISharePointListItem GetMajorSharePointListItem(XmlNodeReader reader, ISharePointLocation location)
		{
			var versions = sharePointFactory.GetVersionProvider(location.AuthenticationType).GetSharePointVersion(location);
			if (versions is null)
			{
				return null;
			}

			var fileReference = AddPrefixSlashIfNotExisting(RemoveSharpPrefix(reader[OwsFileRefName]));
			var fileVersionsResponse = versions.GetVersions(fileReference);

			if (IsVersioningEnabled(fileVersionsResponse))
			{
				var majorVersionUrl = GetHighestMajorVersionFileUrl(fileVersionsResponse);
				if (!string.IsNullOrWhiteSpace(majorVersionUrl))
				{
					// FileReference keeps the current path, while DownloadFileReference takes only
					// the path part of the chosen version's URL.
					return CreateSharePointListItem(reader, fileReference, new Uri(majorVersionUrl).AbsolutePath);
				}
				
				return null;
			}

			return GetSharePointListItem(reader);
		}

		ISharePointListItem CreateSharePointListItem(XmlReader reader, string fileReference, string downloadFileReference)
		{
			var sharePointListItem = sharePointFactory.CreateSharePointListItem();
			sharePointListItem.FileReference = fileReference;
			sharePointListItem.DownloadFileReference = downloadFileReference;
			sharePointListItem.FileSystemObjectType = this.ResolveFileOrFolderType(RemoveSharpPrefix(reader[OwsFsobjTypeName]), sharePointListItem.FileReference);

			// The date is read after removing any ";#" prefix and then converted with
			// ToUniversalTime.
			var modifiedDate = DateTime.UtcNow;
			DateTime.TryParse(
				RemoveSharpPrefix(reader[OwsModifiedName]),
				out modifiedDate);
			sharePointListItem.ModifiedDate = modifiedDate.ToUniversalTime();
			return sharePointListItem;
		}

		/// <summary>
		/// Versioning counts as enabled when a "versioning" child exists and its enabled attribute
		/// is anything but "0". SingleOrDefault throws if the response has more than one such
		/// child.
		/// </summary>
		static bool IsVersioningEnabled(XmlNode versionsList)
		{
			var versioning =
				versionsList.ChildNodes
					.OfType<XmlNode>()
					.Where(childNode => childNode.Name == "versioning")
					.SingleOrDefault();
			return versioning != null && versioning.GetAttributeValueAsString("enabled") != "0";
		}

		static double GetMajorVersionFromStringValue(string versionValue)
		{
			if (versionValue.StartsWith("@"))
			{
				versionValue = versionValue.Substring(1);
			}

			var version = double.Parse(versionValue, CultureInfo.InvariantCulture);
			if (IsMajorVersion(version))
			{
				return version;
			}

			return -1;
		}

		static bool IsMajorVersion(double version)
		{
			return (version % 1) == 0;
		}

		static string GetHighestMajorVersionFileUrl(XmlNode versionsList)
		{
			double highestMajorVersion = -1;
			var highestMajorVersionFileUrl = string.Empty;
			var resultElements =
				versionsList.ChildNodes
					.OfType<XmlNode>()
					.Where(node => node.Name == "result");
			foreach (var result in resultElements)
			{
				var majorVersion = GetMajorVersionFromStringValue(result.Attributes["version"].Value);
				if (majorVersion > highestMajorVersion)
				{
					highestMajorVersion = majorVersion;
					highestMajorVersionFileUrl = result.Attributes["url"].Value;
				}
			}

			return highestMajorVersionFileUrl;
		}

		/// <summary>
		/// Maps "0" to a file and "1" to a folder. Anything else, including a missing attribute, is
		/// logged and reported as Unknown.
		/// </summary>
		FileOrFolderType ResolveFileOrFolderType(string fileSystemObjectType, string fileRef)
		{
			switch (fileSystemObjectType)
			{
				case "0":
					return FileOrFolderType.File;
				case "1":
					return FileOrFolderType.Folder;
				default:
					this.logger.LogFileSystemObjectTypeNotSupported(fileSystemObjectType, fileRef);
					return FileOrFolderType.Unknown;
			}
		}
	}
}
