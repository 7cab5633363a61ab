/*
 * Defines the text names under which sketch documents store their attributes, as one flat table of
 * public static readonly strings in the SketchTag class. Other code refers to a field such as
 * SketchTag.ATTR_SKT_FN_NAME and gets the text "name", so the quoted value, not the C# identifier,
 * is what appears in a saved document. There are no methods, no mutable state and no required call
 * order; static field initializers set the strings before any code reads them. Fields are grouped
 * by subject, and keys for one kind of object are often spread across several groups, so search by
 * value before adding a new key.
 */
using System;

namespace Sketch.Sys
{
    /// <summary>
    /// Declares no constructor and no instance members, so an instance would carry nothing; callers
    /// read the fields through the type name. The fields are readonly rather than const, so their
    /// values are fetched from this type at run time instead of being copied into referencing
    /// assemblies. For the same reason none of them can be used as a switch case label or an
    /// attribute argument, since the language allows only constant expressions there.
    /// </summary>
    public class SketchTag  // IMPORTANT: Tags can NEVER be removed from this list or changed in any way because they have been written to sketch documents.
    {
        /// <summary>
        /// The value is in capitals, unlike the camelCase names used by nearly every other field.
        /// The other values in capitals are COORDINATE3, SKETCHCDATACHILD, SKETCHCODENAME, FLR_RPL
        /// and FLR_RPL_BS. A case-sensitive comparison, such as string == in C#, must use this
        /// exact spelling.
        /// </summary>
        public static readonly string ATTR_SKT_FN_DOC_TAG_PROJECT_SKETCH = "SKETCHDOCUMENTS";               // for Sketch.cs

        /// <summary>
        /// The identifier and the stored text are independent: renaming ATTR_SKT_FN_ABBREV_NUM
        /// changes only C# source, while editing "abbrevNum" changes the key that readers and
        /// writers exchange. Field names often differ from their values, so copy a key from here
        /// rather than deriving it from the identifier.
        /// </summary>
        public static readonly string ATTR_SKT_FN_ABBREV_NUM = "abbrevNum";
        /// <summary>
        /// Stored as the bare word "above" with no floor prefix, so a lookup for "floorAbove" in
        /// saved data would match nothing.
        /// </summary>
        public static readonly string ATTR_SKT_FN_FLOOR_ABOVE = "above";
        /// <summary>
        /// The key is the short form "actID". ATTR_SKT_FN_ACTIVITY in the items group holds
        /// "activity", which is a different key.
        /// </summary>
        public static readonly string ATTR_SKT_FN_ACTIVITY_ID = "actID"; // NOTE: Changed SketchVersion 5.0
        /// <summary>
        /// The field abbreviates to ACTAREA, but the value spells out "activityAreaEdge".
        /// </summary>
        public static readonly string ATTR_SKT_FN_ACTAREA_EDGE = "activityAreaEdge";
        public static readonly string ATTR_SKT_FN_ADD_FRIDGE_WATER = "addFridgeWater";
        /// <summary>
        /// One of several aerial keys. ATTR_SKT_FN_AERIAL_CREATED, the two aerial counts below and
        /// ATTR_SKT_FN_IS_AERIAL each hold their own distinct name.
        /// </summary>
        public static readonly string ATTR_SKT_FN_AERIAL_ROOFS_CREATED = "aerialRoofsCreated";
        /// <summary>
        /// "piImported" and "riImported" differ only in their first letter. The two flags are
        /// stored under separate keys, so swapping the fields swaps which name is written.
        /// </summary>
        public static readonly string ATTR_SKT_FN_PI_IMPORTED = "piImported";
        public static readonly string ATTR_SKT_FN_RI_IMPORTED = "riImported";
        /// <summary>
        /// Uses upper-case "ID", while the next value uses "Id". The case of the id suffix varies
        /// across this list (itemID, faceId, dimCustGrpId, additionalFileIds), and a case-sensitive
        /// match needs the exact form stored here.
        /// </summary>
        public static readonly string ATTR_SKT_FN_IMPORT_ID = "importID";                                   // Added Sketch version 17.4 
        /// <summary>
        /// The identifier lacks the FN segment carried by most fields. Prefixes are only part of
        /// the C# name and have no effect on the stored value "waterMitZoneId".
        /// </summary>
        public static readonly string ATTR_SKT_WATER_MITIGATION_ZONE_ID = "waterMitZoneId";                 // Added Sketch Version 18.0

        // Content Update Additional Files
        public static readonly string ATTR_SKT_FN_ADDITIONAL_FILE_IDS = "additionalFileIds";                // Added Sketch Version 8.4

        // Aerial Attributes
        public static readonly string ATTR_SKT_FN_AERIAL_SKETCH_COUNT = "aerialSketchCount";
        public static readonly string ATTR_SKT_FN_AERIAL_IMAGES_COUNT = "aerialImagesCount";
        public static readonly string ATTR_SKT_FN_AERIAL_CREATED = "aerialCreated";

        /// <summary>
        /// Pairs by name with ATTR_SKT_FN_USE_ALG_QTY ("useAlgQty") further down, so the quantity
        /// and the switch that names it are stored under two keys.
        /// </summary>
        public static readonly string ATTR_SKT_FN_ALG_QTY = "algQty";
        /// <summary>
        /// "algorithm" and "algorithmCalcOnly" are distinct keys. Elsewhere the related values
        /// abbreviate differently: "overrideAlg" uses Alg and "isAlgoStart" uses Algo.
        /// </summary>
        public static readonly string ATTR_SKT_FN_ALGORITHM = "algorithm"; // NOTE: Changed for SketchVersion 3.0          
        public static readonly string ATTR_SKT_FN_ALGORITHM_CALC_ONLY = "algorithmCalcOnly";                // Added Sketch version 7.0
        /// <summary>
        /// "anchor" and "anchorPath" are separate keys, and a prefix match on "anchor" would catch
        /// both.
        /// </summary>
        public static readonly string ATTR_SKT_FN_ANCHOR = "anchor";
        public static readonly string ATTR_SKT_FN_ANCHOR_PATH = "anchorPath";
        public static readonly string ATTR_SKT_FN_ANGLE = "angle";
        /// <summary>
        /// The three angled-tread keys share the "angledTread" stem: singular Tread in the
        /// centre-point key and plural Treads in the other two.
        /// </summary>
        public static readonly string ATTR_SKT_FN_ANGLED_TREAD_CENTER_PT = "angledTreadCenterPt";
        public static readonly string ATTR_SKT_FN_ANGLED_TREADS = "angledTreads";
        public static readonly string ATTR_SKT_FN_ANGLED_TREADS_CW = "angledTreadsCW";
        /// <summary>
        /// Three present-tense attach keys are followed by past-tense attached keys.
        /// ATTR_SKT_FN_ATTACHED_OBJ_ID ("attachedObjID") and ATTR_SKT_FN_ATTACHED_TO_FACE
        /// ("attachedFace") further down belong to the same family.
        /// </summary>
        public static readonly string ATTR_SKT_FN_ATTACH_INDEX = "attachIndex";
        public static readonly string ATTR_SKT_FN_ATTACH_REFS = "attachRefs";
        public static readonly string ATTR_SKT_FN_ATTACH_TO = "attachTo";
        public static readonly string ATTR_SKT_FN_ATTACHED_EDGE = "attachedEdge";          // NOTE: Changed SketchVersion 5.0 
        public static readonly string ATTR_SKT_FN_ATTACHED_ROOF = "attachedRoof";          // NOTE: Changed SketchVersion 5.0 
        /// <summary>
        /// Attic distance, rise and width are three sibling keys. ATTR_SKT_FN_PEAK_DISTANCE and
        /// ATTR_SKT_FN_PEAK_RISE below follow the same distance/rise naming.
        /// </summary>
        public static readonly string ATTR_SKT_FN_ATTIC_DISTANCE = "atticDistance";
        public static readonly string ATTR_SKT_FN_ATTIC_RISE = "atticRise";
        public static readonly string ATTR_SKT_FN_ATTIC_WIDTH = "atticWidth";
        /// <summary>
        /// The values keep the upper-case groups ELE and PLM inside the camelCase, so the exact
        /// texts are "autoELEDone" and "autoPLMDone".
        /// </summary>
        public static readonly string ATTR_SKT_FN_AUTO_ELE_DONE = "autoELEDone";
        public static readonly string ATTR_SKT_FN_AUTO_PLM_DONE = "autoPLMDone";
        public static readonly string ATTR_SKT_FN_AUTO_STRETCH = "autoStretch";

        /// <summary>
        /// The base height and the flag that says whether it is an offset are stored as two
        /// separate attributes.
        /// </summary>
        public static readonly string ATTR_SKT_FN_BASE_HEIGHT = "baseHeight";                    // Added Sketch Version 8.4
        public static readonly string ATTR_SKT_FN_BASE_HEIGHT_IS_AN_OFFSET = "baseHeightIsAnOffset";                    // Added Sketch Version 8.4
        /// <summary>
        /// Each fixture key has a matching faucet key. The same fixture/faucet pairing repeats for
        /// the kitchen sink, laundry sink, shower and the xl bath tub and xl shower keys.
        /// </summary>
        public static readonly string ATTR_SKT_FN_BATH_SINK = "bathSink";
        public static readonly string ATTR_SKT_FN_BATH_SINK_FAUCET = "bathSinkFaucet";
        public static readonly string ATTR_SKT_FN_BATH_TUB = "bathTub";
        public static readonly string ATTR_SKT_FN_BATH_TUB_FAUCET = "bathTubFaucet";
        /// <summary>
        /// The bathroom variant of the default light fixture. ATTR_SKT_FN_DEFAULT_LIGHT_FIXTURE and
        /// ATTR_SKT_FN_KITCHEN_DEFAULT_LIGHT_FIXTURE hold the general and kitchen variants under
        /// their own keys.
        /// </summary>
        public static readonly string ATTR_SKT_FN_BATHROOM_DEFAULT_LIGHT_FIXTURE = "bathroomDefaultLightFixture";
        public static readonly string ATTR_SKT_FN_BATHROOM_FAN_TYPE = "bathroomFanType";
        public static readonly string ATTR_SKT_FN_BEAM_POS = "beamPos";
        /// <summary>
        /// The field is named BEARING, but the stored key is "bearingWall".
        /// </summary>
        public static readonly string ATTR_SKT_FN_BEARING = "bearingWall";                        // Added Sketch Version 8.4
        public static readonly string ATTR_SKT_FN_BITMAP_ID = "bitmapID";

        /// <summary>
        /// Stored as "buildNum". The keys "majorVersion", "minorVersion" and "createdVersion"
        /// elsewhere are separate.
        /// </summary>
        public static readonly string ATTR_SKT_FN_BUILD_NUMBER = "buildNum";

        /// <summary>
        /// The only value made of capitals and a digit. To the ordinal, case-sensitive string ==
        /// operator, "COORDINATE3" and "coordinate3" are different strings.
        /// </summary>
        public static readonly string ATTR_SKT_FN_COORD3_ELEMENT = "COORDINATE3";  // Cataloged original XML name - note that the case is different from the below.

        public static readonly string ATTR_SKT_FN_CALC_TOP_SURFACES = "calcTopSurfaces";
        public static readonly string ATTR_SKT_FN_CEILING_COLOR = "ceilingColor";
        public static readonly string ATTR_SKT_FN_CEILING_HEIGHT = "ceilingHeight";
        public static readonly string ATTR_SKT_FN_CEILING_INSUL = "ceilingInsul";
        public static readonly string ATTR_SKT_FN_CEILING_STEP_LENGTH = "ceilingStepLength"; // NOTE: Changed SketchVersion 5.0        
        /// <summary>
        /// The value drops the ID suffix that the field name carries: the key is "ceilingTexture",
        /// while "sectorTextureID" and "textureID" elsewhere keep it.
        /// </summary>
        public static readonly string ATTR_SKT_FN_CEILING_TEXTURE_ID = "ceilingTexture";
        public static readonly string ATTR_SKT_FN_CEILING_TYPE = "ceilingType";                          // Added Sketch version 8.2      
        public static readonly string ATTR_SKT_FN_CENTER_PT = "centerPt";
        /// <summary>
        /// Both values start with SKETCH in capitals, like ATTR_SKT_FN_DOC_TAG_PROJECT_SKETCH, and
        /// do not follow the camelCase form of the attribute names around them.
        /// </summary>
        public static readonly string ATTR_SKT_FN_CDATACHILD = "SKETCHCDATACHILD";                      // Added Sketch Version 6.1           
        public static readonly string ATTR_SKT_FN_CODE_NAME = "SKETCHCODENAME";                          // Added Sketch Version 6.1        
        /// <summary>
        /// "collarTieMatID" and "collarTiePositionType" are defined here.
        /// ATTR_SKT_FN_COLLAR_TIE_POS further down stores "roofCollarTiePos", a distinct string.
        /// </summary>
        public static readonly string ATTR_SKT_FN_COLLAR_TIE_MATID = "collarTieMatID";
        /// <summary>
        /// The field name COLLAR_TIES says nothing about position, but the key is
        /// "collarTiePositionType".
        /// </summary>
        public static readonly string ATTR_SKT_FN_COLLAR_TIES = "collarTiePositionType";
        public static readonly string ATTR_SKT_FN_COLOR = "color";
        /// <summary>
        /// The compass rotation and the two geo-location keys are separate. ATTR_SKT_FN_LATITUDE
        /// and ATTR_SKT_FN_LONGITUDE, in the wireface map group, are further keys in the same area.
        /// </summary>
        public static readonly string ATTR_SKT_FN_COMPASS_ROTATION = "compassRotation";
        public static readonly string ATTR_SKT_FN_GEO_LOCATION = "geoLocation";

        public static readonly string ATTR_SKT_FN_GEO_LOCATION_ZONE = "geoLocationZone";

        /// <summary>
        /// These keys share the "contain" stem. ATTR_SKT_FN_CONTAIN_GROUP_ID is the one whose
        /// value, "containRoomID", does not match its field name.
        /// </summary>
        public static readonly string ATTR_SKT_FN_CONTAIN_ROOF_FACE = "containRoofFace";
        public static readonly string ATTR_SKT_FN_CONTAIN_WIRE_FACE = "containWireFace";
        public static readonly string ATTR_SKT_FN_CONTAIN_EXTERIOR_SURFACE = "containExteriorSurface";
        public static readonly string ATTR_SKT_FN_CONTAIN_GROUP_ID = "containRoomID";  // addressed the ATTR used for both rooms and custom areas
        public static readonly string ATTR_SKT_FN_CONTAIN_WALL_ID = "containWallID";
        public static readonly string ATTR_SKT_FN_CONTAIN_WALL_SURFACE = "containWallSurface";
        public static readonly string ATTR_SKT_FN_CONTROL_POINTS = "controlPoints";                      // Added Sketch Version 5.7            
        /// <summary>
        /// Stored with the abbreviation custGrp. The elevation-group keys right after spell it
        /// customGrp and the dimension keys use dimCustGrp, so the three spellings are not
        /// interchangeable.
        /// </summary>
        public static readonly string ATTR_SKT_FN_CUSTOM_GROUP_MEMBERS = "custGrpMembers";               // Added Sketch Version 8.0           
        public static readonly string ATTR_SKT_FN_CUSTOM_GROUP_ELEVATION_GROUP = "customGrpElevationGrp";
        public static readonly string ATTR_SKT_FN_CUSTOM_GROUP_DEFAULT_ELEVATION_GROUP = "customGrpDefaultElevationGrp";
        /// <summary>
        /// The field says POLYGON, but the key is "coordIndex".
        /// </summary>
        public static readonly string ATTR_SKT_FN_POLYGON = "coordIndex";                                // Added Sketch Version 5.7 
        public static readonly string ATTR_SKT_FN_COPY_EXISTING = "copyExisting";

