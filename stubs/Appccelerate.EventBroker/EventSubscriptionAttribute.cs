// Stand-in for the Appccelerate.EventBroker package, which no registry here serves.
namespace Appccelerate.EventBroker
{
    using System;

    /// <summary>
    /// Marks a method (object sender, EventArgs-derived e) that receives the topic's events.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class EventSubscriptionAttribute : Attribute
    {
        public EventSubscriptionAttribute(string topic, Type handlerType)
        {
            this.Topic = topic;
            this.HandlerType = handlerType;
        }

        public string Topic { get; private set; }

        public Type HandlerType { get; private set; }
    }
}
