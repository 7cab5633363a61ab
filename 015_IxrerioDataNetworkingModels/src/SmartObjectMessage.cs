/*
 * The base for smart-object messages. Its notification type is always SmartObject, and
 * SmartObjectType comes from the constructor's int but stays settable. It also carries the
 * instance id and name, an Operation and a Stamp, and has no parameterless constructor.
 */
namespace Ixrerio.Data.NetworkingModels
{
    public class SmartObjectMessage : IMessage
    {
        public SmartObjectMessage(int type)
        {
            SmartObjectType = type;
        }

        public NotificationType NotificationType
        {
            get { return NotificationType.SmartObject; }
        }

        public int InstanceId { get; set; }
        public string InstanceName { get; set; }
        public int SmartObjectType { get; set; }

        public string Summary { get; set; }
        public string From { get; set; }
        public string Title { get; set; }

        public string Operation { get; set; }
        public string Stamp { get; set; }
    }
}
