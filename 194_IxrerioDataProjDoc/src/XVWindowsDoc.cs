/*
 * Container XV_WINDOWS of XVWindowDoc children, with array-style navigation overloads and several
 * queries. Each query walks the direct children with one reused cursor and compares attributes
 * with string ==, which is ordinal and case-sensitive. GetMaterialTypeSizeFeatures sums the Count
 * of every match, while the *Exists methods stop at the first hit. The XMLTag constructors let
 * this class wrap an element under another tag.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class XVWindowsDoc : XactDoc
	{
		public XVWindowsDoc() : base(XVWindowsDoc.TAG_NAME) { } 
		public XVWindowsDoc (XMLTag tag ) : base (tag) { }
		public XVWindowsDoc (XVWindowsDoc peer) : base (peer) { }
		public XVWindowsDoc(XactDoc parent) : base(parent, XVWindowsDoc.TAG_NAME) { }		//to be used only if peer is known not be null
		public XVWindowsDoc(XactDoc parent, XMLTag tag) : base(parent, tag) { }		
		
		protected override XMLTag EleTag { get { return XVWindowsDoc.TAG_NAME; } }

		public void Assign( XVWindowsDoc peer )
		{
			base.Assign(peer);
		}

		#region Array interface
		public void Add ( XVWindowDoc doc )				{ this.AppendChild( doc ); }
		public Int32 GetCount ()										{ return base.GetChildCount(); }

    public Boolean GetFirst ( XVWindowDoc doc )     { return base.GetFirstChild( doc ); }
    /// <summary>
    /// Allocates a new XVWindowDoc, so the caller gets a fresh object. On failure doc is null.
    /// </summary>
    public Boolean GetFirst ( out XVWindowDoc doc ) { XVWindowDoc document = new XVWindowDoc(); if ( base.GetFirstChild( document ) ) { doc = document; return true; } doc = null; return false; }
    public Boolean GetNext ( XVWindowDoc doc, XVWindowDoc nextDoc )
    {
      return base.GetNextChild( doc, nextDoc );
    }

    public Boolean GetNext ( XVWindowDoc doc, out XVWindowDoc nextDoc ) 
    { XVWindowDoc document = new XVWindowDoc(); 
      if ( base.GetNextChild( doc, document ) ) 
      { 
        nextDoc = document; return true; 
      } 
      nextDoc = null;
      return false; 
    }
    /// <summary>
    /// Passes the same variable as the current doc and as the out target. The current reference is
    /// read before the out is assigned, so the variable moves to the next child, or becomes null at
    /// the end.
    /// </summary>
    public Boolean GetNext ( ref XVWindowDoc doc ) { return this.GetNext( doc, out doc ); }

    public Boolean GetNth ( int n, XVWindowDoc doc ) { return base.GetNthChild( n, doc ); }
    /// <summary>
    /// Position-based like GetNth; the ref is never reassigned. Unlike
    /// XVSecondaryOccupanciesDoc.GetByNth, it does not match a Number.
    /// </summary>
    public Boolean GetByNth ( int n, ref XVWindowDoc doc ) { return base.GetNthChild( n, doc ); }

    public Boolean GetPrev ( XVWindowDoc doc, XVWindowDoc prevDoc )
    {
      return base.GetPrevChild( doc, prevDoc );
    }

    public Boolean GetPrev ( XVWindowDoc doc, out XVWindowDoc prevDoc ) 
    { 
      XVWindowDoc document = new XVWindowDoc(); 
      if ( base.GetPrevChild( doc, document ) ) 
      { 
        prevDoc = document; 
        return true; 
      } 
      prevDoc = null;
      return false; 
    }
    public Boolean GetPrev ( ref XVWindowDoc doc ) { return this.GetPrev( doc, out doc ); }

    /// <summary>
    /// Same value as GetCount: direct children only.
    /// </summary>
    public Int32 Count { get { return base.GetChildCount(); } }
		public void Remove ( XVWindowDoc doc )                   { base.RemoveChild( doc ); }
    public void RemoveAll ()                                { base.RemoveAllChildren(); }
		#endregion Array interface
		
		/// <summary>
		/// Example: window 1 has vinyl/slider/3x4, features "grid,tint" and Count 2; window 2 has
		/// vinyl/slider/3x4, "tint" and Count 3. Feature "grid" returns 2, and feature "" returns 5
		/// because an empty feature matches every window. The checked sum throws OverflowException
		/// when it exceeds Int32.
		/// </summary>
		public Int32 GetMaterialTypeSizeFeatures( String material, String type, String size, String feature )
		{
		  Int32 windowCount = 0;
		  XVWindowDoc windowDoc = new XVWindowDoc();
		  if ( this.GetFirst( windowDoc ) )
		  {
		    do
		    {
		      // Compares the code attributes only, not the Desc attributes.
		      if ( windowDoc.Material == material 
		          && windowDoc.Type == type
		          && windowDoc.Size == size
		          && ContainsFeature( windowDoc, feature ) )
		      {
		        Int32 docCount = windowDoc.Count;
		        checked { windowCount += docCount; }
		      }
		    } while ( this.GetNext( windowDoc, windowDoc ) );
		  }

		  return windowCount;
		}
		
		/// <summary>
		/// Compares Material codes only; MaterialDesc is not consulted.
		/// </summary>
		public Boolean WindowMaterialExists( String material )
		{
		  Boolean materialAvailable = false;

		  XVWindowDoc windowDoc = new XVWindowDoc();
		  if ( this.GetFirst( windowDoc ) )
		  {
		    do
		    {
		      if ( windowDoc.Material == material )
		      {
		        materialAvailable = true;
		        break;
		      }
		    } while ( this.GetNext( windowDoc, windowDoc ) );
		  }
		  
		  return materialAvailable;
		}

		public Boolean WindowTypeExists( String type )
		{
			Boolean typeAvailable = false;
		  
			XVWindowDoc windowDoc = new XVWindowDoc();
		  if ( this.GetFirst( windowDoc ) )
		  {
		    do
		    {
		      if ( windowDoc.Type == type )
		      {
		        typeAvailable = true;
		        break;
		      }
		    } while ( this.GetNext( windowDoc, windowDoc ) );
		  }
		  
		  return typeAvailable;
		}
		
		public Boolean WindowSizeExists( String size )
		{
			Boolean sizeAvailable = false;
			
		  XVWindowDoc windowDoc = new XVWindowDoc();
		  if ( this.GetFirst( windowDoc ) )
		  {
		    do
		    {
		      if ( windowDoc.Size == size )
		      {
		        sizeAvailable = true;
		        break;
		      }
		    } while ( this.GetNext( windowDoc, windowDoc ) );
		  }
		  
		  return sizeAvailable;
		}
		
		public Boolean WindowFeatureExists( String feature )
		{
			Boolean featureAvailable = false;
			
		  XVWindowDoc windowDoc = new XVWindowDoc();
		  if ( this.GetFirst( windowDoc ) )
		  {
		    do
		    {
		      if ( ContainsFeature( windowDoc, feature ) )
		      {
		        featureAvailable = true;
		        break;
		      }
		    } while ( this.GetNext( windowDoc, windowDoc ) );
		  }
		  
		  return featureAvailable;
		}
		
		/// <summary>
		/// The empty feature acts as a wildcard. A null feature throws at .Length.
		/// </summary>
		private static Boolean ContainsFeature( XVWindowDoc doc, String feature )
		{
			if ( feature.Length == 0 )
			{
				return true;
			}
			
			Boolean isPresent = false;
			// Each split entry must equal the feature exactly, so " tint" with a leading space
			// does not match "tint".
			foreach ( String f in doc.Features )
			{
				if ( f == feature )
				{
					isPresent = true;
					break;
				}
			}
			return isPresent;
		}
		
		#region Private Data
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "XV_WINDOWS" );
		#endregion
	}
}
