using Core.Sys;

namespace Ixrerio.Data
{
	/// <summary>
	/// RCATEstTotalDoc - RCAT Estimate Total
    /// </summary>
	[ClassCertified(NoMonetaryCalculations=true)]
	public class RCATEstTotalDoc : XactDoc
    {
		/// <summary>
		/// This element wraps a single child totals element that the Totals property creates when
		/// first needed.
		/// </summary>
		static private readonly XMLTag TAG_ID                               = XMLTagStrings.GetTag("RCAT_DEP_INFO");
        /// <summary>
        /// This is a cache of the child totals document, and it stays null until Totals is first
        /// read.
        /// </summary>
        private RCATTotalsDoc _totals;
        
        /// <summary>
		/// RCATEstTotalDoc constructor
        /// </summary>
        public RCATEstTotalDoc () : base(TAG_ID)
        {
        }

		/// <summary>
		/// RCATEstTotalDoc constructor
        /// </summary>
        /// <param name="peer">peer document to copy</param>
		public RCATEstTotalDoc([NotNull] RCATEstTotalDoc peer) : base(peer)
        {
        }

		/// <summary>
		/// RCATEstTotalDoc constructor
        /// </summary>
        /// <param name="parent">parent document</param>
		public RCATEstTotalDoc([NotNull] XactDoc parent) : base (parent, TAG_ID)
		{
		}

        /// <summary>
        /// Returns the xml tag for this doc element
        /// </summary>
        protected override XMLTag EleTag { get { return TAG_ID; } }

        /// <summary>
        /// Total - 
        /// </summary>
        [NotNull]
        public RCATTotalsDoc Totals
        {
            // The first read creates the child with this document as its parent, so reading Totals
            // on an empty document adds a totals element.
            get { if (_totals == null) _totals = new RCATTotalsDoc(this); return _totals; }
            // Setting the property copies the given document into the existing child rather than
            // replacing the reference, so later changes to the argument do not show up here.
            set { Totals.Assign(value); }
        }
		
        /// <summary>
        /// Copy peer document into self
        /// </summary>
        /// <param name="peer">the peer document</param>
        public void Assign([NotNull]RCATEstTotalDoc peer)
        {
            base.Assign(peer);
        }

        /// <summary>
        /// Destroys sub elements of this document
        /// </summary>
        protected override void DestroySubElements()
        {
            // The cache is cleared so that the next Totals read builds a fresh child against the
            // current XML, instead of keeping a stale one after the sub-elements are destroyed.
            _totals = null;
        }
    }
}