        public static readonly string ATTR_SKT_FN_CREATED_VERSION = "createdVersion";                   // Added Sketch version 8.0

        /// <summary>
        /// Every deck key in this run starts its value with "deck". The deck rail fields further
        /// down (handRailType, railCapType and the rail* keys) carry DECK only in the field name,
        /// not in the stored text.
        /// </summary>
        public static readonly string ATTR_SKT_FN_DECK_ADD_FACE_BOARD = "deckAddFaceBoard";
        public static readonly string ATTR_SKT_FN_DECK_ADD_HAND_RAIL = "deckAddHandRail";
        public static readonly string ATTR_SKT_FN_DECK_ADD_RAIL_CAP = "deckAddRailCap";
        public static readonly string ATTR_SKT_FN_DECK_BALUSTER_SPACING = "deckBalusterSpacing";
        public static readonly string ATTR_SKT_FN_DECK_BEAM_FRAMING = "deckBeamFraming";
        public static readonly string ATTR_SKT_FN_DECK_BEAM_SPACING = "deckBeamSpacing";
        public static readonly string ATTR_SKT_FN_DECK_BEAM_TYPE = "deckBeamType";
        public static readonly string ATTR_SKT_FN_DECK_CONSTRUCTION = "deckConstruction";
        /// <summary>
        /// The field says END_BOARD_FRAMING, but the key is "deckEndBoardType".
        /// </summary>
        public static readonly string ATTR_SKT_FN_DECK_END_BOARD_FRAMING = "deckEndBoardType";
        public static readonly string ATTR_SKT_FN_DECK_FACING_BOARD_TYPE = "deckFacingBoardType";
        public static readonly string ATTR_SKT_FN_DECK_FOOTING_CONST = "deckFootingConst";
        /// <summary>
        /// The field says COUNTING_METHOD, while the key uses "CountMethod".
        /// </summary>
        public static readonly string ATTR_SKT_FN_DECK_FOOTING_COUNTING_METHOD = "deckFootingCountMethod";
        public static readonly string ATTR_SKT_FN_DECK_FOOTING_DEPTH = "deckFootingDepth";
        public static readonly string ATTR_SKT_FN_DECK_FOOTING_DIAMETER = "deckFootingDiameter";
        public static readonly string ATTR_SKT_FN_DECK_FOOTING_POST_SPACING = "deckFootingPostSpacing";
        public static readonly string ATTR_SKT_FN_DECK_FOOTING_TYPE = "deckFootingType";
        public static readonly string ATTR_SKT_FN_DECK_HOLE_FRAMING = "deckHoleFraming";
        public static readonly string ATTR_SKT_FN_DECK_JOIST_TYPE = "deckJoistType";
        public static readonly string ATTR_SKT_FN_DECK_LEDGER_BOLT_SPACING = "deckLedgerBoltSpacing";
        public static readonly string ATTR_SKT_FN_DECK_NUM_BEAM_MEMBERS = "deckNumBeamMembers";
        public static readonly string ATTR_SKT_FN_DECK_NUM_FOOTING_POSTS = "deckNumFootingPosts";
        public static readonly string ATTR_SKT_FN_DECK_NUM_FOOTINGS = "deckNumFootings";
        public static readonly string ATTR_SKT_FN_DECK_PLANK_ANGLE = "deckPlankAngle";
        /// <summary>
        /// The field says SPACER_DIST, but the key is "deckPlankingSpaceDist", with no "r" after
        /// Space.
        /// </summary>
        public static readonly string ATTR_SKT_FN_DECK_PLANKING_SPACER_DIST = "deckPlankingSpaceDist";
        public static readonly string ATTR_SKT_FN_DECK_PLANKING_TYPE = "deckPlankingType";
        public static readonly string ATTR_SKT_FN_DECK_POST_DEPTH = "deckPostDepth";
        public static readonly string ATTR_SKT_FN_DECK_POST_SPACING = "deckPostSpacing";
        public static readonly string ATTR_SKT_FN_DECK_POST_TYPE = "deckPostType";
        public static readonly string ATTR_SKT_FN_DECK_RAIL_BALUSTER_TYPE = "deckRailBalusterType";
        public static readonly string ATTR_SKT_FN_DECK_RAIL_ORIENTATION = "deckRailOrientation";
        public static readonly string ATTR_SKT_FN_DECK_RAIL_POST_SPACING = "deckRailPostSpacing";

        /// <summary>
        /// The document-default door keys use the "defDoor" prefix. The default door line item
        /// further down is stored as "defaultDoorLineItem", with the word spelled out.
        /// </summary>
        public static readonly string ATTR_SKT_FN_DEF_DOORANGLE = "defDoorAngle";
        public static readonly string ATTR_SKT_FN_DEF_DOORCOLOR = "defDoorColor";
        public static readonly string ATTR_SKT_FN_DEF_DOORDISTANCEFROMFLOOR = "defDoorDistFromFloor";
        public static readonly string ATTR_SKT_FN_DEF_DOORDOUBLE = "defDoorDouble";
        public static readonly string ATTR_SKT_FN_DEF_DOORHEIGHT = "defDoorHeight";
        public static readonly string ATTR_SKT_FN_DEF_DOORIGNOREOPENING = "defDoorIgnoreOpening";
        /// <summary>
        /// The field says LEFTHANDSWING; the key is "defDoorLeftHand".
        /// </summary>
        public static readonly string ATTR_SKT_FN_DEF_DOORLEFTHANDSWING = "defDoorLeftHand";
        /// <summary>
        /// "defDoorStyle" and "defDoorType", two lines down, are two different keys, so reading one
        /// never yields the other's value.
        /// </summary>
        public static readonly string ATTR_SKT_FN_DEF_DOORSTYLE = "defDoorStyle"; // This was meant to be or should have been ATTR_SKT_FN_DEF_DOORTYPE
        public static readonly string ATTR_SKT_FN_DEF_DOORTEXTUREID = "defDoorTextureID";
        public static readonly string ATTR_SKT_FN_DEF_DOORTYPE = "defDoorType";                      // IP-1637 Added Sketch 2005E Since we have run other access methods through.
        /// <summary>
        /// The key inserts "Use": "defDoorUseFineTuneFeature". Its window counterpart is
        /// "defWindowUseFineTuneFeature".
        /// </summary>
        public static readonly string ATTR_SKT_FN_DEF_DOOR_FINETUNEFEATURE = "defDoorUseFineTuneFeature";  // Added Sketch Version 2005E
        public static readonly string ATTR_SKT_FN_DEF_DOORWIDTH = "defDoorWidth";

        /// <summary>
        /// "defWindow" is also the prefix of every key that follows it in this group, so a prefix
        /// match on it would catch all of them.
        /// </summary>
        public static readonly string ATTR_SKT_FN_DEF_WINDOW = "defWindow";
        public static readonly string ATTR_SKT_FN_DEF_WINDOWCOLOR = "defWindowColor";
        public static readonly string ATTR_SKT_FN_DEF_WINDOWDISPLAYGRID = "defWindowDisplayGrid";
        public static readonly string ATTR_SKT_FN_DEF_WINDOWDISTANCEFROMFLOOR = "defWindowDistFromFloor";
        public static readonly string ATTR_SKT_FN_DEF_WINDOWHEIGHT = "defWindowHeight";
        public static readonly string ATTR_SKT_FN_DEF_WINDOWIGNOREOPENING = "defWindowIgnoreOpening";
        /// <summary>
        /// The field name omits WINDOW, but the stored key is "defWindowDeductOpeningArea", in the
        /// window group.
        /// </summary>
        public static readonly string ATTR_SKT_FN_DEF_DEDUCTOPENINGAREA = "defWindowDeductOpeningArea";
        public static readonly string ATTR_SKT_FN_DEF_WINDOWSHAPE = "defWindowShape";
        public static readonly string ATTR_SKT_FN_DEF_WINDOWTEXTUREID = "defWindowTextureID";
        public static readonly string ATTR_SKT_FN_DEF_WINDOWTYPE = "defWindowType"; // IP-1637 Added Sketch 2005E Since we have run other access methods through.
        public static readonly string ATTR_SKT_FN_DEF_WINDOW_FINETUNEFEATURE = "defWindowUseFineTuneFeature";  // Added Sketch Version 2005E
        public static readonly string ATTR_SKT_FN_DEF_WINDOWWIDTH = "defWindowWidth";
        /// <summary>
        /// The value spells out "default" rather than using "def" like the other door defaults. The
        /// window line item at ATTR_SKT_FN_DEF_WINDOW_LINE_ITEM follows the same pattern.
        /// </summary>
        public static readonly string ATTR_SKT_FN_DEF_DOOR_LINE_ITEM = "defaultDoorLineItem";            // Added Sketch Version 7.4
        public static readonly string ATTR_SKT_FN_DEFAULT_LIGHT_FIXTURE = "defaultLightFixture";    // NOTE: Changed SketchVersion 5.0
        public static readonly string ATTR_SKT_FN_DEFAULT_NAME = "defaultName";                 // NOTE: Changed Sketch Version 5.0 - moved here from Sketch.cs.
        public static readonly string ATTR_SKT_FN_DEF_WINDOW_LINE_ITEM = "defaultWindowLineItem";            // Added Sketch Version 7.4
        /// <summary>
        /// "dimCode" here and "dimdialogCode" near the end of the list are separate keys.
        /// </summary>
        public static readonly string ATTR_SKT_FN_DIMCODE = "dimCode";
        /// <summary>
        /// The singular "dimLineItem" is distinct from the plural "lineItems" stored by
        /// ATTR_SKT_FN_LINE_ITEMS.
        /// </summary>
        public static readonly string ATTR_SKT_FN_DIM_LINEITEM = "dimLineItem";                             // Added Sketch Version 3.0
        public static readonly string ATTR_SKT_FN_DIM_FIXED_WIDTH = "dimFixedWidth";
        public static readonly string ATTR_SKT_FN_DIM_PI_MATERIAL = "dimPIMaterial";                      // NOTE: Changed SketchVersion 5.0                         
        /// <summary>
        /// The field abbreviates to ADD_DATA, while the key spells out "dimPIAdditionalData".
        /// </summary>
        public static readonly string ATTR_SKT_FN_DIM_PI_ADD_DATA = "dimPIAdditionalData";                 // NOTE: Changed SketchVersion 5.0
        public static readonly string ATTR_SKT_FN_DIM_PI_ITEMCODE = "dimPIItemCode";                       // Added SketchVersion 3.0
        public static readonly string ATTR_SKT_FN_DIM_PI_DISPLAYNAME = "dimPIDisplayName";                 // Added Sketch 2005E
        public static readonly string ATTR_SKT_FN_DIM_PI_TYPE = "dimPIType";
        public static readonly string ATTR_SKT_FN_DIM_SCRIPTER_DATA = "dimScripterData";
        /// <summary>
        /// The name and the id of the custom group are separate keys, and the id key uses
        /// lower-case "Id" in "dimCustGrpId".
        /// </summary>
        public static readonly string ATTR_SKT_FN_DIM_CUSTOM_GROUP_NAME = "dimCustGrpName";                    // Added Sketch Version 8.0 
        public static readonly string ATTR_SKT_FN_DIM_CUSTOM_GROUP_ID = "dimCustGrpId";                        // Added Sketch Version 8.0 
        public static readonly string ATTR_SKT_FN_DIM_DEF_ITEM = "dimDefItem";                             // Added Sketch Version 7.0

        public static readonly string ATTR_SKT_FN_DDPC_ENTRY = "ddpcEntry";

        /// <summary>
        /// The field says HOOKUP, but the key is "dishwasherConnect". The washing machine key keeps
        /// "Hookup" in its value.
        /// </summary>
        public static readonly string ATTR_SKT_FN_DISHWASHER_HOOKUP = "dishwasherConnect";

        /// <summary>
        /// "dispFlags", "displayFlags" and "displayFlagsExt" are three distinct keys. The field
        /// names RF_DISPFLAGS and DISPLAY_FLAGS are what tell the first two apart.
        /// </summary>
        public static readonly string ATTR_SKT_FN_RF_DISPFLAGS = "dispFlags";
        public static readonly string ATTR_SKT_FN_DISPLAY_FLAGS = "displayFlags";
        public static readonly string ATTR_SKT_FN_DISPLAY_FLAGS_EXT = "displayFlagsExt";
        /// <summary>
        /// Three grid-size keys exist: "displayGridSize", "gridSize" and "mergeGridSize".
        /// </summary>
        public static readonly string ATTR_SKT_FN_DISPLAY_GRID_SIZE = "displayGridSize";
        public static readonly string ATTR_SKT_FN_DISPOSAL = "disposal";
        /// <summary>
        /// Each do* insulation flag pairs with a value key: doCeilingInsul with ceilingInsul,
        /// doExtWallInsul with extWallInsul, doFloorInsul with floorInsul, and doIntWallInsul with
        /// intWallInsul further down.
        /// </summary>
        public static readonly string ATTR_SKT_FN_DO_CEILING_INSUL = "doCeilingInsul";
        public static readonly string ATTR_SKT_FN_DO_EXT_WALL_INSUL = "doExtWallInsul";
        public static readonly string ATTR_SKT_FN_DO_FLOOR_INSUL = "doFloorInsul";
        /// <summary>
        /// The identifier has no FN segment, which has no effect on the stored value.
        /// </summary>
        public static readonly string ATTR_SKT_FROM_PREV_LOSS = "fromPrevLoss";

        public static readonly string ATTR_SKT_USE_TRANSITION = "useTransition";                                // Added Sketch Version 6.5

        public static readonly string ATTR_SKT_ROOFS_EXCLUDE_UNGROUPED_VALLEYS = "roofsExcludeUngroupedValleys";

        /// <summary>
        /// The field is named FOOTING, but the key is the flag "doFooting". The footing
        /// measurements are stored as "footingConst", "footingHeight" and "footingWidth".
        /// </summary>
        public static readonly string ATTR_SKT_FN_FOOTING = "doFooting";
        public static readonly string ATTR_SKT_FN_DO_INT_WALL_INSUL = "doIntWallInsul";
        public static readonly string ATTR_SKT_FN_DO_WALL_FRAMING = "doWallFraming";
        public static readonly string ATTR_SKT_FN_DO_WALL_INSUL = "doWallInsul";

        /// <summary>
        /// Document-level keys. The selection and mode flags are stored as "is..." names, although
        /// their fields say DOC_SELECTED and the like.
        /// </summary>
        public static readonly string ATTR_SKT_DOC_IDX = "docIdx";
        public static readonly string ATTR_SKT_DOC_SELECTED = "isSelectedDoc";
        public static readonly string ATTR_SKT_DOC_MANUAL_FLOORING_MODE = "isManualFlooring";       // Added Sketch 2005E
        public static readonly string ATTR_SKT_DOC_CUSTOM_GROUPS_DISABLED = "isCustomGroupsDisabled";   // Added Sketch 2005E
        public static readonly string ATTR_SKT_DOC_ALLOW_IMG_INSP_ELEV_MODE = "allowImgInspElevMode";   // Added Sketch 2005E
        /// <summary>
        /// Two interior-sensing keys: one holds the floor plan and the other maps image names to
        /// ids, as their values indicate.
        /// </summary>
        public static readonly string ATTR_SKT_DOC_INTERIOR_SENSING_JSON_FLOOR_PLAN = "interiorSensingJsonFloorPlan";          // Added Sketch Version 15.1
        public static readonly string ATTR_SKT_DOC_INTERIOR_SENSING_IMAGE_NAME_TO_ID = "interiorSensingImageNameToId";         // Added Sketch Version 15.1

