/*
 * Stores a deck's construction options as attributes on a DECK_CONSTRUCTION XML element, built on
 * the XactDoc base class and exposed through IDeckConstrOpts. Each typed property goes straight to
 * the base ReadInt, ReadString, ReadDouble or ReadBool helpers and to Write, so the element's
 * attributes are the only state and nothing is cached between calls. DoConversion upgrades data
 * older than version 3. In that data, material types were stored as integer IDs; it rewrites each
 * one as the persist name of the matching data-driven item. It takes the version number of the
 * loaded data and changes the attributes in place.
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
	public class MacroDeckConstructionDoc : XactDoc, IDeckConstrOpts
	{
		// Attributes
		internal static readonly XMLTag ATTR_BEAM_FRAMING            = XMLTagStrings.GetTag( "beamFraming"           );
		/// <summary>
		/// Each tag names one XML attribute of the element and is used by exactly one property
		/// below, so changing a tag string changes which attribute existing saved data is read
		/// from.
		/// </summary>
		internal static readonly XMLTag ATTR_BEAM_SPACING            = XMLTagStrings.GetTag( "beamSpacing"           );
		internal static readonly XMLTag ATTR_BEAM_TYPE               = XMLTagStrings.GetTag( "beamType"              );
		internal static readonly XMLTag ATTR_DECK_CONSTRUCTION       = XMLTagStrings.GetTag( "deckConstruction"      );
		internal static readonly XMLTag ATTR_DECK_END_BOARD_FRAMING  = XMLTagStrings.GetTag( "deckEndBoardFraming"   );
		internal static readonly XMLTag ATTR_DECK_FOOTING_CONST      = XMLTagStrings.GetTag( "deckFootingConst"      );
		internal static readonly XMLTag ATTR_DECK_HOLE_FRAMING       = XMLTagStrings.GetTag( "deckHoleFraming"       );
		internal static readonly XMLTag ATTR_DECK_POST_SPACING       = XMLTagStrings.GetTag( "deckPostSpacing"       );
		internal static readonly XMLTag ATTR_FACING_BOARD_TYPE       = XMLTagStrings.GetTag( "facingBoardType"       );
		internal static readonly XMLTag ATTR_FOOTING_DEPTH           = XMLTagStrings.GetTag( "footingDepth"          );
		internal static readonly XMLTag ATTR_FOOTING_DIAMETER        = XMLTagStrings.GetTag( "footingDiameter"       );
		internal static readonly XMLTag ATTR_FOOTING_TYPE            = XMLTagStrings.GetTag( "footingType"           );
		internal static readonly XMLTag ATTR_JOIST_SPACING           = XMLTagStrings.GetTag( "joistSpacing"          );
		internal static readonly XMLTag ATTR_JOIST_TYPE              = XMLTagStrings.GetTag( "joistType"             );
		internal static readonly XMLTag ATTR_LEDGER_BOLT_SPACING     = XMLTagStrings.GetTag( "ledgerBoltSpacing"     );
		internal static readonly XMLTag ATTR_NUM_BEAM_MEMBERS        = XMLTagStrings.GetTag( "numBeamMembers"        );
		internal static readonly XMLTag ATTR_NUM_FOOTINGS            = XMLTagStrings.GetTag( "numFootings"           );
		internal static readonly XMLTag ATTR_NUM_POSTS               = XMLTagStrings.GetTag( "numPosts"              );
		internal static readonly XMLTag ATTR_PLANKING_ANGLE          = XMLTagStrings.GetTag( "plankingAngle"         );
		internal static readonly XMLTag ATTR_PLANKING_SPACING_DIST   = XMLTagStrings.GetTag( "plankingSpacingDist"   );
		internal static readonly XMLTag ATTR_PLANKING_TYPE           = XMLTagStrings.GetTag( "plankingType"          );
		internal static readonly XMLTag ATTR_POST_DEPTH              = XMLTagStrings.GetTag( "postDepth"             );
		internal static readonly XMLTag ATTR_POST_TYPE               = XMLTagStrings.GetTag( "postType"              );
		internal static readonly XMLTag ATTR_RAIL_BALUSTER_SPACING   = XMLTagStrings.GetTag( "railBalusterSpacing"   );
		internal static readonly XMLTag ATTR_RAIL_BALUSTER_TYPE      = XMLTagStrings.GetTag( "railBalusterType"      );
		internal static readonly XMLTag ATTR_RAIL_CAP_TYPE           = XMLTagStrings.GetTag( "railCapType"           );
		internal static readonly XMLTag ATTR_RAIL_CONSTRUCTION       = XMLTagStrings.GetTag( "railConstruction"      );
		internal static readonly XMLTag ATTR_RAIL_HANDRAIL_TYPE      = XMLTagStrings.GetTag( "railHandrailType"      );
		internal static readonly XMLTag ATTR_RAIL_HEIGHT             = XMLTagStrings.GetTag( "railHeight"            );
		internal static readonly XMLTag ATTR_RAIL_POST_SPACING       = XMLTagStrings.GetTag( "railPostSpacing"       );
		internal static readonly XMLTag ATTR_RAIL_POST_TYPE          = XMLTagStrings.GetTag( "railPostType"          );
		internal static readonly XMLTag ATTR_RAIL_SHOE_HEIGHT        = XMLTagStrings.GetTag( "railShoeHeight"        );
		internal static readonly XMLTag ATTR_RAIL_SHOE_TYPE          = XMLTagStrings.GetTag( "railShoeType"          );
		internal static readonly XMLTag ATTR_USE_DECK_POST_AUTO_PLACE= XMLTagStrings.GetTag( "useDeckPostAutoPlace" );
		internal static readonly XMLTag ATTR_USE_FOOTING_COUNT_METHOD= XMLTagStrings.GetTag( "useFootingCountMethod" );

		// Element tag
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "DECK_CONSTRUCTION" );

		/// <summary>
		/// Default constructor
		/// </summary>
		public MacroDeckConstructionDoc()
			: base( TAG_NAME )
		{
		}

		// Copy constructor
		public MacroDeckConstructionDoc( MacroDeckConstructionDoc peer )
			: base( peer )
		{
		}

		/// <summary>
		/// Creates the element under the given parent document.
		/// </summary>
		/// <param name="parent"></param>
		public MacroDeckConstructionDoc( XactDoc parent )
			: base( parent, TAG_NAME )
		{
		}

		/// <summary>
		/// Gives the base class the same DECK_CONSTRUCTION tag that the default and parent
		/// constructors pass in; the copy constructor passes only the peer and relies on the base
		/// to take it from there.
		/// </summary>
		protected override XMLTag EleTag { get { return TAG_NAME; } }

		/// <summary>
		/// Rewrites old integer material IDs as persist names, one attribute at a time. It uses the
		/// property getters to read each stored value and the setters to write the new one, so
		/// after a successful pass every string-typed material property holds a name or an empty
		/// string.
		/// </summary>
		public void DoConversion( int dataVersion )
		{
			// Only data saved under versions 0 to 2 is converted. For example, dataVersion 2 runs
			// every block below, while 3 or higher returns without touching any attribute.
			if( dataVersion < 3 )
			{
				// Every lookup below receives this null translator, so the static item tables are
				// searched without any sketch core state.
				ISketchTranslator dummyCoreState = null;
				int intValue;

				// The block runs only when GetOldAttributeInt returns true and places the old
				// numeric value in intValue. When it returns false, the attribute keeps the value
				// it was read with.
				if( MacroDoc.GetOldAttributeInt( BeamType, out intValue ) )
				{
					// The stored integer is cast to FRAME_MATERIAL_ID for the lookup. The blocks
					// for facing boards, joists, planking, posts and all railing parts use this
					// same enum too.
					SKDDItem skddItem = DataDrivenMethods.GetStaticItem(
						(FRAME_MATERIAL_ID)intValue, null, false, false, dummyCoreState );

					// If the ID matches no static item, the lookup yields null and the attribute
					// is overwritten with an empty string. The old number is therefore lost rather
					// than kept.
					BeamType = ( skddItem != null ) ? skddItem.PersistName : "";
				}
				// Each following block repeats the same read, look up and write steps for one more
				// string attribute. The ten blocks are independent, so their order does not
				// matter.
				if( MacroDoc.GetOldAttributeInt( FacingBoardType, out intValue ) )
				{
					SKDDItem skddItem = DataDrivenMethods.GetStaticItem(
						(FRAME_MATERIAL_ID)intValue, null, false, false, dummyCoreState );

					FacingBoardType = ( skddItem != null ) ? skddItem.PersistName : "";
				}
				if( MacroDoc.GetOldAttributeInt( JoistType, out intValue ) )
				{
					SKDDItem skddItem = DataDrivenMethods.GetStaticItem(
						(FRAME_MATERIAL_ID)intValue, null, false, false, dummyCoreState );

					JoistType = ( skddItem != null ) ? skddItem.PersistName : "";
				}
				if( MacroDoc.GetOldAttributeInt( PlankingType, out intValue ) )
				{
					SKDDItem skddItem = DataDrivenMethods.GetStaticItem(
						(FRAME_MATERIAL_ID)intValue, null, false, false, dummyCoreState );

					PlankingType = ( skddItem != null ) ? skddItem.PersistName : "";
				}
				if( MacroDoc.GetOldAttributeInt( PostType, out intValue ) )
				{
					SKDDItem skddItem = DataDrivenMethods.GetStaticItem(
						(FRAME_MATERIAL_ID)intValue, null, false, false, dummyCoreState );

					PostType = ( skddItem != null ) ? skddItem.PersistName : "";
				}
				// The railing shoe, post, handrail, cap and baluster types are converted exactly
				// like the structural members above.
				if( MacroDoc.GetOldAttributeInt( RailingShoeType, out intValue ) )
				{
					SKDDItem skddItem = DataDrivenMethods.GetStaticItem(
						(FRAME_MATERIAL_ID)intValue, null, false, false, dummyCoreState );

					RailingShoeType = ( skddItem != null ) ? skddItem.PersistName : "";
				}
				if( MacroDoc.GetOldAttributeInt( RailingPostType, out intValue ) )
				{
					SKDDItem skddItem = DataDrivenMethods.GetStaticItem(
						(FRAME_MATERIAL_ID)intValue, null, false, false, dummyCoreState );

					RailingPostType = ( skddItem != null ) ? skddItem.PersistName : "";
				}
				if( MacroDoc.GetOldAttributeInt( RailingHandRailType, out intValue ) )
				{
					SKDDItem skddItem = DataDrivenMethods.GetStaticItem(
						(FRAME_MATERIAL_ID)intValue, null, false, false, dummyCoreState );

					RailingHandRailType = ( skddItem != null ) ? skddItem.PersistName : "";
				}
				if( MacroDoc.GetOldAttributeInt( RailingCapType, out intValue ) )
				{
					SKDDItem skddItem = DataDrivenMethods.GetStaticItem(
						(FRAME_MATERIAL_ID)intValue, null, false, false, dummyCoreState );

					RailingCapType = ( skddItem != null ) ? skddItem.PersistName : "";
				}
				if( MacroDoc.GetOldAttributeInt( RailingBalusterType, out intValue ) )
				{
					SKDDItem skddItem = DataDrivenMethods.GetStaticItem(
						(FRAME_MATERIAL_ID)intValue, null, false, false, dummyCoreState );

					RailingBalusterType = ( skddItem != null ) ? skddItem.PersistName : "";
				}
			}
		}

		/// <summary>
		/// Enum-typed properties store their value as an int attribute and cast it back when read.
		/// C# enum casts do not check range, so any stored integer comes back as an enum value even
		/// if that enum defines no such member.
		/// </summary>
		public DeckBeamFraming BeamFraming					{ get { return (DeckBeamFraming)    ReadInt   ( ATTR_BEAM_FRAMING              );} set { Write( ATTR_BEAM_FRAMING              , (int)value      );} }
		public FramingCenterBeamID BeamSpacing							{ get { return (FramingCenterBeamID)             ReadInt   ( ATTR_BEAM_SPACING              );} set { Write( ATTR_BEAM_SPACING              , (int)value      );} }
		public string BeamType                                          { get { return                                   ReadString( ATTR_BEAM_TYPE                 );} set { Write( ATTR_BEAM_TYPE                 , value           );} }
		public FloorConstructionID DeckConstruction						{ get { return (FloorConstructionID)              ReadInt   ( ATTR_DECK_CONSTRUCTION          );} set { Write( ATTR_DECK_CONSTRUCTION          , (int)value      );} }
		public DeckEndBoardFraming DeckEndBoardFraming		{ get { return (DeckEndBoardFraming)ReadInt   ( ATTR_DECK_END_BOARD_FRAMING     );} set { Write( ATTR_DECK_END_BOARD_FRAMING     , (int)value      );} }
		public FootingConstructionID DeckFootingConstruction			{ get { return (FootingConstructionID)           ReadInt   ( ATTR_DECK_FOOTING_CONST        );} set { Write( ATTR_DECK_FOOTING_CONST        , (int)value      );} }
		public DeckHoleFraming DeckHoleFraming			{ get { return (DeckHoleFraming)ReadInt   ( ATTR_DECK_HOLE_FRAMING         );} set { Write( ATTR_DECK_HOLE_FRAMING         , (int)value      );} }
		/// <summary>
		/// Double properties are read and written as plain numbers; no unit conversion or range
		/// check happens here.
		/// </summary>
		public double DeckPostSpacing                                   { get { return                                   ReadDouble( ATTR_DECK_POST_SPACING         );} set { Write( ATTR_DECK_POST_SPACING         , value           );} }
		public string FacingBoardType                                  { get { return                                   ReadString( ATTR_FACING_BOARD_TYPE         );} set { Write( ATTR_FACING_BOARD_TYPE         , value           );} }
		public double FootingDepth                                      { get { return                                   ReadDouble( ATTR_FOOTING_DEPTH             );} set { Write( ATTR_FOOTING_DEPTH             , value           );} }
		public double FootingDiameter                                   { get { return                                   ReadDouble( ATTR_FOOTING_DIAMETER          );} set { Write( ATTR_FOOTING_DIAMETER          , value           );} }
		/// <summary>
		/// Unlike the other "Type" properties, which are strings, FootingType stays an integer, and
		/// DoConversion leaves it unchanged.
		/// </summary>
		public int FootingType                                          { get { return                                   ReadInt   ( ATTR_FOOTING_TYPE              );} set { Write( ATTR_FOOTING_TYPE              , value           );} }
		public FramingCenterID JoistSpacing								{ get { return (FramingCenterID)                 ReadInt   ( ATTR_JOIST_SPACING             );} set { Write( ATTR_JOIST_SPACING             , (int)value      );} }
		public string JoistType                                         { get { return                                   ReadString( ATTR_JOIST_TYPE                );} set { Write( ATTR_JOIST_TYPE                , value           );} }
		public double LedgerBoltSpacing                                 { get { return                                   ReadDouble( ATTR_LEDGER_BOLT_SPACING       );} set { Write( ATTR_LEDGER_BOLT_SPACING       , value           );} }
		/// <summary>
		/// Count properties such as beam members, footings and posts are stored as raw ints. This
		/// class does not limit them to positive values.
		/// </summary>
		public int NumBeamMembers                                       { get { return                                   ReadInt   ( ATTR_NUM_BEAM_MEMBERS          );} set { Write( ATTR_NUM_BEAM_MEMBERS          , value           );} }
		public int NumberOfFootings                                     { get { return                                   ReadInt   ( ATTR_NUM_FOOTINGS              );} set { Write( ATTR_NUM_FOOTINGS              , value           );} }
		public int NumberOfPosts                                        { get { return                                   ReadInt   ( ATTR_NUM_POSTS                 );} set { Write( ATTR_NUM_POSTS                 , value           );} }
		/// <summary>
		/// The planking angle is kept as a whole number, so fractional angles cannot be stored in
		/// this attribute.
		/// </summary>
		public int PlankingAngle                                        { get { return                                   ReadInt   ( ATTR_PLANKING_ANGLE            );} set { Write( ATTR_PLANKING_ANGLE            , value           );} }
		public double PlankingSpacingDist								{ get { return                                   ReadDouble( ATTR_PLANKING_SPACING_DIST     );} set { Write( ATTR_PLANKING_SPACING_DIST     , value           );} }
		public string PlankingType                                      { get { return                                   ReadString( ATTR_PLANKING_TYPE             );} set { Write( ATTR_PLANKING_TYPE             , value           );} }
		public double PostDepth                                         { get { return                                   ReadDouble( ATTR_POST_DEPTH                );} set { Write( ATTR_POST_DEPTH                , value           );} }
		public string PostType                                         { get { return                                   ReadString( ATTR_POST_TYPE                 );} set { Write( ATTR_POST_TYPE                 , value           );} }
		public double RailingBalusterSpacing							{ get { return                                   ReadDouble( ATTR_RAIL_BALUSTER_SPACING     );} set { Write( ATTR_RAIL_BALUSTER_SPACING     , value           );} }
		public string RailingBalusterType                               { get { return                                   ReadString( ATTR_RAIL_BALUSTER_TYPE        );} set { Write( ATTR_RAIL_BALUSTER_TYPE        , value           );} }
		public string RailingCapType                                    { get { return                                   ReadString( ATTR_RAIL_CAP_TYPE             );} set { Write( ATTR_RAIL_CAP_TYPE             , value           );} }
		public WallConstructionID RailingConstruction					{ get { return (WallConstructionID)              ReadInt   ( ATTR_RAIL_CONSTRUCTION         );} set { Write( ATTR_RAIL_CONSTRUCTION         , (int)value      );} }
		public string RailingHandRailType                               { get { return                                   ReadString( ATTR_RAIL_HANDRAIL_TYPE        );} set { Write( ATTR_RAIL_HANDRAIL_TYPE        , value           );} }
		public double RailingHeight                                     { get { return                                   ReadDouble( ATTR_RAIL_HEIGHT               );} set { Write( ATTR_RAIL_HEIGHT               , value           );} }
		public double RailingPostSpacing								{ get { return                                   ReadDouble( ATTR_RAIL_POST_SPACING         );} set { Write( ATTR_RAIL_POST_SPACING         , value           );} }
		public string RailingPostType                                   { get { return                                   ReadString( ATTR_RAIL_POST_TYPE            );} set { Write( ATTR_RAIL_POST_TYPE            , value           );} }
		public double RailingShoeHeight                                 { get { return                                   ReadDouble( ATTR_RAIL_SHOE_HEIGHT          );} set { Write( ATTR_RAIL_SHOE_HEIGHT          , value           );} }
		public string RailingShoeType                                   { get { return                                   ReadString( ATTR_RAIL_SHOE_TYPE            );} set { Write( ATTR_RAIL_SHOE_TYPE            , value           );} }
		/// <summary>
		/// The two flags are stored through ReadBool and Write, in the same way as the other
		/// attribute types.
		/// </summary>
		public bool UseDeckPostAutoPlacement							{ get { return                                   ReadBool  ( ATTR_USE_DECK_POST_AUTO_PLACE  );} set { Write( ATTR_USE_DECK_POST_AUTO_PLACE  , value           );} }
		public bool UseFootingCountingMethod							{ get { return                                   ReadBool  ( ATTR_USE_FOOTING_COUNT_METHOD  );} set { Write( ATTR_USE_FOOTING_COUNT_METHOD  , value           );} }
	}
}
