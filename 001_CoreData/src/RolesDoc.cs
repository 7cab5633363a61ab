/*
 * Wraps the element that holds a list of role entries under a parent document, with a Use flag
 * stored as an attribute of that element.
 */
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
	/// <summary>
	/// For accessing roles.xml file
	/// </summary>
	public class RolesDoc : XactDocContainer<RoleDoc>, VelroFenDocGetFirst<RoleDoc>
	{
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("PROFILE_LESS_ROLES");
		private static readonly XMLTag ATTR_USE = XMLTagStrings.GetTag("USE");
		public RolesDoc(XactDoc parent)
			: base(parent, TAG_ID)
		{
		}

		protected override XMLTag EleTag { get { return TAG_ID; } }
		public bool Use { get { return ReadBool(ATTR_USE); } set{ Write(ATTR_USE, value); }}

		/// <summary>
		/// Passes straight to the base Assign, but only accepts another RolesDoc as the peer.
		/// </summary>
		public void Assign(RolesDoc peer)
		{
			base.Assign(peer);
		}

		/// <summary>
		/// Both explicit interface members forward to the base GetFirst and GetNext, so callers
		/// walk the roles by fetching the first one and then advancing the same reference.
		/// </summary>
		bool VelroFenDocGetFirst<RoleDoc>.GetFirst(out RoleDoc doc)
		{
			return GetFirst(out doc);
		}

		bool VelroFenDocGetFirst<RoleDoc>.GetNext(ref RoleDoc doc)
		{
			return GetNext(ref doc);
		}
	}
}
