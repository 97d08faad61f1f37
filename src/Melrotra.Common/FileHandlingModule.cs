/*
 * Ninject module for disk access; both bindings are transient.
 */
namespace Melrotra.Common
{
    using Ninject.Modules;

    public class FileHandlingModule : NinjectModule
    {
        public override void Load()
        {
            this.Bind<IFileSystemHandler>().To<FileSystemHandler>().InTransientScope();
            // The XML loader takes an IFileSystemHandler, which the binding above supplies.
            this.Bind<IXmlDocumentFromFileSystemHandler>().To<XmlDocumentFromFileSystemHandler>().InTransientScope();
        }
    }
}
