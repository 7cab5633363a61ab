/*
 * Exposes an amounts element whose tag the caller picks. APS, building, contents and other are
 * read as doubles on every access, while Total has only a setter, so the total can be stored
 * through these members but not read back.
 */
using Core.Sys.XactDocs;
using Core.Sys.ScaledXML;

using Jalterel.Core.Project.ClaimDoc;

namespace Ixrerio.Data.ClaimDoc {
	public partial class AmountsDoc : XactDoc {
		public static readonly XMLTag ATTR_APS = XMLTagStrings.GetTag("aps");
		public static readonly XMLTag ATTR_BLDG = XMLTagStrings.GetTag("building");
		public static readonly XMLTag ATTR_CNTS = XMLTagStrings.GetTag("contents");
		public static readonly XMLTag ATTR_OTHER = XMLTagStrings.GetTag("other");
		public static readonly XMLTag ATTR_TOTAL = XMLTagStrings.GetTag("total");
		/// <summary>
		/// The commission tags, comm1 through comm4 and commOther, have no accessors among these
		/// members.
		/// </summary>
		public static readonly XMLTag ATTR_COMM1 = XMLTagStrings.GetTag("comm1");
		public static readonly XMLTag ATTR_COMM2 = XMLTagStrings.GetTag("comm2");
		public static readonly XMLTag ATTR_COMM3 = XMLTagStrings.GetTag("comm3");
		public static readonly XMLTag ATTR_COMM4 = XMLTagStrings.GetTag("comm4");
		public static readonly XMLTag ATTR_COMMOTHER = XMLTagStrings.GetTag("commOther");

		public AmountsDoc(XactDoc parent, XMLTag tag): base(parent, tag) {
			_tag = tag;
		}

		public double APS {
			get { return ReadDouble(ATTR_APS); }
		}

		public double Building {
			get { return ReadDouble(ATTR_BLDG); }
		}

		public double Contents {
			get { return ReadDouble(ATTR_CNTS); }
		}

		public double Other {
			get { return ReadDouble(ATTR_OTHER); }
		}

		/// <summary>
		/// This property is write-only: assigning it writes the total attribute, and nothing here
		/// sums the other amounts into it.
		/// </summary>
		public double Total {
			set { Write(ATTR_TOTAL, value); }
		}

		#region Protected Properties

		protected override XMLTag EleTag {
			get { return _tag; }
		}
		#endregion
	}
}