        public static readonly string ATTR_SKT_FN_DOCUMENT_PREFS = "documentPrefs";
        /// <summary>
        /// These are distinct from the defDoor* document defaults above. "doorStyle" and "doorType"
        /// are likewise two separate keys.
        /// </summary>
        public static readonly string ATTR_SKT_FN_DOOR_ANGLE = "doorAngle";
        public static readonly string ATTR_SKT_FN_DOOR_STYLE = "doorStyle";
        public static readonly string ATTR_SKT_FN_DOOR_TYPE = "doorType";
        public static readonly string ATTR_SKT_FN_OVERHANG_OFFSET = "overhangOffset";
        public static readonly string ATTR_SKT_FN_IGNORE_ROOF_WALL = "ignoreRoofWall";
        /// <summary>
        /// There are three eave height keys: the plain one, "AboveL" and "AboveR".
        /// ATTR_SKT_FN_ROOF_SEGMENT_COUNT, placed among them, stores "segmCount".
        /// </summary>
        public static readonly string ATTR_SKT_FN_EAVE_HEIGHTS = "eaveHeights";
        public static readonly string ATTR_SKT_FN_ROOF_SEGMENT_COUNT = "segmCount";
        public static readonly string ATTR_SKT_FN_EAVE_HEIGHTS_ABOVE_L = "eaveHeightsAboveL";
        public static readonly string ATTR_SKT_FN_EAVE_HEIGHTS_ABOVE_R = "eaveHeightsAboveR";
        /// <summary>
        /// The field says PRIMARY_EAVE; the key is "eaveID".
        /// </summary>
        public static readonly string ATTR_SKT_FN_PRIMARY_EAVE = "eaveID";                // NOTE: Changed SketchVersion 5.0, 
        public static readonly string ATTR_SKT_FN_EAVE_OVERHANG = "eaveOverhang";
        public static readonly string ATTR_SKT_FN_EDGE_TYPES = "edgeTypes";                // Added Sketch Version 5.3
        /// <summary>
        /// The field RF_EDRULE stores "editRule".
        /// </summary>
        public static readonly string ATTR_SKT_FN_RF_EDRULE = "editRule";

        public static readonly string ATTR_SKT_FN_ELEVATION_SURFACE = "elevationSurface";
        public static readonly string ATTR_SKT_FN_ELEVATION_WALL_ID = "elevationWallID";

        /// <summary>
        /// The 3D geometry and camera orientation keys share the "elevationView3D" prefix.
        /// "obliqueID" follows as an unrelated key.
        /// </summary>
        public static readonly string ATTR_SKT_FN_ELEVATION_VIEW_3D_GEOMETRY = "elevationView3DGeometry";
        public static readonly string ATTR_SKT_FN_ELEVATION_VIEW_3D_CAMERA_ORIENTATION = "elevationView3DCameraOrientation";
        public static readonly string ATTR_SKT_FN_OBLIQUE_ID = "obliqueID";

        /// <summary>
        /// "end" and "ends" are separate keys; the singular and plural forms do not alias each
        /// other.
        /// </summary>
        public static readonly string ATTR_SKT_FN_END = "end";
        public static readonly string ATTR_SKT_FN_ENDS = "ends";
        public static readonly string ATTR_SKT_FN_EXPRESSION = "expression";
        public static readonly string ATTR_SKT_FN_EXT_WALL_INSUL = "extWallInsul";
        // NOTE: The below two attributes were defined as the same - it was probably an accident. Now, they're separate attributes.
        public static readonly string ATTR_SKT_FN_EXTEND_EXTSURF_UP = "extendExteriorSurfaceUp";
        public static readonly string ATTR_SKT_FN_EXTEND_INTSURF_UP = "extendInteriorSurfaceUp";
        /// <summary>
        /// A third key, alongside "extendExteriorSurfaceUp" and "extendInteriorSurfaceUp"; none of
        /// the three shares a string with another.
        /// </summary>
        public static readonly string ATTR_SKT_FN_EXTEND_UP = "extendUp";              // NOTE: Changed SketchVersion 5.0
        public static readonly string ATTR_SKT_FN_EYE_PT = "eyePt";                        // Added Sketch Version 8.1

        public static readonly string ATTR_SKT_FN_FACE_DIST1 = "faceDist1";                // NOTE: Changed SketchVersion 5.0
        public static readonly string ATTR_SKT_FN_FACE_DIST2 = "faceDist2";                // NOTE: Changed SketchVersion 5.0
        /// <summary>
        /// "faceIDs" here and "faceUniqueIDs" two lines down are different keys, although the field
        /// names differ only by an underscore (FACEIDS against FACE_IDS).
        /// ATTR_SKT_FN_CUSTOM_SHAPE_FACE_ID holds a third key, "faceId".
        /// </summary>
        public static readonly string ATTR_SKT_FN_FACEIDS = "faceIDs";
        public static readonly string ATTR_SKT_FN_FACE_POLY = "facePoly";
        public static readonly string ATTR_SKT_FN_FACE_IDS = "faceUniqueIDs";
        /// <summary>
        /// The value has a lower-case "f" in "roofLinefaceIDs", and this case must be matched
        /// exactly.
        /// </summary>
        public static readonly string ATTR_SKT_FN_ROOF_LINE_FACE_IDS = "roofLinefaceIDs";      // Added Sketch Version 5.5
        public static readonly string ATTR_SKT_FN_ROOF_LINE_NEW_TYPE = "roofLineNewType";   // Added Sketch Version 5.8
        public static readonly string ATTR_SKT_FN_ROOF_LINE_FP_INX = "roofLineFPInx";   // Added Sketch Version 15.5
        public static readonly string ATTR_SKT_FN_FEATURE_FLAGS = "featureFlags";              // Updated Sketch 2005E
        public static readonly string ATTR_SKT_FN_FENCE_CONSTRUCTION = "fenceConstruction";    // Obsolete starting Sketch 2005E
        public static readonly string ATTR_SKT_FN_FENCE_MATERIAL = "fenceMaterial";            // Obsolete starting Sketch 2005E

        public static readonly string ATTR_SKT_FN_DOUBLE_DOOR_MANUALLY_SET = "doubleDoorManuallySet";

        /// <summary>
        /// The ffrm keys mirror the floor keys: ffrmBeams/floorBeams, ffrmCenters/floorCenters,
        /// ffrmDoBeams/floorDoBeams, ffrmJoists/floorJoists and ffrmSheathing/floorSheathing, while
        /// ffrmRimBoard pairs with rimBoard. Each pair is two separate keys.
        /// </summary>
        public static readonly string ATTR_SKT_FN_FFRM_BEAMS = "ffrmBeams";
        public static readonly string ATTR_SKT_FN_FFRM_CENTERS = "ffrmCenters";
        public static readonly string ATTR_SKT_FN_FFRM_DO_BEAMS = "ffrmDoBeams";
        /// <summary>
        /// The field says FLOOR_GROUP, but the key is "ffrmGroup". ATTR_SKT_FN_FLOOR_GROUPS stores
        /// "floorGroups".
        /// </summary>
        public static readonly string ATTR_SKT_FN_FFRM_FLOOR_GROUP = "ffrmGroup";
        public static readonly string ATTR_SKT_FN_FFRM_JOISTS = "ffrmJoists";
        public static readonly string ATTR_SKT_FN_FFRM_RIM_BOARD = "ffrmRimBoard";
        public static readonly string ATTR_SKT_FN_FFRM_SHEATHING = "ffrmSheathing";

        public static readonly string ATTR_SKT_FN_FILLCOLOR = "fillColor";
        public static readonly string ATTR_SKT_FN_FILTERS = "filters";
        public static readonly string ATTR_SKT_FN_FINISH_STRINGERS = "finishStringers";
        /// <summary>
        /// The bare "flags" key, distinct from the longer flag keys such as pointFlags,
        /// displayFlags, featureFlags and viewFilterFlags.
        /// </summary>
        public static readonly string ATTR_SKT_FN_FLAGS = "flags";
        public static readonly string ATTR_SKT_FN_FLOOR_BEAMS = "floorBeams";
        public static readonly string ATTR_SKT_FN_FLOOR_CENTERS = "floorCenters";
        public static readonly string ATTR_SKT_FN_FLOOR_COLOR = "floorColor";
        /// <summary>
        /// The key abbreviates to "floorConst", like "footingConst", whereas the wall and deck
        /// equivalents spell out "Construction".
        /// </summary>
        public static readonly string ATTR_SKT_FN_FLOOR_CONSTRUCTION = "floorConst";
        public static readonly string ATTR_SKT_FN_FLOOR_DO_BEAMS = "floorDoBeams";
        /// <summary>
        /// The field abbreviates to ELEV, but the value is "floorElevation".
        /// </summary>
        public static readonly string ATTR_SKT_FN_FLOOR_ELEV = "floorElevation";
        public static readonly string ATTR_SKT_FN_FLOOR_FRAME_ORIENT = "floorFrameOrient";
        public static readonly string ATTR_SKT_FN_FLOOR_GROUPS = "floorGroups";
        public static readonly string ATTR_SKT_FN_FLOOR_HEIGHT = "floorHeight";
        public static readonly string ATTR_SKT_FN_FLOOR_INSUL = "floorInsul";
        public static readonly string ATTR_SKT_FN_FLOOR_JOISTS = "floorJoists";
        public static readonly string ATTR_SKT_FN_FLOOR_SHEATHING = "floorSheathing";
        /// <summary>
        /// These keys start with "flooring". ATTR_SKT_FN_FLOORING_MAX_FILL_PIECES and
        /// ATTR_SKT_FN_FLOORING_USE_SCRAP do not: their keys are "maxFillPieces" and "useScrap".
        /// </summary>
        public static readonly string ATTR_SKT_FN_FLOORING_HOLE = "flooringHole";
        public static readonly string ATTR_SKT_FN_FLOORING_MIN_FILL_CUT = "flooringMinFillCut";
        public static readonly string ATTR_SKT_FN_FLOORING_MIN_FILL_CUT_WIDTH = "flooringMinFillCutWidth";
        public static readonly string ATTR_SKT_FN_FLOORING_ROOM_OVERCUT = "flooringRoomOverCut";
        public static readonly string ATTR_SKT_FN_FLOORING_SEAM_OVERCUT = "flooringSeamOverCut";

        /// <summary>
        /// The fields use the WFND prefix, while the keys begin "fndWall".
        /// </summary>
        public static readonly string ATTR_SKT_FN_WFND_BLOCK_SIZE = "fndWallBlockSize";
        public static readonly string ATTR_SKT_FN_WFND_REBAR_SIZE = "fndWallRebarSize";
        public static readonly string ATTR_SKT_FN_WFND_SPACER_DIST_HORZ = "fndWallSpacerDistHorz";
        public static readonly string ATTR_SKT_FN_WFND_SPACER_DIST_VERT = "fndWallSpacerDistVert";

        public static readonly string ATTR_SKT_FN_FONT_FACE = "fontFace";
        public static readonly string ATTR_SKT_FN_FONT_SIZE = "fontSize";
        public static readonly string ATTR_SKT_FN_FONT_STYLE = "fontStyle";
        public static readonly string ATTR_SKT_FN_FOOTING_CONSTRUCTION = "footingConst";
        public static readonly string ATTR_SKT_FN_FOOTING_HEIGHT = "footingHeight";
        public static readonly string ATTR_SKT_FN_FOOTING_WIDTH = "footingWidth";
        public static readonly string ATTR_SKT_FN_FORMAL = "formal";
        /// <summary>
        /// "foundationSill" and its state are stored as two keys.
        /// </summary>
        public static readonly string ATTR_SKT_FN_FOUNDATION_SILL = "foundationSill";
        public static readonly string ATTR_SKT_FN_FOUNDATION_SILL_STATE = "foundationSillState";
        public static readonly string ATTR_SKT_FN_GABLE_HEIGHT = "gableHeight";
        public static readonly string ATTR_SKT_FN_GRID_SIZE = "gridSize";
        public static readonly string ATTR_SKT_FN_GROUP = "group";
        /// <summary>
        /// The field says LEV_GROUP; the key is "groupByLevel".
        /// </summary>
        public static readonly string ATTR_SKT_FN_LEV_GROUP = "groupByLevel";                  // Added Sketch Version 5.8
        /// <summary>
        /// "groupLayDirVec" and "groupLayDirVector" are two separate keys. The switch that goes
        /// with them is "useGroupFloorLayDir", which adds "Floor".
        /// </summary>
        public static readonly string ATTR_SKT_FN_GROUP_LAY_DIR_VEC = "groupLayDirVec";     // NOTE: Changed Sketch Version 5.0
        public static readonly string ATTR_SKT_FN_GROUP_LAY_DIR_VECTOR = "groupLayDirVector";     // NOTE: Changed Sketch Version 5.0

        /// <summary>
        /// "dimCalc" is followed by the grpCalc family, which has four distinct keys: grpCalc,
        /// grpCalcRemove, grpCalcUi and grpCalcUiRemove.
        /// </summary>
        public static readonly string ATTR_SKT_FN_DIMCALC = "dimCalc";                        // NOTE: Changed SketchVersion 5.1 
        public static readonly string ATTR_SKT_FN_GRPCALC = "grpCalc";                        // Added Sketch version 5.5    
        public static readonly string ATTR_SKT_FN_GRPCALCREMOVE = "grpCalcRemove";                  // Added Sketch version 5.5 
        public static readonly string ATTR_SKT_FN_GRPCALCUI = "grpCalcUi";                     // Added Sketch version 5.5 
        public static readonly string ATTR_SKT_FN_GRPCALCUIREMOVE = "grpCalcUiRemove";               // Added Sketch version 5.5
        public static readonly string ATTR_SKT_FN_GROUP_DESC = "grpDesc";
        public static readonly string ATTR_SKT_FN_GROUP_TYPE = "grpType";

        /// <summary>
        /// The field says DECK_RAIL, but the key "handRailType" carries no deck prefix.
        /// </summary>
        public static readonly string ATTR_SKT_FN_DECK_RAIL_HAND_RAIL = "handRailType";
        public static readonly string ATTR_SKT_FN_HARD_SURFACE_WASTE = "hardSurfaceWaste";
        public static readonly string ATTR_SKT_FN_HEADER_SIZE = "headerSize";
        public static readonly string ATTR_SKT_FN_HEIGHT = "height";
        /// <summary>
        /// The field says HIP_FACE_ID, but the key is "hipFace".
        /// </summary>
        public static readonly string ATTR_SKT_FN_HIP_FACE_ID = "hipFace";
        public static readonly string ATTR_SKT_FN_HIP_WIDTH = "hipWidth";
        public static readonly string ATTR_SKT_FN_HOLE = "hole";

