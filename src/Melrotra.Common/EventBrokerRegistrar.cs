/*
 * Register and unregister both resolve the event broker from the activating context's kernel and
 * hand it the instance under one shared lock, so registrations from different threads never run at
 * once.
 */
namespace Melrotra.Common
{
    using Appccelerate.EventBroker;
    using Ninject;
    using Ninject.Activation;

    /// <summary>
    /// Activation and deactivation actions that register an instance on the kernel's event broker.
    /// </summary>
    public static class EventBrokerRegistrar
    {
        /// <summary>
        /// Static, so this one lock covers every kernel and every type T.
        /// </summary>
        private static readonly object RegistrationLock = new object();

        public static void RegisterOnEventBrokerSynchronized<T>(IContext context, T instance)
        {
            lock (RegistrationLock)
            {
                context.Kernel.Get<IEventBroker>().Register(instance);
            }
        }

        public static void UnregisterFromEventBroker<T>(IContext context, T instance)
        {
            lock (RegistrationLock)
            {
                context.Kernel.Get<IEventBroker>().Unregister(instance);
            }
        }
    }
}
