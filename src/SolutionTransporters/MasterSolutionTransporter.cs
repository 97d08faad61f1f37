/*
 * Copies the master solution file from its configured location into a local folder, using the
 * ordinary synchronization machinery on a single-file path set. Initialize must be called first to
 * set the location. GetTo then builds the path set and lets it fill a new instruction collection.
 * It executes each instruction in order and returns the path the file was written to. Put is not
 * supported and throws.
 */
namespace Melrotra.Sync.SolutionTransporters
{
    using Melrotra.Common;
    using Melrotra.Solution;
    using System;

    public class MasterSolutionTransporter : ISolutionTransporter
    {
        private readonly ISyncPathSetsFactory syncPathSetsFactory;
        private readonly IInstructionCollectionFactory instructionCollectionFactory;
        private readonly IFileSystemHandler fileSystemHandler;

        private string temporarySolutionFilePath;
        private ILocation location;

        public MasterSolutionTransporter(
            ISyncPathSetsFactory syncPathSetsFactory,
            IInstructionCollectionFactory instructionCollectionFactory,
            IFileSystemHandler fileSystemHandler)
        {
            this.syncPathSetsFactory = syncPathSetsFactory;
            this.instructionCollectionFactory = instructionCollectionFactory;
            this.fileSystemHandler = fileSystemHandler;
        }

        public void Initialize(ILocation location)
        {
            this.location = location;
        }

        public string GetTo(string targetFolderPath)
        {
            this.temporarySolutionFilePath = this.ReadSolutionFromLocation(targetFolderPath);

            return this.temporarySolutionFilePath;
        }

        public void Put()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Takes everything after the last slash. Example: lib/Master.xml gives Master.xml; a path
        /// with no slash gives the whole string, since LastIndexOf returns -1 and Substring starts
        /// at 0.
        /// </summary>
        private static string GetFilenameFromUrl(ILocation location)
        {
            return location.PathFromDataItemLocation.Substring(location.PathFromDataItemLocation.LastIndexOf(@"/") + 1);
        }

        /// <summary>
        /// Runs instructions one after another in collection order; an exception from one stops the
        /// rest.
        /// </summary>
        private static void ExecuteInstructions(ISynchronizationInstructionProvider instructions)
        {
            foreach (var instruction in instructions.SynchronizationInstructions)
            {
                instruction.Execute();
            }
        }

        private string ReadSolutionFromLocation(string temporaryDirectoryPath)
        {
            var masterSolutionSyncPathSet = this.CreateMasterSolutionSyncPathSet(temporaryDirectoryPath);
            var synchronizationInstructionProvider = this.instructionCollectionFactory.CreateInstructionCollection();

            // The path set decides what work is needed and adds it to the provider; nothing is
            // fetched until ExecuteInstructions runs.
            masterSolutionSyncPathSet.DetermineSynchronizationInstructions(synchronizationInstructionProvider);

            ExecuteInstructions(synchronizationInstructionProvider);

            return masterSolutionSyncPathSet.DestinationPath;
        }

        /// <summary>
        /// The destination is the target folder joined with the file name from the location path,
        /// so the local copy keeps the source name.
        /// </summary>
        private ISyncPathSet CreateMasterSolutionSyncPathSet(string temporaryDirectoryPath)
        {
            return this.syncPathSetsFactory.CreateSyncPathSetForMasterSolutionFile(
                this.location,
                this.fileSystemHandler.PathCombine(temporaryDirectoryPath, GetFilenameFromUrl(this.location)));
        }
    }
}
