// Stand-in for the Appccelerate.EventBroker package, which no registry here serves.
namespace Appccelerate.EventBroker
{
    using System;

    /// <summary>
    /// Marks an event whose raising is passed to every subscriber of the topic.
    /// </summary>
    [AttributeUsage(AttributeTargets.Event)]
    public class EventPublicationAttribute : Attribute
    {
        public EventPublicationAttribute(string topic)
        {
            this.Topic = topic;
        }

        public string Topic { get; private set; }
    }
}
