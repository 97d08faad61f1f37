// Stand-in for Ninject.Extensions.Interception's LinFuModule, a package no registry here serves.
// Nothing in the program intercepts, so this module binds nothing; it only lets KernelCreator
// load it as it loads the real one.
namespace Ninject.Extensions.Interception
{
    using Ninject.Modules;

    public class LinFuModule : NinjectModule
    {
        public override void Load()
        {
        }
    }
}
