/*
 * Wraps the BILLING_SHEET element and hands out child section documents. Each section wrapper is
 * created lazily with this sheet as its parent and cached in a field. DestroySubElements clears
 * every cached field, so a getter called afterwards builds a new wrapper instead of returning the
 * old one.
 */
using Jalterel.Core.Project.ClaimDoc;

using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.ClaimDoc {
	public partial class BillingSheetDoc : XactDoc {
		public static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("BILLING_SHEET");
		public static readonly XMLTag ATTR_INV_FROM = XMLTagStrings.GetTag("invoiceFrom");
		public static readonly XMLTag ATTR_INV_TO = XMLTagStrings.GetTag("invoiceTo");
		public static readonly XMLTag ATTR_TAX_CHECKED = XMLTagStrings.GetTag("taxesChecked");
		public static readonly XMLTag ATTR_TAX_PCT = XMLTagStrings.GetTag("taxesPercent");
		public static readonly XMLTag ATTR_INVOICE_NUM = XMLTagStrings.GetTag("invoiceNum");
		public static readonly XMLTag ATTR_ATTN = XMLTagStrings.GetTag("attn");
		public static readonly XMLTag ATTR_EXPL_CHARGES = XMLTagStrings.GetTag("explCharges");

		#region Constructor
		public BillingSheetDoc(XactDoc parent) : base(parent, TAG_NAME) {
		}

		/// <summary>
		/// All twelve cached fields are set to null, including sections that have no getter among
		/// these members.
		/// </summary>
		protected override void DestroySubElements() {
			_tAndEDoc = null;
			_flatRateDoc = null;
			_pctOfLossDoc = null;
			_nfipFeeScheduleDoc = null;
			_adminFeeDoc = null;
			_drvTimeDoc = null;
			_addlServicesDoc = null;
			_milesDoc = null;
			_photosDoc = null;
			_phoneDoc = null;
			_otherExpDoc = null;
			_adminFeeWithFlatRate = null;
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Created on first access and returned from the cache after that, until DestroySubElements
		/// resets the field.
		/// </summary>
		public BSNfipFeeScheduleDoc NfipFeeSchedule {
			get {
				if (_nfipFeeScheduleDoc == null) {
					_nfipFeeScheduleDoc = new BSNfipFeeScheduleDoc(this);
				}
				return _nfipFeeScheduleDoc;
			}
		}
		
		/// <summary>
		/// Uses the same lazy caching as NfipFeeSchedule, with the field reset by
		/// DestroySubElements.
		/// </summary>
		public BSPctOfLossDoc PctOfLoss {
			get {
				if (_pctOfLossDoc == null) {
					_pctOfLossDoc = new BSPctOfLossDoc(this);
				}
				return _pctOfLossDoc;
			}
		}

		#endregion

		#region Protected Properties

		protected override XMLTag EleTag {
			get { return TAG_NAME; }
		}
		#endregion
	}
}
