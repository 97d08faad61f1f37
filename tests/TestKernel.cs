using Ninject;

namespace Melrotra.Sync.Tests
{
    /// <summary>
    /// The program's kernel, with the command line replaced: the test host's own arguments are no
    /// Sync parameters.
    /// </summary>
    public static class TestKernel
    {
        public static IKernel Create(SyncType syncType = SyncType.CheckVersion)
        {
            var kernel = new KernelCreator().CreateKernel();
            kernel.Rebind<ISyncParameters>().ToConstant(new FixedSyncParameters { SyncType = syncType });
            return kernel;
        }

        private class FixedSyncParameters : ISyncParameters
        {
            public SyncType SyncType { get; set; }
        }
    }
}
