/*
 * Stores a fence's construction options as two attributes on a FENCE_CONSTRUCTION XML element,
 * built on the XactDoc base class and exposed through IFenceConstrOpts. DoConversion upgrades data
 * older than version 3 by replacing an integer fencing type with the code returned by
 * MacroDoc.GetNewFramingCode.
 */
using Core.Data;
using Core.Sys;
using Core.Interface.ITables;
using Sketch.Interface;
using Sketch.CoreInterface;
using Sketch.CoreEnumerations;

namespace Ixrerio.Data.ProjDoc
{
	[ClassCertified( NoMonetaryCalculations = true )]
	public class MacroFenceConstructionDoc : XactDoc, IFenceConstrOpts
	{
        // Attributes
        internal static readonly XMLTag ATTR_FENCE_CONSTRUCTION = XMLTagStrings.GetTag( "fenceConstruction" );
        internal static readonly XMLTag ATTR_FENCING_TYPE       = XMLTagStrings.GetTag( "fencingType"       );

        // Element tag
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("FENCE_CONSTRUCTION");

        /// <summary>
        /// Default constructor
        /// </summary>
        public MacroFenceConstructionDoc()
			: base( TAG_NAME )
		{
		}

		// Copy constructor
		public MacroFenceConstructionDoc( MacroFenceConstructionDoc peer )
			: base( peer )
		{
		}

		/// <summary>
		/// Creates the element under the given parent document.
		/// </summary>
		/// <param name="parent"></param>
		public MacroFenceConstructionDoc( XactDoc parent )
			: base( parent, TAG_NAME )
		{
		}

		protected override XMLTag EleTag { get { return TAG_NAME; } }

		/// <summary>
		/// Returns the element's tag as a string by looking up the name of EleTag, which is
		/// FENCE_CONSTRUCTION.
		/// </summary>
		public string GetEleTag() { return XMLTagStrings.GetTagName( EleTag ); }

		public FenceConstructionID FenceConstruction    { get { return (FenceConstructionID) ReadInt   ( ATTR_FENCE_CONSTRUCTION );} set { Write( ATTR_FENCE_CONSTRUCTION , (int)value      );} }
		public string FencingType                      { get { return                       ReadString( ATTR_FENCING_TYPE       );} set { Write( ATTR_FENCING_TYPE       , value           );} }

		public void DoConversion( int dataVersion )
		{
			// As with the deck element, only data older than version 3 is converted. For example,
			// version 2 data gets its fencing type rewritten, while version 3 data is left as
			// loaded.
			if( dataVersion < 3 )
			{
				int intValue;

				// The attribute is rewritten only when its current value yields an integer;
				// otherwise it is left unchanged.
				if( MacroDoc.GetOldAttributeInt( FencingType, out intValue ) )
				{
					FencingType = MacroDoc.GetNewFramingCode( intValue );
				}
			}
		}
	}
}
