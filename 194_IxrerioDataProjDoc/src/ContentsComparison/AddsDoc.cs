/*
 * Maps the ADDS XML element as a typed container of AddDoc children. Constructors create a
 * detached element, copy a peer, or attach a new element under a parent document, and EleTag
 * returns the same tag the constructors pass.
 */
#region using
using Core.Sys;
using Core.Sys.ScaledXML;
#endregion

namespace Ixrerio.Data.ProjDoc.ContentsComparison
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class AddsDoc : XactDocContainer<AddDoc>
	{
		#region Constructors
		//  Constructors
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ADDS");
		public AddsDoc() : base(TAG_NAME) { }
		public AddsDoc([NotNull] AddsDoc peer) : base(peer) { }
		public AddsDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) { }
		#endregion

		#region Overrides
		protected override XMLTag EleTag { get { return TAG_NAME; } }
		#endregion
	}
}
