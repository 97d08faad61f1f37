namespace Melrotra.Sync
{
    using System;
    using System.Threading;
    using System.Windows;
    using System.Windows.Threading;

    using Microsoft.Win32;

    using Ninject;

    using Melrotra.ApplicationCommon;
    using Melrotra.ApplicationFramework;
    using Melrotra.Common;
    using Melrotra.CustomDialog;
    using Melrotra.Localization;

    /// <summary>
    /// The program class that contains the application entry point.
    /// </summary>
	public sealed class Program
	{
        #region Public Methods

		/// <summary>
		/// The main application entry point.
        /// If a instance of melrotra is already running, the application will exit directly.
		/// </summary>
		[STAThread]
		public static void Main()
		{
            // Exits before any setup when another instance is running, so two syncs never overlap.
            if (ApplicationHelper.CheckApplicationAlreadyRunning(false, ""))
            {
                return;
            }

            // Must run before the kernel is created, because SyncModule captures
            // SynchronizationContext.Current when it loads.
            SynchronizationContext.SetSynchronizationContext(
                new DispatcherSynchronizationContext());

            KernelCreator kernelCreator = new KernelCreator();
            IKernel kernel = kernelCreator.CreateKernel();
            SyncRunner syncRunner = kernel.Get<SyncRunner>();

            SyncStatus syncStatus = syncRunner.Run(kernel);

			// Environment.Exit ends the process with this code even if other foreground threads
			// remain.
			Environment.Exit(GetSyncStatusExitCode(syncStatus));
		}
        #endregion

		#region Methods

		/// <summary>
		/// Only Error maps to 1. Done and any other status give 0.
		/// </summary>
		private static int GetSyncStatusExitCode(SyncStatus syncStatus)
		{
			switch (syncStatus)
		    {
		        case SyncStatus.Error:
			        return 1;
			    default:
			        return 0;
			}
		}
		#endregion
    }
}
