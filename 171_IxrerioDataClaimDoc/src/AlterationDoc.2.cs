/*
 * Declares the attribute tags of an ALTERATION element: cost, date, description, substantial flag,
 * type and value. Like ActivityDoc, it derives from XactDocContained and is built without a
 * parent, passing only its fixed tag.
 */
using Jalterel.Core.Project.ClaimDoc;

using Core.Sys.XactDocs;
using Core.Sys.ScaledXML;

namespace Ixrerio.Data.ClaimDoc {
	public class AlterationDoc : XactDocContained {
		public static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ALTERATION");
		public static readonly XMLTag ATTR_COST = XMLTagStrings.GetTag("cost");
		public static readonly XMLTag ATTR_DATE = XMLTagStrings.GetTag("date");
		public static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");
		public static readonly XMLTag ATTR_SUBST = XMLTagStrings.GetTag("substantial");
		public static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag("type");
		public static readonly XMLTag ATTR_VALUE = XMLTagStrings.GetTag("value");

		public AlterationDoc() : base(TAG_NAME) {
		}

		#region Protected Properties

		protected override XMLTag EleTag {
			get { return TAG_NAME; }
		}
		#endregion
	}
}
