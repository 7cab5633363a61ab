/*
 * Wraps a single role element in a roles document, created with its own element tag and exposing
 * its code attribute through Code.
 */
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
	/// <summary>
	/// For accessing roles.xml files
	/// </summary>
	public class RoleDoc : XactDocContained
	{
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("PROFILE_LESS_ROLE");
		private static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("code");
		public RoleDoc()
			: base(TAG_ID)
		{
		}

		protected override XMLTag EleTag { get { return TAG_ID; } }
		public string Code { get { return ReadString(ATTR_CODE); } set{ Write(ATTR_CODE, value); }}
		/// <summary>
		/// The key is the code attribute, so roles with the same code share a key.
		/// </summary>
		public override string GetKey()
		{
			return Code;
		}
	}
}
