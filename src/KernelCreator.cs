/*
 * Builds the Ninject kernel for the sync program. Automatic extension loading is switched off, so
 * every module, including the interception and context-preservation extensions, is loaded
 * explicitly and in the order listed here.
 */
using Ninject;
using Ninject.Extensions.ContextPreservation;
using Ninject.Extensions.Interception;
using Melrotra.ApplicationCommon.Localization;
using Melrotra.Common;
using Melrotra.Solution;
using Melrotra.Sync.PostProcessing;
using Melrotra.Sync.SharePointSync;
using Melrotra.Sync.SharePointSync.SyncPathSets;
using Melrotra.Sync.SynchronizationInstructions;

namespace Melrotra.Sync
{
    public class KernelCreator
    {
        public IKernel CreateKernel()
        {
            // With LoadExtensions false, Ninject does not scan for extension assemblies. That is
            // why the LinFu interception and context-preservation modules are loaded by hand on
            // the next two lines.
            var kernel = new StandardKernel(new NinjectSettings { LoadExtensions = false });
            kernel.Load(new LinFuModule());
            kernel.Load(new ContextPreservationModule());
            kernel.Load(new PrimaryPathOnlySolutionModule());
            kernel.Load(new CommonModule());
            kernel.Load(new LocalizationModule());
            kernel.Load(new FileHandlingModule());
            kernel.Load(new FileDialogModule());
            kernel.Load(new LoggerModule());
            kernel.Load(new SyncModule());
            kernel.Load(new SynchronizationInstructionsModule());
            kernel.Load(new SharePointSyncModule());
            kernel.Load(new SharePointSyncPathSetsModule());
            kernel.Load(new PostProcessingModule());
            return kernel;
        }
    }
}
