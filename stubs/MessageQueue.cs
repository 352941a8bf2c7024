// Stand-in for the maker's framework TortaVia.MessageQueue: the subscription contract, and an
// in-process queue in place of the message broker, which hands each published message straight to
// the customers set for its type and route key.
using System;
using System.Collections.Generic;
using System.Linq;

namespace TortaVia.MessageQueue
{
    /// <summary>
    /// How a customer's RouteKey is laid out.
    /// </summary>
    public enum ExchangeTypeEnum
    {
        RouteKey,
        Topic,
        Direct
    }

    /// <summary>
    /// One subscription: the messages of MessageTypeId whose route key matches RouteKey go to Action,
    /// which returns whether it acknowledged the message.
    /// </summary>
    public class CustomerSetting<T>
    {
        public Func<string, T, bool> Action { get; set; }
        public string CustomerQueueId { get; set; }
        public string MessageTypeId { get; set; }
        public ExchangeTypeEnum ExchangeType { get; set; }
        public string RouteKey { get; set; }
    }

    /// <summary>
    /// The platform's message queue.
    /// </summary>
    public interface IMessageQueue
    {
        void SetCustomer<T>(CustomerSetting<T> setting);
    }

    /// <summary>
    /// A queue inside the process: Publish runs every matching customer's handler at once.
    /// </summary>
    public sealed class InProcessMessageQueue : IMessageQueue
    {
        private readonly List<(string MessageTypeId, string RouteKey, Func<string, object, bool> Handler)> customers = new();

        public void SetCustomer<T>(CustomerSetting<T> setting)
        {
            customers.Add((setting.MessageTypeId, setting.RouteKey, (routeKey, message) => setting.Action(routeKey, (T)message)));
        }

        /// <summary>
        /// Hands the message to every customer of its type whose RouteKey matches routeKey ('*' stands
        /// for one dot-separated segment, no RouteKey takes every key); true when a customer took it
        /// and every one that took it acknowledged it.
        /// </summary>
        public bool Publish<T>(string messageTypeId, string routeKey, T message)
        {
            var takers = customers.Where(c => c.MessageTypeId == messageTypeId && Matches(c.RouteKey, routeKey)).ToList();
            var acknowledged = takers.Count > 0;
            foreach (var customer in takers)
                acknowledged &= customer.Handler(routeKey, message);
            return acknowledged;
        }

        private static bool Matches(string pattern, string routeKey)
        {
            if (pattern == null) return true;
            var patternSegments = pattern.Split('.');
            var keySegments = routeKey.Split('.');
            return patternSegments.Length == keySegments.Length
                && patternSegments.Zip(keySegments).All(s => s.First == "*" || s.First == s.Second);
        }
    }
}
