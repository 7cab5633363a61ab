/*
 * Container XV_YEAR_BUILTS. Add keeps its XVYearBuiltDoc children in ascending YearBuilt order
 * with at most one child per year. Get depends on that order to stop early, and Remove(int) builds
 * on Get.
 */
using System;
using Core.Sys;
using Ixrerio.Data;

namespace Ixrerio.Data.ProjDoc 
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class XVYearBuiltsDoc : XactDoc
	{
		public XVYearBuiltsDoc() : base(XVYearBuiltsDoc.TAG_NAME) { } 
		public XVYearBuiltsDoc(XVYearBuiltsDoc peer) : base(peer) { }
		public XVYearBuiltsDoc(XactDoc parent) : base(parent, XVYearBuiltsDoc.TAG_NAME) { }		//to be used only if peer is known not be null
		
		protected override XMLTag EleTag { get { return XVYearBuiltsDoc.TAG_NAME; } }

		public void Assign( XVYearBuiltsDoc peer )
		{
			base.Assign(peer);
		}

    /// <summary>
    /// Walks to the first child whose year is at least the new one. An equal year inserts the new
    /// child and removes the old one, replacing it; a larger year inserts before it; if no child
    /// qualifies, the new one is appended. With 1990 and 2005 present, adding 2000 lands between
    /// them and adding 2005 replaces the existing 2005.
    /// </summary>
    public void Add(XVYearBuiltDoc xvYearBuiltDoc)
    {
        XVYearBuiltDoc tempDoc = new XVYearBuiltDoc();
        int yearBuilt = xvYearBuiltDoc.YearBuilt;
        if (GetFirstChild(tempDoc))
        {
            do
            {
                int compared = tempDoc.YearBuilt.CompareTo(yearBuilt);
                if (compared == 0)
                {
                    AddChildBefore(tempDoc, xvYearBuiltDoc);
                    // Removal comes after insertion because tempDoc is the anchor that
                    // AddChildBefore needs.
                    RemoveChild(tempDoc);
                    return;
                }
                else if (compared > 0)
                {
                    AddChildBefore(tempDoc, xvYearBuiltDoc);
                    return;
                }
            } while (GetNextChild(tempDoc, tempDoc));
        }
        AppendChild(xvYearBuiltDoc);
    }

		/// <summary>
		/// Does nothing if no child has that year.
		/// </summary>
		public void Remove( int yearBuilt )
		{
			XVYearBuiltDoc doc = new XVYearBuiltDoc();
			if ( Get(yearBuilt, doc) )
			{
				Remove(doc);
			}
		}

		public void Remove( XVYearBuiltDoc doc )
		{
			RemoveChild(doc);
		}

		/// <summary>
		/// doc is both the cursor and the result. The walk returns false at the first larger year,
		/// so it relies on the ascending order kept by Add. On a miss doc is reset so it no longer
		/// refers to a child.
		/// </summary>
		public Boolean Get(int yearBuilt, XVYearBuiltDoc doc)
		{
			if ( this.GetFirst( doc ) )
			{
				do
				{
					int candidateYearBuilt =  doc.YearBuilt;
					int compared = candidateYearBuilt.CompareTo(yearBuilt);
					if (compared == 0)
					{
						return true;
					}

					if (compared > 0)
					{
						doc.ResetDoc();
						return false;
					}
				} while ( GetNext( doc, doc ) );

				doc.ResetDoc();
			}
			return false;
		}

		public Boolean GetNth( int n, XVYearBuiltDoc doc )
		{
			return GetNthChild( n, doc );
		}

		public Boolean GetFirst ( XVYearBuiltDoc doc )
		{
			return this.GetFirstChild( doc );
		}
		
		public Boolean GetNext ( XVYearBuiltDoc doc, XVYearBuiltDoc nextDoc )
		{
			return this.GetNextChild( doc, nextDoc );
		}
		
		public Boolean GetPrev ( XVYearBuiltDoc doc, XVYearBuiltDoc prevDoc )
		{
			return this.GetPrevChild( doc, prevDoc );
		}

		/// <summary>
		/// Counts direct children, one per distinct year when children are added only through Add.
		/// </summary>
		public Int32 Count { get { return GetChildCount(); } }

		#region Private Data
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "XV_YEAR_BUILTS" );
		#endregion
	}
}
