/*
 * Holds one network address entry as a NetAddress element with type, name and code attributes,
 * read and written through the XactDoc helpers. The NAG constants give the three-letter codes for
 * member kinds such as contact, company, user or group. Nothing here checks that Type holds one of
 * them.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.SystemDoc
{
	/// <summary>
	/// The NetAddressDoc is the element to declare the owner who is allowed to view the information.
	/// </summary>
	[ Core.Sys.ClassCertified( NoMonetaryCalculations=true ) ]
	public class NetAddressDoc : Core.Sys.XactDoc
	{
		//
		// Element
		//
		private static readonly XMLTag					TAG_NAME			= XMLTagStrings.GetTag( "NetAddress" );
		
		//
		// Attributes
		//
		private static readonly XMLTag					ATTR_TYPE			= XMLTagStrings.GetTag( "type" );
		private static readonly XMLTag					ATTR_NAME			= XMLTagStrings.GetTag( "name" );
		private static readonly XMLTag					ATTR_CODE			= XMLTagStrings.GetTag( "code" );

		/// <summary>
		/// NetAddressesDoc matches entries on Type and Name together, so the same Name can appear
		/// once for each of these types.
		/// </summary>
		public const string								NAG_CONTACT_MEM_TYPE		= "CNT";
		public const string								NAG_CLAIM_REP_MEM_TYPE		= "CLM";
		public const string								NAG_COMPANY_MEM_TYPE		= "CMP";
		public const string								NAG_REFERENCE_MEM_TYPE		= "REF";
		public const string								NAG_CONTRACTOR_MEM_TYPE		= "CTR";
		public const string								NAG_AGENCY_MEM_TYPE			= "AGN";
		public const string								NAG_USER_MEM_TYPE			= "USR";
		public const string								NAG_GROUP_MEM_TYPE			= "GRP";

		//
		// Construction
		//
		public NetAddressDoc() : base( TAG_NAME )
		{
		}
		public NetAddressDoc( NetAddressDoc peer ) : base( peer )
		{
		}
		public NetAddressDoc( Core.Sys.XactDoc parent ) : base( parent, TAG_NAME )
		{
		}
		/// <summary>
		/// Fixes the element name to NetAddress whichever constructor built the object.
		/// </summary>
		protected override XMLTag EleTag
		{
			get { return TAG_NAME; }
		}

		//
		// Network Address Identification
		//
		//<type>
		public string Type
		{
			get { return ReadString( ATTR_TYPE ); }
			set { Write( ATTR_TYPE, value ); }
		}
		//<name>
		public string Name
		{
			get { return ReadString( ATTR_NAME ); }
			set { Write( ATTR_NAME, value ); }
		}
		//<code>
		public string Code
		{
			get { return ReadString( ATTR_CODE ); }
			set { Write( ATTR_CODE, value ); }
		}

		//
		// Methods
		//
		public void Assign( NetAddressDoc peer )
		{
			base.Assign( peer );
		}
	}
}
