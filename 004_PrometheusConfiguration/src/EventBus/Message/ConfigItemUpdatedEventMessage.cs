/*
 * Event message that carries the committed configuration item along with its sender.
 */
using Com.Obberex.Prometheus.Foundation.EventBus;

namespace Prometheus.Configuration.EventBus.Message
{
    public class ConfigItemUpdatedEventMessage : AppEventMessage
    {
        public ConfigItemUpdatedEventMessage(object sender, ConfigItem configItem) : base(sender)
        {
            ConfigItem = configItem;
        }

        public ConfigItem ConfigItem { get; }
    }
}
