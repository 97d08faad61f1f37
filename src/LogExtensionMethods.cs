/*
 * Extension methods on ILegacyLogger that give each sync event a fixed message and level. Every
 * message starts with the same prefix, passed in as the {0} format argument. The levels are Info
 * for the command line and for successful completion, Debug for phase changes, Trace for per-item
 * progress, Warn for recoverable problems, and Error for unhandled exceptions.
 */
using System;
using Melrotra.Common;
using Melrotra.Solution;

namespace Melrotra.Sync
{
    public static class LogExtensionMethods
    {
        /// <summary>
        /// Supplied as format argument {0}, so every template here begins with {0} instead of
        /// repeating the text.
        /// </summary>
        private const string SyncPrefix = "Sync Operation: ";

        public static void LogSynchronizationCompletedSuccessfully(this ILegacyLogger logger)
        {
            logger.Info("{0}Synchronization completed successfully.", SyncPrefix);
        }

        public static void LogSynchronizationCompletedWithException(this ILegacyLogger logger, Exception e)
        {
            // The exception is passed to the logger together with the message. Completion with an
            // exception is logged as a warning, not an error.
            logger.Warn(e, "{0}Synchronization completed with exception.", SyncPrefix);
        }

        public static void LogSynchronizationStarted(this ILegacyLogger logger)
        {
            logger.Debug("{0}Synchronization started.", SyncPrefix);
        }

        public static void LogSolutionFileAcquisition(this ILegacyLogger logger)
        {
            logger.Debug("{0}Acquiring solution file.", SyncPrefix);
        }

        public static void LogSynchronizationInstructionPreparation(this ILegacyLogger logger)
        {
            logger.Debug("{0}Preparing synchronization instructions.", SyncPrefix);
        }

        public static void LogSynchronizationInstructionExecution(this ILegacyLogger logger)
        {
            logger.Debug("{0}Executing synchronization instructions.", SyncPrefix);
        }

        public static void LogSolutionFileSynchronization(this ILegacyLogger logger)
        {
            logger.Debug("{0}Synchronizing solution file.", SyncPrefix);
        }

        public static void LogSynchronizationCompletion(this ILegacyLogger logger)
        {
            logger.Debug("{0}Completed synchronization.", SyncPrefix);
        }

        public static void LogSynchronizationProgress(this ILegacyLogger logger, string source, string destination)
        {
            // The text is formatted here before it reaches Trace. For source a\b and destination
            // c\d it becomes "Sync Operation: a\b -> c\d".
            logger.Trace(GetSynchronizationProgressMessage(source, destination));
        }

        public static void LogPasswordMismatch(this ILegacyLogger logger, string siteUrl, string username)
        {
            logger.Warn("{0}Password does not match. Site = {1}, User = {2}", SyncPrefix, siteUrl, username);
        }

        public static void LogSiteDoesNotSupportFormsAuthentication(this ILegacyLogger logger, string siteUrl)
        {
            logger.Warn("{0}Site does not support forms authentication mode. Site = {1}", SyncPrefix, siteUrl);
        }

        /// <summary>
        /// Logs that no service exists for the requested authentication type and that the fallback
        /// type is used. Only serviceType.Name goes into the text, for example "Sync Operation: X
        /// of type A not found. Using fallback service B."
        /// </summary>
        public static void LogServiceForRootConnectorConnectionAuthenticationTypeNotAvailable
            (this ILegacyLogger logger, Type serviceType, RootConnectorConnectionAuthenticationType type,
             RootConnectorConnectionAuthenticationType fallbackType)
        {
            logger.Warn("{0}{1} of type {2} not found. Using fallback service {3}.", SyncPrefix, serviceType.Name,
                        type, fallbackType);
        }

        public static void LogCannotGetIdOfSharePointList(this ILegacyLogger logger, string listTitle, Exception exception)
        {
            // The list title and the caught exception are logged together, as a warning that the
            // list could not be synced.
            logger.Warn(exception, "{0}Could not sync Sharepoint list with title {1}.", SyncPrefix, listTitle);
        }

        public static void LogFileSystemObjectTypeNotSupported(this ILegacyLogger logger, string fileSystemObjectType, string path)
        {
            logger.Warn("{0}FileSystemObjectType '{1}' of path '{2}' not supported.", SyncPrefix, fileSystemObjectType,
                        path);
        }

        public static void LogCommandLine(this ILegacyLogger logger, string commandLine)
        {
            logger.Info("{0}Sync started with {1}.", SyncPrefix, commandLine);
        }

        public static void LogProgramException(this ILegacyLogger logger, Exception exception)
        {
            // This is the only Error-level entry in this class.
            logger.Error(exception, "{0}Unhandled exception.", SyncPrefix);
        }

        private static string GetSynchronizationProgressMessage(string source, string destination)
        {
            return string.Format("{0}{1} -> {2}", SyncPrefix, source, destination);
        }
    }
}
