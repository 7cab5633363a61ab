/*
 * Names queue operations as fixed analytics strings: enqueueing and processing an item, and
 * inserting or deleting it in the database. Each read returns a new instance, so compare Value.
 */
namespace Shared.Logging
{
    public class Queue : IAnalyticsString
    {
        public string Value { get; }

        private Queue(string queue)
        {
            Value = queue;
        }

        public static Queue ProcessItem
        {
            get { return new Queue("Process Item"); }
        }

        public static Queue EnqueueItem
        {
            get { return new Queue("Enqueue Item"); }
        }

        public static Queue InsertItemToDatabase
        {
            get { return new Queue("Insert Item To Database"); }
        }

        public static Queue DeleteItemFromDatabase
        {
            get { return new Queue("Delete Item From Database"); }
        }
    }
}