        /// <summary>
        /// Most HVAC items come in threes: a do flag (hvacDoCool), the item (hvacCool) and a room
        /// key (hvacCoolRoom). The duct has only hvacDoDuct and hvacDuct, with no room key.
        /// </summary>
        public static readonly string ATTR_SKT_FN_HVAC_ADDL_ITEM = "hvacAddlItem";             // Added Sketch version 5.5
        public static readonly string ATTR_SKT_FN_HVAC_ADDL_ITEM_ROOM = "hvacAddlItemRoom";         // Added Sketch version 5.5
        public static readonly string ATTR_SKT_FN_HVAC_COOL = "hvacCool";
        public static readonly string ATTR_SKT_FN_HVAC_COOL_ROOM = "hvacCoolRoom";
        public static readonly string ATTR_SKT_FN_HVAC_DO_ADDL_ITEM = "hvacDoAddlItem";
        public static readonly string ATTR_SKT_FN_HVAC_DO_COOL = "hvacDoCool";
        public static readonly string ATTR_SKT_FN_HVAC_DO_DRYER_VENT = "hvacDoDryerVent";
        public static readonly string ATTR_SKT_FN_HVAC_DO_DUCT = "hvacDoDuct";
        public static readonly string ATTR_SKT_FN_HVAC_DO_HEAT = "hvacDoHeat";
        public static readonly string ATTR_SKT_FN_HVAC_DO_TSTAT = "hvacDoTstat";
        public static readonly string ATTR_SKT_FN_HVAC_DRYER_VENT = "hvacDryerVent";
        public static readonly string ATTR_SKT_FN_HVAC_DRYER_VENT_ROOM = "hvacDryerVentRoom";
        public static readonly string ATTR_SKT_FN_HVAC_DUCT = "hvacDuct";
        public static readonly string ATTR_SKT_FN_HVAC_HEAT = "hvacHeat";
        public static readonly string ATTR_SKT_FN_HVAC_HEAT_ROOM = "hvacHeatRoom";
        public static readonly string ATTR_SKT_FN_HVAC_TSTAT = "hvacTstat";
        public static readonly string ATTR_SKT_FN_HVAC_TSTAT_ROOM = "hvacTstatRoom";

        /// <summary>
        /// A generic lower-case "id", distinct from itemID, bitmapID and the other *ID keys.
        /// </summary>
        public static readonly string ATTR_SKT_FN_ID = "id";                                   // Added Sketch version 5.7 - Openings, Connectors

        public static readonly string ATTR_SKT_FN_IMAGE_TYPE = "imageType";
        public static readonly string ATTR_SKT_FN_IMAGE_INSPECTION_IMAGE_ID = "imageInspectionImageId";  // Added Sketch Version 15.1

        public static readonly string ATTR_SKT_FN_INCLUDE_2ND_SINK = "include2ndSink";
        public static readonly string ATTR_SKT_FN_INCLUDE_PLM_ROUGH_IN = "includePlmRoughIn";     // IP-2587 Covered I.W. By Proxy 

        /// <summary>
        /// "index" is distinct from "docIdx" and "attachIndex".
        /// </summary>
        public static readonly string ATTR_SKT_FN_INDEX = "index";

        public static readonly string ATTR_SKT_FN_INT_WALL_INSUL = "intWallInsul";
        /// <summary>
        /// The digits come right after FN in the identifiers; the values are "is2002Document" and
        /// "is2002Item".
        /// </summary>
        public static readonly string ATTR_SKT_FN_2002_DOCUMENT = "is2002Document";
        public static readonly string ATTR_SKT_FN_2002_ITEM = "is2002Item";
        public static readonly string ATTR_SKT_FN_IS_3D_NEW_NAV = "is3dNewNav";             // Added Sketch Version 15.0
        public static readonly string ATTR_SKT_FN_IS_AMAZON_ITEM = "isAmazonItem";
        public static readonly string ATTR_SKT_FN_IS_AERIAL = "isAerial";
        public static readonly string ATTR_SKT_FN_INIT_PERIM = "initPerim";                // Added Sketch version 15.0
        public static readonly string ATTR_SKT_FN_IS_BEAM = "isBeam";                        // Added Sketch version 15.0
        /// <summary>
        /// "isDeckObj" and "isRefObj" abbreviate Object. ATTR_SKT_FN_REF further down stores
        /// "isReference", a different key from "isRefObj".
        /// </summary>
        public static readonly string ATTR_SKT_FN_IS_DECK_OBJECT = "isDeckObj";
        public static readonly string ATTR_SKT_FN_IS_DORMER = "isDormer";
        /// <summary>
        /// "isMILItem" keeps MIL in capitals, while the mil keys below use lower case, e.g.
        /// "milItemID".
        /// </summary>
        public static readonly string ATTR_SKT_FN_IS_MIL_ITEM = "isMILItem";
        public static readonly string ATTR_SKT_FN_IS_REF_OBJECT = "isRefObj";
        /// <summary>
        /// Related keys are "dimPIType", "piElementType" and "piElementViewType".
        /// ATTR_SKT_FN_PI_VIEW_TYPE stores the plain "viewType".
        /// </summary>
        public static readonly string ATTR_SKT_FN_PI_TYPE = "piType";
        /// <summary>
        /// These keys begin "itemA", followed by Brand, Model, Price, PriceDate, Type, URL or
        /// Vendor. The field names use a longer word in place of A, so search saved data by the
        /// itemA prefix.
        /// </summary>
        public static readonly string ATTR_SKT_FN_AMAZON_BRAND = "itemABrand";
        public static readonly string ATTR_SKT_FN_AMAZON_MODEL = "itemAModel";
        public static readonly string ATTR_SKT_FN_AMAZON_PRICE = "itemAPrice";
        public static readonly string ATTR_SKT_FN_AMAZON_PRICE_DATE = "itemAPriceDate";
        public static readonly string ATTR_SKT_FN_AMAZON_TYPE = "itemAType";
        public static readonly string ATTR_SKT_FN_AMAZON_URL = "itemAURL";
        public static readonly string ATTR_SKT_FN_AMAZON_VENDOR = "itemAVendor";
        public static readonly string ATTR_SKT_FN_ATTACHED_OBJ_ID = "attachedObjID";
        public static readonly string ATTR_SKT_FN_ATTACHED_TO_FACE = "attachedFace";
        /// <summary>
        /// The field says CLIENT_ITEM_CODE, but the key is "itemClientCode", which is separate from
        /// "itemCode".
        /// </summary>
        public static readonly string ATTR_SKT_FN_CLIENT_ITEM_CODE = "itemClientCode";
        public static readonly string ATTR_SKT_FN_ITEM_CODE = "itemCode";
        public static readonly string ATTR_SKT_FN_ITEMDEF_GROUPID = "itemDefGroupID";
        public static readonly string ATTR_SKT_FN_ITEM_DESC = "itemDesc";
        /// <summary>
        /// The display code and display description are separate from "itemCode" and "itemDesc".
        /// </summary>
        public static readonly string ATTR_SKT_FN_ITEM_DISP_CODE = "itemDispCode";
        public static readonly string ATTR_SKT_FN_ITEM_DISP_DESC = "itemDispDesc";
        public static readonly string ATTR_SKT_FN_ITEM_ID = "itemID";
        public static readonly string ATTR_SKT_FN_ITEMS = "items";

        public static readonly string ATTR_SKT_FN_JBAR_TYPE = "jBarType";
        public static readonly string ATTR_SKT_FN_JUSTIFY = "justify";
        public static readonly string ATTR_SKT_FN_KEY = "key";
        public static readonly string ATTR_SKT_FN_KITCHEN_DEFAULT_LIGHT_FIXTURE = "kitchenDefaultLightFixture";
        public static readonly string ATTR_SKT_FN_KITCHEN_SINK = "kitchenSink";
        public static readonly string ATTR_SKT_FN_KITCHEN_SINK_FAUCET = "kitchenSinkFaucet";

        public static readonly string ATTR_SKT_FN_LAST_DIMS = "lastDims";
        public static readonly string ATTR_SKT_FN_LAUNDRY_SINK = "laundrySink";
        public static readonly string ATTR_SKT_FN_LAUNDRY_SINK_FAUCET = "laundrySinkFaucet";
        /// <summary>
        /// The field has no ADD, but the key starts with "add" ("addLaundryFloorDrain"), like
        /// "addFridgeWater".
        /// </summary>
        public static readonly string ATTR_SKT_FN_LAUNDRY_FLOOR_DRAIN = "addLaundryFloorDrain";

        /// <summary>
        /// The field says LEV_NUM; the key is "levelNumber".
        /// </summary>
        public static readonly string ATTR_SKT_FN_LEV_NUM = "levelNumber";
        public static readonly string ATTR_SKT_FN_LINECOLOR = "lineColor";
        public static readonly string ATTR_SKT_FN_LINE_ITEMS = "lineItems";                    // Added Sketch Version 3.0
        public static readonly string ATTR_SKT_FN_LINEWIDTH = "lineWidth";
        /// <summary>
        /// The key is "lockedProps".
        /// </summary>
        public static readonly string ATTR_SKT_FN_LOCK_PROPS = "lockedProps";

        public static readonly string ATTR_SKT_FN_MAIN_ITEM_ID = "mainItemID";
        public static readonly string ATTR_SKT_FN_MAIN_ROOM_ID = "mainRoomID";
        public static readonly string ATTR_SKT_FN_MAJOR_VERSION = "majorVersion";
        /// <summary>
        /// Sits among the M keys because its value is "maxFillPieces", although the field name
        /// starts with FLOORING.
        /// </summary>
        public static readonly string ATTR_SKT_FN_FLOORING_MAX_FILL_PIECES = "maxFillPieces";
        public static readonly string ATTR_SKT_FN_MERGE_GRID_SIZE = "mergeGridSize";
        public static readonly string ATTR_SKT_FN_MID_HEIGHT = "midHeight";
        public static readonly string ATTR_SKT_FN_MIL_GROUP_ID = "milGroupID";
        public static readonly string ATTR_SKT_FN_MIL_ITEM_ID = "milItemID";
        public static readonly string ATTR_SKT_FN_MIL_RETIRED_RECORD_ID = "milRetiredRecordID";
        public static readonly string ATTR_SKT_FN_MIL_STORE_ID = "milStoreID";
        public static readonly string ATTR_SKT_FN_MIL_ITEM_INFOS = "milItemInfos";
        public static readonly string ATTR_SKT_FN_MINOR_VERSION = "minorVersion";
        /// <summary>
        /// The fields say MEASURE, but the keys abbreviate it to "msr". "roofMsrRounding" is a
        /// separate rounding key.
        /// </summary>
        public static readonly string ATTR_SKT_FN_MEASURE_FONT_SIZE = "msrFontSize";
        public static readonly string ATTR_SKT_FN_MEASURE_ROUNDING = "msrRounding";
        public static readonly string ATTR_SKT_FN_ROOF_MEASURE_ROUNDING = "roofMsrRounding";
        public static readonly string ATTR_SKT_FN_MULTILINE = "multiline";
        public static readonly string ATTR_SKT_FN_MW_DIST_FROM_CEILING = "mwDistFromCeiling";
        public static readonly string ATTR_SKT_FN_MW_DIST_FROM_FLOOR = "mwDistFromFloor";
        public static readonly string ATTR_SKT_FN_MW_HEIGHT = "mwHeight";
        public static readonly string ATTR_SKT_FN_MW_TYPE = "mwType";

        /// <summary>
        /// "name" and "namePosition" are distinct from "defaultName".
        /// </summary>
        public static readonly string ATTR_SKT_FN_NAME = "name";
        public static readonly string ATTR_SKT_FN_NAME_POSITION = "namePosition";

        public static readonly string ATTR_SKT_FN_NUM_GFI_BATHROOM = "numGFIBathroom";
        public static readonly string ATTR_SKT_FN_NUM_GFI_KITCHEN = "numGFIKitchen";
        public static readonly string ATTR_SKT_FN_NUM_GFI_UTILITY = "numGFIUtility";
        public static readonly string ATTR_SKT_FN_NUM_ROUGH_STRINGERS = "numRoughStringers";

        public static readonly string ATTR_SKT_FN_OPTIONS = "options";
        public static readonly string ATTR_SKT_FN_ORIENTATION = "orientation";
        public static readonly string ATTR_SKT_FN_OUTLET_BASE_HEIGHT = "outletBaseHeight";
        public static readonly string ATTR_SKT_FN_OUTLET_WIDTH_BETWEEN = "outletWidthBetween";
        public static readonly string ATTR_SKT_FN_OVERRIDE_ALG = "overrideAlg";             // Added Sketch version 4.0     

        // Added Sketch Version 15.5.0.7
        public static readonly string ATTR_SKT_FN_PARAPET_HEIGHT = "exteriorSurfaceParapetHeight";
        public static readonly string ATTR_SKT_FN_FLATTOP_PARAPET_BASE_HEIGHT = "exteriorSurfaceFlatTopParapetBaseHeight";
        public static readonly string ATTR_SKT_FN_PARAPET_THICKNESS = "exteriorSurfaceParapetThickness";

        /// <summary>
        /// "parentID" and "parentKey" are separate keys.
        /// </summary>
        public static readonly string ATTR_SKT_FN_PARENTID = "parentID";                    // Added Sketch version 9.0
        public static readonly string ATTR_SKT_FN_PARENTKEY = "parentKey";
        public static readonly string ATTR_SKT_FN_PATH_IDS = "pathIDs";
        public static readonly string ATTR_SKT_FN_PEAK_DISTANCE = "peakDistance";           // Added Sketch version 4.0      
        public static readonly string ATTR_SKT_FN_PEAK_RISE = "peakRise";                   // Added Sketch version 4.0      
        public static readonly string ATTR_SKT_FN_PHASES = "phases";

        public static readonly string ATTR_SKT_FN_PHOTO_CODE = "photoCode";                    // Added Sketch Version 16.0

        public static readonly string ATTR_SKT_FN_PLACT = "plAct";
        public static readonly string ATTR_SKT_FN_PLCODE = "plCode";
        public static readonly string ATTR_SKT_FN_PLACED = "placed";
        public static readonly string ATTR_SKT_FN_MAINSTRUCTURE = "mainStructure";
        /// <summary>
        /// "point", "pointFlags" and "pointNormals" are three separate keys.
        /// </summary>
        public static readonly string ATTR_SKT_FN_POINT = "point";
        public static readonly string ATTR_SKT_FN_POINT_FLAGS = "pointFlags";
        public static readonly string ATTR_SKT_FN_POINT_NORMALS = "pointNormals";               // NOTE: Changed SketchVersion 5.0
        public static readonly string ATTR_SKT_FN_POSITION = "position";
        /// <summary>
        /// The key is the short "posInit".
        /// </summary>
        public static readonly string ATTR_SKT_FN_POSITION_INITIALIZED = "posInit";             // Added Sketch version 15.3.0.2
        public static readonly string ATTR_SKT_FN_POV_POSITION = "povPosition";
        public static readonly string ATTR_SKT_FN_POV_ROTATION = "povRotation";
        /// <summary>
        /// The key abbreviates to "Cont" and uses lower-case "Id".
        /// </summary>
        public static readonly string ATTR_SKT_FN_PRE_CUSTOM_GROUP_CONTAIN_ID = "preCustGrpContId";      // Added Sketch Version 8.0 
        public static readonly string ATTR_SKT_FN_PROJECTIONS = "projections";

