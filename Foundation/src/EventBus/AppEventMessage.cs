/*
 * Base for event-bus messages, holding only the sender given at construction.
 */
namespace Com.Obberex.Prometheus.Foundation.EventBus
{
    /// <summary>
    /// 应用内事件消息
    /// </summary>
    public class AppEventMessage
    {
        public AppEventMessage(object sender)
        {
            Sender = sender;
        }

        public object Sender { get; }
    }
}
