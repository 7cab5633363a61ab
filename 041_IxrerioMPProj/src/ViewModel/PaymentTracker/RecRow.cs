/*
 * One row of a paged list of receipts, holding number, description, quantity, receipt amount,
 * allowed, ACV and RC benefit amounts, date and note. The list reads cell values through GetColVal
 * using the column-name constants and sorts rows by Num. ExcelField attributes give export formats
 * for the number, text, currency and date properties. Static helpers format currency and quantity
 * strings.
 */
namespace Ixrerio.MP.Proj.ViewModel.PaymentTracker
{
    using System;

    using Core.Data;
    using Core.Sys;
    using Ixrerio.Busi.PaymentTracker;
    using Ixrerio.Data.Res;

    public class RecRow : SmartListRow, IPagedSmartListRow, IExcelExportable
    {
        /// <summary>
        /// Stores every value as given, with no checks; date is kept as the XWDateTime passed in.
        /// </summary>
        public RecRow(int num, string desc, double qty, double amt, double allowed, double acv, double rc, XWDateTime date, string note, bool excessPayment, int receiptImagesCount)
        {
            _num = num;
            _desc = desc;
            _quantity = qty;
            _amount = amt;
            _allowed = allowed;
            _acv = acv;
            _rcBen = rc;
            _date = date;
            _note = note;
            _excessPayment = excessPayment;
            _receiptImagesCount = receiptImagesCount;
        }

        [NotNull]
        public static string GetCurrencyStr(double val)
        {
            // Currency format with two decimals in the current culture, for example 1234.5 as
            // "$1,234.50" under en-US.
            return val.ToString("c2");
        }

        [NotNull]
        public static string GetQuantityStr(double qty, bool wholeNum)
        {
            // "n0" rounds to a whole number and "n3" keeps three decimals; 12.3456 gives "12" or
            // "12.346".
            return (wholeNum ? qty.ToString("n0") : qty.ToString("n3"));
        }

        public const string NUM_COL = "Number";
        public const string DESC_COL = "Description";
        public const string QTY_COL = "Quantity";
        public const string AMT_COL = "ReceiptAmt";
        public const string ALLOWED_COL = "Allowed";
        public const string ACV_COL = "ACV";
        public const string BENEFITS_COL = "RCBenefits";
        public const string DATE_COL = "Date";
        public const string NOTE_COL = "Note";

        /// <summary>
        /// Eight keys are listed; NOTE_COL is left out of ColumnKeys, although GetColVal still
        /// answers for it.
        /// </summary>
        private static readonly string[] _keyColumns = new[] { NUM_COL, DESC_COL, QTY_COL, AMT_COL, ALLOWED_COL, ACV_COL, BENEFITS_COL, DATE_COL };

        private int _num;
        [ExcelField(ExcelFormatType.Number)]
        public int Num
        {
            get
            { return _num; }
            set
            { _num = value; }
        }

        private string _desc;
        [ExcelField(ExcelFormatType.String)]
        [CanBeNull]
        public string Desc
        {
            get
            { return _desc; }
            set
            { _desc = value; }
        }

        private double _quantity;
        [ExcelField(ExcelFormatType.Number, DecimalPlaces = 3)]
        public double Quantity
        {
            get
            { return _quantity; }
            set
            { _quantity = value; }
        }

        private double _amount;
        [ExcelField(ExcelFormatType.Currency)]
        public double Amount
        {
            get
            { return _amount; }
            set
            { _amount = value; }
        }

        private double _allowed;
        [ExcelField(ExcelFormatType.Currency)]
        public double Allowed
        {
            get
            { return _allowed; }
            set
            { _allowed = value; }
        }

        private double _acv;
        [ExcelField(ExcelFormatType.Currency)]
        public double ACV
        {
            get
            { return _acv; }
            set
            { _acv = value; }
        }

        private double _rcBen;
        [ExcelField(ExcelFormatType.Currency)]
        public double RCBenefit
        {
            get
            { return _rcBen; }
            set
            { _rcBen = value; }
        }

        private XWDateTime _date;
        [ExcelField(ExcelFormatType.Date)]
        public DateTime Date
        {
            get { return _date.DateTime; }
            // A DateTime written here is wrapped with SaveFormat.Date, replacing any XWDateTime
            // assigned through XWDate.
            set { _date = new XWDateTime(value, SaveFormat.Date); }
        }

        [CanBeNull]
        public XWDateTime XWDate
        {
            get { return _date; }
            set { _date = value; }
        }

        private string _note;
        [ExcelField(ExcelFormatType.String)]
        [CanBeNull]
        public string Note
        {
            get
            { return _note; }
            set
            { _note = value; }
        }

        private int _receiptImagesCount;
        /// <summary>
        /// ReceiptImagesCount and ExcessPayment carry no ExcelField attribute and have no column
        /// key.
        /// </summary>
        public int ReceiptImagesCount
        {
            get { return _receiptImagesCount; }
            set { _receiptImagesCount = value; }
        }


        private bool _excessPayment;
        public bool ExcessPayment
        {
            get
            {
                return _excessPayment;
            }
            set
            {
                _excessPayment = value;
            }
        }





        public override string[] ColumnKeys
        {
            get { return _keyColumns; }
        }

        /// <summary>
        /// Orders by Num alone; any object that is not a RecRow, null included, makes this row
        /// compare as smaller.
        /// </summary>
        public override int CompareTo([CanBeNull] object obj)
        {
            var row = obj as RecRow;
            if (row != null)
            {
                return Num.CompareTo(row.Num);
            }

            return -1;
        }

        [NotNull]
        public override object GetColVal([NotNull] string columnName)
        {
            switch (columnName)
            {
                case NUM_COL:
                    return Num;
                case DESC_COL:
                    return Desc;
                case QTY_COL:
                    return Quantity;
                case AMT_COL:
                    return Amount;
                case ALLOWED_COL:
                    return Allowed;
                case ACV_COL:
                    return ACV;
                case BENEFITS_COL:
                    return RCBenefit;
                case DATE_COL:
                    return Date.Date;
                case NOTE_COL:
                    return Note;               
                default:
                    return null;
            }
        }
    }
}
