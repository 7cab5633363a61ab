namespace Jalterel.Core.Report.PaymentTracker
{
    /// <summary>
    /// PT Report Sublimit data
    /// </summary>
    public class PTReportWorksheetSublimitData
    {
        /// <summary>
        /// Worksheet sublimit data
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <param name="singleLimit"></param>
        /// <param name="aggregateLimit"></param>
        /// <param name="isAdditionalAmountLimit"></param>
        public PTReportWorksheetSublimitData(int id, string name, double singleLimit, double aggregateLimit, bool isAdditionalAmountLimit = false)
        {
            // Values are fixed at construction because the setters are private.
            ID = id;
            Name = name;
            SingleLimit = singleLimit;
            AggregateLimit = aggregateLimit;
            // Callers that omit this argument get a normal sublimit, since isAdditionalAmountLimit
            // defaults to false.
            IsAdditionalAmountLimit = isAdditionalAmountLimit;
        }

        /// <summary>
        /// Getter for ID
        /// </summary>
        public int ID { get; private set; }

        /// <summary>
        /// Getter for Name
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Getter for SingleLimit
        /// </summary>
        public double SingleLimit { get; private set; }

        /// <summary>
        /// Getter for AggregateLimit
        /// </summary>
        public double AggregateLimit { get; private set; }

        /// <summary>
        /// Getter for IsAdditionalAmountLimit
        /// </summary>
        public bool IsAdditionalAmountLimit { get; private set; }
    }
}
