/*
 * Represents one QBAccount element: the shared mapping attributes from QBBaseMappingDoc plus a
 * category string, Cat. QBAccountsDoc keeps these alongside QBPhaseDoc entries and finds them by
 * QBAccountDesc or by Type together with Cat.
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
	/// Summary description for QBAccountDoc.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations=true)]
	public class QBAccountDoc : QBBaseMappingDoc
	{
		// Ctors
		public QBAccountDoc () : base (TAG_NAME) {}
		public QBAccountDoc (QBAccountDoc peer) : base (peer) {}
		public QBAccountDoc (XactDoc parent) : base (parent, TAG_NAME) {}
		public void Assign(QBAccountDoc peer) {base.Assign(peer);}

		public string Cat 
		{ 
			[SchemaMethod(
				 SchemaType = SchemaType.Attribute
				,TypeOfData = TypeOfData.type_string
				,Use = SchemaUsage.required
				,RequiresReview = true)]
			get { return ReadString(ACCOUNT_CAT); } 
			set { Write (ACCOUNT_CAT, value); } 
		} 

		// Required override methods
		protected override XMLTag EleTag { get { return TAG_NAME; } }

		#region Local consts and members 

		/// <summary>
		/// Internal, so other types in the assembly can refer to the element tag.
		/// </summary>
		internal static readonly XMLTag	TAG_NAME				= XMLTagStrings.GetTag ("QBAccount");
		static private readonly XMLTag	ACCOUNT_CAT				= XMLTagStrings.GetTag ("qbAcctCat");		

		#endregion Local consts and members
		
	} //	end of QBAccountDoc class

} // end of namespace Ixrerio.Data.ProjDoc
