/*
 * Abstract base for billing-sheet service sections charged by rate and hours, with a taxable tag
 * and a write-only checked flag. Subclasses pass in their element tag, which is kept for EleTag.
 */
using Jalterel.Core.Project.ClaimDoc;

using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.ClaimDoc {
	public abstract partial class BSServicesDoc : XactDoc {
		/// <summary>
		/// This is the same isChecked tag name that BSFeesDoc declares. The two bases are separate
		/// classes, so each one keeps its own field.
		/// </summary>
		public static readonly XMLTag ATTR_CHECKED = XMLTagStrings.GetTag("isChecked");
		public static readonly XMLTag ATTR_RATE = XMLTagStrings.GetTag("rate");
		public static readonly XMLTag ATTR_HRS = XMLTagStrings.GetTag("hours");
		public static readonly XMLTag ATTR_TAXABLE = XMLTagStrings.GetTag("isTaxable");

		protected BSServicesDoc(XactDoc parent, XMLTag tag) : base(parent, tag) {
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
