namespace Melrotra.ApplicationFramework
{
    using System.Reflection;
    using System.Threading;

    /// <summary>
    /// Keeps one instance of a program running, through a named mutex that the first instance holds
    /// for its lifetime.
    /// </summary>
    public static class ApplicationHelper
    {
        // Held so that the mutex lives, and stays owned, as long as the process.
        private static Mutex singleInstanceMutex;

        /// <summary>
        /// True when another instance holds the mutex. systemWide spans all sessions of the machine,
        /// otherwise the user's session; an empty instanceName means the program's name.
        /// </summary>
        public static bool CheckApplicationAlreadyRunning(bool systemWide, string instanceName)
        {
            if (string.IsNullOrEmpty(instanceName))
            {
                var entryAssembly = Assembly.GetEntryAssembly();
                instanceName = entryAssembly == null ? "melrotra" : entryAssembly.GetName().Name;
            }

            bool createdNew;
            var mutex = new Mutex(true, (systemWide ? @"Global\" : @"Local\") + instanceName, out createdNew);
            if (!createdNew)
            {
                mutex.Dispose();
                return true;
            }

            singleInstanceMutex = mutex;
            return false;
        }
    }
}
