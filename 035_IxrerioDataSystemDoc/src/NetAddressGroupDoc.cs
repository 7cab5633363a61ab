/*
 * Represents a named group element with public, name, description and user attributes, plus a
 * child NetAddressesDoc list. The list wrapper is created on the first access to NetAddresses and
 * then cached. Assigning to NetAddresses copies the given list into that wrapper.
 * DestroySubElements drops the cache so that a later read builds a new wrapper.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.SystemDoc
{
	/// <summary>
	/// The NetAddressGroupDoc is comprised of one or more NetAddressDoc.  Users are
	/// authorized to view their own NetAddressGroups or information tagged in one
	/// or more NetAddressGroups.
	/// </summary>
	[ Core.Sys.ClassCertified( NoMonetaryCalculations=true ) ]
	public class NetAddressGroupDoc : Core.Sys.XactDoc
	{
		//
		// Element
		//
		private static readonly XMLTag				TAG_NAME			= XMLTagStrings.GetTag( "NetAddressGroup" );
		
		//
		// Attributes
		//
		private static readonly XMLTag				ATTR_PUBLIC			= XMLTagStrings.GetTag( "public" );
		private static readonly XMLTag				ATTR_NAME			= XMLTagStrings.GetTag( "name" );
		private static readonly XMLTag				ATTR_DESC			= XMLTagStrings.GetTag( "desc" );
		private static readonly XMLTag				ATTR_USER			= XMLTagStrings.GetTag( "user" );

		//
		// SubDocuments
		//
		private NetAddressesDoc						_addresses		= null;

		//
		// Construction
		//
		public NetAddressGroupDoc() : base( TAG_NAME )
		{
		}
		public NetAddressGroupDoc( NetAddressGroupDoc peer ) : base( peer )
		{
		}
		public NetAddressGroupDoc( Core.Sys.XactDoc parent ) : base( parent, TAG_NAME )
		{
		}
		protected override XMLTag EleTag
		{
			get { return TAG_NAME; }
		}

		//
		// Network Access Type
		//
		//<public>
		public bool Public
		{
			get { return ReadBool( ATTR_PUBLIC ); }
			set { Write( ATTR_PUBLIC, value ); }
		}
		//<name>
		public string Name
		{
			get { return ReadString( ATTR_NAME ); }
			set { Write( ATTR_NAME, value ); }
		}
		//<desc>
		public string Description
		{
			get { return ReadString( ATTR_DESC ); }
			set { Write( ATTR_DESC, value ); }
		}
		//<user>
		public string User
		{
			get { return ReadString( ATTR_USER ); }
			set { Write( ATTR_USER, value ); }
		}
		//
		//<NetAddresses>
		//
		public NetAddressesDoc NetAddresses
		{
			// Creates the list with this group as its parent, so entries added through it belong
			// to this element.
			get
			{
				if ( _addresses == null )
					_addresses = new NetAddressesDoc( this );
				return _addresses;
			}
			set
			{
				// Copies into the existing list instead of swapping the reference, so earlier
				// holders of the wrapper see the new entries.
				NetAddresses.Assign( value );
			}
		}
		//
		// Methods
		//
		public void Assign( NetAddressGroupDoc peer )
		{
			base.Assign( peer );
		}
		protected override void DestroySubElements()
		{
			_addresses = null;
		}
	}
}
