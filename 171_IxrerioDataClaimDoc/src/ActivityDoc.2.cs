/*
 * Declares the attribute tag names of an activity record held under the fixed ACTIVITY element,
 * and exposes that element through EleTag.
 */
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

using Jalterel.Core.ResourceStrings.Data;

namespace Ixrerio.Data.ClaimDoc {
	public partial class ActivityDoc : XactDocContained {		
		public static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ACTIVITY");
		public static readonly XMLTag ATTR_ACT = XMLTagStrings.GetTag("activity");
		public static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");
		public static readonly XMLTag ATTR_FINISH = XMLTagStrings.GetTag("finish");
		public static readonly XMLTag ATTR_LONGDESC = XMLTagStrings.GetTag("longDesc");
		public static readonly XMLTag ATTR_PROC = XMLTagStrings.GetTag("process");
		public static readonly XMLTag ATTR_START = XMLTagStrings.GetTag("start");
		public static readonly XMLTag ATTR_UPDATED = XMLTagStrings.GetTag("updated");
		public static readonly XMLTag ATTR_ACTION_ITEM = XMLTagStrings.GetTag("actionItem");
		public static readonly XMLTag ATTR_UPDATED_BY_XN_ADDR = XMLTagStrings.GetTag("updatedByXnAddress");

		/// <summary>
		/// Unlike the XactDoc wrappers in these files, this constructor takes no parent. The
		/// XactDocContained base receives only the fixed ACTIVITY tag.
		/// </summary>
		public ActivityDoc () : base (TAG_NAME) {			
		}

		/// <summary>
		/// Drops the cached expenses child reference when sub-elements are torn down, so a later
		/// access does not get the old wrapper.
		/// </summary>
		protected override void DestroySubElements() {
			_expensesDoc = null;
		}
		
		#region Protected Properties

		protected override XMLTag EleTag {
			get { return TAG_NAME; }
		}
		#endregion
	}
}
