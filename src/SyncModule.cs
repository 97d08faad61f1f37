/*
 * Registers the sync program's services with Ninject. One event broker, status dialog view and
 * view model, solution reader, sync parameters and progress wrapper are shared across the kernel
 * as singletons; the other services are transient, apart from the constant UI thread synchronizer.
 * Synchronizer, ProgressWrapper and ProgressNotifier are registered with the event broker on
 * activation and unregistered on deactivation, so their published and subscribed topics connect.
 * The topic constants are the names that publishers and subscribers such as Synchronizer share.
 */
namespace Melrotra.Sync
{
    using System.Threading;

    using Appccelerate.EventBroker;

    using Ninject.Modules;

    using Melrotra.Common;
    using Melrotra.CustomDialog.StatusDialog;
    using Melrotra.Solution.DataItemContainer;
    using Melrotra.Sync.Progress;
    using Melrotra.Sync.SolutionTransporters;

    public class SyncModule : NinjectModule
    {
        public const string SyncProgressChanged = "topic://SyncProgressChanged";

        public const string SynchronizationNeeded = "topic://SynchronizationNeeded";

        public const string SynchronizationNotNeeded = "topic://SynchronizationNotNeeded";
        
        public override void Load()
        {
            // SynchronizationContext.Current is captured once, when Load runs. Load must therefore
            // run on the thread whose context should be used; if no context is set at that point,
            // null is captured.
            this.Bind<IUserInterfaceThreadSynchronizer>().ToConstant<UserInterfaceThreadSynchronizer>(
                new UserInterfaceThreadSynchronizer(SynchronizationContext.Current));
            this.Bind<IEventBroker>().To<EventBroker>().InSingletonScope();
            this.Bind<IStatusDialogView>().To<StatusDialogView>().InSingletonScope();
            this.Bind<IStatusDialogViewModel>().To<StatusDialogViewModel>().InSingletonScope();

            this.Bind<ISyncItemsReader>().To<SyncItemsReader>().InTransientScope();
            this.Bind<ISyncProviderFactory>().To<SyncProviderFactory>().InTransientScope();
            this.Bind<ISynchronizer>().To<Synchronizer>().InTransientScope()
                .OnActivation(EventBrokerRegistrar.RegisterOnEventBrokerSynchronized<Synchronizer>)
                .OnDeactivation(EventBrokerRegistrar.UnregisterFromEventBroker<Synchronizer>);


            // As a singleton, the reader's temporary path and read information are shared by every
            // consumer in the kernel.
            this.Bind<ISolutionReader>().To<SolutionReader>().InSingletonScope();
            // Initialize parses the process command line on first activation, so an invalid
            // argument surfaces as an ArgumentException the first time ISyncParameters is
            // resolved.
            this.Bind<ISyncParameters>().To<SyncParameters>().InSingletonScope().OnActivation(
                parameters => parameters.Initialize());
            this.Bind<ISync>().To<SolutionSynchronizer>().InTransientScope();
            // Two activation actions are chained: registration with the event broker, then
            // Initialize.
            this.Bind<IProgressWrapper>().To<ProgressWrapper>().InSingletonScope().OnActivation(
                EventBrokerRegistrar.RegisterOnEventBrokerSynchronized<ProgressWrapper>).OnActivation(
                progressWrapper => 
                    progressWrapper.Initialize()).OnDeactivation(
                EventBrokerRegistrar.UnregisterFromEventBroker<ProgressWrapper>);
            this.Bind<ISyncPathSetsFactory>().To<SyncPathSetsFactory>().InTransientScope();

            this.Bind<ISyncSolutionFileAcquirer>().To<SyncSolutionFileAcquirer>().InTransientScope();
            this.Bind<ISolutionTransporterFactory>().To<SolutionTransporterFactory>().InTransientScope();

            this.Bind<IDataItemSynchronizer>().To<DataItemSynchronizer>().InTransientScope();

            this.Bind<ISolutionLoader>().To<SolutionLoader>().InTransientScope();
            this.Bind<ISynchronizationNeededDecider>().To<SynchronizationNeededDecider>().InTransientScope();
            this.Bind<ISolutionFileMover>().To<SolutionFileMover>().InTransientScope();
            // One binding serves both interfaces; in transient scope each request gets its own
            // LocationCreator.
            this.Bind<ILocationCreator, ILocationProvider>().To<LocationCreator>().InTransientScope();
            this.Bind<IInstructionCollectionFactory>().To<InstructionCollectionFactory>().InTransientScope();
            // Both notifier interfaces resolve to ProgressNotifier, but in transient scope each
            // consumer gets a separate instance, each registered with the broker.
            this.Bind<ISolutionSynchronizationProgressNotifier, IDataItemSynchronizationProgressNotifier>().To<ProgressNotifier>().InTransientScope()
                .OnActivation(EventBrokerRegistrar.RegisterOnEventBrokerSynchronized<ProgressNotifier>)
                .OnDeactivation(EventBrokerRegistrar.UnregisterFromEventBroker<ProgressNotifier>);
            this.Bind<IPathShrinker>().To<PathShrinker>().InTransientScope();
            this.Bind<IMainThreadSynchronizer>().To<MainThreadSynchronizator>().InTransientScope();
        }
    }
}
