/*
 * Maps sketch objects to the questionnaire type names the scripter runtime uses, and reads and
 * writes roof-face inspection answers in that runtime. Every runtime call keys an object by its
 * SktID cast to long. Each setter writes one or more drop-down or numeric answers in a fixed order
 * and stops at the first error. The getters read answers by variable name and parse or translate
 * them. GetRoofFaceAction feeds GetRoofWireFacesMarkedForRepairOrReplace, and
 * HandleScripterOutcome turns a runtime outcome into a message for the UI.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.CoreEnumerations;

namespace Sketch.Busi
{
    public partial class ValbenixItemsScripter : ValbenixItemsScripterBase
    {

        /// <summary>
        /// Result of reading a face's action answer. None is also what a face gets when it has no
        /// runtime object or no action answer, so None does not prove that "none" was chosen.
        /// </summary>
        public enum ValbenixItemsRoofActionType
        {
            None,
            Repair,
            Replace,
            Unknown
        }

        #region Miscellaneous
        /*********************************************************************
*          Miscellaneous
**********************************************************************/
        private string GetPiObjScripterNameType(Base obj)
        {
            // Maps a sketch object to the questionnaire type name the scripter uses for it.
            // Objects with no mapping get one of the fixed "Unhandled..." strings, never null, so
            // callers can always compare the result.
            switch (obj.SketchType)
            {
                // The exterior flag on the level picks between the exterior and the ordinary level
                // type, so both kinds of level share this one TypeID.
                case TypeID.Level:
                    {
                        Level lev = (Level)obj;
                        return lev.IsExteriorLevel ? SCRIPT_MT_EXTERIOR : SCRIPT_MT_LEVEL;
                    }
                case TypeID.RoofWireFrameGroup:
                    {
                        return SCRIPT_MT_ROOF_WIRE_GROUP;
                    }
                // Only the two cornice primitives get their own types. Every other primitive type,
                // whatever it is, falls to the generic roof face type.
                case TypeID.RoofWireFace:
                    {
                        // The cast relies on SketchType matching the object's real class. A
                        // mismatch would throw InvalidCastException rather than return an
                        // "Unhandled" string.
                        RoofWireFace roofFace = (RoofWireFace)(obj);
                        switch(roofFace.PrimitiveType)
                        {
                            case PrimTypeEnum.CorniceStrip:
                                return SCRIPT_MT_ROOF_WIRE_FACE_CORNICE_STRIP;
                            case PrimTypeEnum.CorniceEnd:
                                return SCRIPT_MT_ROOF_WIRE_FACE_CORNICE_RETURN;
                            default:
                                return SCRIPT_MT_ROOF_WIRE_FACE;
                        }
                    }
                case TypeID.RoofWireLine:
                    {
                        RoofWireLine roofLine = (RoofWireLine)(obj);
                        // Each listed line type maps directly to one type, except Edge, which
                        // needs the eave and rake flags to decide.
                        switch (roofLine.LineType)
                        {
                            case RoofWireLineType.Ridge:
                                return SCRIPT_MT_ROOF_WIRE_LINE_RIDGE;
                            case RoofWireLineType.HipRidge:
                                return SCRIPT_MT_ROOF_WIRE_LINE_HIP_RIDGE;
                            case RoofWireLineType.TransitionRidge:
                                return SCRIPT_MT_ROOF_WIRE_LINE_TRIDGE;
                            case RoofWireLineType.Flash:
                                return SCRIPT_MT_ROOF_WIRE_LINE_FLASH;
                            case RoofWireLineType.StepFlash:
                                return SCRIPT_MT_ROOF_WIRE_LINE_STEP_FLASH;
                            case RoofWireLineType.Valley:
                                return SCRIPT_MT_ROOF_WIRE_LINE_VALLEY;
                            case RoofWireLineType.TransitionValley:
                                return SCRIPT_MT_ROOF_WIRE_LINE_TVALLEY;
                            case RoofWireLineType.Edge:
                                // An Edge with IsEave set is an eave whatever its rake flag says.
                                if (roofLine.IsEave)
                                {
                                    return SCRIPT_MT_ROOF_WIRE_LINE_EAVE;
                                }
                                else if (!roofLine.IsEave && roofLine.IsRake)
                                {
                                    return SCRIPT_MT_ROOF_WIRE_LINE_RAKE;
                                }
                                else
                                {
                                    // A boundary line that is neither eave nor rake has no
                                    // questionnaire type. If both flags are set, eave wins because
                                    // it is checked first.
                                    return "UnhandledLineType";
                                }
                            // Line types not listed above share the same "UnhandledLineType"
                            // string as an Edge that is neither eave nor rake, so callers cannot
                            // tell the two apart.
                            default:
                                return "UnhandledLineType";
                        }
                    }
                case TypeID.RefPoint:
                    {
                        // The element type string picks the questionnaire type. The same fixture
                        // names (ceiling fan, lights, detector, vent) also appear under sectors,
                        // so a fixture maps to the same type whether it is drawn as a point or as
                        // an area.
                        switch (((RefPoint)obj).PIElementType)
                        {
                            // The same "ROOFVENT" string on a RefLine gives a ridge or off-ridge
                            // vent type instead, so the type depends on whether the vent is drawn
                            // as a point or a line.
                            case "ROOFVENT":
                                return SCRIPT_MT_ROOF_VENT;
                            case "ROOFVENT_PIPEJACK":
                                return SCRIPT_MT_ROOF_VENT_PIPEJACK;
                            case "ROOFVENT_EXHAUST":
                                return SCRIPT_MT_ROOF_VENT_EXHAUST;
                            case "ROOFVENT_ATTIC":
                                return SCRIPT_MT_ROOF_VENT_ATTIC;
                            // A case label must be a compile-time constant, so this matches
                            // whatever string that constant holds, the same one used as the
                            // misidentified-type choice.
                            case SCRIPT_CHOICE_MISIDENTIFIED_TYPE_SATELLITEDISH:
                                return SCRIPT_MT_SATELLITE;
                            case "SKYLIGHT_TUBE":
                                return SCRIPT_MT_REFLECTIVE_TUBE;
                            // Both AC element types, roof and ground, collapse to one AC unit
                            // type.
                            case "ACUNIT":
                            case "ACGROUNDUNIT":
                                return SCRIPT_MT_AC_UNIT;
                            case "CEILING_FAN":
                                return SCRIPT_MT_INTERIOR_CEILING_FAN;
                            case "CEILING_LIGHT":
                                return SCRIPT_MT_INTERIOR_CEILING_LIGHT;
                            case "WALL_LIGHT":
                                return SCRIPT_MT_INTERIOR_WALL_LIGHT;
                            case "SMOKE_CO2_DETECT":
                                return SCRIPT_MT_INTERIOR_SMOKE_CO2_DECTECTOR;
                            case "CEILING_VENT":
                                return SCRIPT_MT_INTERIOR_CEILING_VENT;
                            default:
                                // Any element type not listed, including a null one, lands here,
                                // because a switch on a null string matches no constant label.
                                return "UnhandledRefPoint";
                        }
                    }
                case TypeID.RefLine:
                    {
                        RefLine refLine = (RefLine)(obj);
                        // Only a line attached to another object gets a specific type. An
                        // unattached line, or an attach type not listed here, falls through to
                        // "UnhandledObject".
                        if (refLine.AttachedToObjId > 0)
                        {
                            // The specific type comes from the line's own element type string, not
                            // from the object it is attached to. The id only gates the check.
                            string attachType = refLine.PIElementType;
                            // get more specific, determined by what line is attached to
                            if(attachType == "ROOFVENT" || attachType == "ROOFVENT_RIDGE_VENTS")
                            {
                                // A roof vent line on a face counts as off-ridge. Otherwise it is
                                // treated as sitting on a ridge line.
                                if (refLine.AttachedToFace)
                                {
                                    return SCRIPT_MT_ROOF_VENT_OFFRIDGE;
                                }
                                else
                                {
                                    return SCRIPT_MT_ROOF_VENT_RIDGE;
                                }
                            }
                            else if (attachType == "RAINGUTTER")
                            {
                                // A rain gutter line gets one type whether or not it is attached
                                // to a face. Only vent lines use AttachedToFace.
                                return SCRIPT_MT_RAIN_GUTTER;
                            }
                        }
                    }
                    // This break, like those in the Sector and WallSurface cases, skips to the
                    // final "UnhandledObject" return.
                    break;
                case TypeID.Sector:
                    {
                        Sector sector = (Sector)obj;
                        // The labels are exact, case-sensitive matches. A variant spelling or
                        // other casing goes to the default and then to the container check below.
                        switch (sector.PIElementType)
                        {
                            case SCRIPT_CHOICE_MISIDENTIFIED_TYPE_SKYLIGHT:
                                return SCRIPT_MT_SKYLIGHT;
                            case "ROOFINGPANEL":
                                return SCRIPT_MT_SOLAR_PANEL;
                            case "CHIMNEY":
                                return SCRIPT_MT_CHIMNEY;
                            case "PARAPET_CAP":
                                return SCRIPT_MT_PARAPET_CAP;
                            case "ATTIC_VENT":
                                return SCRIPT_MT_WALL_VENT;
                            case "SINK":
                                return SCRIPT_MT_INTERIOR_SINK_SINGLE;
                            case "SINK_DOUBLE":
                                return SCRIPT_MT_INTERIOR_SINK_DOUBLE;
                            case "BATHTUB":
                                return SCRIPT_MT_INTERIOR_BATHTUB;
                            case "SHOWER":
                                return SCRIPT_MT_INTERIOR_SHOWER;
                            case "CABINET_UPPER":
                                return SCRIPT_MT_INTERIOR_CABINET_UPPER;
                            case "CABINET_LOW":
                                return SCRIPT_MT_INTERIOR_CABINET_LOWER;
                            case "CABINET_FULL":
                                return SCRIPT_MT_INTERIOR_CABINET_FULL;
                            case "CABINET_ISLAND":
                                return SCRIPT_MT_INTERIOR_ISLAND;
                            case "VANITY_LOW":
                                return SCRIPT_MT_INTERIOR_VANITY_LOWER;
                            case "TOILET":
                                return SCRIPT_MT_INTERIOR_TOILET;
                            case "URINAL":
                                return SCRIPT_MT_INTERIOR_URINAL;
                            case "FRIDGE":
                                return SCRIPT_MT_INTERIOR_FRIDGE;
                            case "RANGE_GAS":
                                return SCRIPT_MT_INTERIOR_RANGE_GAS;
                            case "RANGE_ELECTRIC":
                                return SCRIPT_MT_INTERIOR_RANGE_ELECTRIC;
                            case "DISHWASHER":
                                return SCRIPT_MT_INTERIOR_DISHWASHER;
                            case "WASHER":
                                return SCRIPT_MT_INTERIOR_WASHER;
                            case "DRYER_GAS":
                                return SCRIPT_MT_INTERIOR_DRYER_GAS;
                            case "DRYER_ELECTRIC":
                                return SCRIPT_MT_INTERIOR_DRYER_ELECTRIC;
                            case "CEILING_FAN":
                                return SCRIPT_MT_INTERIOR_CEILING_FAN;
                            case "CEILING_LIGHT":
                                return SCRIPT_MT_INTERIOR_CEILING_LIGHT;
                            case "WALL_LIGHT":
                                return SCRIPT_MT_INTERIOR_WALL_LIGHT;
                            case "SMOKE_CO2_DETECT":
                                return SCRIPT_MT_INTERIOR_SMOKE_CO2_DECTECTOR;
                            case "CEILING_VENT":
                                return SCRIPT_MT_INTERIOR_CEILING_VENT;
                            case "MICROWAVE":
                                return SCRIPT_MT_INTERIOR_MICROWAVE;
                            case "RANGE_HOOD":
                                return SCRIPT_MT_INTERIOR_RANGE_HOOD;
                            case "COOKTOP":
                                return SCRIPT_MT_INTERIOR_COOKTOP;
                            case "BUILT_IN_OVEN":
                                return SCRIPT_MT_INTERIOR_BUILT_IN_OVEN;
                            case "ICE_MAKER":
                                return SCRIPT_MT_INTERIOR_ICE_MAKER;
                            // All five air mover variants collapse to one type, so the
                            // questionnaire cannot tell their sizes or styles apart.
                            case "AIR_MOVER":
                            case "AIR_MOVER_MINI":
                            case "AIR_MOVER_AXIAL":
                            case "AIR_MOVER_AXIAL_LARGE":
                            case "AIR_MOVER_WALL_CAVITY":
                                return SCRIPT_MT_AIR_MOVER;
                            case "AIR_SCRUBBER":
                            case "AIR_SCRUBBER_LARGE":
                            case "AIR_SCRUBBER_XLARGE":
                                return SCRIPT_MT_AIR_SCRUBBER;
                            // Thirteen dehumidifier variants, standard, desiccant, booster and
                            // environment-control, all collapse to the single dehumidifier type.
                            case "DEHUMIDIFIER":
                            case "DEHUMIDIFIER_LARGE":
                            case "DEHUMIDIFIER_XLARGE":
                            case "DEHUMIDIFIER_XXLARGE":
                            case "DEHUMIDIFIER_DESICCANT_SMALL":
                            case "DEHUMIDIFIER_DESICCANT":
                            case "DEHUMIDIFIER_DESICCANT_LARGE":
                            case "DEHUMIDIFIER_DESICCANT_2K":
                            case "DEHUMIDIFIER_DESICCANT_3K":
                            case "DEHUMIDIFIER_DESICCANT_5K":
                            case "DEHUMIDIFIER_DESICCANT_9K":
                            case "DEHUMIDIFIER_BOOSTER":
                            case "DEHUMIDIFIER_ENV_CONTROL":
                                return SCRIPT_MT_DEHUMIDIFIER;
                            default:
                                break;
                        }
                        // A sector whose element type is not listed still counts as a floor
                        // reference area when its containing group is a room or staircase. Any
                        // other container falls through to "UnhandledObject".
                        TypeID ty = sector.GetContainGroup().SketchType;
                        if(ty == TypeID.Room || ty == TypeID.Staircase)
                        {
                            return SCRIPT_MT_FLOOR_REF_AREA;
                        }
                    }
                    // Reached when the sector's container is neither a room nor a staircase, so
                    // the method returns "UnhandledObject".
                    break;
                case TypeID.ExteriorSurface:
                    {
                        {
                            ExteriorSurface exteriorSurface = (ExteriorSurface)obj;
                            // Any parapet type other than NONE makes the surface a parapet. Only
                            // NONE keeps the plain exterior surface type.
                            if (exteriorSurface.ParapetType != ParapetTypeID.NONE)
                            {
                                return SCRIPT_MT_PARAPET;
                            }
                            else
                            {
                                return SCRIPT_MT_EXTERIOR_SURFACE;
                            }
                        }
                    }
                // Point and area feature surfaces share the exterior surface type but skip the
                // parapet check.
                case TypeID.PointAreaFeatureSurface:
                    {
                        return SCRIPT_MT_EXTERIOR_SURFACE;
                    }
                case TypeID.WallOpening:
                    {
                        WallOpening wo = (WallOpening)obj;
                        // this can be an exterior door or window, or an interior door or window
                        // determine by parent wall type
                        Wall wall = wo.Parent as Wall;
                        // An opening with no parent wall, or a parent that is not a Wall, is
                        // treated as exterior. Only a confirmed interior wall gives the interior
                        // types.
                        bool interiorWall = wall != null && !wall.IsExterior();
                        // The interior flag worked out above applies to doors, windows and
                        // standard openings alike. Only exterior doors are split further by door
                        // type.
                        switch (wo.OpeningType)
                        {
                            case WOPTypeID.SKT_WOP_DOOR:
                                if (interiorWall)
                                {
                                    return SCRIPT_MT_INTERIOR_DOOR;
                                }
                                else
                                {
                                    // Exterior doors split into overhead door, gate, or plain
                                    // exterior door. Any door type other than overhead or gate
                                    // becomes a plain exterior door.
                                    switch (wo.DoorType)
                                    {
                                        case DoorTypeID.SKT_DT_OVERHEAD:
                                            return SCRIPT_MT_OVERHEAD_DOOR;
                                        case DoorTypeID.SKT_DT_GATE:
                                            return SCRIPT_MT_GATE;
                                        default:
                                            return SCRIPT_MT_EXTERIOR_DOOR;
                                    }
                                }
                            case WOPTypeID.SKT_WOP_WINDOW:
                                return interiorWall ? SCRIPT_MT_INTERIOR_WINDOW : SCRIPT_MT_EXTERIOR_WINDOW;
                            // A standard opening maps to the missing-wall types, interior or
                            // exterior, by the same wall test.
                            case WOPTypeID.SKT_WOP_STANDARD:
                                return interiorWall ? SCRIPT_MT_INTERIOR_MISSING_WALL : SCRIPT_MT_EXTERIOR_MISING_WALL;
                            default:
                                break;
                        }
                        // Opening types not handled get their own "UnhandledWallOpening" string,
                        // not "UnhandledObject".
                        return "UnhandledWallOpening";
                    }
                case TypeID.Deck:
                    {
                        return SCRIPT_MT_DECK;
                    }
                case TypeID.Room:
                    {
                        return SCRIPT_MT_ROOM;
                    }
                case TypeID.Staircase:
                    {
                        Staircase staircase = (Staircase)obj;
                        // A landing and a staircase share a TypeID. IsALanding decides which
                        // questionnaire type the object gets.
                        if (staircase.IsALanding())
                        {
                            return SCRIPT_MT_LANDING;
                        }
                        return SCRIPT_MT_STAIRCASE;
                    }
                case TypeID.WallSurface:
                    {
                        WallSurface ws = (WallSurface)obj;
                        // The checks below compare the returned room's SketchType with Sector and
                        // Deck, so the object returned as a Room can report either of those types.
                        Room parentRoom = ws.GetRoom();
                        // Wall surfaces with no room, or with a sector as their room, get no type
                        // and fall through to "UnhandledObject". A deck parent turns the surface
                        // into railing.
                        if (parentRoom != null && parentRoom.SketchType != TypeID.Sector)
                        {
                            if (parentRoom.SketchType == TypeID.Deck)
                            {
                                return SCRIPT_MT_DECK_RAILING;
                            }
                            return SCRIPT_MT_WALL_SURFACE;
                        }
                        break;
                    }
                // Both wall TypeIDs share one questionnaire type.
                case TypeID.Wall:
                case TypeID.WALLBOOK:
                    {
                        return SCRIPT_MT_WALL;
                    }
                case TypeID.Fence:
                    {
                        return SCRIPT_MT_FENCE;
                    }
                case TypeID.WaterMitigationZone:
                    {
                        return SCRIPT_MT_ZONE;
                    }
                case TypeID.Structure:
                    {
                        return SCRIPT_MT_STRUCTURE;
                    }
                case TypeID.AffectedArea:
                    {
                        return SCRIPT_MT_AFFECTED_AREA;
                    }
            }
            // Reached by any TypeID with no case above, and by the RefLine, Sector and WallSurface
            // cases when none of their checks returned.
            return "UnhandledObject";
        }

        /// <summary>
        /// Selection and answer changes push the current display, whether attention-needed
        /// questions exist, and their object count to the UI. A conflict only asks the UI to start
        /// resolution. Other outcomes send nothing.
        /// </summary>
        private void HandleScripterOutcome(ScripterRuntime.ChangeSelectionOutcome outcome)
        {
            // AnswerWillChangeToMult is the only outcome that asks for conflict resolution instead
            // of sending selection info.
            switch (outcome)
            {
                case ScripterRuntime.ChangeSelectionOutcome.NoConflicts:
                case ScripterRuntime.ChangeSelectionOutcome.UnselectingFromSetOfLikeItems:
                case ScripterRuntime.ChangeSelectionOutcome.AnswerChange:
                case ScripterRuntime.ChangeSelectionOutcome.GlobalVariable:
                    {
                        // The payload holds three items in this order. The middle flag is true
                        // whenever the attention-needed collection exists, even if it is empty,
                        // and the count is computed fresh on each send.
                        SendChangeInfo(ValbenixItemsScripterMessage.SelectionChanged, new List<object>() { DisplayForSelectedObjs, _attentionNeededQuestions != null, GetCountOfAttentionNeededObjs() });
                        break;
                    }
                case ScripterRuntime.ChangeSelectionOutcome.AnswerWillChangeToMult:
                    {
                        // The conflict message carries no payload. The UI gets null rather than an
                        // empty list.
                        SendChangeInfo(ValbenixItemsScripterMessage.ConflictResNeeded, null);
                        break;
                    }
                default:
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Reads the face's low and high repair thresholds as integers. The two answers are read on
        /// their own, so either, both or neither may be present.
        /// </summary>
        public bool GetFaceRepairThresholdRangeForIndividualShingleDamage(SktID faceID, out int low, out int high)
        {
            // Both bounds stay 0 unless an answer is found. A missing threshold answer is not a
            // failure: the bound stays 0 and the method still returns true. Only a missing object
            // or a non-integer answer returns false.
            low = 0;
            high = 0;

            ScripterRuntimeObject rtObj;
            // The runtime keys objects by long. A face id with no runtime object gives false with
            // both bounds still 0.
            if (!_scripterRunTime.TryGetObjectInternal((long)faceID, out rtObj))
            {
                return false;
            }

            ScripterRunTimeAnswer answer;
            // Example: a low answer of "3" and no high answer gives low 3, high 0 and true. A low
            // of "3" and a high of "x" gives false with low 3 and high 0.
            if (rtObj.TryGetAnswer(SCRIPT_VAR_REP_THRESHOLD_LOW, out answer))
            {
                // If parsing fails, TryParse sets low to 0 before the method returns false, so the
                // out values on failure are not reliable.
                if (!Int32.TryParse(answer.Value, out low))
                {
                    return false;
                }
            }
            if (rtObj.TryGetAnswer(SCRIPT_VAR_REP_THRESHOLD_HIGH, out answer))
            {
                if (!Int32.TryParse(answer.Value, out high))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Reads the face's material description answer. False means the face has no runtime object
        /// or no such answer. Both cases give the same result.
        /// </summary>
        public bool GetFaceMaterialDescription(SktID faceID, out string desc)
        {
            // desc is empty whenever the method returns false.
            desc = "";
            ScripterRuntimeObject rtObj;
            if (!_scripterRunTime.TryGetObjectInternal((long)faceID, out rtObj))
            {
                return false;
            }

            ScripterRunTimeAnswer answer;
            // Whatever string the answer holds is returned as-is with true. No trimming or check
            // for empty is done here.
            if (rtObj.TryGetAnswer(SCRIPT_VAR_FACE_MAT_DESC, out answer))
            {
                desc = answer.Value;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Copies the runtime's serialized answers for this face into the sketch object so they
        /// persist with it. Objects that are not Dimensioned are skipped without notice.
        /// </summary>
        private void SaveScripterDataBackToSketch(SktID faceID)
        {
            // The as cast gives null for an object that is not Dimensioned, so such ids are
            // ignored instead of throwing.
            Dimensioned dim = GetSktObjById(faceID) as Dimensioned;
            if (dim != null)
            {
                // Overwrites any earlier serialized string on the object with the runtime's
                // current data for this id.
                dim.ScripterSerializedString = _scripterRunTime.GetSerializedDataForObject((long)faceID);
            }
        }

        /// <summary>
        /// Sets the inspection-type drop-down to the none choice for this one face. Only the type
        /// question is changed. Answers written by the other setters are not cleared here.
        /// </summary>
        public bool SetInspectionTypeToNone(SktID faceID)
        {
            var r = _scripterRunTime.ChangeDropDownAnswerForObjects(SCRIPT_QUEST_ROOF_INSP_TYPE,
                SCRIPT_CHOICE_ROOF_INSP_TYPE_NONE, new List<long>() { (long)faceID }, false);
            // Any error other than None becomes false, and the specific ScripterError is
            // discarded, so callers cannot tell failures apart.
            if (r != ScripterError.None)
            {
                return false;
            }


            return true;

        }

        /// <summary>
        /// Sets only the inspection-type question. Unlike the Each and Area setters, no follow-up
        /// answers are written.
        /// </summary>
        public bool SetInspectionTypeToReplace(SktID faceID)
        {
            // The replace choice is held in a local literal. It must match the "REPLACE" case in
            // GetRoofFaceAction, or a face set here will not read back as Replace.
            string SCRIPT_CHOICE_ROOF_INSP_TYPE_REPLACE = "REPLACE";
            var r = _scripterRunTime.ChangeDropDownAnswerForObjects(SCRIPT_QUEST_ROOF_INSP_TYPE,
                SCRIPT_CHOICE_ROOF_INSP_TYPE_REPLACE, new List<long>() { (long)faceID }, false);
            if (r != ScripterError.None)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sets a per-shingle count inspection. Three answers are written in order: type, count
        /// method, then the damaged-shingle count.
        /// </summary>
        public bool SetInspectionTypeToEach(SktID faceID, bool useTestSquare, int hitCount)
        {
            List<long> objs = new List<long>() { (long)faceID };

            // The inspection type is set first, before the count type and hit count are written.
            // Each step stops on the first error, so a failure can leave the face with its type
            // changed but later answers not yet set.
            var r = _scripterRunTime.ChangeDropDownAnswerForObjects(SCRIPT_QUEST_ROOF_INSP_TYPE,
                SCRIPT_CHOICE_ROOF_INSP_TYPE_EACH, objs, false);
            if (r != ScripterError.None)
            {
                return false;
            }

            // useTestSquare true picks the test-square count method, and false picks the full-face
            // method.
            r = _scripterRunTime.ChangeDropDownAnswerForObjects(SCRIPT_QUEST_ROOF_INSP_COUNT_TYPE,
                useTestSquare ? SCRIPT_CHOICE_ROOF_INSP_HAIL_COUNT_TYPE_TEST_SQUARE : SCRIPT_CHOICE_ROOF_INSP_HAIL_COUNT_TYPE_FULL_FACE, objs, false);
            if (r != ScripterError.None)
            {
                return false;
            }

            // hitCount is passed through unchanged. No range check is done here, so zero or
            // negative counts reach the runtime as given.
            r = _scripterRunTime.ChangeNumericAnswerForObjects(SCRIPT_QUEST_ROOF_INSP_DAMGED_SHINGLES,
                hitCount, objs, false);
            if (r != ScripterError.None)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sets an area-based inspection. Three answers are written in order: type, the
        /// replace-damage-only yes/no, then the damaged area in square feet.
        /// </summary>
        public bool SetInspectionTypeToArea(SktID faceID, bool replaceDamageOnly, double areaSF)
        {
            List<long> objs = new List<long>() { (long)faceID };

            var r = _scripterRunTime.ChangeDropDownAnswerForObjects(SCRIPT_QUEST_ROOF_INSP_TYPE,
                SCRIPT_CHOICE_ROOF_INSP_TYPE_AREA, objs, false);
            if (r != ScripterError.None)
            {
                return false;
            }

            // The bool is turned into the shared yes and no choice strings rather than a
            // face-specific choice.
            r = _scripterRunTime.ChangeDropDownAnswerForObjects(SCRIPT_QUEST_ROOF_INSP_REPL_DAMAGE_ONLY,
                replaceDamageOnly ? SCRIPT_CHOICE_YES : SCRIPT_CHOICE_NO, objs, false);
            if (r != ScripterError.None)
            {
                return false;
            }

            // need to round so it is an integer
            r = _scripterRunTime.ChangeNumericAnswerForObjects(SCRIPT_QUEST_ROOF_INSP_DAMAGED_AREA,
                SktMath.Round(areaSF, 0), objs, false);
            // A failure here still leaves the type and replace-damage-only answers already changed
            // on the face.
            if (r != ScripterError.None)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// This overload ignores both arguments, changes no answers, and always reports success.
        /// </summary>
        public bool SetInspectionTypeToArea(ExteriorSurface surface, double areaSF)
        {
            return true;
        }

        /// <summary>
        /// Reads the face-action variable, which is separate from the inspection-type question the
        /// setters change. Setting a type here does not by itself change what this method returns.
        /// </summary>
        public ValbenixItemsRoofActionType GetRoofFaceAction(SktID faceID)
        {
            ScripterRuntimeObject rtObj;
            if (_scripterRunTime.TryGetObjectInternal((long)faceID, out rtObj))
            {
                ScripterRunTimeAnswer answer;
                // A face with no runtime object and a face with no action answer both end in None
                // below.
                if (rtObj.TryGetAnswer(SCRIPT_VAR_FACE_ACTION, out answer))
                {
                    // Any answer value not listed here, or no answer at all, reads as None.
                    switch (answer.Value)
                    {
                        case SCRIPT_CHOICE_FACE_ACTION_REPAIR:
                            return ValbenixItemsRoofActionType.Repair;
                        case "REPLACE":
                            return ValbenixItemsRoofActionType.Replace;
                        case SCRIPT_CHOICE_FACE_ACTION_UNKNOWN:
                            return ValbenixItemsRoofActionType.Unknown;
                    }
                }
            }
            return ValbenixItemsRoofActionType.None;
        }

        /// <summary>
        /// Returns the ids from the input whose face action matches the one chosen by msg.
        /// </summary>
        public List<SktID> GetRoofWireFacesMarkedForRepairOrReplace(List<SktID> ids, MESSAGE_ID msg)
        {
            List<SktID> filtered = new List<SktID>();

            // Each mark message picks the action to filter on. The new-flag message maps to
            // Repair, and an unknown message returns an empty list. The order of the input ids is
            // kept in the result.
            ValbenixItemsRoofActionType actionTypeToCheck;
            switch (msg)
            {
                case MESSAGE_ID.SKE_VALBENIX_ITEMS_ACT_REPAIR_SELECTION:
                    actionTypeToCheck = ValbenixItemsRoofActionType.Repair;
                    break;
                case MESSAGE_ID.SKE_VALBENIX_ITEMS_ACT_REPLACE_SELECTION:
                    actionTypeToCheck = ValbenixItemsRoofActionType.Replace;
                    break;
                case MESSAGE_ID.SKE_VALBENIX_ITEMS_ACT_UNKNOWN_SELECTION:
                    actionTypeToCheck = ValbenixItemsRoofActionType.Unknown;
                    break;
                case MESSAGE_ID.SKE_VALBENIX_ITEMS_ACT_NONE_SELECTION:
                    actionTypeToCheck = ValbenixItemsRoofActionType.None;
                    break;
                default:
                    // An unrecognized message gives an empty list, never null, so callers can
                    // iterate the result without a check.
                    return filtered;
            }

            // Each id is looked up on its own, so duplicate ids in the input appear twice in the
            // result. With the none message, ids that have no runtime object or no action answer
            // also match, since GetRoofFaceAction gives None for them.
            foreach (var id in ids)
            {
                if (GetRoofFaceAction(id) == actionTypeToCheck)
                {
                    filtered.Add(id);
                }
            }
            // The result is a new list. The input list is never changed.
            return filtered;
        }
    }
}
