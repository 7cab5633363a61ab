/*
 * A SmartList row for one advance payment, holding the display strings built by the list model and
 * the payment's collection index. GetColVal maps the column-name constants to properties, and ID
 * is the only key column. Each setter stores a value and raises OnChange with its column name only
 * when the value actually differs.
 */
using System;
using Core.Data;

namespace Ixrerio.MP.Proj.Model.PaymentTracker {
    public class AdvancePaymentSLRow : SmartListRow {
        #region SmartListRow
        /// <summary>
        /// These names are used both by GetColVal and by the model's column definitions, so they
        /// must stay in step.
        /// </summary>
        public const string COL_ID = "ID";
        public const string COL_CHK = "Check";
        public const string COL_DATE = "DatePaid";
        public const string COL_NOTE = "Note";
        public const string COL_TOTAL = "Total";

        /// <summary>
        /// One shared array, returned by ColumnKeys for every row.
        /// </summary>
        private static readonly string[] _keyColumns = new[] { COL_ID };

        private string _total;
        private string _checkNum;
        private string _datePaid;
        private int _id;
        private string _note;

        /// <summary>
        /// Assigns fields directly, so constructing a row raises no change notifications.
        /// </summary>
        public AdvancePaymentSLRow(
            int id,
            string datePaid,
            string total,
            string checkNum,
            string note) {

            _id = id;
            _datePaid = datePaid;
            _total = total;
            _checkNum = checkNum;
            _note = note;
        }

        /// <summary>
        /// Any name not listed throws ArgumentException. For COL_ID, the int is returned boxed.
        /// </summary>
        public override object GetColVal(String columnName) {
            switch (columnName) {
                case COL_CHK:
                    return Check;
                case COL_DATE:
                    return DatePaid;
                case COL_ID:
                    return ID;
                case COL_NOTE:
                    return Note;
                case COL_TOTAL:
                    return Total;

                default:
                    throw new ArgumentException(string.Format("Invalid column name: {0}", columnName),  "columnName");
            }
        }

        /// <summary>
        /// Returns an array of strings representing the columns that uniquely identify this SmartListRow subclass.
        /// </summary>
        public override string[] ColumnKeys {
            get { return _keyColumns; }
        }

        /// <summary>
        /// The total amount for a given AdvancePayment
        /// </summary>
        public string Total {
            get { return _total; }
            set {
                // Strings are compared by value, so assigning an equal string raises nothing.
                if (value != _total) {
                    _total = value;
                    OnChange(COL_TOTAL);

                }
            }
        }

        public string Check {
            get { return _checkNum; }
            set {
                if (value != _checkNum) {
                    _checkNum = value;
                    OnChange(COL_CHK);
                   
                }
            }
        }

        public string DatePaid {
            get { return _datePaid; }
            set {
                if (value != _datePaid) {
                    _datePaid = value;
                    OnChange(COL_DATE);
                }
            }
        }

        /// <summary>
        /// The index into the tracker's payment collection. OnDelete passes it to GetNth, so
        /// changing it would point a delete at a different payment.
        /// </summary>
        public int ID {
            get { return _id; }
            set {
                if (value != _id) {
                    _id = value;
                    OnChange(COL_ID);
                }
            }
        }

        public string Note {
            get { return _note; }

            set {
                if (value != _note) {
                    _note = value;
                    OnChange(COL_NOTE);
                }
            }
        }
        #endregion
    }

}