        /// <summary>
        /// These rail keys come from fields marked DECK, but their values are plain "rail..."
        /// names.
        /// </summary>
        public static readonly string ATTR_SKT_FN_DECK_RAIL_CAP_TYPE = "railCapType";
        /// <summary>
        /// Holds the same string as ATTR_SKT_FN_RAIL_CONSTRUCTION in the railings group, so both
        /// fields address one attribute name. A reader using either field gets whatever was stored
        /// under "railConstruction".
        /// </summary>
        public static readonly string ATTR_SKT_FN_DECK_RAIL_CONSTRUCTION = "railConstruction";
        public static readonly string ATTR_SKT_FN_DECK_RAIL_HEIGHT = "railHeight";
        public static readonly string ATTR_SKT_FN_DECK_RAIL_POST_TYPE = "railPostType";
        public static readonly string ATTR_SKT_FN_DECK_RAIL_SHOE_HEIGHT = "railShoeHeight";
        public static readonly string ATTR_SKT_FN_DECK_RAIL_SHOE_TYPE = "railShoeType";
        public static readonly string ATTR_SKT_FN_RAKE_OVERHANG = "rakeOverhang";
        /// <summary>
        /// "rebarNumber" and "rebarSize" are separate from "slabRebarSize", "wallRebarSize" and
        /// "fndWallRebarSize".
        /// </summary>
        public static readonly string ATTR_SKT_FN_REBAR_NUMBER = "rebarNumber";
        public static readonly string ATTR_SKT_FN_REBAR_SIZE = "rebarSize";
        /// <summary>
        /// These fields say REMOVE, but their keys say "exclude": for example,
        /// ATTR_SKT_FN_REMOVE_CEILING_ABOVE stores "excludeCeilingAbove".
        /// </summary>
        public static readonly string ATTR_SKT_FN_REMOVE_AREA_BEHIND = "excludeAreaBehind";
        public static readonly string ATTR_SKT_FN_REMOVE_LINEAR_BEHIND = "excludeLinearBehind";
        public static readonly string ATTR_SKT_FN_REMOVE_FLOOR_BEHIND = "excludeFloorBehind";             //Added Sketch version 8.0       
        public static readonly string ATTR_SKT_FN_REMOVE_LINEAR_BEHIND_CEILING = "excludeLinearBehindCeiling"; //Added Sketch version 8.0         
        public static readonly string ATTR_SKT_FN_REMOVE_CEILING_ABOVE = "excludeCeilingAbove";              //Added Sketch version 8.0     
        public static readonly string ATTR_SKT_FN_RENDER_THEME = "renderTheme";
        public static readonly string ATTR_SKT_FN_REPLACEPARENT = "replaceParent";                // Added Sketch Version 2004B 
        public static readonly string ATTR_SKT_FN_RIM_BOARD = "rimBoard";                              // Deprecated Sketch Version 11.0   
        /// <summary>
        /// "riserCount" and "riserHeight" are separate from the plural "risers" two lines down.
        /// </summary>
        public static readonly string ATTR_SKT_FN_RISER_COUNT = "riserCount";
        public static readonly string ATTR_SKT_FN_RISER_HEIGHT = "riserHeight";
        public static readonly string ATTR_SKT_FN_RISERS = "risers"; // this is deprecated line. not the risers seen in the stair floor mesh. //v18.4
        /// <summary>
        /// The roll-carpet point, vector and negate keys go with the switch
        /// ATTR_SKT_FN_USE_ROLL_CARPET_FROM_HERE ("useRollCarpetFromHere").
        /// </summary>
        public static readonly string ATTR_SKT_FN_ROLL_CARPET_FROM_HERE_PT = "rollCarpetFromHerePt";   // Added Sketch Version 7.4
        public static readonly string ATTR_SKT_FN_ROLL_CARPET_FROM_HERE_VEC = "rollCarpetFromHereVec"; // Added Sketch Version 7.4
        public static readonly string ATTR_SKT_FN_ROLL_CARPET_NEGATE_VEC = "rollCarpetNegateVec";   // Added Sketch Version 7.4
        public static readonly string ATTR_SKT_FN_ROOF_ANNOTATION = "roofAnnotation";                          // Added Sketch Version 6.1        
        public static readonly string ATTR_SKT_FN_VALBENIX_ITEM_ANNOTATION = "valbenixItemAnnotation";              // Added Sketch Version 18.4
        /// <summary>
        /// The field names omit ID, but the keys are "roofCentersID" and "roofCentersStickID".
        /// "customCenters" follows without ID.
        /// </summary>
        public static readonly string ATTR_SKT_FN_ROOF_CENTERS = "roofCentersID";                       // Added Sketch Version 4.0 
        public static readonly string ATTR_SKT_FN_ROOF_CENTERS_STICK = "roofCentersStickID";                       // Added Sketch Version 4.0 
        public static readonly string ATTR_SKT_FN_ROOF_WIRE_HOLE_ID = "roofWireHoleID";                   // Added Sketch Version 5.9 
        public static readonly string ATTR_SKT_FN_CUSTOM_CENTERS = "customCenters";                     // Added Sketch version 8.1

        public static readonly string ATTR_SKT_FN_TRUSS_PLIES = "trussPlies";

        public static readonly string ATTR_SKT_FN_COLLAR_TIE_POS = "roofCollarTiePos";
        /// <summary>
        /// The roof framing material keys end in "MatID", with roof prefixes that the field names
        /// of the collar tie, hip, ridge and subfascia keys leave out.
        /// </summary>
        public static readonly string ATTR_SKT_FN_COMMON_RAFTER_MATID = "roofCommonRafterMatID";
        public static readonly string ATTR_SKT_FN_ROOF_FRAMING_TYPE = "roofFramingType";
        public static readonly string ATTR_SKT_FN_HIP_RAFTER_COUNT = "roofHipRafterCount";
        public static readonly string ATTR_SKT_FN_HIP_RAFTER_MATID = "roofHipRafterMatID";                      // Added Sketch Version 3.0            
        public static readonly string ATTR_SKT_FN_RIDGE_BEAM_COUNT = "roofRidgeBeamCount";
        public static readonly string ATTR_SKT_FN_RIDGE_RAFTER_MATID = "roofRidgeRafterMatID";
        public static readonly string ATTR_SKT_FN_ROOF_SHEATHING = "roofSheathing";
        /// <summary>
        /// "roofAttachedRoom" is distinct from "attachedRoof" near the top of the list.
        /// </summary>
        public static readonly string ATTR_SKT_FN_ROOF_ATTACHED_ROOM = "roofAttachedRoom";           // NOTE: Changed SketchVersion 5.0  
        public static readonly string ATTR_SKT_FN_SUBFASCIA_MATID = "roofSubfasciaMatID";
        public static readonly string ATTR_SKT_FN_ROOF_TYPE = "roofType";
        /// <summary>
        /// "extendRoofWalls" and "autoExtendWalls" are two keys. The roof wall settings after them
        /// use a "roofWall" prefix, and "roofWallUseplates" has a lower-case p.
        /// </summary>
        public static readonly string ATTR_SKT_FN_EXTEND_ROOF_WALLS = "extendRoofWalls";
        public static readonly string ATTR_SKT_FN_AUTO_EXTEND_WALLS = "autoExtendWalls";
        public static readonly string ATTR_SKT_FN_ROOF_WALL_HEIGHT = "roofWallHeight";
        public static readonly string ATTR_SKT_FN_ROOF_WALL_CONSTRUCTION = "roofWallConstruction";
        public static readonly string ATTR_SKT_FN_ROOF_WALL_SHEATHING = "roofWallSheathing";
        public static readonly string ATTR_SKT_FN_ROOF_WALL_STUD_CENTERS = "roofWallStudCenters";
        public static readonly string ATTR_SKT_FN_ROOF_WALL_STUD_SIZE = "roofWallStudSize";
        public static readonly string ATTR_SKT_FN_ROOF_WALL_TRIMMER_STYLE = "roofWallTrimmerStyle";
        public static readonly string ATTR_SKT_FN_ROOF_WALL_USE_PLATES = "roofWallUseplates";
        /// <summary>
        /// "roomIDs" is separate from "mainRoomID".
        /// </summary>
        public static readonly string ATTR_SKT_FN_ROOM_IDS = "roomIDs";
        public static readonly string ATTR_SKT_FN_ROUGH_STRINGERS = "roughStringers";
        public static readonly string ATTR_SKT_FN_SCALE = "scale";
        public static readonly string ATTR_SKT_FN_SECTOR_COLOR = "sectorColor";
        public static readonly string ATTR_SKT_FN_SECTOR_TEXTURE_ID = "sectorTextureID";

        /// <summary>
        /// The key abbreviates to "sectorFixedLenWall".
        /// </summary>
        public static readonly string ATTR_SKT_FN_SECTOR_FIXED_LENGTH_WALL = "sectorFixedLenWall";

        /// <summary>
        /// "shape" and "newShape" are separate keys, and both are distinct from "shapePoly" in the
        /// affected-areas group.
        /// </summary>
        public static readonly string ATTR_SKT_FN_SHAPE = "shape";
        public static readonly string ATTR_SKT_FN_NEW_SHAPE = "newShape";
        public static readonly string ATTR_SKT_FN_OPENING_POS = "openingPos";
        /// <summary>
        /// The field says WO_CUSTOM_POLYGON, but the key is "customPoly", which is not the same as
        /// "shapePoly".
        /// </summary>
        public static readonly string ATTR_SKT_FN_WO_CUSTOM_POLYGON = "customPoly";
        public static readonly string ATTR_SKT_FN_SHEATHING = "sheathing";
        public static readonly string ATTR_SKT_FN_SHOWINFXF = "showInFxF";
        public static readonly string ATTR_SKT_FN_SHOWINPALETTE = "showInPalette";
        public static readonly string ATTR_SKT_FN_SHOWER = "shower";
        public static readonly string ATTR_SKT_FN_SHOWER_FAUCET = "showerFaucet";
        public static readonly string ATTR_SKT_FN_SIDE = "side";
        public static readonly string ATTR_SKT_FN_SKETCHCALC = "sketchCalc";                  // Added Sketch version 5.5
        public static readonly string ATTR_SKT_FN_SKU = "sku";                                  // Added Sketch version 5.5
        public static readonly string ATTR_SKT_FN_SLAB_HORZ_SPACING = "slabHorzSpacing";       // Updated Sketch 2005E

        /// <summary>
        /// The slab keys, together with "slabHorzSpacing" above, share the "slab" prefix.
        /// </summary>
        public static readonly string ATTR_SKT_FN_SLAB_IS_REINFORCED = "slabIsReinforced";     // Updated Sketch 2005E
        public static readonly string ATTR_SKT_FN_SLAB_REBAR_SIZE = "slabRebarSize";           // Updated Sketch 2005E
        public static readonly string ATTR_SKT_FN_SLAB_THICKNESS = "slabThickness";             // Updated Sketch 2005E
        public static readonly string ATTR_SKT_FN_SLAB_VERT_SPACING = "slabVertSpacing";       // Updated Sketch 2005E

        /// <summary>
        /// Six slope keys: "slope", then "slope0" to "slope3", plus "slopeEq".
        /// </summary>
        public static readonly string ATTR_SKT_FN_SLOPE = "slope";
        public static readonly string ATTR_SKT_FN_SLOPE0 = "slope0";
        public static readonly string ATTR_SKT_FN_SLOPE1 = "slope1";
        public static readonly string ATTR_SKT_FN_SLOPE2 = "slope2";
        public static readonly string ATTR_SKT_FN_SLOPE3 = "slope3";
        public static readonly string ATTR_SKT_FN_SLOPE_EQ = "slopeEq";
        public static readonly string ATTR_SKT_FN_SPACING = "spacing";

        /// <summary>
        /// The value is "stairConstruction", not staircase-prefixed like the keys after it.
        /// </summary>
        public static readonly string ATTR_SKT_FN_STAIRCASE_CONSTRUCTION = "stairConstruction";             // Added Sketch version 5.8
        public static readonly string ATTR_SKT_FN_STAIRCASE_EXTERIOR = "staircaseExterior";
        /// <summary>
        /// The key abbreviates to "staircaseNumContCuts", and the flag after it to
        /// "staircaseContCutsEnabled".
        /// </summary>
        public static readonly string ATTR_SKT_FN_STAIRCASE_NUM_CONTINUOUS_CUTS = "staircaseNumContCuts";
        public static readonly string ATTR_SKT_FN_STAIRCASE_CONTINUOUS_CUTS_ENABLED = "staircaseContCutsEnabled";
        public static readonly string ATTR_SKT_FN_STAIRCASE_NEWEL_HEIGHT = "staircaseNewelHeight";
        public static readonly string ATTR_SKT_FN_STAIRCASE_WALL_BALUSTER_SPACING = "staircaseWallBalusterSpacing";
        public static readonly string ATTR_SKT_FN_STAIRCASE_WALL_BALUSTERS = "staircaseWallBalusters";
        public static readonly string ATTR_SKT_FN_STAIRCASE_WALL_FITTINGS = "staircaseWallFittings";
        public static readonly string ATTR_SKT_FN_STAIRCASE_WALL_HANDRAIL = "staircaseWallHandrail";
        public static readonly string ATTR_SKT_FN_STAIRCASE_WALL_HANDRAIL_HEIGHT = "staircaseWallHandrailHeight";
        public static readonly string ATTR_SKT_FN_STAIRCASE_WALL_HAS_BALUSTRADE = "staircaseWallHasBalustrade";
        public static readonly string ATTR_SKT_FN_STAIRCASE_WALL_HAS_HANDRAIL = "staircaseWallHasHandrail";
        public static readonly string ATTR_SKT_FN_STAIRCASE_WALL_NEWELS = "staircaseWallNewels";
        public static readonly string ATTR_SKT_FN_STAIRCASE_WALL_NUM_FITTINGS = "staircaseWallNumFittings";
        public static readonly string ATTR_SKT_FN_STAIRCASE_WALL_NUM_NEWELS = "staircaseWallNumNewels";
        public static readonly string ATTR_SKT_FN_STAIRCASE_WALL_RAILING_CONSTRUCTION = "staircaseWallRailingConstruction";
        public static readonly string ATTR_SKT_FN_STAIRCASE_WALL_TYPE = "staircaseWallType";
        /// <summary>
        /// The field has WALL_PARTIAL, but the key "staircasePartialMissingHeight" drops "Wall".
        /// </summary>
        public static readonly string ATTR_SKT_FN_STAIRCASE_WALL_PARTIAL_MISSING_HEIGHT = "staircasePartialMissingHeight";

        /// <summary>
        /// The overcut keys vary in case: "stairOvercut", "flooringSeamOverCut", "overcutWidth" and
        /// "overCutLength".
        /// </summary>
        public static readonly string ATTR_SKT_FN_STAIR_OVERCUT = "stairOvercut";                // Added Sketch Version 11.1
        public static readonly string ATTR_SKT_FN_STRUCTURE_TYPE = "structureType";
        /// <summary>
        /// "studCenters" and "studSize" are separate from "wfrmCenters" and "wfrmStudSize".
        /// </summary>
        public static readonly string ATTR_SKT_FN_STUD_CENTERS = "studCenters";
        public static readonly string ATTR_SKT_FN_STUD_SIZE = "studSize";
        /// <summary>
        /// These fields say SURFACE, but their keys begin "exteriorSurface". ATTR_SKT_FN_SURFACE in
        /// the wall group stores "wallSurface", a different key.
        /// </summary>
        public static readonly string ATTR_SKT_FN_SURFACE_CLIPPED_POLYGON = "exteriorSurfaceClippedPolygon";   // Added Sketch Version 6.1
        public static readonly string ATTR_SKT_FN_SURFACE_COLOR = "exteriorSurfaceColor";
        public static readonly string ATTR_SKT_FN_SURFACE_TEXTURE = "exteriorSurfaceTexture";
        public static readonly string ATTR_SKT_FN_SURFACE_PARAPET_TYPE = "exteriorSurfaceParapetType";
        public static readonly string ATTR_SKT_FN_SURFACE_ROOF_TRIM = "exteriorSurfaceTrimRoofs";           // Added Sketch Version 6.1
        public static readonly string ATTR_SKT_FN_SURFACE_WALL_TOP_MANUALEDITS = "exteriorSurfaceWallTopManualEdits";
        public static readonly string ATTR_SKT_FN_SURFACE_WALL_BOTTOM_MANUALEDITS = "exteriorSurfaceWallBottomManualEdits";

