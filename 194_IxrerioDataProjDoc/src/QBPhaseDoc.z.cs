/*
 * Represents one QBPhase element: the shared mapping attributes from QBBaseMappingDoc plus an
 * integer PhaseID. QBAccountsDoc keeps these next to account entries and finds one by Type and
 * PhaseID through GetFromTypePhase.
 */
using System;
using System.Data;

using Core.Sys;
using Core.Data;
using Core.Data.SollaTro;

using Ixrerio.Data.SystemDoc;

namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// Summary description for QBPhaseDoc.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations=true)]
	public class QBPhaseDoc : QBBaseMappingDoc
	{
		// Ctors
		public QBPhaseDoc () : base (TAG_NAME) {}
		public QBPhaseDoc (QBPhaseDoc peer) : base (peer) {}
		public QBPhaseDoc (XactDoc parent) : base (parent, TAG_NAME) {}

		/// <summary>
		/// Read and written as an integer attribute and compared by exact value in
		/// GetFromTypePhase.
		/// </summary>
		public int PhaseID 
		{ 
			[SchemaMethod(
				 SchemaType = SchemaType.Attribute
				,TypeOfData = TypeOfData.type_integer
				,Use = SchemaUsage.required
				,RequiresReview = true)]
			get { return ReadInt(PHASE_ID); } 
			set { Write (PHASE_ID, value); } 
		} 

		// Required override methods
		protected override XMLTag EleTag { get { return TAG_NAME; } }

		#region Local consts and members 

		internal static readonly XMLTag	TAG_NAME				= XMLTagStrings.GetTag ("QBPhase");
		static private readonly XMLTag	PHASE_ID				= XMLTagStrings.GetTag ("qbPhaseId");		

		#endregion Local consts and members
		
	} //	end of QBPhaseDoc class

} // end of namespace Ixrerio.Data.ProjDoc
