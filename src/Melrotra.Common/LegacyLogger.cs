/*
 * Each level method funnels into Write, which formats the message, builds one line and appends it
 * to the log file under a process-wide lock.
 */
namespace Melrotra.Common
{
    using System;
    using System.Globalization;
    using System.IO;

    /// <summary>
    /// Appends one line per entry to &lt;temp&gt;\melrotra\Sync.log: UTC time, level, message and the
    /// exception when there is one.
    /// </summary>
    public class LegacyLogger : ILegacyLogger
    {
        /// <summary>
        /// Static, so every LegacyLogger instance in the process shares it.
        /// </summary>
        private static readonly object FileLock = new object();

        /// <summary>
        /// Built on each access from the current temp path.
        /// </summary>
        private static string LogFilePath
        {
            get { return Path.Combine(Path.GetTempPath(), "melrotra", "Sync.log"); }
        }

        /// <summary>
        /// Trace passes no arguments, so braces in its message are written as they stand.
        /// </summary>
        public void Trace(string message)
        {
            this.Write("TRACE", null, message);
        }

        public void Debug(string format, params object[] args)
        {
            this.Write("DEBUG", null, format, args);
        }

        public void Info(string format, params object[] args)
        {
            this.Write("INFO", null, format, args);
        }

        public void Warn(string format, params object[] args)
        {
            this.Write("WARN", null, format, args);
        }

        public void Warn(Exception exception, string format, params object[] args)
        {
            this.Write("WARN", exception, format, args);
        }

        public void Error(Exception exception, string format, params object[] args)
        {
            this.Write("ERROR", exception, format, args);
        }

        private void Write(string level, Exception exception, string format, params object[] args)
        {
            // Without arguments the format is used verbatim, so a message with literal braces does
            // not throw; Debug("copied {0} files", 3) gives "copied 3 files".
            var message = args == null || args.Length == 0 ? format : string.Format(CultureInfo.InvariantCulture, format, args);
            // The exception's line breaks become " | ", keeping each entry on one line; without an
            // exception no trailing space is added.
            var line = string.Format(
                CultureInfo.InvariantCulture,
                "{0:yyyy-MM-dd HH:mm:ss.fff} {1} {2}{3}{4}",
                DateTime.UtcNow,
                level,
                message,
                exception == null ? string.Empty : " ",
                exception == null ? string.Empty : exception.ToString().Replace(Environment.NewLine, " | "));
            lock (FileLock)
            {
                // CreateDirectory does nothing when the folder exists, so the first write creates
                // it and later ones pass straight through.
                Directory.CreateDirectory(Path.GetDirectoryName(LogFilePath));
                File.AppendAllText(LogFilePath, line + Environment.NewLine);
            }
        }
    }
}
