// Stand-in for the Appccelerate.EventBroker package, which no registry here serves.
namespace Appccelerate.EventBroker.Handlers
{
    /// <summary>
    /// Calls the subscriber on the thread that raised the event, the only handler this stand-in
    /// offers.
    /// </summary>
    public class OnPublisher
    {
    }
}
