/*
 * SharePoint sync provider with no upload; pushing any file-system object throws
 * NotSupportedException.
 */
namespace Melrotra.Sync.SharePointSync
{
    using System;
    using Melrotra.Sync;

    public class SharePointSyncProvider : ISyncProvider
    {
        #region ISyncProvider Members

        public void PushFileSystemObject(UploadPathSet uploadPathSet)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
