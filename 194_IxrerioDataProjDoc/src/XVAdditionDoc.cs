using System;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// XVAdditionDoc holds Xvera Additions
	/// </summary>
	[ClassCertified( NoMonetaryCalculations = true )]
	public class XVAdditionDoc : XactDoc
	{
		/// <summary>Constructor</summary>
		public XVAdditionDoc() : base( TAG_NAME )
		{
		}

		/// <summary>Constructor</summary>
		/// <param name="peer">the doc to clone</param>
		public XVAdditionDoc( XVAdditionDoc peer ) : base( peer )
		{
		}

		/// <summary>Constructor</summary>
		/// <param name="parent">Parent Doc</param>
		public XVAdditionDoc( XactDoc parent ) : base( parent, TAG_NAME )
		{
		}

		//
		// XactDoc implementation
		//

		/// <summary>Get the element tag from the attributes</summary>
		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}

		/// <summary>Assign the Data from the other Doc to this Doc</summary>
		/// <param name="peer">The peer doc</param>
		public void Assign( XVAdditionDoc peer )
		{
			base.Assign( peer );
		}

		//
		// Accessors
		//

		/// <summary>Additional Structure Name</summary>
		public String Name
		{
			get
			{
				return ReadString( ATTR_NAME );
			}

			set
			{
				Write( ATTR_NAME, value );
			}
		}

		/// <summary>Additional Structure Square Footage</summary>
		public int SF
		{
			get
			{
				return ReadInt( ATTR_SF );
			}

			set
			{
				Write( ATTR_SF, value );
			}
		}

		/// <summary>Square Footage as a percent of Main Square Footage</summary>
		public int SFPercent
		{
			// SFPercent is stored alongside SF and is not worked out from it here, so the two
			// values can disagree.
			get
			{
				return ReadInt( ATTR_SFPERCENT );
			}

			set
			{
				Write( ATTR_SFPERCENT, value );
			}
		}

		/// <summary>Year</summary>
		public int Year
		{
			get
			{
				return ReadInt( ATTR_YEAR );
			}

			set
			{
				Write( ATTR_YEAR, value );
			}
		}

		/// <summary>Profile</summary>
		public String Profile
		{
			get
			{
				return ReadString( ATTR_PROFILE );
			}

			set
			{
				Write( ATTR_PROFILE, value );
			}
		}

		//
		// Constants
		//

		/// <summary>XvAdditionDoc XML tag</summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "XV_ADDITION" );

		/// <summary>Name XML tag</summary>
		private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag( "name" );

		/// <summary>Square Footage XML tag</summary>
		private static readonly XMLTag ATTR_SF = XMLTagStrings.GetTag( "sf" );

		/// <summary>Square Footage Percent XML tag</summary>
		private static readonly XMLTag ATTR_SFPERCENT = XMLTagStrings.GetTag( "sfPercent" );

		/// <summary>Year XML tag</summary>
		private static readonly XMLTag ATTR_YEAR = XMLTagStrings.GetTag( "year" );

		/// <summary>name Profile XML tag</summary>
		private static readonly XMLTag ATTR_PROFILE = XMLTagStrings.GetTag( "profile" );
	}
}
