/*
 * Gives a read-only view of an ADVANCE element under a given parent. The building and contents
 * amounts come back as doubles and the requested flag as a bool, each read straight from its
 * attribute on every access.
 */
using Jalterel.Core.Project.ClaimDoc;

using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.ClaimDoc {
	public class AdvanceDoc : XactDoc {
		public static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ADVANCE");
		public static readonly XMLTag ATTR_BLDG = XMLTagStrings.GetTag("building");
		public static readonly XMLTag ATTR_CNTS = XMLTagStrings.GetTag("contents");
		public static readonly XMLTag ATTR_REQ = XMLTagStrings.GetTag("requested");

		public AdvanceDoc(XactDoc parent) : base(parent, TAG_NAME) {
		}
		
		public double Building {
			get { return ReadDouble(ATTR_BLDG); }
		}

		public double Contents {
			get { return ReadDouble(ATTR_CNTS); }
		}

		public bool Requested {
			get { return (ReadBool(ATTR_REQ)); }
		}

		protected override XMLTag EleTag {
			get { return TAG_NAME; }
		}
	}
}
