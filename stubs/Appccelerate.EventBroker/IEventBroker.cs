// Stand-in for the Appccelerate.EventBroker package, which no registry here serves: only the
// members the program uses.
namespace Appccelerate.EventBroker
{
    /// <summary>
    /// Joins the published events of registered objects to the subscriptions of registered objects
    /// by topic.
    /// </summary>
    public interface IEventBroker
    {
        void Register(object item);

        void Unregister(object item);
    }
}
