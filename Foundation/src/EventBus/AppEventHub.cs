/*
 * Keeps a process-wide list of typed subscribers. Each message goes to every subscriber whose type
 * the message is an instance of, on the caller's thread or the thread pool.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Com.Obberex.Prometheus.Foundation.Logger;

namespace Com.Obberex.Prometheus.Foundation.EventBus
{
    /// <summary>
    /// 应用内事件总线：按消息类型订阅，分发给该类型及其基类型的订阅者
    /// </summary>
    public static class AppEventHub
    {
        private static readonly object Sync = new object();
        private static readonly List<KeyValuePair<Type, Action<AppEventMessage>>> Handlers =
            new List<KeyValuePair<Type, Action<AppEventMessage>>>();

        public static void Subscribe<T>(Action<T> handler) where T : AppEventMessage
        {
            lock (Sync)
            {
                // Each handler is wrapped to cast back to T. Subscribing twice adds two entries,
                // and no entry can be removed.
                Handlers.Add(new KeyValuePair<Type, Action<AppEventMessage>>(typeof(T), m => handler((T) m)));
            }
        }

        /// <summary>
        /// 分发消息
        /// </summary>
        /// <param name="message">消息</param>
        /// <param name="async">为true时在线程池中通知订阅者，否则在当前线程通知</param>
        public static void Dispatch(AppEventMessage message, bool async)
        {
            // Targets are gathered under the lock and called outside it, so a handler may
            // subscribe or dispatch without deadlock. A subscriber of AppEventMessage gets every
            // message.
            List<Action<AppEventMessage>> targets = new List<Action<AppEventMessage>>();
            lock (Sync)
            {
                foreach (var pair in Handlers)
                {
                    if (pair.Key.IsInstanceOfType(message)) targets.Add(pair.Value);
                }
            }

            foreach (var target in targets)
            {
                if (async)
                {
                    // Async delivery gives no order among subscribers.
                    ThreadPool.QueueUserWorkItem(_ => Deliver(target, message));
                }
                else
                {
                    Deliver(target, message);
                }
            }
        }

        private static void Deliver(Action<AppEventMessage> target, AppEventMessage message)
        {
            // A throwing handler is logged as a warning and does not stop delivery to the rest.
            try
            {
                target(message);
            }
            catch (Exception e)
            {
                ProLogger.Instance.Warning($"事件处理失败, {message.GetType().Name}, {e}");
            }
        }
    }
}
