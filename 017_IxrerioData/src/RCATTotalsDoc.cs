/*
 * Holds a flat set of named double totals under a TOTALS element. Each is exposed as a property
 * whose getter calls the base ReadDouble and whose setter calls the base Write with the same
 * static tag. Nothing here computes, checks or links one value to another, which fits the class's
 * NoMonetaryCalculations mark, so callers fill and read each figure themselves. RCATEstTotalDoc
 * creates one lazily through the parent constructor, passing itself, and its Totals setter copies
 * a given instance in through Assign. Most figures come in ACV, DEP and RCV triples: overhead and
 * profit items subtotal and sales tax, overhead, profit, and other items subtotal and sales tax.
 */
using Core.Sys;

namespace Ixrerio.Data
{
	/// <summary>
	/// RCATTotalsDoc - RCAT Totals
    /// </summary>
	[ClassCertified(NoMonetaryCalculations=true)]
	public class RCATTotalsDoc : XactDoc
    {
		/// <summary>
		/// Element tag for this document. EleTag, the parameterless constructor and the parent
		/// constructor all use it, so changing it renames the element these totals live under.
		/// </summary>
		static private readonly XMLTag TAG_ID                               = XMLTagStrings.GetTag("TOTALS");
        /// <summary>
        /// There is one tag per property below, and a getter and its setter share it. Editing a tag
        /// string changes where values are read and written, and values stored under the old string
        /// are no longer reached through the property.
        /// </summary>
        static private readonly XMLTag OVERHEAD_AND_PROFIT_ITEMS_SUBTOTAL_ACV = XMLTagStrings.GetTag("OverHeadAndProfitItemsSubtotalACV");
        static private readonly XMLTag OVERHEAD_AND_PROFIT_ITEMS_SUBTOTAL_DEP = XMLTagStrings.GetTag("OverHeadAndProfitItemsSubtotalDEP");
        static private readonly XMLTag OVERHEAD_AND_PROFIT_ITEMS_SUBTOTAL_RCV = XMLTagStrings.GetTag("OverHeadAndProfitItemsSubtotalRCV");
        static private readonly XMLTag BASE_SERVICE_CHARGES                 = XMLTagStrings.GetTag("BaseServiceCharges");
        static private readonly XMLTag PERMIT                               = XMLTagStrings.GetTag("Permit");
        /// <summary>
        /// The constant names switch between SALESTAX and SALES_TAX spellings. Only the quoted tag
        /// strings reach the data, and those three follow one pattern.
        /// </summary>
        static private readonly XMLTag OVERHEAD_AND_PROFIT_ITEMS_SALESTAX_ACV = XMLTagStrings.GetTag("OverHeadAndProfitItemsSalesTaxACV");
        static private readonly XMLTag OVERHEAD_AND_PROFIT_ITEMS_SALES_TAX_DEP= XMLTagStrings.GetTag("OverHeadAndProfitItemsSalesTaxDEP");
        static private readonly XMLTag OVERHEAD_AND_PROFIT_ITEMS_SALES_TAX_RCV= XMLTagStrings.GetTag("OverHeadAndProfitItemsSalesTaxRCV");
        /// <summary>
        /// Percent values sit beside their ACV, DEP and RCV amounts but are stored apart. Nothing
        /// here derives an amount from a percent or checks its range, so OverHeadPercent and
        /// OverHeadACV can disagree without complaint.
        /// </summary>
        static private readonly XMLTag OVERHEAD_PERCENT                     = XMLTagStrings.GetTag("OverHeadPercent");
        static private readonly XMLTag OVERHEAD_ACV                         = XMLTagStrings.GetTag("OverHeadACV");
        static private readonly XMLTag OVERHEAD_DEP                         = XMLTagStrings.GetTag("OverHeadDEP");
        static private readonly XMLTag OVERHEAD_RCV                         = XMLTagStrings.GetTag("OverHeadRCV");
        static private readonly XMLTag PROFIT_PERCENT                       = XMLTagStrings.GetTag("ProfitPercent");
        static private readonly XMLTag PROFIT_ACV                           = XMLTagStrings.GetTag("ProfitACV");
        static private readonly XMLTag PROFIT_DEP                           = XMLTagStrings.GetTag("ProfitDEP");
        static private readonly XMLTag PROFIT_RCV                           = XMLTagStrings.GetTag("ProfitRCV");
        static private readonly XMLTag OTHER_ITEMS_SUBTOTAL_ACV             = XMLTagStrings.GetTag("OtherItemsSubtotalACV");
        static private readonly XMLTag OTHER_ITEMS_SUBTOTAL_DEP             = XMLTagStrings.GetTag("OtherItemsSubtotalDEP");
        static private readonly XMLTag OTHER_ITEMS_SUBTOTAL_RCV             = XMLTagStrings.GetTag("OtherItemsSubtotalRCV");
        static private readonly XMLTag OTHER_ITEMS_SALESTAX_ACV             = XMLTagStrings.GetTag("OtherItemsSalesTaxACV");
        static private readonly XMLTag OTHER_ITEMS_SALESTAX_DEP             = XMLTagStrings.GetTag("OtherItemsSalesTaxDEP");
        static private readonly XMLTag OTHER_ITEMS_SALESTAX_RCV             = XMLTagStrings.GetTag("OtherItemsSalesTaxRCV");
        /// <summary>
        /// Deductible and SalvageRetention stand alone, with no ACV, DEP or RCV triple.
        /// </summary>
        static private readonly XMLTag DEDUCTIBLE                           = XMLTagStrings.GetTag("Deductible");
        static private readonly XMLTag SALVAGE_RETENTION                    = XMLTagStrings.GetTag("SalvageRetention");
        
