/*
 * Keeps a list of NetAddressDoc children keyed by the pair of Type and Name. Add first removes any
 * entry with the same pair, so each pair appears at most once when all additions go through Add.
 * Lookups walk the children with GetFirst and GetNext, each step reading a child into a new
 * NetAddressDoc.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.SystemDoc
{
	/// <summary>
	/// The NetAddressesDoc is a list of one or more NetAddressDoc objects.
	/// </summary>
	[ Core.Sys.ClassCertified( NoMonetaryCalculations=true ) ]
	public class NetAddressesDoc : Core.Sys.XactDoc
	{
		//
		// Element
		//
		private static readonly XMLTag				TAG_NAME			= XMLTagStrings.GetTag( "NetAddressesDoc" );
		
		//
		// Construction
		//
		public NetAddressesDoc() : base( TAG_NAME )
		{
		}
		public NetAddressesDoc( NetAddressesDoc peer ) : base( peer )
		{
		}
		public NetAddressesDoc( Core.Sys.XactDoc parent ) : base( parent, TAG_NAME )
		{
		}
		protected override XMLTag EleTag
		{
			get { return TAG_NAME; }
		}

		public int Count
		{
			get
			{
				return GetChildCount();
			}
		}
		public void Assign( NetAddressesDoc peer )
		{
			base.Assign( peer );
		}
		public void Add( NetAddressDoc doc )
		{
			// Replaces instead of duplicating: adding type "USR" with name "A" when that pair
			// exists removes the old child and appends the new one at the end, which changes the
			// order.
			Remove( doc.Type, doc.Name );
			AppendChild( doc );
		}
		public void Remove( string type, string name )
		{
			NetAddressDoc doc;
			if ( Get( type, name, out doc ) )
				Remove( doc );
		}
		public void Remove( NetAddressDoc doc )
		{
			RemoveChild( doc, null );
		}
		public bool Get( string type, string name, out NetAddressDoc doc )
		{
			if ( GetFirst( out doc  ) )
			{
				do
				{
					// Exact, case-sensitive comparison on both fields; a null Type or Name matches
					// only null.
					if ( doc.Type == type && doc.Name == name )
						return true;
				} while ( GetNext( ref doc));
			}
			return false;
		}
		/// <summary>
		/// Returns null when n does not select a child.
		/// </summary>
		public NetAddressDoc this[ int n ]
		{
			get
			{
				NetAddressDoc doc = new NetAddressDoc();
				if ( GetNthChild( n, doc ) )
					return doc;
				return null;
			}
		}

		public bool GetFirst( out NetAddressDoc doc )
		{
			NetAddressDoc temp = new NetAddressDoc();
			if ( GetFirstChild( temp ) )
			{
				doc = temp;
				return true;
			}
			doc = null;
			return false;
		}
		public bool GetNext( NetAddressDoc doc, out NetAddressDoc nextDoc )
		{
			NetAddressDoc temp = new NetAddressDoc();
			if ( GetNextChild( doc, temp ) )
			{
				nextDoc = temp;
				return true;
			}
			nextDoc = null;
			return false;
		}
		/// <summary>
		/// Moves doc to the next child, or to null at the end, which ends the do-while loop in Get.
		/// </summary>
		public bool GetNext( ref NetAddressDoc doc )
		{
			return GetNext( doc, out doc );
		}
	}
}