        public static readonly string ATTR_SKT_FN_SHAREDSNAPRECORDS_IDS = "sharedSnapRecordIds";     // Added Sketch version 8.1

        public static readonly string ATTR_SKT_FN_SYMBOL_ID = "symbolID";
        /// <summary>
        /// The field says PRIMARY_SYMBOL_ID, but the key is "newSymbolID", separate from
        /// "symbolID".
        /// </summary>
        public static readonly string ATTR_SKT_FN_PRIMARY_SYMBOL_ID = "newSymbolID";         // NOTE: Changed SketchVersion 5.0,

        public static readonly string ATTR_SKT_FN_TALL_WALL_RISE = "tallWallRise";

        public static readonly string ATTR_SKT_FN_TEXTURE_ID = "textureID";
        public static readonly string ATTR_SKT_FN_THICKNESS = "thickness";
        public static readonly string ATTR_SKT_FN_TOILET = "toilet";
        public static readonly string ATTR_SKT_FN_TOILET_SEAT = "toiletSeat";
        /// <summary>
        /// "topCeilingHeight" is separate from "ceilingHeight" and "trayCeilingHeight".
        /// </summary>
        public static readonly string ATTR_SKT_FN_TOP_CEILING_HEIGHT = "topCeilingHeight";             // Added Sketch Version 4.0
        public static readonly string ATTR_SKT_FN_TOP_PLATES = "topPlates";
        public static readonly string ATTR_SKT_FN_TOTAL_LENGTH = "totalLength";
        public static readonly string ATTR_SKT_FN_TOTAL_RISE = "totalRise";

        public static readonly string ATTR_SKT_FN_TRAY_CEILING_DISTANCE = "trayCeilingDistance";       // Added Sketch Version 3.75
        public static readonly string ATTR_SKT_FN_TRAY_CEILING_HEIGHT = "trayCeilingHeight";       // Added Sketch Version 3.75
        public static readonly string ATTR_SKT_FN_TRAY_RECESSED_DISTANCE = "trayRecessedDistance";       // Added Sketch Version 3.75

        /// <summary>
        /// The tread keys "treadOverhang", "treadBaseHeight", "treads", "finishedTreads" and
        /// "wrapTreads" are all separate.
        /// </summary>
        public static readonly string ATTR_SKT_FN_TREAD_OVERHANG = "treadOverhang";
        public static readonly string ATTR_SKT_FN_TREAD_BASE_HEIGHT = "treadBaseHeight";       // Added Sketch Version 3.75
        public static readonly string ATTR_SKT_FN_TREADS = "treads";
        public static readonly string ATTR_SKT_FN_FINISHED_TREADS = "finishedTreads";
        public static readonly string ATTR_SKT_FN_STARTING_STEP = "startingStep";           // Added Sketch Version 10.0 DoorStep

        /// <summary>
        /// "skirtWall", "skirtOpen" and "stairOpen" are three separate flags.
        /// </summary>
        public static readonly string ATTR_SKT_FN_SKIRT_WALL = "skirtWall";                 // Added Sketch Version 11.1
        public static readonly string ATTR_SKT_FN_SKIRT_OPEN = "skirtOpen";                 // Added Sketch Version 11.1
        public static readonly string ATTR_SKT_FN_STAIR_OPEN = "stairOpen";                 // Added Sketch Version 11.1
        /// <summary>
        /// The field says STAIR_WRAP_TREADS, but the key is "wrapTreads".
        /// </summary>
        public static readonly string ATTR_SKT_FN_STAIR_WRAP_TREADS = "wrapTreads";             // Added Sketch Version 11.1

        // Added Sketch Version 10.3
        public static readonly string ATTR_SKT_FN_TRIMMER_STYLE = "trimmerStyle";
        /// <summary>
        /// A generic "type", separate from the many *Type keys in this list.
        /// </summary>
        public static readonly string ATTR_SKT_FN_TYPE = "type";
        public static readonly string ATTR_SKT_FN_ORTHO = "ortho";
        /// <summary>
        /// The stored text reads "noTransparency".
        /// </summary>
        public static readonly string ATTR_SKT_FN_NOTRANSPARANCY = "noTransparency";
        /// <summary>
        /// The underlay image keys use an "underlayImg" prefix. The position is split into X, Y and
        /// Z keys, and the scale has a single key plus X and Y keys. The render mode key is
        /// "renderingMode" and the path key is "underlayPath".
        /// </summary>
        public static readonly string ATTR_SKT_FN_UNDERLAY_IMG_ID = "underlayImgID";                          // Added Sketch Version 7.7
        public static readonly string ATTR_SKT_FN_UNDERLAY_IMG_PROVIDER_ID = "underlayImgProviderID";         // Added Sketch Version 7.7
        public static readonly string ATTR_SKT_FN_UNDERLAY_IMG_POSX = "underlayImgPosX";                          // Added Sketch Version 7.7
        public static readonly string ATTR_SKT_FN_UNDERLAY_IMG_POSY = "underlayImgPosY";                          // Added Sketch Version 7.7
        public static readonly string ATTR_SKT_FN_UNDERLAY_IMG_POSZ = "underlayImgPosZ";                      // Added Sketch Version 7.7
        public static readonly string ATTR_SKT_FN_UNDERLAY_IMG_SCALE = "underlayImgScale";                      // Added Sketch Version 7.7    Deprecated
        public static readonly string ATTR_SKT_FN_UNDERLAY_IMG_SCALE_X = "underlayImgScaleX";                      // Added Sketch Version 7.7    
        public static readonly string ATTR_SKT_FN_UNDERLAY_IMG_SCALE_Y = "underlayImgScaleY";                      // Added Sketch Version 7.7    
        public static readonly string ATTR_SKT_FN_UNDERLAY_IMG_ROTATION = "underlayImgRotation";                  // Added Sketch Version 7.7
        public static readonly string ATTR_SKT_FN_UNDERLAY_RENDER_MODE = "renderingMode";                      // Added Sketch Version 7.7
        /// <summary>
        /// The two grabcut corner keys use lower-case "grabcut", while the rotation key
        /// "rotationAngleAtGrabCut" capitalises it as GrabCut.
        /// </summary>
        public static readonly string ATTR_SKT_FN_GRABCUT_RECT_TOPLEFT = "grabcutTopLeft";                  // Added Sketch Version 10.2
        public static readonly string ATTR_SKT_FN_IMG_ROTATION_AT_GRABCUT = "rotationAngleAtGrabCut";                  // Added Sketch Version 10.0
        public static readonly string ATTR_SKT_FN_GRABCUT_RECT_BOTTOMRIGHT = "grabcutBottomRight";                  // Added Sketch Version 10.2
        public static readonly string ATTR_SKT_FN_UNDRLY_PATH = "underlayPath";                      // Added Sketch Version 7.7
        public static readonly string ATTR_SKT_FN_UNDER_STAIRS = "underStairs";
        public static readonly string ATTR_SKT_FN_UNITS = "units";
        public static readonly string ATTR_SKT_FN_UP_VEC = "upVec";
        public static readonly string ATTR_SKT_FN_VIEW_PORT = "viewPort";                     // Added Sketch Version 6.0
        public static readonly string ATTR_SKT_FN_PI_ELEMENT_TYPE = "piElementType";
        public static readonly string ATTR_SKT_FN_PI_ELEMENT_VIEW_TYPE = "piElementViewType";
        /// <summary>
        /// "viewFilterFlags", "useViewOptions" and "userView" are three separate keys.
        /// </summary>
        public static readonly string ATTR_SKT_FN_VIEW_FILTER_FLAGS = "viewFilterFlags";                // Added Sketch Version 3.73
        public static readonly string ATTR_SKT_FN_USAGE = "usage";
        public static readonly string ATTR_SKT_FN_USE_ALG_QTY = "useAlgQty";                   // Added Sketch version 5.7
        /// <summary>
        /// The field says USE_GROUP_LAY_DIR, but the key inserts "Floor".
        /// </summary>
        public static readonly string ATTR_SKT_FN_USE_GROUP_LAY_DIR = "useGroupFloorLayDir";   // NOTE: Changed Sketch Version 5.0
        public static readonly string ATTR_SKT_FN_USE_ROLL_CARPET_FROM_HERE = "useRollCarpetFromHere"; // Added Sketch Version 7.4
        public static readonly string ATTR_SKT_FN_FLOORING_USE_SCRAP = "useScrap";
        public static readonly string ATTR_SKT_FN_USE_VIEW_OPTIONS = "useViewOptions";                 // Added Sketch Version 3.7993
        /// <summary>
        /// Pairs with the xl* fixture keys near the end of the wall group.
        /// </summary>
        public static readonly string ATTR_SKT_FN_USE_XL_BATH_OPTIONS = "useXLBathOptions";               // Added SketchVersion 3.0                        
        public static readonly string ATTR_SKT_FN_USER_VIEW = "userView";

        /// <summary>
        /// "vertex" and "vertexIDs" are separate keys.
        /// </summary>
        public static readonly string ATTR_SKT_FN_VERTEX = "vertex";
        public static readonly string ATTR_SKT_FN_VERTEX_IDS = "vertexIDs";                    // NOTE: Changed SketchVersion 5.0

        /// <summary>
        /// wall0 and wall1 each have a Dist key and a Side key, giving six keys, three per wall.
        /// </summary>
        public static readonly string ATTR_SKT_FN_WALL0 = "wall0";
        public static readonly string ATTR_SKT_FN_WALL0_DIST = "wall0Dist";
        public static readonly string ATTR_SKT_FN_WALL0_SIDE = "wall0Side";
        public static readonly string ATTR_SKT_FN_WALL1 = "wall1";
        public static readonly string ATTR_SKT_FN_WALL1_DIST = "wall1Dist";
        public static readonly string ATTR_SKT_FN_WALL1_SIDE = "wall1Side";
        /// <summary>
        /// "wallArcControlPt" and "wallArced" are separate keys.
        /// </summary>
        public static readonly string ATTR_SKT_FN_WALL_ARC_CTRL_PT = "wallArcControlPt";                    // Added Sketch Version 5.7
        public static readonly string ATTR_SKT_FN_WALL_ARCED = "wallArced";
        public static readonly string ATTR_SKT_FN_WALL_CAV_BLOCK = "wallCavBlock";
        public static readonly string ATTR_SKT_FN_WALL_CAV_FACING = "wallCavFacing";                     // Added Sketch version 5.30983
        public static readonly string ATTR_SKT_FN_WALL_CAV_INSUL = "wallCavInsul";
        public static readonly string ATTR_SKT_FN_WALL_CMU_BLOCK_SIZE = "wallCMUBlockSize";
        public static readonly string ATTR_SKT_FN_WALL_CONSTRUCTION = "wallConstruction";
        public static readonly string ATTR_SKT_FN_WALL_HEIGHT = "wallHeight";
        public static readonly string ATTR_SKT_FN_WALL_IDS = "wallIDs";
        public static readonly string ATTR_SKT_FN_WALL_REBAR_HORZ = "wallRebarHorz";
        public static readonly string ATTR_SKT_FN_WALL_REBAR_SIZE = "wallRebarSize";
        public static readonly string ATTR_SKT_FN_WALL_REBAR_VERT = "wallRebarVert";
        public static readonly string ATTR_SKT_FN_WALL_SHEATHING = "wallSheathing";
        public static readonly string ATTR_SKT_FN_NO_ROOF_FACE = "noRoofFace";                         // Added Sketch version 5.30983
        /// <summary>
        /// The field says SURFACE, but the key is "wallSurface".
        /// </summary>
        public static readonly string ATTR_SKT_FN_SURFACE = "wallSurface";
        public static readonly string ATTR_SKT_FN_WALL_THICKNESS = "wallThickness";

        // Added Sketch Version 15.5.0.7                                                                                                      
        public static readonly string ATTR_SKT_FN_EXTEND_EXT_SURF_DOWN = "extendExtWallSurfDown";
        public static readonly string ATTR_SKT_FN_EXTEND_EXT_SURF_DOWN_LENGTH = "extendExtWallSurfDownLength";

        public static readonly string ATTR_SKT_FN_WANT_ADD_ELE220_KITCHEN = "wantAddELE220Kitchen";        // Added Sketch Version 18.0
        public static readonly string ATTR_SKT_FN_WANT_ADD_ELE220_UTILITY = "wantAddELE220Utility";        // Added Sketch Version 18.0
        public static readonly string ATTR_SKT_FN_WANT_ADD_EXTRA_SWITCH_HALL = "wantAddExtraSwitchHall";        // Added Sketch Version 18.0
        public static readonly string ATTR_SKT_FN_WANT_ADD_FAN_BATHROOM = "wantAddFanBathroom";        // Added Sketch Version 18.0
        public static readonly string ATTR_SKT_FN_WASHING_MACHINE_HOOKUP = "washingMachineHookup";