        /// <summary>
		/// RCATTotalsDoc constructor
        /// </summary>
        public RCATTotalsDoc () : base(TAG_ID)
        {
        }

		/// <summary>
		/// RCATTotalsDoc constructor
        /// </summary>
        /// <param name="peer">peer document to copy</param>
		public RCATTotalsDoc([NotNull] RCATTotalsDoc peer) : base(peer)
        {
        }

		/// <summary>
		/// RCATTotalsDoc constructor
        /// </summary>
        /// <param name="parent">parent document</param>
		public RCATTotalsDoc([NotNull] XactDoc parent) : base (parent, TAG_ID)
		{
		}

        /// <summary>
        /// Returns the xml tag for this doc element
        /// </summary>
        protected override XMLTag EleTag { get { return TAG_ID; } }

        /// <summary>
        /// OverHeadAndProfitItemsSubtotalACV - 
        /// </summary>
        public double OverHeadAndProfitItemsSubtotalACV
        {
            // Reads the stored double under its tag. What comes back when nothing has been written
            // is decided by ReadDouble in the base class, not by this getter.
            get { return ReadDouble(OVERHEAD_AND_PROFIT_ITEMS_SUBTOTAL_ACV); }
            // Writes the value as given, with no rounding, sign check or recomputation of related
            // totals.
            set { Write(OVERHEAD_AND_PROFIT_ITEMS_SUBTOTAL_ACV, value); }
        }

        /// <summary>
        /// OverHeadAndProfitItemsSubtotalDEP - 
        /// </summary>
        public double OverHeadAndProfitItemsSubtotalDEP
        {
            get { return ReadDouble(OVERHEAD_AND_PROFIT_ITEMS_SUBTOTAL_DEP); }
            set { Write(OVERHEAD_AND_PROFIT_ITEMS_SUBTOTAL_DEP, value); }
        }

        /// <summary>
        /// OverHeadAndProfitItemsSubtotalRCV - 
        /// </summary>
        public double OverHeadAndProfitItemsSubtotalRCV
        {
            get { return ReadDouble(OVERHEAD_AND_PROFIT_ITEMS_SUBTOTAL_RCV); }
            set { Write(OVERHEAD_AND_PROFIT_ITEMS_SUBTOTAL_RCV, value); }
        }

        /// <summary>
        /// BaseServiceCharges - 
        /// </summary>
        public double BaseServiceCharges
        {
            // BaseServiceCharges and Permit are single figures, read and written under their own
            // tags just like the triples.
            get { return ReadDouble(BASE_SERVICE_CHARGES); }
            set { Write(BASE_SERVICE_CHARGES, value); }
        }

        /// <summary>
        /// Permit - 
        /// </summary>
        public double Permit
        {
            get { return ReadDouble(PERMIT); }
            set { Write(PERMIT, value); }
        }

        /// <summary>
        /// OverHeadAndProfitItemsSalesTaxACV -
        /// </summary>
        public double OverHeadAndProfitItemsSalesTaxACV
        {
            // The overhead and profit items sales tax triple is separate from the subtotal triple
            // above; setting one never updates the other.
            get { return ReadDouble(OVERHEAD_AND_PROFIT_ITEMS_SALESTAX_ACV); }
            set { Write(OVERHEAD_AND_PROFIT_ITEMS_SALESTAX_ACV, value); }
        }

        /// <summary>
        /// OverHeadAndProfitItemsSalesTaxDEP -
        /// </summary>
        public double OverHeadAndProfitItemsSalesTaxDEP
        {
            get { return ReadDouble(OVERHEAD_AND_PROFIT_ITEMS_SALES_TAX_DEP); }
            set { Write(OVERHEAD_AND_PROFIT_ITEMS_SALES_TAX_DEP, value); }
        }

        /// <summary>
        /// OverHeadAndProfitItemsSalesTaxRCV -
        /// </summary>
        public double OverHeadAndProfitItemsSalesTaxRCV
        {
            get { return ReadDouble(OVERHEAD_AND_PROFIT_ITEMS_SALES_TAX_RCV); }
            set { Write(OVERHEAD_AND_PROFIT_ITEMS_SALES_TAX_RCV, value); }
        }

        /// <summary>
        /// OverHeadPercent -
        /// </summary>
        public double OverHeadPercent
        {
            // Stored as given. The scale, whole percent or fraction, is set by whoever writes it,
            // since no conversion is applied here.
            get { return ReadDouble(OVERHEAD_PERCENT); }
            set { Write(OVERHEAD_PERCENT, value); }
        }

