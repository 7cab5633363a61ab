/*
 * Extends the base coversheet with contacts, dates and estimate-info sections. Each is built
 * lazily on first read with this coversheet as parent and kept in a field. Setters pass values to
 * the cached child's Assign, and DestroySubElements clears the fields before the base runs so the
 * next read makes new children.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class RDGenCoversheetDoc : RDCoversheetDoc
    {
        private RDGenContactsDoc _contacts;
        private RDGenDatesDoc _datesDoc;
        private RDGenEstimateInfoDoc _estInfo;

        /// <summary>
        /// No tag is passed here, and this class does not override EleTag, so the element name is
        /// whatever RDCoversheetDoc supplies.
        /// </summary>
        public RDGenCoversheetDoc() { }

        public RDGenCoversheetDoc(RDGenCoversheetDoc peer) : base(peer) { }

        public RDGenCoversheetDoc(XactDoc parent) : base(parent) { }

        public RDGenContactsDoc Contacts
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get
            {
                if (_contacts == null)
                {
                    _contacts = new RDGenContactsDoc(this);
                }
                return _contacts;
            }
            set
            {
                // Reading Contacts first ensures the child exists, so an assignment never leaves
                // the field null and never swaps out the cached instance.
                Contacts.Assign(value);
            }
        }

        public RDGenDatesDoc Dates
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get
            {
                if (_datesDoc == null)
                {
                    _datesDoc = new RDGenDatesDoc(this);
                }
                return _datesDoc;
            }
            set
            {
                Dates.Assign(value);
            }
        }

        public RDGenEstimateInfoDoc EstimateInfo
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get
            {
                if (_estInfo == null)
                {
                    _estInfo = new RDGenEstimateInfoDoc(this);
                }
                return _estInfo;
            }
            set
            {
                EstimateInfo.Assign(value);
            }
        }

        /// <summary>
        /// Forwards to the base Assign only; the three cached children stay as they are.
        /// </summary>
        public void Assign(RDGenCoversheetDoc peer)
        {
            base.Assign(peer);
        }

        /// <summary>
        /// Fields are cleared before the base destroy so no stale wrapper survives; each of the
        /// three properties rebuilds its child on the next read.
        /// </summary>
        protected override void DestroySubElements()
        {
            _contacts = null;
            _datesDoc = null;
            _estInfo = null;
            base.DestroySubElements();
        }
    }
}
