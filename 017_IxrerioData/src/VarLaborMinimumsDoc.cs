using Core.Sys;

namespace Ixrerio.Data {
	/// <summary>
	/// A container for VarLaborMinimumDoc.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class VarLaborMinimumsDoc : XactDocContainer<VarLaborMinimumDoc> {
		/// <summary>
		/// The container uses the LABOR_MINIMUMS tag for its element, and each child is a
		/// VarLaborMinimumDoc.
		/// </summary>
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("LABOR_MINIMUMS");
		
		/// <summary>
		/// Initializes a new instance of the VarLaborMinimumsDoc class.
		/// </summary>
		///
		public VarLaborMinimumsDoc() : base(TAG_ID) { }


		/// <summary>
		/// Initializes a new instance of the VarLaborMinimumsDoc class.
		/// </summary>
		/// <param name="peer">The XactDoc object to create the VarLaborMinimumsDoc from.</param>
		///
		public VarLaborMinimumsDoc([NotNull()] VarLaborMinimumsDoc peer) : base(peer) { }


		/// <summary>
		/// Initializes a new instance of the VarLaborMinimumsDoc class.
		/// </summary>
		/// <param name="parent">Parent document of the VarLaborMinimumsDoc object.</param>
		///
		public VarLaborMinimumsDoc([NotNull()] XactDoc parent) : base(parent, TAG_ID) { }


		/// <summary>
		/// Returns the LABOR_MINIMUMS tag.
		/// </summary>
		///
		protected override XMLTag EleTag {
			get { return(TAG_ID); }
		}
		
	}

}