        public static readonly string ATTR_SKT_FN_WFRM_CENTERS = "wfrmCenters";
        public static readonly string ATTR_SKT_FN_WFRM_HEADER_SIZE = "wfrmHeaderSize";
        public static readonly string ATTR_SKT_FN_WFRM_NUM_TOP_PLATES = "wfrmNumTopPlates";
        public static readonly string ATTR_SKT_FN_WFRM_STUD_SIZE = "wfrmStudSize";
        /// <summary>
        /// The metal stud center key is singular ("metalStudCenter"), unlike "studCenters" and
        /// "wfrmCenters".
        /// </summary>
        public static readonly string ATTR_SKT_FN_METAL_STUD_SIZE = "metalStudSize";         // Added Sketch Version 13.0 SP
        public static readonly string ATTR_SKT_FN_METAL_STUD_CENTER = "metalStudCenter";         // Added Sketch Version 13.0 SP
        /// <summary>
        /// The fields say WALL, but the keys are "headTrack" and "floorTrack".
        /// </summary>
        public static readonly string ATTR_SKT_FN_WALL_HEAD_TRACK = "headTrack";          // Added Sketch Version 13.0 SP
        public static readonly string ATTR_SKT_FN_WALL_FLOOR_TRACK = "floorTrack";         // Added Sketch Version 13.0 SP
        public static readonly string ATTR_SKT_FN_WALL_MASONRY_FINISH = "masonryFinish";       // Added Sketch Version 13.0 SP
        /// <summary>
        /// The lining keys are "liningLayer" and "liningFinish", but ATTR_SKT_FN_LINING_BOARD
        /// stores "lingingBoard". A search for "liningBoard" in saved data would not find it.
        /// </summary>
        public static readonly string ATTR_SKT_FN_LINING_LAYER = "liningLayer";           // Added Sketch Version 13.0 SP
        public static readonly string ATTR_SKT_FN_LINING_BOARD = "lingingBoard";          // Added Sketch Version 13.0 SP
        public static readonly string ATTR_SKT_FN_LINING_FINISH = "liningFinish";          // Added Sketch Version 13.0 SP
        public static readonly string ATTR_SKT_FN_WALLSURF_LINING_ID = "wallSurfLiningID";
        public static readonly string ATTR_SKT_FN_WFRM_STUD_SIZE_AUTO = "wfrmStudSizeAuto";
        public static readonly string ATTR_SKT_FN_WFRM_TRIMMER_STYLE = "wfrmTrimmerStyle";
        public static readonly string ATTR_SKT_FN_WIDTH = "width";
        public static readonly string ATTR_SKT_FN_WINDOW_TYPE = "windowType";
        /// <summary>
        /// The keys abbreviate height to "Ht": "windowAHt" and "windowBHt".
        /// </summary>
        public static readonly string ATTR_SKT_FN_WINDOW_AHEIGHT = "windowAHt";
        public static readonly string ATTR_SKT_FN_WINDOW_BHEIGHT = "windowBHt";
        public static readonly string ATTR_SKT_FN_XL_BATH_TUB = "xlBathTub";
        public static readonly string ATTR_SKT_FN_XL_BATH_TUB_FAUCET = "xlBathTubFaucet";
        public static readonly string ATTR_SKT_FN_XL_SHOWER = "xlShower";
        public static readonly string ATTR_SKT_FN_XL_SHOWER_FAUCET = "xlShowerFaucet";
        public static readonly string ATTR_SKT_FN_YARDAGE = "yardage";
        public static readonly string ATTR_SKT_FN_ZOOM = "zoom";
        /// <summary>
        /// The CB fields below store values starting "castBeam", e.g. ATTR_SKT_FN_CB_SLAB stores
        /// "castBeamSlab".
        /// </summary>
        public static readonly string ATTR_SKT_FN_LWBLOCK = "lwBlock";      // Added Sketch Version 13.0   
        public static readonly string ATTR_SKT_FN_CAV_INSULATION = "cavityInsulation";      // Added Sketch Version 13.0   
        public static readonly string ATTR_SKT_FN_BRICK_FACING = "brickFacing";          // Added Sketch Version 13.0   
        public static readonly string ATTR_SKT_FN_CB_BEAM_BLOCK = "castBeamBeamBlock";    // Added Sketch Version 13.0   
        public static readonly string ATTR_SKT_FN_CB_INSULATION = "castBeamInsulation";   // Added Sketch Version 13.0   
        public static readonly string ATTR_SKT_FN_CB_SLAB = "castBeamSlab";           // Added Sketch Version 13.0   
        public static readonly string ATTR_SKT_FN_CB_REINFORCE = "castBeamReinforce";      // Added Sketch Version 13.0   
        public static readonly string ATTR_SKT_FN_CB_REINFORCE_MESH = "castBeamReinforceMesh";  // Added Sketch Version 13.0   
        public static readonly string ATTR_SKT_FN_CB_FLOOR_SCREED = "castBeamFloorScreed";   // Added Sketch Version 13.0   
        public static readonly string ATTR_SKT_FN_IS_CONTAINMENT_BARRIER = "isContainmentBarrier";           // Added Sketch Version 13.0   

        // ATTRIBUTES FOR ITEMS
        public static readonly string ATTR_SKT_FN_CATEGORY = "category";
        public static readonly string ATTR_SKT_FN_SELECTOR = "selector";
        public static readonly string ATTR_SKT_FN_ACTIVITY = "activity";
        public static readonly string ATTR_SKT_FN_CALCULATION = "calculation";
        public static readonly string ATTR_SKT_FN_DESCRIPTION = "description";
        public static readonly string ATTR_SKT_FN_QUANTITY = "quantity";

        /// <summary>
        /// The thirdParty keys cover ridge, hip, valley and perimeter. The badImport keys also
        /// cover area, which has no thirdParty counterpart.
        /// </summary>
        public static readonly string ATTR_SKT_FN_THIRD_PARTY = "thirdParty";
        public static readonly string ATTR_SKT_FN_THIRD_PARTY_RIDGE = "thirdPartyRidge";
        public static readonly string ATTR_SKT_FN_THIRD_PARTY_HIP = "thirdPartyHip";
        public static readonly string ATTR_SKT_FN_THIRD_PARTY_VALLEY = "thirdPartyValley";
        public static readonly string ATTR_SKT_FN_THIRD_PARTY_PERIM = "thirdPartyPerim";
        public static readonly string ATTR_SKT_FN_BAD_IMPORT_AREA = "badImportArea";
        public static readonly string ATTR_SKT_FN_BAD_IMPORT_PERIM = "badImportPerim";
        public static readonly string ATTR_SKT_FN_BAD_IMPORT_RIDGE = "badImportRidge";
        public static readonly string ATTR_SKT_FN_BAD_IMPORT_HIP = "badImportHip";
        public static readonly string ATTR_SKT_FN_BAD_IMPORT_VALLEY = "badImportValley";

        // ATTRIBUTES FOR RAILINGS & HANDRAILS - OBSOLETE IN SKETCH 2004B 

        public static readonly string ATTR_SKT_FN_RAIL_BALUSTER_SPACING = "railBalusterSpacing";
        public static readonly string ATTR_SKT_FN_RAIL_BALUSTERS = "railBalusters";
        /// <summary>
        /// Holds the same string as ATTR_SKT_FN_DECK_RAIL_CONSTRUCTION, so both fields name one
        /// attribute.
        /// </summary>
        public static readonly string ATTR_SKT_FN_RAIL_CONSTRUCTION = "railConstruction";
        public static readonly string ATTR_SKT_FN_RAIL_FITTINGS = "railFittings";
        /// <summary>
        /// "railingShoe" is separate from the "railShoeHeight" and "railShoeType" keys in the deck
        /// rail group.
        /// </summary>
        public static readonly string ATTR_SKT_FN_RAILING_SHOE = "railingShoe";
        public static readonly string ATTR_SKT_FN_FALSE_CAP_TREADS = "falseCapTreads";
        public static readonly string ATTR_SKT_FN_WALL_CAP = "wallCap";             // Added Sketch Version 11.1
        public static readonly string ATTR_SKT_FN_RAILING_VOLUTE = "railingVolute";          // Added Sketch Version 11.1
        public static readonly string ATTR_SKT_FN_RAIL_HANDRAIL = "railHandrail";
        public static readonly string ATTR_SKT_FN_RAIL_HANDRAIL_HEIGHT = "railHandrailHeight";
        public static readonly string ATTR_SKT_FN_RAIL_HAS_RAIL = "railHasRail";
        public static readonly string ATTR_SKT_FN_RAIL_NEWEL_HEIGHT = "railNewelHeight";
        public static readonly string ATTR_SKT_FN_RAIL_NEWELS = "railNewels";
        public static readonly string ATTR_SKT_FN_RAIL_NUM_FITTINGS = "railNumFittings";
        public static readonly string ATTR_SKT_FN_RAIL_NUM_NEWELS = "railNumNewels";

        public static readonly string ATTR_SKT_TRANSFER_ITEM = "transferItem";      // Added Sketch 2004E

        /// <summary>
        /// The field says PI_VIEW_TYPE, but the key is the plain "viewType", separate from
        /// "piElementViewType".
        /// </summary>
        public static readonly string ATTR_SKT_FN_PI_VIEW_TYPE = "viewType";         //IP-1637
        public static readonly string ATTR_SKT_FN_PI_OWNER = "owner";


        // Window/Door Attributes
        public static readonly string ATTR_SKT_FN_WO_ARC_CENTER = "woArcCenter";                // Added Sketch Version 5.7
        public static readonly string ATTR_SKT_FN_WO_ARC_START = "woArcStart";
        public static readonly string ATTR_SKT_FN_WO_ARC_END = "woArcEnd";

        /// <summary>
        /// "pt0Index" and "pt1Index" are the two endpoint index keys.
        /// </summary>
        public static readonly string ATTR_SKT_FN_PT0_INDEX = "pt0Index";               // Added Sketch Version 5.8
        public static readonly string ATTR_SKT_FN_PT1_INDEX = "pt1Index";

        /// <summary>
        /// "roofLineType", "roofEdgeType" and "roofLineNewType" are three separate keys.
        /// </summary>
        public static readonly string ATTR_SKT_FN_ROOF_LINE_TYPE = "roofLineType";            // Added Sketch version 5.3
        public static readonly string ATTR_SKT_FN_ROOF_EDGE_TYPE = "roofEdgeType";
        public static readonly string ATTR_SKT_FN_ROOF_LINE_PARENT_FACE = "roofLineParentFace";     // Added Sketch Version 5.8
        public static readonly string ATTR_SKT_FN_ROOF_LINE_PARAPET = "roofLineParapet";
        public static readonly string ATTR_SKT_FN_ROOF_LINE_CORNICE_STRIP = "roofLineCorniceStrip";
        /// <summary>
        /// The field says ROOF_POINT, but the key is "roofLineCorniceEnds".
        /// </summary>
        public static readonly string ATTR_SKT_FN_ROOF_POINT_CORNICE_ENDS = "roofLineCorniceEnds";

        // Wiref attrs
        public static readonly string ATTR_SKT_FN_FACE_ZS = "faceZs";                 // Added Sketch Version 5.7
        public static readonly string ATTR_SKT_FN_FACE_LOCKS = "faceLocks";              // Added Sketch Version 5.6
        public static readonly string ATTR_SKT_FN_WIRE_FACE_HEIGHT = "wireFaceHeight";
        public static readonly string ATTR_SKT_FN_WIRE_FACE_ABOVE = "wireFaceAbove";
        public static readonly string ATTR_SKT_FN_WIRE_FACE_PLANE_EQ = "wireFacePlaneEq";
        public static readonly string ATTR_SKT_FN_WIRE_FACE_POINT_IDS = "wireFacePointIDs";
        public static readonly string ATTR_SKT_FN_WIRE_FACE_ID = "wireFaceID";
        public static readonly string ATTR_SKT_FN_WIRE_FACE_GROUP_MODE = "wireFaceGroupMode";
        public static readonly string ATTR_SKT_FN_WIRE_FACE_PRIM = "wireFacePrim";
        public static readonly string ATTR_SKT_FN_WIRE_FACE_VIEWED = "wireFaceViewed";
        /// <summary>
        /// "elevationViewed" and "elevationImgIDs" are separate from "wireFaceViewed" and
        /// "wireFaceImgIDs".
        /// </summary>
        public static readonly string ATTR_SKT_FN_ELEVATION_VIEWED = "elevationViewed";             // Added Sketch Version 5.5
        public static readonly string ATTR_SKT_FN_WIRE_FACE_MARKED_REPLACE = "wireFaceMarkedReplace"; // Added Sketch Version 5.5
        public static readonly string ATTR_SKT_FN_WIRE_FACE_USER_MARKED_REPLACE = "wireFaceUserMarkedReplace"; // Added Sketch Version 5.5
        public static readonly string ATTR_SKT_FN_WIRE_FACE_THRESHOLD_STATE = "wireFaceThresholdState";     // Added Sketch Version 5.5
        /// <summary>
        /// The field says IMAGE_IDS, but the key abbreviates to "wireFaceImgIDs".
        /// </summary>
        public static readonly string ATTR_SKT_FN_WIRE_FACE_IMAGE_IDS = "wireFaceImgIDs";           // Added Sketch Version 5.5
        public static readonly string ATTR_SKT_FN_ELEVATION_IMAGE_IDS = "elevationImgIDs";
        public static readonly string ATTR_SKT_FN_IS_ALGORITHM_START = "isAlgoStart";             // Added Sketch Version 5.7
        /// <summary>
        /// The field says FACE_ERROR, but the key is the plain "error".
        /// </summary>
        public static readonly string ATTR_SKT_FN_FACE_ERROR = "error";                         // Added Sketch Version 15.5

        // Roof Wire Line Attributes
        public static readonly string ATTR_SKT_FN_AREA_ID = "areaID";                        // Added Sketch Version 5.7
        /// <summary>
        /// The field says ROOF_WIRE_LINE_ID, but the key is "roofLineID". The other wire line keys
        /// use a "wireLine" prefix without roof.
        /// </summary>
        public static readonly string ATTR_SKT_FN_ROOF_WIRE_LINE_ID = "roofLineID";       // Added Sketch Version 5.5
        public static readonly string ATTR_SKT_FN_ROOF_WIRE_LINE_OVERHANG = "wireLineOverhang"; // Added Sketch Version 5.5
        public static readonly string ATTR_SKT_FN_ROOF_WIRE_LINE_FASCIA_THICKNESS = "wireLineFasciaThickness"; // Added Sketch Version 5.6
        public static readonly string ATTR_SKT_FN_ROOF_WIRE_LINE_FACEIDS = "wireLineFaceIDs";  // Added Sketch Version 5.5

        // Wireface map data
        public static readonly string ATTR_SKT_FN_ORIGIN_ID = "originID";
        public static readonly string ATTR_SKT_FN_XAXIS_ID = "xAxisID";
        public static readonly string ATTR_SKT_FN_YAXIS_ID = "yAxisID";
        public static readonly string ATTR_SKT_FN_LATITUDE = "latitude";
        public static readonly string ATTR_SKT_FN_LONGITUDE = "longitude";

        /// <summary>
        /// The key is the short "translateRWF".
        /// </summary>
        public static readonly string ATTR_SKT_FN_TRANSLATE_TO_WIREFRAME = "translateRWF";        // Added Sketch Version 3.9

        /// <summary>
        /// "isExteriorLevel", "isReference" and "sortOrder" differ from their field names, which
        /// lack "is" or say SORT_ID.
        /// </summary>
        public static readonly string ATTR_SKT_FN_EXTERIOR_LEVEL = "isExteriorLevel";
        public static readonly string ATTR_SKT_FN_REF = "isReference";
        public static readonly string ATTR_SKT_FN_SORT_ID = "sortOrder";
        /// <summary>
        /// "hideMeasure" and "hideLevelMeasurements" are two separate keys.
        /// </summary>
        public static readonly string ATTR_SKT_FN_HIDE_MEASURE = "hideMeasure";
        public static readonly string ATTR_SKT_FN_HIDE_LEVEL_MEASUREMENTS = "hideLevelMeasurements";

        // Attributes for carpet mat - Added Sketch Version 8.4
        public static readonly string ATTR_SKT_CARPET_START_WALL_ID = "carpetStartingWallID";     // Added Sketch version 8.4

