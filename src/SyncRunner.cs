/*
 * Top-level run of the sync program. It loads translations, resolves the progress wrapper,
 * resolves and runs the synchronizer, and returns the synchronizer's SyncStatus. Any exception
 * that escapes is logged at Error level and shown in a message box, and the run returns
 * SyncStatus.Error instead of rethrowing.
 */
using System;
using Ninject;
using Ninject.Syntax;
using Melrotra.ApplicationCommon.Localization;
using Melrotra.Common;
using Melrotra.Sync.Progress;

namespace Melrotra.Sync
{
    public class SyncRunner
    {
        private readonly IMessageBoxProvider messageBoxProvider;
        private readonly ILegacyLogger logger;

        public SyncRunner(IMessageBoxProvider messageBoxProvider, ILegacyLogger logger)
        {
            this.messageBoxProvider = messageBoxProvider;
            this.logger = logger;
        }

        public SyncStatus Run(IResolutionRoot resolutionRoot)
        {
            try
            {
                // Translations are loaded before the progress wrapper or the synchronizer is
                // resolved.
                LoadTranslations(resolutionRoot);
                return Synchronize(resolutionRoot);
            }
            catch (Exception e)
            {
                LogException(e);
                // The box shows only e.Message. The full exception, including any inner ones, goes
                // only to the log.
                messageBoxProvider.Show("Error running Sync App:\n" + e.Message, "melrotra");
                return SyncStatus.Error;
            }
        }

        private static SyncStatus Synchronize(IResolutionRoot resolutionRoot)
        {
            // The resolved instance is discarded. Only the act of resolving it happens here, and
            // it happens before the synchronizer runs.
            resolutionRoot.Get<IProgressWrapper>();
            var synchronizer = resolutionRoot.Get<ISynchronizer>();
            synchronizer.Synchronize();
            // The status is read after Synchronize returns. If Synchronize throws, Run's catch
            // returns Error instead.
            return synchronizer.SyncStatus;
        }

        private static void LoadTranslations(IResolutionRoot resolutionRoot)
        {
            resolutionRoot.Get<ITranslationBootstrapper>().LoadLocalization();
        }

        private void LogException(Exception exception)
        {
            logger.LogProgramException(exception);
        }
    }
}
