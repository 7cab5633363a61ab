/*
 * Abstract base for billing-sheet fee sections whose element tag each subclass supplies. It stores
 * that tag for EleTag and offers a write-only checked flag alongside the percent and taxable tags.
 */
using Jalterel.Core.ResourceStrings.Data;

using Jalterel.Core.Project.ClaimDoc;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.ClaimDoc {
	public abstract partial class BSFeesDoc : XactDoc {
		public static readonly XMLTag ATTR_CHECKED = XMLTagStrings.GetTag("isChecked");
		public static readonly XMLTag ATTR_PCT = XMLTagStrings.GetTag("percent");
		public static readonly XMLTag ATTR_TAXABLE = XMLTagStrings.GetTag("isTaxable");

		/// <summary>
		/// The constructor is protected, so only subclasses such as BSPctOfLossDoc can choose the
		/// tag.
		/// </summary>
		protected BSFeesDoc(XactDoc parent, XMLTag tag) : base(parent, tag) {
			_tag = tag;
		}

		#region Public Properties

		public bool IsChecked {
			set { Write(ATTR_CHECKED, value); }
		}
		#region Protected Properties

		protected override XMLTag EleTag {
			get { return _tag; }
		}
		#endregion
		#endregion
	}
}
