/*
 * Container for REPORT_COL entries, handing them out as ProjReportColDoc wrappers. GetFirst,
 * GetNext, GetLast and GetPrev walk the children, each returning a newly allocated wrapper, or
 * null with false at the end. The search, update and removal methods are built on those walks.
 * HighestID and NextAvailID derive the next free number from the entries' ReportID values, and the
 * bulk removals walk backward from the last child so that deleting the current entry does not lose
 * the position.
 */
using Core.Sys;
using Core.Data;
using Core.Data.SollaTro;

using Ixrerio.Data.SystemDoc;

namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// Summary description for ProjReportColsDoc.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations=true)]
	[SchemaElement(AsContainerInSchemaFor="Ixrerio.Data.ProjDoc.ProjReportColDoc")]
	public partial class ProjReportColsDoc : XactDoc
	{
		public ProjReportColsDoc () : base (TAG_NAME) {}
		public ProjReportColsDoc (ProjReportColsDoc peer) : base (peer) {}
		public ProjReportColsDoc (XactDoc parent) : base (parent, TAG_NAME) {}

		public int Count 
		{ 
			[SchemaMethod (ExcludeFromSchema = true)]
			get { return GetChildCount(); } 
		}	

		/// <summary>
		/// Scans all children and keeps the largest ReportID, so an empty container, or one whose
		/// IDs are all 0 or below, gives 0. IDs 3, 7 and 2 give 7.
		/// </summary>
		public int HighestID
		{ 
			[SchemaMethod (ExcludeFromSchema = true)]
			get
			{ 
				int highestID = 0;
				
				ProjReportColDoc itemDoc = new ProjReportColDoc();
				// One wrapper serves as both the current and the next argument, so it is moved
				// along in place instead of allocating one per child.
				if (GetFirstChild (itemDoc))
				{
					do
					{
						int id = itemDoc.ReportID;
						if(id > highestID)
							highestID = id;
					
					} while (GetNextChild (itemDoc, itemDoc));
				} // end of If doc available

				return highestID;
						
			} // end of get
		} 

		// Required override methods
		protected override XMLTag EleTag { get { return TAG_NAME; } }

		public void Assign(ProjReportColsDoc peer) {base.Assign(peer);}
		
		/// <summary>
		/// Removes every entry whose ReportID is below id, but keeps entries named "PDF" whatever
		/// their ID.
		/// </summary>
		public void RemovePrevNotNeededReports(int id)
		{
			ProjReportColDoc doc, prevDoc;
			bool status = GetLast(out doc);

			// The previous sibling is fetched before the current entry is removed, so the walk can
			// continue after a removal. The loop ends at the first child, when GetPrev fails.
			while(status && GetPrev (doc, out prevDoc)) 
			{
				if( (id > doc.ReportID) && (doc.Name != "PDF") )
					Remove(doc);
				doc = prevDoc;
			}  
			
			// The first child never reaches the loop body, so it is tested here. A false status
			// means the container was empty and doc is null.
			if( status && (id > doc.ReportID) && (doc.Name != "PDF") )
				Remove(doc);
		}

		public void Add(ProjReportColDoc ReportColDoc)
			{AppendChild(ReportColDoc);}
		
		public void Remove(string name, int id)
		{
			ProjReportColDoc doc;
			if (GetFromName(name, id, out doc))
				Remove (doc);
		}
		
		/// <summary>
		/// Uses the same backward walk for an exact ID. With IDs 5, 7, 5 and id 5, the last 5 is
		/// removed inside the loop, 7 is kept, and the first 5 is removed after the loop.
		/// </summary>
		public void Remove(int id)
		{
			ProjReportColDoc doc, prevDoc;
			bool status = GetLast(out doc);
			
			while(status && GetPrev (doc, out prevDoc)) 
			{
				if (id == doc.ReportID) 
					Remove (doc);
				doc = prevDoc;
			}  
			
			if (status && id == doc.ReportID) 
				Remove (doc);
		}

		/// <summary>
		/// Removes every entry whose Stamp equals the given text, using the same backward walk.
		/// </summary>
		public void Remove(string stamp)
		{
			ProjReportColDoc doc, prevDoc;
			bool status = GetLast(out doc);
			
			while(status && GetPrev (doc, out prevDoc)) 
			{
				if (stamp == doc.Stamp) 
					Remove (doc);
				doc = prevDoc;
			}  
			
			if (status && stamp == doc.Stamp) 
				Remove (doc);
		}
		public void Remove(ProjReportColDoc doc)
			{ RemoveChild (doc); }

		public void RemoveAll()
			{ RemoveAllChildren(); }

		/// <summary>
		/// Returns the first entry matching both name and ID. On false, doc is null, set either by
		/// GetFirst or by the last GetNext.
		/// </summary>
		public bool GetFromName(string name, int id, out ProjReportColDoc doc)
		{
			if (GetFirst (out doc)) 
			{ 
				do 
				{ 
					if(doc.Name == name && doc.ReportID == id)						
						return true; 
				} 
				while (GetNext (ref doc)); 
			} 
			return false; 
		}
		/// <summary>
		/// Sets the stamp on every entry with that ID, not only the first one.
		/// </summary>
		public bool UpdateStamp(int id, string stamp)
		{
			
			ProjReportColDoc doc;
			if (GetFirst (out doc)) 
			{ 
				do 
				{ 
					if (doc.ReportID == id ) 
						doc.Stamp = stamp;
				} 
				while (GetNext (ref doc)); 
			} 
			return false; 
		}

		public bool UpdatePackaged(int id, XWDateTime dt)
		{
			
			ProjReportColDoc doc;
			if (GetFirst (out doc)) 
			{ 
				do 
				{ 
					if (doc.ReportID == id ) 
						doc.DateTimePackaged = dt;
				} 
				while (GetNext (ref doc)); 
			} 
			return false; 
		}
		public bool GetFirst(out ProjReportColDoc doc)
		{
			ProjReportColDoc itemDoc = new ProjReportColDoc();
			if (GetFirstChild (itemDoc)) 
			{ 
				doc = itemDoc; 
				return true; 
			}  
			doc = null; 
			return false; 
		}
		
		public bool GetNext(ProjReportColDoc doc, out ProjReportColDoc nextDoc)
		{
			ProjReportColDoc itemDoc = new ProjReportColDoc();
			if (GetNextChild (doc, itemDoc)) 
			{ 
				nextDoc = itemDoc; 
				return true; 
			}  
			nextDoc = null; 
			return false; 
		}
		
		/// <summary>
		/// doc is both the input and the output, so a failed step leaves it null, which ends the
		/// do-while loops that use it.
		/// </summary>
		public bool GetNext(ref ProjReportColDoc doc)
			{ return GetNext (doc, out doc); }
		
		public bool GetLast(out ProjReportColDoc doc)
		{
			ProjReportColDoc itemDoc = new ProjReportColDoc();
			if (GetLastChild (itemDoc)) 
			{ 
				doc = itemDoc; 
				return true;
			}  
			doc = null; 
			return false; 
		}
		
		public bool GetPrev(ProjReportColDoc doc, out ProjReportColDoc prevDoc)
		{
			ProjReportColDoc itemDoc = new ProjReportColDoc();
			if (GetPrevChild (doc, itemDoc)) 
			{ 
				prevDoc = itemDoc; 
				return true; 
			}  
			prevDoc = null; 
			return false; 
		}
		
		public bool GetPrev(ref ProjReportColDoc doc)
			{ return GetPrev (doc, out doc); }


		/// <summary>
		/// checked makes a HighestID of int.MaxValue throw OverflowException instead of wrapping to
		/// a negative ID. IDs 3 and 7 give 8.
		/// </summary>
		public int NextAvailID 
		{ 
			[SchemaMethod (ExcludeFromSchema = true)]
			get { return checked(HighestID + 1); } 
		}

		/// <summary>
		/// Looks the entry up by the decimal text of id, and doc is a fresh wrapper even when the
		/// lookup fails.
		/// </summary>
		public bool Get(int id, out ProjReportColDoc doc)
		{
			doc = new ProjReportColDoc();
			bool status = GetDocFromID (id.ToString(), doc);
			return status;
		}

		#region Local consts and members 
		static private readonly XMLTag	TAG_NAME				= XMLTagStrings.GetTag ("REPORT_COLS");
		
		#endregion Local consts and members
		
	} //	end of ProjReportColsDoc class

} // end of namespace Ixrerio.Data.ProjDoc
