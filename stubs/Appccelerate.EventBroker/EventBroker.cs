// Stand-in for the Appccelerate.EventBroker package, which no registry here serves. Raising a
// published event calls every registered subscriber of its topic on the publishing thread.
namespace Appccelerate.EventBroker
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    public class EventBroker : IEventBroker
    {
        private readonly object sync = new object();
        /// <summary>
        /// This list holds strong references to subscribers until Unregister, unlike Appccelerate,
        /// which keeps weak references to them.
        /// </summary>
        private readonly List<Subscription> subscriptions = new List<Subscription>();
        private readonly List<Publication> publications = new List<Publication>();

        public void Register(object item)
        {
            lock (this.sync)
            {
                foreach (var method in item.GetType().GetMethods())
                {
                    foreach (var attribute in method.GetCustomAttributes<EventSubscriptionAttribute>())
                    {
                        // The attribute's HandlerType is ignored here, so every subscriber runs on
                        // the publishing thread, unlike Appccelerate, which uses that handler type
                        // to choose the thread.
                        this.subscriptions.Add(new Subscription { Topic = attribute.Topic, Subscriber = item, Method = method });
                    }
                }

                foreach (var eventInfo in item.GetType().GetEvents())
                {
                    foreach (var attribute in eventInfo.GetCustomAttributes<EventPublicationAttribute>())
                    {
                        var publication = new Publication(this, attribute.Topic, item, eventInfo);
                        eventInfo.AddEventHandler(item, publication.Handler);
                        this.publications.Add(publication);
                    }
                }
            }
        }

        public void Unregister(object item)
        {
            lock (this.sync)
            {
                this.subscriptions.RemoveAll(subscription => ReferenceEquals(subscription.Subscriber, item));
                foreach (var publication in this.publications.Where(publication => ReferenceEquals(publication.Publisher, item)))
                {
                    publication.EventInfo.RemoveEventHandler(item, publication.Handler);
                }

                this.publications.RemoveAll(publication => ReferenceEquals(publication.Publisher, item));
            }
        }

        private void Fire(string topic, object sender, EventArgs e)
        {
            List<Subscription> receivers;
            lock (this.sync)
            {
                receivers = this.subscriptions.Where(subscription => subscription.Topic == topic).ToList();
            }

            foreach (var receiver in receivers)
            {
                try
                {
                    receiver.Method.Invoke(receiver.Subscriber, new[] { sender, e });
                }
                catch (TargetInvocationException exception)
                {
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(exception.InnerException).Throw();
                }
            }
        }

        private class Subscription
        {
            public string Topic { get; set; }

            public object Subscriber { get; set; }

            public MethodInfo Method { get; set; }
        }

        private class Publication
        {
            private readonly EventBroker broker;
            private readonly string topic;

            public Publication(EventBroker broker, string topic, object publisher, EventInfo eventInfo)
            {
                this.broker = broker;
                this.topic = topic;
                this.Publisher = publisher;
                this.EventInfo = eventInfo;
                this.Handler = Delegate.CreateDelegate(eventInfo.EventHandlerType, this, typeof(Publication).GetMethod(nameof(this.Raise)));
            }

            public object Publisher { get; private set; }

            public EventInfo EventInfo { get; private set; }

            public Delegate Handler { get; private set; }

            public void Raise(object sender, EventArgs e)
            {
                this.broker.Fire(this.topic, sender, e);
            }
        }
    }
}
