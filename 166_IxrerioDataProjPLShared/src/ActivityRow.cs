using Core.Sys;

namespace Ixrerio.Data.ProjPLShared
{
    /// <summary>
    /// Helper class to store rows of data for displaying activies.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class ActivityRow
    {
        // symbol that designates an activity.
        private string                 _symbol;
        // description for the activity.
        private string                 _description;
        // Current activity reference link
        private string                 _link;
        // hardcost-coded hourly for this activiyt/man day
        private string                 _hardCost;
        // market-coded hourly for this activity/man day
        private string                 _market;
        // unit price-coded hourly for this activity/man day
        private string                 _unitPrice;

        // does this activity have a coding, ie is it complete
        private bool                   _unused;
        // need to bold this hardCost due to Link data putting in differing hardcost
        private bool                   _hcDiffers;
        // need to bold this market, due to PM override
        private bool                   _mcDiffers;
        // need to bold this unitPrice due to PM price differing from standard
        private bool                   _upDiffers;

        /// <summary>
        /// Symbol that designates the activity
        /// </summary>
        [ ExcelField( ExcelFormatType.String ) ]
        public string Symbol
        {
            get { return _symbol;  }
            set { _symbol           = value; }
        }

        /// <summary>
        /// Activity description
        /// </summary>
        [ ExcelField( ExcelFormatType.String ) ]
        public string Description
        {
            get { return _description; }
            set { _description      = value; }
        }

        /// <summary>
        /// Current reference link
        /// </summary>
        [ ExcelField( ExcelFormatType.String ) ]
        public string Link
        {
            get { return _link; }
            set { _link             = value; }
        }

        /// <summary>
        /// Held as text but exported with a Number format, so the export expects a numeric string.
        /// </summary>
        [ ExcelField( ExcelFormatType.Number ) ]
        public string HardCost
        {
            get { return _hardCost; }
            set { _hardCost         = value; }
        }

        /// <summary>
        /// Market rate for this activity.
        /// </summary>
        [ ExcelField( ExcelFormatType.String ) ]
        public string Market
        {
            get { return _market; }
            set { _market           = value; }
        }

        /// <summary>
        /// Unit Price for this activity.
        /// </summary>
        [ ExcelField( ExcelFormatType.Number ) ]
        public string UnitPrice
        {
            get { return _unitPrice; }
            set { _unitPrice        = value; }
        }

        /// <summary>
        /// Is this row unused?  Will display as unshaded master blank on Assembly lists.
        /// </summary>
        public bool Unused
        {
            // Set only through this property; both constructors leave it false.
            get { return _unused; }
            set { _unused           = value; }
        }

        /// <summary>
        /// Does the hardcost data and standard differ?
        /// </summary>
        public bool HardCostDiffers
        {
            // The three Differs flags default to false and are never set by the constructors.
            get { return _hcDiffers; }
            set { _hcDiffers        = value; }
        }

        /// <summary>
        /// Does the market data, and standard differ?
        /// </summary>
        public bool MarketDiffers
        {
            get { return _mcDiffers; }
            set { _mcDiffers        = value; }
        }

        /// <summary>
        /// Does the unit price data, and standard differ?
        /// </summary>
        public bool UnitPriceDiffers
        {
            get { return _upDiffers; }
            set { _upDiffers        = value; }
        }

        /// <summary>
        /// Standard constructor, builds blank row
        /// </summary>
        public ActivityRow()
        {
            // Empty strings instead of nulls so an unfilled row exports blank cells.
            _symbol                 = "";
            _description            = "";
            _link                   = "";
            _hardCost               = "";
            _market                 = "";
            _unitPrice              = "";
        }

        /// <summary>
        /// Constructor with the main fields
        /// </summary>
        /// <param name="symbol">Symbol assigned to Activity.</param>
        /// <param name="description">Description for the Activity.</param>
        /// <param name="link">Reference to the Activity.</param>
        /// <param name="hardCost">Hard cost for the Activity.</param>
        /// <param name="market">Market for this Activity.</param>
        /// <param name="unitPrice">UnitPrice for this Activity.</param>
        public ActivityRow( string symbol, string description, string link, string hardCost,
                            string market, string unitPrice )
        {
            // Values are stored as given; nulls are not replaced by empty strings here.
            _symbol                 = symbol;
            _description            = description;
            _link                   = link;
            _hardCost               = hardCost;
            _market                 = market;
            _unitPrice              = unitPrice;
        }
    }
}
