namespace Melrotra.Common
{
    using System;

    /// <summary>
    /// Writes log entries by level; the message is a format string for the arguments.
    /// </summary>
    public interface ILegacyLogger
    {
        void Trace(string message);

        void Debug(string format, params object[] args);

        void Info(string format, params object[] args);

        void Warn(string format, params object[] args);

        void Warn(Exception exception, string format, params object[] args);

        void Error(Exception exception, string format, params object[] args);
    }
}
