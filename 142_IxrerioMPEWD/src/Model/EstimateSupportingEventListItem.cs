/*
 * Wraps one supporting event document as an editable list row that reports its own edits. The
 * constructor records the document, the display code and description, and the rate read for the
 * given labor efficiencies type. The Desc and Percent setters write each change back to the
 * document for that same type and keep the replaced value as the "previous" value. They then raise
 * PropertyChanged with the matching column name constant.
 */
using System.ComponentModel;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.MP.EWD.Model
{
    /// <summary>
    ///  Represents an Estimate Supporting Event Item
    /// </summary>
    public class EstimateSupportingEventListItem : INotifyPropertyChanged
    {
        #region Constants

        /// <summary>
        /// These names are also the property names sent in change notifications; COL_DESC and
        /// COL_PCT match the Desc and Percent properties.
        /// </summary>
        public const string COL_LABORCODE = "LaborCode";
        public const string COL_CODE = "Code";
        public const string COL_DESC = "Desc";
        public const string COL_PCT = "Percent";

        #endregion

        #region Fields

        private string _desc;
        private double _pct;
        /// <summary>
        /// Set only in the constructor, so every GetRate, PutDesc and PutRate call on the document
        /// uses the same labor efficiencies type.
        /// </summary>
        private readonly LaborEfficienciesType _laborEfficienciesType;
        private SuppEventDoc _suppEventDoc;

        #endregion

        #region Constructors

        public EstimateSupportingEventListItem(SuppEventDoc suppEvent, string laborCode,
            string displayCode, string displayDescription,
            LaborEfficienciesType laborEfficienciesType)
        {
            _laborEfficienciesType = laborEfficienciesType;

            Doc = suppEvent;
            Code = displayCode;
            LaborCode = laborCode;

            // Set the initial values
            _desc = PreviousDescription = displayDescription;
            // Current and previous values start out equal, so a previous value differs only after
            // a setter has changed the current one.
            _pct = PreviousPercentValue = suppEvent.GetRate(laborEfficienciesType);
        }

        #endregion

        #region Properties

        public int ID { get { return Doc.ID; } }

        public string LaborCode { get; private set; }
        public string Code { get; set; }

        public string Desc
        {
            get { return _desc; }
            set
            {
                // Assigning an equal value does nothing: no write to the document, no change to
                // the previous value and no event.
                if (_desc != value)
                {
                    PreviousDescription = _desc;
                    _desc = value;
                    Doc.PutDesc(_laborEfficienciesType, _desc);
                    OnChange(COL_DESC);
                }
            }
        }

        public double Percent
        {
            get { return _pct; }
            set
            {
                if (_pct != value)
                {
                    // The previous value is the one from just before the latest change. For
                    // example, if the rate starts at 10 and is set to 12, PreviousPercentValue
                    // becomes 10 and Percent becomes 12.
                    PreviousPercentValue = _pct;
                    _pct = value;
                    Doc.PutRate(_laborEfficienciesType, value);
                    OnChange(COL_PCT);
                }
            }
        }

        public double PreviousPercentValue { get; private set; }
        public string PreviousDescription { [CanBeNull] get; [CanBeNull] private set; }

        internal SuppEventDoc Doc
        {
            [NotNull]
            get { return _suppEventDoc; }
            [NotNull]
            private set { _suppEventDoc = value; }
        }
        #endregion

        #region Methods
        // Raises the PropertyChanged event.
        private void OnChange([NotNull] string propertyName)
        {
            // The handler is copied to a local so that an unsubscribe between the null check and
            // the call cannot leave a null delegate to invoke.
            PropertyChangedEventHandler e = PropertyChanged;
            if (e != null)
            {
                e(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
