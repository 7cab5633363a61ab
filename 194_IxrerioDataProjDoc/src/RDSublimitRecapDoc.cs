/*
 * Wraps a list of RDSublimitInfoDoc entries under one SUBLIMIT_RECAP element. The generic
 * container base does all the list handling, so this class adds only constructors and the tag
 * name.
 */
using Core.Data;
using Core.Data.SollaTro;
using Core.Sys;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;

namespace Ixrerio.Data.ProjDoc
{
	public class RDSublimitRecapDoc: XactDocContainer<RDSublimitInfoDoc>
	{
		#region Constructors

		/// <summary>
		/// Constructor.
		/// </summary>
		public RDSublimitRecapDoc() : base( TAG_NAME ) { }

		/// <summary>
		/// Copy Constructor.
		/// </summary>
		/// <param name="peer">Original</param>
		public RDSublimitRecapDoc( RDSublimitRecapDoc peer ) : base( peer ) { }

		/// <summary>
		/// The lazy SublimitRecap getter in RDSummaryTotalsDoc uses this constructor to attach the
		/// recap under that parent.
		/// </summary>
		public RDSublimitRecapDoc(XactDoc parent) : base(parent, TAG_NAME)
		{
			
		}
		#endregion

		#region Methods

		#endregion

		#region Properties

		#endregion
		#region Variables
		#endregion

		#region Constants
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "SUBLIMIT_RECAP" );
		#endregion
	}
}
