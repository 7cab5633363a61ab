// Stand-in for the TinyMessenger message hub of TinyIoC (a library no registry serves), for the parts that
// use it: messages (ITinyMessage, TinyMessageBase), subscription tokens, and a hub that delivers each published
// message to the subscribers of its type until their token is disposed, ignoring a subscriber's exception as TinyMessenger
// does (PublishAsync delivers on a pool thread, in the order published, where an exception would end the program).
using System;
using System.Collections.Generic;
using System.Linq;

namespace TinyMessenger
{
    /// <summary>A message sent through the hub.</summary>
    public interface ITinyMessage
    {
        /// <summary>The object that sent the message.</summary>
        object Sender { get; }
    }

    /// <summary>Base of messages: keeps a weak reference to the sender.</summary>
    public abstract class TinyMessageBase : ITinyMessage
    {
        private readonly WeakReference _sender;

        protected TinyMessageBase(object sender)
        {
            if (sender == null)
                throw new ArgumentNullException(nameof(sender));
            _sender = new WeakReference(sender);
        }

        public object Sender => _sender?.Target;
    }

    /// <summary>A message that carries one value of content (used by Shared.Networking's messages).</summary>
    public class GenericTinyMessage<TContent> : TinyMessageBase
    {
        /// <summary>The value the message carries.</summary>
        public TContent Content { get; protected set; }

        public GenericTinyMessage(object sender, TContent content) : base(sender)
        {
            Content = content;
        }
    }

    /// <summary>Returned by Subscribe; disposing it ends the subscription.</summary>
    public sealed class TinyMessageSubscriptionToken : IDisposable
    {
        private readonly WeakReference _hub;

        public TinyMessageSubscriptionToken(ITinyMessengerHub hub)
        {
            if (hub == null)
                throw new ArgumentNullException(nameof(hub));
            _hub = new WeakReference(hub);
        }

        public void Dispose()
        {
            if (_hub.Target is ITinyMessengerHub hub)
                hub.Unsubscribe(this);
        }
    }

    /// <summary>One subscriber's delivery of messages (handed to a proxy).</summary>
    public interface ITinyMessageSubscription
    {
        TinyMessageSubscriptionToken SubscriptionToken { get; }

        /// <summary>Calls the subscriber's action with the message.</summary>
        void Deliver(ITinyMessage message);
    }

    /// <summary>Decides how a delivery is made (for example on a UI thread): it calls subscription.Deliver(message).</summary>
    public interface ITinyMessageProxy
    {
        void Deliver(ITinyMessage message, ITinyMessageSubscription subscription);
    }

    /// <summary>Delivers messages to the subscribers of their type.</summary>
    public interface ITinyMessengerHub
    {
        TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction) where TMessage : class, ITinyMessage;

        /// <summary>Subscribes; each delivery goes through the proxy.</summary>
        TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, ITinyMessageProxy proxy) where TMessage : class, ITinyMessage;

        void Unsubscribe(TinyMessageSubscriptionToken subscriptionToken);

        /// <summary>The typed form Shared calls; the token alone names the subscription.</summary>
        void Unsubscribe<TMessage>(TinyMessageSubscriptionToken subscriptionToken) where TMessage : class, ITinyMessage;

        void Publish<TMessage>(TMessage message) where TMessage : class, ITinyMessage;

        /// <summary>Publishes the message on a pool thread; the caller does not wait for delivery.</summary>
        void PublishAsync<TMessage>(TMessage message) where TMessage : class, ITinyMessage;
    }

    /// <summary>The hub: subscribers get every message assignable to the type they subscribed to, in order of subscription.</summary>
    public sealed class TinyMessengerHub : ITinyMessengerHub
    {
        private readonly object _lock = new object();
        private System.Threading.Tasks.Task _lastAsync = System.Threading.Tasks.Task.FromResult(0);
        private readonly List<KeyValuePair<TinyMessageSubscriptionToken, Action<ITinyMessage>>> _subscriptions =
            new List<KeyValuePair<TinyMessageSubscriptionToken, Action<ITinyMessage>>>();

        public TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction) where TMessage : class, ITinyMessage
        {
            if (deliveryAction == null)
                throw new ArgumentNullException(nameof(deliveryAction));
            var token = new TinyMessageSubscriptionToken(this);
            lock (_lock)
                _subscriptions.Add(new KeyValuePair<TinyMessageSubscriptionToken, Action<ITinyMessage>>(token, m =>
                {
                    if (m is TMessage message)
                        deliveryAction(message);
                }));
            return token;
        }

        public TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, ITinyMessageProxy proxy) where TMessage : class, ITinyMessage
        {
            if (deliveryAction == null)
                throw new ArgumentNullException(nameof(deliveryAction));
            if (proxy == null)
                throw new ArgumentNullException(nameof(proxy));
            var token = new TinyMessageSubscriptionToken(this);
            var subscription = new Subscription<TMessage>(token, deliveryAction);
            lock (_lock)
                _subscriptions.Add(new KeyValuePair<TinyMessageSubscriptionToken, Action<ITinyMessage>>(token, m =>
                {
                    if (m is TMessage)
                        proxy.Deliver(m, subscription);
                }));
            return token;
        }

        private sealed class Subscription<TMessage> : ITinyMessageSubscription where TMessage : class, ITinyMessage
        {
            private readonly Action<TMessage> _deliveryAction;

            public Subscription(TinyMessageSubscriptionToken token, Action<TMessage> deliveryAction)
            {
                SubscriptionToken = token;
                _deliveryAction = deliveryAction;
            }

            public TinyMessageSubscriptionToken SubscriptionToken { get; }

            public void Deliver(ITinyMessage message)
            {
                if (message is TMessage typed)
                    _deliveryAction(typed);
            }
        }

        public void Unsubscribe(TinyMessageSubscriptionToken subscriptionToken)
        {
            lock (_lock)
                _subscriptions.RemoveAll(s => s.Key == subscriptionToken);
        }

        public void Unsubscribe<TMessage>(TinyMessageSubscriptionToken subscriptionToken) where TMessage : class, ITinyMessage
        {
            Unsubscribe(subscriptionToken);
        }

        public void Publish<TMessage>(TMessage message) where TMessage : class, ITinyMessage
        {
            if (message == null)
                throw new ArgumentNullException(nameof(message));
            List<Action<ITinyMessage>> deliveries;
            lock (_lock)
                deliveries = _subscriptions.Select(s => s.Value).ToList();
            // As TinyMessenger: a subscriber's exception is ignored, and the other subscribers still get the message.
            foreach (var deliver in deliveries)
                try { deliver(message); } catch (Exception) { }
        }

        public void PublishAsync<TMessage>(TMessage message) where TMessage : class, ITinyMessage
        {
            if (message == null)
                throw new ArgumentNullException(nameof(message));
            // On a pool thread, after the messages published before it (a run's ProjectStarted before its ProjectEnded).
            lock (_lock)
                _lastAsync = _lastAsync.ContinueWith(_ => Publish(message), System.Threading.Tasks.TaskScheduler.Default);
        }
    }
}
