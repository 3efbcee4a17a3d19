// Stand-in for FormsToolkit's MessagingService: subscribers of a message are called when it is sent.
using System;
using System.Collections.Generic;
using System.Linq;

namespace FormsToolkit
{
    public class MessagingService
    {
        private readonly List<KeyValuePair<string, Action<MessagingService>>> _subscribers = new List<KeyValuePair<string, Action<MessagingService>>>();

        public static MessagingService Current { get; } = new MessagingService();

        public void Subscribe(string message, Action<MessagingService> callback)
        {
            _subscribers.Add(new KeyValuePair<string, Action<MessagingService>>(message, callback));
        }

        public void SendMessage(string message)
        {
            foreach (var subscriber in _subscribers.Where(s => s.Key == message).ToList())
                subscriber.Value(this);
        }
    }
}