        /// <summary>
        /// OverHeadACV -
        /// </summary>
        public double OverHeadACV
        {
            // OverHeadACV, OverHeadDEP and OverHeadRCV are three independent values, and no
            // relation among them is enforced here.
            get { return ReadDouble(OVERHEAD_ACV); }
            set { Write(OVERHEAD_ACV, value); }
        }

        /// <summary>
        /// OverHeadDEP -
        /// </summary>
        public double OverHeadDEP
        {
            get { return ReadDouble(OVERHEAD_DEP); }
            set { Write(OVERHEAD_DEP, value); }
        }

        /// <summary>
        /// OverHeadRCV -
        /// </summary>
        public double OverHeadRCV
        {
            get { return ReadDouble(OVERHEAD_RCV); }
            set { Write(OVERHEAD_RCV, value); }
        }

        /// <summary>
        /// ProfitPercent -
        /// </summary>
        public double ProfitPercent
        {
            // Handled the same way as OverHeadPercent: the number is stored and returned
            // unchanged.
            get { return ReadDouble(PROFIT_PERCENT); }
            set { Write(PROFIT_PERCENT, value); }
        }

        /// <summary>
        /// ProfitACV -
        /// </summary>
        public double ProfitACV
        {
            get { return ReadDouble(PROFIT_ACV); }
            set { Write(PROFIT_ACV, value); }
        }

        /// <summary>
        /// ProfitDEP -
        /// </summary>
        public double ProfitDEP
        {
            get { return ReadDouble(PROFIT_DEP); }
            set { Write(PROFIT_DEP, value); }
        }

        /// <summary>
        /// ProfitRCV -
        /// </summary>
        public double ProfitRCV
        {
            get { return ReadDouble(PROFIT_RCV); }
            set { Write(PROFIT_RCV, value); }
        }

        /// <summary>
        /// OtherItemsSubtotalACV -
        /// </summary>
        public double OtherItemsSubtotalACV
        {
            // Other items subtotals form their own triple, independent of the overhead and profit
            // items triple.
            get { return ReadDouble(OTHER_ITEMS_SUBTOTAL_ACV); }
            set { Write(OTHER_ITEMS_SUBTOTAL_ACV, value); }
        }

        /// <summary>
        /// OtherItemsSubtotalDEP -
        /// </summary>
        public double OtherItemsSubtotalDEP
        {
            get { return ReadDouble(OTHER_ITEMS_SUBTOTAL_DEP); }
            set { Write(OTHER_ITEMS_SUBTOTAL_DEP, value); }
        }

        /// <summary>
        /// OtherItemsSubtotalRCV - 
        /// </summary>
        public double OtherItemsSubtotalRCV
        {
            get { return ReadDouble(OTHER_ITEMS_SUBTOTAL_RCV); }
            set { Write(OTHER_ITEMS_SUBTOTAL_RCV, value); }
        }

        /// <summary>
        /// OtherItemsSalesTaxACV -
        /// </summary>
        public double OtherItemsSalesTaxACV
        {
            // Other items sales tax is kept apart from the subtotal triple. A caller that updates
            // one must update the other itself if they must agree.
            get { return ReadDouble(OTHER_ITEMS_SALESTAX_ACV); }
            set { Write(OTHER_ITEMS_SALESTAX_ACV, value); }
        }

        /// <summary>
        /// OtherItemsSalesTaxDEP -
        /// </summary>
        public double OtherItemsSalesTaxDEP
        {
            get { return ReadDouble(OTHER_ITEMS_SALESTAX_DEP); }
            set { Write(OTHER_ITEMS_SALESTAX_DEP, value); }
        }

        /// <summary>
        /// OtherItemsSalesTaxRCV - 
        /// </summary>
        public double OtherItemsSalesTaxRCV
        {
            get { return ReadDouble(OTHER_ITEMS_SALESTAX_RCV); }
            set { Write(OTHER_ITEMS_SALESTAX_RCV, value); }
        }

        /// <summary>
        /// Deductible -
        /// </summary>
        public double Deductible
        {
            // Stored unchanged; nothing here subtracts it from any total.
            get { return ReadDouble(DEDUCTIBLE); }
            set { Write(DEDUCTIBLE, value); }
        }

        /// <summary>
        /// SalvageRetention - 
        /// </summary>
        public double SalvageRetention
        {
            // Last of the figures, and like the rest a plain read and write with no side effects
            // in this class.
            get { return ReadDouble(SALVAGE_RETENTION); }
            set { Write(SALVAGE_RETENTION, value); }
        }

		/// <summary>
        /// Copy peer document into self
        /// </summary>
        /// <param name="peer">the peer document</param>
        public void Assign([NotNull]RCATTotalsDoc peer)
        {
            // The class declares no instance fields, so forwarding to base.Assign is all the
            // copying there is. Every figure is reached through ReadDouble and Write, so whatever
            // base.Assign copies carries them.
            base.Assign(peer);
        }
    }
}
