/*
 * Wraps a PAGE_STATES element that holds five integer values, each read with ReadInt and written
 * with Write under its own attribute tag from the Definitions region. The parameterless and parent
 * constructors and EleTag all use the same TAG_NAME.
 */
using Core.Sys;

namespace Ixrerio.Data.WorkOrderDoc 
{
	#region PageStatesDoc

	[ClassCertified(NoMonetaryCalculations=true)]
	public class PageStatesDoc : XactDoc  
	{
		#region Constructors

		public PageStatesDoc()
			:base(TAG_NAME)
		{}

		/// <summary>
		/// Builds from an existing PageStatesDoc by passing it straight to the base, so no tag is
		/// given here.
		/// </summary>
		public PageStatesDoc( PageStatesDoc peer ) 
			: base( peer )
		{}
		
		public PageStatesDoc( XactDoc parent )
			: base( parent, TAG_NAME )
		{}

		protected override XMLTag EleTag { get { return TAG_NAME; } }
		
		#endregion

		#region Properties
		
		public int Setup{
			get { return ReadInt( ATTR_SETUP ); }
			set { Write( ATTR_SETUP, value ); }
		}

		/// <summary>
		/// Stored under the estAttrib tag, so the property name and the attribute name differ.
		/// </summary>
		public int Attrib{
			get { return ReadInt( ATTR_EST_ATTRIB ); }
			set { Write( ATTR_EST_ATTRIB, value ); }
		}

		public int Notes{
			get { return ReadInt( ATTR_NOTES ); }
			set { Write( ATTR_NOTES, value ); }
		}

		public int Items{
			get { return ReadInt( ATTR_ITEMS ); }
			set { Write( ATTR_ITEMS, value ); }
		}

		public int Print{
			get { return ReadInt( ATTR_PRINT ); }
			set { Write( ATTR_PRINT, value ); }
		}

		#endregion

		#region Definitions

		/// <summary>
		/// Each tag is looked up once when the type initializes and is shared by every instance.
		/// </summary>
		internal static readonly XMLTag TAG_NAME			= XMLTagStrings.GetTag( "PAGE_STATES" );
		internal static readonly XMLTag ATTR_SETUP			= XMLTagStrings.GetTag( "setup" );
		internal static readonly XMLTag ATTR_EST_ATTRIB		= XMLTagStrings.GetTag( "estAttrib" );
		internal static readonly XMLTag ATTR_NOTES			= XMLTagStrings.GetTag( "notes" );
		internal static readonly XMLTag ATTR_ITEMS			= XMLTagStrings.GetTag( "items" );
		internal static readonly XMLTag ATTR_PRINT			= XMLTagStrings.GetTag( "print" );
		#endregion


	}

	#endregion

}
