/*
 * Container of ProjWorkOrderDoc entries under a PROJ_WORKORDERS element, built on the generic
 * XactDocContainer and adding a check for whether a name is already used by an entry.
 */
using Core.Sys;
using Core.Data;
using Core.Data.SollaTro;

using Ixrerio.Data.SystemDoc;

namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// Summary description for ProjWorkOrdersDoc.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations=true)]
	public partial class ProjWorkOrdersDoc : XactDocContainer<ProjWorkOrderDoc>
	{
		public ProjWorkOrdersDoc () : base (TAG_NAME) {}
		public ProjWorkOrdersDoc (ProjWorkOrdersDoc peer) : base (peer) {}
		public ProjWorkOrdersDoc (XactDoc parent) : base (parent, TAG_NAME) {}

		// Required override methods
		protected override XMLTag EleTag { get { return TAG_NAME; } }

		public void Assign(ProjWorkOrdersDoc peer) {base.Assign(peer);}
	
		/// <summary>
		/// Compares names with case-sensitive string equality. It returns true for an empty
		/// container and false at the first entry with the same name.
		/// </summary>
		public bool IsNameAvailable (string name)
		{
			ProjWorkOrderDoc worddoc = new ProjWorkOrderDoc();
			if (GetFirstChild (worddoc))
			{
				do
				{
					if (name == worddoc.Name) return false;
				} while (GetNextChild (worddoc, worddoc));
			} // end of If doc available
			return true;
		}

		#region Local consts and members 
		static private readonly XMLTag	TAG_NAME				= XMLTagStrings.GetTag ("PROJ_WORKORDERS");
		
		#endregion Local consts and members
		
	} //	end of ProjWorkOrdersDoc class

} // end of namespace Ixrerio.Data.ProjDoc
