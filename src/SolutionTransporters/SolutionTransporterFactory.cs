/*
 * Creates the two solution transporters from the Ninject kernel and initializes each before
 * returning it, so GetTo can be called right away. The master transporter is given a location and
 * the primary one a local file path.
 */
namespace Melrotra.Sync.SolutionTransporters
{
    using Ninject;
    using Ninject.Syntax;
    using Melrotra.Solution;

    public class SolutionTransporterFactory : ISolutionTransporterFactory
    {
        private readonly IResolutionRoot resolutionRoot;

        public SolutionTransporterFactory(IResolutionRoot resolutionRoot)
        {
            this.resolutionRoot = resolutionRoot;
        }

        public ISolutionTransporter CreateMasterSolutionTransporter(ILocation location)
        {
            var solutionTransporter = this.resolutionRoot.Get<MasterSolutionTransporter>();
            solutionTransporter.Initialize(location);

            return solutionTransporter;
        }

        public ISolutionTransporter CreatePrimarySolutionTransporter(string primarySolutionFilePath)
        {
            var solutionTransporter = this.resolutionRoot.Get<PrimarySolutionTransporter>();
            solutionTransporter.Initialize(primarySolutionFilePath);

            return solutionTransporter;
        }
    }
}
