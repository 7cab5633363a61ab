/*
 * Represents one coverage limits list row: an integer order plus five text columns for coverage,
 * limit, Acv, Rcv and overage. Each setter raises OnChange with its column-name constant only when
 * the value differs. GetColVal maps the same constants back to the property values, so the
 * constants tie change notices, lookups and column names together. Order is the only key column.
 */
using System;
using Core.Data;

namespace Ixrerio.MP.EWD.Model
{
    public class CoverageLimitsSLRow : SmartListRow
    {
        #region constants

        public const String ORDER_COL = "Order";
        public const String COVERAGE_COL = "Coverage";
        public const String LIMIT_COL = "Limit";
        public const String ACV_COL = "Acv";
        public const String RCV_COL = "Rcv";
        public const String OVERAGE_COL = "Overage";
        #endregion

        #region members
        private int _order;
        private string _coverage;
        private string _limit;
        private string _acv;
        private string _rcv;
        private string _overage;
        #endregion

        #region con/de -structor
        /// <summary>
        /// Assigns the fields directly, so building a row raises no OnChange notifications.
        /// </summary>
        public CoverageLimitsSLRow(int order, String coverage, String limit, String acv, String rcv, String overage)
        {
            _order = order;
            _coverage = coverage;
            _limit = limit;
            _acv = acv;
            _rcv = rcv;
            _overage = overage;            
        }
        #endregion


        #region properties
        public int Order
        {
            get { return _order; }
            set
            {
                // The inequality check stops a repeated assignment of the same order from raising
                // a change notice.
                if (value != _order)
                {
                    _order = value; 
                    OnChange(ORDER_COL);
                }
            }
        }

        public String Coverage
        {
            get { return _coverage; }
            set
            {
                // String inequality compares content, so setting "Dwelling" over an equal
                // "Dwelling" raises nothing.
                if (value != _coverage)
                {
                    _coverage = value; 
                    OnChange(COVERAGE_COL);
                }
            }
        }

        public String Limit
        {
            get { return _limit; }
            set
            {
                if (value != _limit)
                {
                    _limit = value;
                    OnChange(LIMIT_COL);
                }
            }
        }

        public String Acv
        {
            get { return _acv; }
            set
            {
                if (value != _acv)
                {
                    _acv = value;
                    OnChange(ACV_COL);
                }
            }
        }

        public String Rcv
        {
            get { return _rcv; }
            set
            {
                if (value != _rcv)
                {
                    _rcv = value;
                    OnChange(RCV_COL);
                }
            }
        }

        public String Overage
        {
            get { return _overage; }
            set
            {
                if (value != _overage)
                {
                    _overage = value;
                    OnChange(OVERAGE_COL);
                }
            }
        }
        #endregion

        #region methods
        /// <summary>
        /// Looks up a property by its column constant. The string switch is case-sensitive, so
        /// "order" instead of "Order" reaches the default, and so does a null name.
        /// </summary>
        public override object GetColVal(string columnName)
        {
            switch (columnName)
            {
                case ORDER_COL:
                    return Order;
                case COVERAGE_COL:
                    return Coverage;
                case LIMIT_COL:
                    return Limit;
                case ACV_COL:
                    return Acv;
                case RCV_COL:
                    return Rcv;
                case OVERAGE_COL:
                    return Overage;
                default:
                    // An unknown name throws instead of returning null, and the message carries
                    // the name that was passed.
                    throw new ArgumentException(String.Format("Invalid column name: {0}", columnName), "columnName");
            }
        }
        #endregion

        #region overrides
        /// <summary>
        /// This single static array is returned by every row's ColumnKeys, so callers must not
        /// change its contents. Rows are keyed by Order alone.
        /// </summary>
        private static readonly string[] _keyColumns = new[]{ ORDER_COL
        };
        public override string[] ColumnKeys
        {
            get
            {
                return _keyColumns;
            }
        }
        #endregion
    }
}