        // Matgroups and cut doodads - Added Sketch Version 10.3
        public static readonly string ATTR_SKT_FN_COVERING_CUT_DOODAD_INVALID = "cutInvalid";
        public static readonly string ATTR_SKT_FN_COVERING_CUT_DOODAD_SHOW_CUT = "showCut";
        public static readonly string ATTR_SKT_FN_COVERCUT_ON_ROLL_POLY = "onRollPoly";
        public static readonly string ATTR_SKT_FN_COVERCUT_IN_ROOM_POLY = "inRoomPoly";
        /// <summary>
        /// "overcutWidth" has a lower-case c and "overCutLength" an upper-case C, so each must be
        /// typed exactly.
        /// </summary>
        public static readonly string ATTR_SKT_FN_COVERCUT_OVERCUT_WIDTH = "overcutWidth";
        public static readonly string ATTR_SKT_FN_COVERCUT_OVERCUT_LENGTH = "overCutLength";
        public static readonly string ATTR_SKT_FN_COVERCUT_OFFSET = "cutOffset";
        /// <summary>
        /// The stored text is "assoctiatedRoom", spelled this way; saved data must be searched with
        /// this exact spelling.
        /// </summary>
        public static readonly string ATTR_SKT_FN_COVERCUT_ASOCROOM = "assoctiatedRoom";
        public static readonly string ATTR_SKT_FN_COVERCUT_MULT_ROOM_CUTS = "multipleRoomCuts";
        public static readonly string ATTR_SKT_FN_COVERCUT_STAIR_PIECE = "stairPiece";
        public static readonly string ATTR_SKT_FN_COVERCUT_LANDING_PIECE = "landingPiece";
        public static readonly string ATTR_SKT_FN_COVERCUT_IS_HOLE_SCRAP = "isHoleScrap";
        public static readonly string ATTR_SKT_FN_COVERCUT_LABEL_ID = "cutLabel";
        /// <summary>
        /// The field says USEABLE, but the key is "cutUsable".
        /// </summary>
        public static readonly string ATTR_SKT_FN_COVERCUT_USEABLE = "cutUsable";
        public static readonly string ATTR_SKT_FN_COVERCUT_DRAWING_ANGLE = "drawingAngle";             // Added Sketch Version 10.3
        public static readonly string ATTR_SKT_FN_COVERCUT_AREA = "cutArea";
        public static readonly string ATTR_SKT_FN_COVERCUT_ROLL_CENTER_PT = "rollCenterPt";
        public static readonly string ATTR_SKT_FN_COVERCUT_ROOM_CENTER_PT = "roomCenterPt";
        public static readonly string ATTR_SKT_FN_COVERCUT_ROLL_DIR = "rollDirection";
        public static readonly string ATTR_SKT_FN_COVERCUT_IS_ROLL_CUT = "isRollCut";
        public static readonly string ATTR_SKT_FN_COVERCUT_EDITING_ROLL_CUT = "editingRollCut";         // Added Sketch Version 11.5
        /// <summary>
        /// The key is "ccRoomID", separate from "roomIDs" and "mainRoomID".
        /// </summary>
        public static readonly string ATTR_SKT_FN_COVERCUT_ROOM_ID = "ccRoomID";                   // Added Sketch Version 11.6

        // Matgroups
        public static readonly string ATTR_SKT_FN_MATGROUP_SO_DISPLAY_ROLL = "displayRoll";
        /// <summary>
        /// Two values in capitals with underscores, "FLR_RPL" and "FLR_RPL_BS", unlike the
        /// camelCase keys around them.
        /// </summary>
        public static readonly string ATTR_SKT_FN_MATGROUP_FLR_RPL = "FLR_RPL";
        public static readonly string ATTR_SKT_FN_MATGROUP_FLR_RPL_BS = "FLR_RPL_BS";
        public static readonly string ATTR_SKT_FN_MATGROUP_MAT_ID = "matID";
        public static readonly string ATTR_SKT_FN_MATGROUP_MAT_WIDTH = "matWidth";
        public static readonly string ATTR_SKT_FN_MATGROUP_IS_PATTERNED = "isPatterned";
        public static readonly string ATTR_SKT_FN_MATGROUP_PATTERN_WIDTH = "patternWidth";
        public static readonly string ATTR_SKT_FN_MATGROUP_PATTERN_LENGTH = "patternLength";
        /// <summary>
        /// "startPt", "startVec" and "startNegVec" follow the same point, vector and negate pattern
        /// as the roll-carpet keys.
        /// </summary>
        public static readonly string ATTR_SKT_FN_MATGROUP_START_PT = "startPt";
        public static readonly string ATTR_SKT_FN_MATGROUP_START_VEC = "startVec";
        public static readonly string ATTR_SKT_FN_MATGROUP_START_NEGVEC = "startNegVec";
        public static readonly string ATTR_SKT_FN_MATGROUP_GROUP_IDS = "matGroupIDs";
        public static readonly string ATTR_SKT_FN_MATGROUP_ITEM_ID = "matItemID";
        public static readonly string ATTR_SKT_FN_MATGROUP_SORT_LARGEST = "sortLargest";
        public static readonly string ATTR_SKT_FN_MATGROUP_MANUAL_CUTS_MODE = "manualCutsMode";
        public static readonly string ATTR_SKT_FN_MATGROUP_ROLL_X = "rollX";
        /// <summary>
        /// The field says DISP_TOT, but the key is "displayedTotal".
        /// </summary>
        public static readonly string ATTR_SKT_FN_MATGROUP_DISP_TOT = "displayedTotal";
        public static readonly string ATTR_SKT_FN_MATGROUP_ROOM_AREA_TOTAL = "roomAreaTotal";      // Added Sketch version 11.6
        public static readonly string ATTR_SKT_FN_MATGROUP_FLOORING_TYPE = "flooringType";             // Added Sketch Version 11.6
        public static readonly string ATTR_SKT_FN_MATGROUP_IS_NON_SHEET_MATERIAL = "isNonSheetMaterial"; // Added Sketch version 11.6
        public static readonly string ATTR_SKT_FN_MATGROUP_STEP_STYLE = "stepStyle";               // Added Sketch version 11.6

        // Label Components and Flooring
        public static readonly string ATTR_SKT_FN_LABEL_TYPE = "labelType";               // Added Sketch Version 11.6

        // Wireframe Roofing: Underlay Calc    // Added Sketch Version 11.6
        public static readonly string ATTR_SKT_FN_ROOF_UNDERLAY_EXISTS = "underlayExists";
        public static readonly string ATTR_SKT_FN_ROOF_UNDERLAY_NUM_FACES = "underlayNumFaces";
        /// <summary>
        /// These keys have no "underlay" prefix: "maxEaveInteriorCoverage", "eavesSingleRoll" and
        /// "eavesCoverExact".
        /// </summary>
        public static readonly string ATTR_SKT_FN_ROOF_UNDERLAY_MAX_EAVE_INTERIOR_COVERAGE = "maxEaveInteriorCoverage";
        public static readonly string ATTR_SKT_FN_ROOF_UNDERLAY_FACE_ID = "underlayFaceID";
        public static readonly string ATTR_SKT_FN_ROOF_UNDERLAY_REGION_TYPES = "underlayRegionTypes";
        public static readonly string ATTR_SKT_FN_ROOF_UNDERLAY_EAVE_COVERAGE = "underlayEaveCoverage";
        public static readonly string ATTR_SKT_FN_ROOF_UNDERLAY_VALLEY_COVERAGE = "underlayValleyCoverage";
        public static readonly string ATTR_SKT_FN_ROOF_UNDERLAY_RAKE_COVERAGE = "underlayRakeCoverage";
        public static readonly string ATTR_SKT_FN_ROOF_UNDERLAY_FLASH_COVERAGE = "underlayFlashCoverage";
        public static readonly string ATTR_SKT_FN_ROOF_UNDERLAY_FLASH_VERTICAL_COVERAGE = "underlayFlashVerticalCoverage";
        /// <summary>
        /// Roll widths A and B are two separate keys.
        /// </summary>
        public static readonly string ATTR_SKT_FN_ROOF_UNDERLAY_ROLL_WIDTH_A = "underlayRollWidthA";
        public static readonly string ATTR_SKT_FN_ROOF_UNDERLAY_ROLL_WIDTH_B = "underlayRollWidthB";
        public static readonly string ATTR_SKT_FN_ROOF_UNDERLAY_COURSE_LAP = "underlayCourseLap";
        public static readonly string ATTR_SKT_FN_ROOF_UNDERLAY_EAVES_SINGLE_ROLL = "eavesSingleRoll";
        public static readonly string ATTR_SKT_FN_ROOF_UNDERLAY_EAVES_COVER_EXACT = "eavesCoverExact";

        // Affected Areas
        public static readonly string ATTR_SKT_FN_CUSTOM_SHAPE_POLY = "shapePoly";
        public static readonly string ATTR_SKT_FN_CUSTOM_SHAPE_DAMAGE_TYPE = "damageType";
        public static readonly string ATTR_SKT_FN_CUSTOM_SHAPE_FACE_ID = "faceId";
        public static readonly string ATTR_SKT_FN_CUSTOM_SHAPE_IS_VALID = "isValid";
        public static readonly string ATTR_SKT_FN_CUSTOM_SHAPE_IS_ANNOTATION = "isAnnotation";
        public static readonly string ATTR_SKT_FN_CUSTOM_SHAPE_SOURCE = "shapeSource";
        public static readonly string ATTR_SKT_FN_AFFECTED_AREA_TYPE = "affectedAreaType"; // Added Sketch Version 15.0.0.4

        public static readonly string ATTR_SKT_FN_POINT_CLOUD_NAME = "pointCloudName"; // Added Sketch 18.2

        /// <summary>
        /// Script, profile defaults and user defaults are three separate keys.
        /// </summary>
        public static readonly string ATTR_SKT_VALBENIX_ITEMS_SCRIPT = "valbenixItemsScript";   // Added Sketch version 18.4
        public static readonly string ATTR_SKT_VALBENIX_ITEMS_PROFILE_DEFAULTS = "valbenixItemsProfileDefaults";   // Added Sketch version 18.4  Deprecated Sketch 18.5
        public static readonly string ATTR_SKT_VALBENIX_ITEMS_USER_DEFAULTS = "valbenixItemsUserDefaults"; // Added Sketch version 18.5

        /// <summary>
        /// The key has a lower-case d in "dimdialogCode", separate from "dimCode".
        /// </summary>
        public static readonly string ATTR_SKT_FN_DIMDIALOG = "dimdialogCode";                            // Added Sketch Version 5.1

        // Catalog Stuff
        public static readonly string ATTR_SKT_MATERIAL_SHAPE_MATERIAL = "materialType";

        public static readonly string ATTR_SKT_FN_PREV_READ_ORDER = "prevReadOrder";     // Added Sketch Version 8.2

        /// <summary>
        /// The field says IS_EXTERIOR_CHIMNEY, but the key is "isChimneyWall".
        /// </summary>
        public static readonly string ATTR_SKT_IS_EXTERIOR_CHIMNEY = "isChimneyWall"; //     Added Sketch version 16.0
        // RENDER
        public static readonly string ATTR_SKT_RENDER_MTL_SUFFIX_BASENAME = "_baseName";
        public static readonly string ATTR_SKT_RENDER_MTL_SUFFIX_VARIANT = "_variant";
        public static readonly string ATTR_SKT_RENDER_MTL_SUFFIX_DOUBLE_SIDED = "_doubleSided";
        public static readonly string ATTR_SKT_RENDER_MTL_SUFFIX_COLOR = "_color";

        /// <summary>
        /// "renderMaterial" is the base key, and the part-specific keys below extend it.
        /// </summary>
        public static readonly string ATTR_SKT_RENDER_MTL = "renderMaterial";
        public static readonly string ATTR_SKT_RENDER_MTL_CEILING = "renderMaterialCeiling";
        public static readonly string ATTR_SKT_RENDER_MTL_CHIMNEY = "renderMaterialChimney";
        public static readonly string ATTR_SKT_RENDER_MTL_CHIMNEY_CAP = "renderMaterialChimneyCap";
        public static readonly string ATTR_SKT_RENDER_MTL_FACE = "renderMaterialFace";
        /// <summary>
        /// The stored text is "renderMaterialFacia", spelled this way.
        /// </summary>
        public static readonly string ATTR_SKT_RENDER_MTL_FACIA = "renderMaterialFacia";
        public static readonly string ATTR_SKT_RENDER_MTL_FLOOR = "renderMaterialFloor";
        public static readonly string ATTR_SKT_RENDER_MTL_OPENING = "renderMaterialOpening";
        public static readonly string ATTR_SKT_RENDER_MTL_RISER = "renderMaterialRiser";
        public static readonly string ATTR_SKT_RENDER_MTL_SOFFIT = "renderMaterialSoffit";
        public static readonly string ATTR_SKT_RENDER_MTL_SURFACE = "renderMaterialSurface";
        public static readonly string ATTR_SKT_RENDER_MTL_TREAD = "renderMaterialTread";
        public static readonly string ATTR_SKT_RENDER_MTL_TRIM_EXTERIOR = "renderMaterialTrimExterior";
        public static readonly string ATTR_SKT_RENDER_MTL_TRIM_INTERIOR = "renderMaterialTrimInterior";

        //Moisture Meter Report
        public static readonly string ATTR_WATER_ZONE_NAME = "waterZoneName";
        /// <summary>
        /// The keys abbreviate to "waterZoneCat" and "waterZonePredef".
        /// </summary>
        public static readonly string ATTR_WATER_ZONE_CATEGORY = "waterZoneCat";
        public static readonly string ATTR_WATER_ZONE_CLASS = "waterZoneClass";
        public static readonly string ATTR_WATER_ZONE_IS_PREDEFINED = "waterZonePredef";
        public static readonly string ATTR_WATER_ZONE_IS_NONE = "waterZoneNone";
        public static readonly string ATTR_WATER_ZONE_COLOR = "waterZoneColor";

        public static readonly string ATTR_EQUIPMENT_DAYS = "equipmentDays"; // Added Sketch Version 18.0.0.1

        //Moisture Meter Report values
        public static readonly string ATTR_READINGS_TYPE = "readingsType";  // Added Sketch Version 17.0.0.16 
        /// <summary>
        /// The three saturation keys lack the "readings" prefix and are separate from
        /// "readingsSaturation".
        /// </summary>
        public static readonly string ATTR_READINGS_SAT_MATERIAL = "saturationMaterial";  // Added Sketch Version 17.0.0.16 
        public static readonly string ATTR_READINGS_SAT_LOCATION = "saturationLocation";  // Added Sketch Version 17.0.0.16 
        public static readonly string ATTR_READINGS_SAT_HEIGHT = "saturationHeight";  // Added Sketch Version 17.0.0.16 
        public static readonly string ATTR_READINGS_CLIMATE_TYPE = "readingsClimateType";  // Added Sketch Version 17.0.0.16 
        public static readonly string ATTR_READINGS_TEMPERATURE = "readingsTemperature";  // Added Sketch Version 17.0.0.16 
        public static readonly string ATTR_READINGS_HUMIDITY = "readingsHumidity";  // Added Sketch Version 17.0.0.16 
        public static readonly string ATTR_READINGS_SATURATION = "readingsSaturation";  // Added Sketch Version 17.0.0.16 
        public static readonly string ATTR_READINGS_EQUIPMENT_VALUE = "readingsEquipmentValue";  // Added Sketch Version 17.0.0.16 
        public static readonly string ATTR_READINGS_EQUIPMENT_HOURS = "readingsEquipmentHours";  // Added Sketch Version 17.0.0.16 
        public static readonly string ATTR_READINGS_CLIMATE_NOTE = "readingsClimateNote";  // Added Sketch Version 17.0.0.16 
        public static readonly string ATTR_READINGS_SATURATION_NOTE = "readingsSaturationNote";  // Added Sketch Version 17.0.0.16 
        /// <summary>
        /// The field says EQUIPMENT_NOTE, but the key is "readingsEquipmentClimateNote", which
        /// differs from "readingsClimateNote" above.
        /// </summary>
        public static readonly string ATTR_READINGS_EQUIPMENT_NOTE = "readingsEquipmentClimateNote";  // Added Sketch Version 17.0.0.16 
    }
}
