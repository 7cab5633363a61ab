/*
 * Holds a sublimit's ID, name, single limit and aggregate limit as values fixed at construction
 * and read through get-only properties.
 */
namespace Ixrerio.Rpt.DataParse.PaymentTracker
{
    public class PTReportWorksheetSublimitData
    {
        #region Data Elements

        /// <summary>
        /// Readonly fields set only in the constructor, so an instance never changes after it is
        /// made.
        /// </summary>
        readonly int _id;
        readonly string _name;
        readonly double _singleLimit;
        readonly double _aggregateLimit;

        #endregion

        #region Construction

        /// <summary>
        /// Constructor
        /// </summary>
        public PTReportWorksheetSublimitData(int id, string name, double singleLimit, double aggregateLimit)
        {
            // Stores the arguments as given, with no checks: name may be null and the limits may
            // be any double.
            _id = id;
            _name = name;
            _singleLimit = singleLimit;
            _aggregateLimit = aggregateLimit;
        }

        #endregion

        #region Accessors

        public int ID
        {
            get { return _id; }
        }

        public string Name
        {
            get { return _name; }
        }

        public double SingleLimit
        {
            get { return _singleLimit; }
        }

        public double AggregateLimit
        {
            get { return _aggregateLimit; }
        }

        #endregion
    }
}
