/*
 * Names two queued tasks as analytics strings. The template-sync Value orders its words
 * differently from the property name, so search on the exact Value.
 */
namespace Shared.Logging
{
    public class QueueItem : IAnalyticsString
    {
        public string Value { get; }

        private QueueItem(string queueTask)
        {
            Value = queueTask;
        }

        public static QueueItem SuperItemsDownload
        {
            get { return new QueueItem("Super Items Download"); }
        }

        public static QueueItem JsonMasterFormTemplatesSync
        {
            get { return new QueueItem("Json Form Template Master List Sync"); }
        }
    }
}
