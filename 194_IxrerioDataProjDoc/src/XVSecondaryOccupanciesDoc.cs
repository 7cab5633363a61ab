/*
 * Holds a tree of secondary occupancies: this element lists XVSecondaryOccupancyDoc children, and
 * each child can carry its own nested list through AdditionalOccupanciesUses. Get and GetCount
 * walk the whole tree depth-first in pre-order, giving every occupancy at every level a running
 * number. GetByNth walks in the same order but matches each occupancy's Number value instead of
 * its position. The other members pass straight to the base class's child navigation and see only
 * direct children.
 */
using System;
using Core.Sys;
using Ixrerio.Data;

namespace Ixrerio.Data.ProjDoc 
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class XVSecondaryOccupanciesDoc : XactDoc
	{
		public XVSecondaryOccupanciesDoc() : base(XVSecondaryOccupanciesDoc.TAG_NAME) { } 
		public XVSecondaryOccupanciesDoc([NotNull] XVSecondaryOccupanciesDoc peer) : base(peer) { }
		public XVSecondaryOccupanciesDoc([NotNull] XactDoc parent) : base(parent, XVSecondaryOccupanciesDoc.TAG_NAME) { }		//to be used only if peer is known not be null
		
		protected override XMLTag EleTag { get { return XVSecondaryOccupanciesDoc.TAG_NAME; } }

		public void Add ( [NotNull] XVSecondaryOccupancyDoc doc )
		{
			this.AppendChild(doc);
		}

		public void Assign( [NotNull] XVSecondaryOccupanciesDoc peer )
		{
			base.Assign(peer);
		}

		/// <summary>
		/// The index is zero-based over the whole tree in pre-order. docCount starts at -1 so the
		/// first increment numbers the first child 0. For example, with children A (nested A1, A2)
		/// and B, index 0 gives A, 1 gives A1, 2 gives A2 and 3 gives B. On a hit, doc is filled
		/// through CloneReferenceFrom; an index past the end returns false.
		/// </summary>
		public Boolean Get( int index, XVSecondaryOccupancyDoc doc )
		{
			Int32 docCount = -1;
			return XVSecondaryOccupanciesDoc.GetRecursively( index, ref docCount, this, ref doc);
		}


		/// <summary>
		/// docCount is passed by ref through every level, so numbering carries into nested lists
		/// and back out. The first match returns true at once and stops the whole walk.
		/// </summary>
		private static bool GetRecursively( int index, ref Int32 docCount, [NotNull] XVSecondaryOccupanciesDoc secondaryOccupancies, 
			[NotNull] ref XVSecondaryOccupancyDoc doc )
		{
		  // One cursor per level is advanced in place by GetNext(tempDoc, tempDoc).
		  XVSecondaryOccupancyDoc tempDoc = new XVSecondaryOccupancyDoc();
		  if ( secondaryOccupancies.GetFirst(tempDoc) )
		  {
		    do
		    {
		      checked { ++docCount; }
		      if ( index == docCount )
		      {
		        doc.CloneReferenceFrom(tempDoc);
		        return true;
		      }
		      else
		      {
		        // The nested list is searched before moving to the next sibling, so nested
		        // occupancies are numbered right after their parent.
		        XVSecondaryOccupanciesDoc nestedSecondaryOccupanciesDoc = tempDoc.AdditionalOccupanciesUses;
		        if ( XVSecondaryOccupanciesDoc.GetRecursively(index, ref docCount, nestedSecondaryOccupanciesDoc, ref doc) )
		        {
		          return true;
		        }
		      }
		    } while ( secondaryOccupancies.GetNext( tempDoc, tempDoc ) );
		  }

		  return false;
		}

		//As compared to Get, this one searches on doc.Number property and not value of n. 
		public Boolean GetByNth( int n, XVSecondaryOccupancyDoc doc )
		{
		  return XVSecondaryOccupanciesDoc.GetByNthRecursively(n, this, ref doc);
		}

		/// <summary>
		/// Uses the same pre-order walk as GetRecursively. If two occupancies share a Number, the
		/// first one met wins.
		/// </summary>
		private static bool GetByNthRecursively(int n, [NotNull] XVSecondaryOccupanciesDoc secondaryOccupancies, 
			[NotNull] ref XVSecondaryOccupancyDoc doc )
		{
		  XVSecondaryOccupancyDoc tempDoc = new XVSecondaryOccupancyDoc();
		  if ( secondaryOccupancies.GetFirst(tempDoc) )
		  {
		    do
		    {
		      if ( n == tempDoc.Number )
		      {
		        doc.CloneReferenceFrom(tempDoc);
		        return true;
		      }
		      else
		      {
		        XVSecondaryOccupanciesDoc nestedSecondaryOccupanciesDoc = tempDoc.AdditionalOccupanciesUses;
		        if ( XVSecondaryOccupanciesDoc.GetByNthRecursively(n, nestedSecondaryOccupanciesDoc, ref doc) )
		        {
		          return true;
		        }
		      }
		    } while ( secondaryOccupancies.GetNext( tempDoc, tempDoc ) );
		  }

		  return false;
		}

		public Int32 GetCount()
		{
			// Reuses the walk with index -1. docCount starts at 0 and only grows, so it never
			// matches and the walk visits everything. The result is the total over all levels, not
			// the direct child count.
			XVSecondaryOccupancyDoc doc = new XVSecondaryOccupancyDoc();
			Int32 docCount = 0;
			XVSecondaryOccupanciesDoc.GetRecursively( -1, ref docCount, this, ref doc);
			return docCount;
		}
		
		public Boolean GetFirst( [NotNull] XVSecondaryOccupancyDoc doc )
		{
			return this.GetFirstChild(doc);
		}

		public Boolean GetNext( [NotNull] XVSecondaryOccupancyDoc doc, [NotNull] XVSecondaryOccupancyDoc nextDoc )
		{
			return this.GetNextChild(doc, nextDoc);
		}

		/// <summary>
		/// Unlike Get, this counts direct children only.
		/// </summary>
		public Boolean GetNth( int n, [NotNull] XVSecondaryOccupancyDoc doc )
		{
			return this.GetNthChild( n, doc );
		}

		public Boolean GetPrev( [NotNull] XVSecondaryOccupancyDoc doc, [NotNull] XVSecondaryOccupancyDoc prevDoc )
		{
			return this.GetPrevChild(doc, prevDoc);
		}

		public void AddChildAfter( [NotNull] XVSecondaryOccupancyDoc afterDoc, [NotNull] XVSecondaryOccupancyDoc doc )
		{
			base.AddChildAfter(afterDoc, doc);
		}

		public void AddChildBefore( [NotNull] XVSecondaryOccupancyDoc beforeDoc, [NotNull] XVSecondaryOccupancyDoc doc )
		{
			base.AddChildBefore(beforeDoc, doc);
		}

		public void Remove( XVSecondaryOccupancyDoc doc )
		{
			RemoveChild(doc);
		}

		public void RemoveAll()
		{
			RemoveAllChildren();
		}

		#region Private Data
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "XV_SECONDARY_OCCUPANCIES" );
		#endregion
	}
}
