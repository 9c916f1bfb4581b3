// Stand-in for EventBus.Maui (MessageBus, ISubscription<T>, IMessage): an in-process bus. Handlers run synchronously,
// in the order they subscribed; a message marked IsOnMainThread goes through MainThread.
using EventBus.Maui.Interfaces;
using Microsoft.Maui.ApplicationModel;

namespace EventBus.Maui.Interfaces
{
    public interface IMessage
    {
        bool IsOnMainThread { get; }
    }

    public interface ISubscription<T>
    {
        Action<T> Handler { get; }
    }
}

namespace EventBus.Maui
{
    public sealed class MessageBus
    {
        sealed class Subscription<T> : ISubscription<T>
        {
            public Subscription(Action<T> handler) { Handler = handler; }
            public Action<T> Handler { get; }
        }

        readonly Dictionary<Type, List<object>> subscriptions = new();

        public static MessageBus Instance { get; } = new MessageBus();

        public ISubscription<T> Subscribe<T>(Action<T> handler) where T : IMessage
        {
            ArgumentNullException.ThrowIfNull(handler);
            var subscription = new Subscription<T>(handler);
            lock (subscriptions)
            {
                if (!subscriptions.TryGetValue(typeof(T), out var list))
                    subscriptions[typeof(T)] = list = new List<object>();
                list.Add(subscription);
            }
            return subscription;
        }

        public void UnSubscribe<T>(ISubscription<T> subscription)
        {
            if (subscription == null) return;
            lock (subscriptions)
            {
                if (subscriptions.TryGetValue(typeof(T), out var list)) list.Remove(subscription);
            }
        }

        public void ClearSubscriptions(Type messageType)
        {
            lock (subscriptions) subscriptions.Remove(messageType);
        }

        bool IsSubscribed(Type type, object subscription)
        {
            lock (subscriptions) return subscriptions.TryGetValue(type, out var list) && list.Contains(subscription);
        }

        public void Publish<T>(T message) where T : IMessage
        {
            ISubscription<T>[] handlers;
            lock (subscriptions)
            {
                if (!subscriptions.TryGetValue(typeof(T), out var list)) return;
                handlers = list.Cast<ISubscription<T>>().ToArray();
            }

            void Deliver()
            {
                foreach (var subscription in handlers)
                {
                    if (!IsSubscribed(typeof(T), subscription)) continue;
                    try { subscription.Handler(message); }
                    catch (Exception e) { Console.Error.WriteLine($"[MessageBus] {typeof(T).Name} handler failed: {e}"); }
                }
            }

            if (message != null && message.IsOnMainThread) MainThread.BeginInvokeOnMainThread(Deliver);
            else Deliver();
        }
    }
}
