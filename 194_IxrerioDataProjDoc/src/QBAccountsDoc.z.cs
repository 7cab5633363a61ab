/*
 * Container element QBAccounts, holding a mixed list of QBAccountDoc and QBPhaseDoc children plus
 * two attributes of its own, a selected price list and a company name. GetFirst and GetNext have
 * one overload per child type, use the CheckTag child walk with a wrapper of that type, and return
 * a new wrapper, or null with false at the end. Each search method runs such a linear walk and
 * returns the first child that matches. Account and phase mappings are searched separately, chosen
 * by the declared type of the out parameter.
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
	/// Summary description for QBAccountsDoc.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations=true)]
	[SchemaElement(AsContainerInSchemaFor="Ixrerio.Data.ProjDoc.QBAccountDoc|Ixrerio.Data.ProjDoc.QBPhaseDoc")]
	public class QBAccountsDoc : XactDoc
	{
		public QBAccountsDoc () : base (TAG_NAME) {}
		public QBAccountsDoc (QBAccountsDoc peer) : base (peer) {}
		public QBAccountsDoc (XactDoc parent) : base (parent, TAG_NAME) {}
		public void Assign(QBAccountsDoc peer) {base.Assign(peer);}

		public string SelectedPriceList  
		{ 
			[SchemaMethod (
				 SchemaType = SchemaType.Attribute
				,TypeOfData = TypeOfData.type_string
				,Use = SchemaUsage.required
				,RequiresReview = true)]
			get { return ReadString(ATTR_SELECTED_PL); } 
			set { Write (ATTR_SELECTED_PL, value); } 
		} 
	
		public string QBCompanyName  
		{ 
			[SchemaMethod (
				 SchemaType = SchemaType.Attribute
				,TypeOfData = TypeOfData.type_string
				,Use = SchemaUsage.required
				,RequiresReview = true)]
			get { return ReadString(ATTR_QB_COMPANY); } 
			set { Write (ATTR_QB_COMPANY, value); } 
		} 

		public void Add(QBAccountDoc acctDoc)
			{AppendChild(acctDoc);}

		public void Add(QBPhaseDoc acctDoc)
			{AppendChild(acctDoc);}
		
		/// <summary>
		/// Searches only account entries, matching szId against QBAccountDesc, so a phase entry
		/// with the same description is left in place.
		/// </summary>
		public void Remove(string szId)
		{
			QBAccountDoc actDoc;
			if (GetFromID(szId, out actDoc))
				Remove (actDoc);
		}
		
		public void Remove(QBAccountDoc doc)
			{ RemoveChild (doc); }

		public void Remove(QBPhaseDoc doc)
			{ RemoveChild (doc); }

		public void RemoveAll()
			{ RemoveAllChildren(); }

		/// <summary>
		/// Returns the first account entry whose QBAccountDesc equals szId. If none matches, doc
		/// ends null, because the last failed GetNext assigns null.
		/// </summary>
		public bool GetFromID(string szId, out QBAccountDoc doc)
		{
			if (GetFirst (out doc)) 
			{ 
				do 
				{ 
					if(doc.QBAccountDesc == szId)						
						return true; 
				} 
				while (GetNext (ref doc)); 
			} 
			return false; 
		}

		public bool GetFromID(string szId, out QBPhaseDoc doc)
		{
			if (GetFirst (out doc)) 
			{ 
				do 
				{ 
					if(doc.QBAccountDesc == szId)						
						return true; 
				} 
				while (GetNext (ref doc)); 
			} 
			return false; 
		}

		/// <summary>
		/// Both the line type and the category must match. The first such account entry wins, so
		/// later duplicates are never returned.
		/// </summary>
		public bool GetFromTypeCat(QBLineTypeEnum type, string szCat, out QBAccountDoc doc)
		{
			if (GetFirst (out doc)) 
			{ 
				do 
				{ 
					if(doc.Type == type && doc.Cat==szCat)						
						return true; 
				} 
				while (GetNext (ref doc)); 
			} 
			return false; 
		}

		/// <summary>
		/// Runs the same search over phase entries, keyed by line type and PhaseID.
		/// </summary>
		public bool GetFromTypePhase(QBLineTypeEnum type, int phaseID, out QBPhaseDoc doc)
		{
			if (GetFirst (out doc)) 
			{ 
				do 
				{ 
					if(doc.Type == type && doc.PhaseID == phaseID )						
						return true; 
				} 
				while (GetNext (ref doc)); 
			} 
			return false; 
		}
		
		/// <summary>
		/// The wrapper's type decides which kind of child is fetched, and the method returns false
		/// with doc null when none is found.
		/// </summary>
		public bool GetFirst(out QBAccountDoc doc)
		{
			QBAccountDoc itemDoc = new QBAccountDoc();
			if (GetFirstChildCheckTag (itemDoc)) 
			{ 
				doc = itemDoc; 
				return true; 
			}  
			doc = null; 
			return false; 
		}

		public bool GetFirst(out QBPhaseDoc doc)
		{
			QBPhaseDoc itemDoc = new QBPhaseDoc();
			if (GetFirstChildCheckTag (itemDoc)) 
			{ 
				doc = itemDoc; 
				return true; 
			}  
			doc = null; 
			return false; 
		}
		
		public bool GetNext(QBAccountDoc doc, out QBAccountDoc nextDoc)
		{
			QBAccountDoc itemDoc = new QBAccountDoc();
			if (GetNextChildCheckTag (doc, itemDoc)) 
			{ 
				nextDoc = itemDoc; 
				return true; 
			}  
			nextDoc = null; 
			return false; 
		}

		public bool GetNext(QBPhaseDoc doc, out QBPhaseDoc nextDoc)
		{
			QBPhaseDoc itemDoc = new QBPhaseDoc();
			if (GetNextChildCheckTag (doc, itemDoc)) 
			{ 
				nextDoc = itemDoc; 
				return true; 
			}  
			nextDoc = null; 
			return false; 
		}
		
		/// <summary>
		/// doc is both the input and the output, so a failed step leaves it null and ends the
		/// caller's loop.
		/// </summary>
		public bool GetNext(ref QBAccountDoc doc)
			{ return GetNext (doc, out doc); }
		public bool GetNext(ref QBPhaseDoc doc)
			{ return GetNext (doc, out doc); }


		/// <summary>
		/// Wraps the base IsEmpty and is marked ExcludeFromSchema.
		/// </summary>
		public bool IsDocEmpty 
		{ 
			[SchemaMethod (ExcludeFromSchema = true)]
			get { return IsEmpty(); } 
		}

		// Required override methods
		protected override XMLTag EleTag { get { return TAG_NAME; } }

		#region Local consts and members 
		internal static readonly XMLTag TAG_NAME					= XMLTagStrings.GetTag ("QBAccounts");
		internal static readonly XMLTag ATTR_SELECTED_PL			= XMLTagStrings.GetTag ("selectedPL");
		internal static readonly XMLTag	ATTR_QB_COMPANY				= XMLTagStrings.GetTag ("qbCompany");

		#endregion Local consts and members
		
	} //	end of QBAccountsDoc class

} // end of namespace Ixrerio.Data.ProjDoc
