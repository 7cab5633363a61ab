/*
 * Writes the residential questionnaire state into the project's XpertVars symbol tree and decides
 * which question sections apply to the whole house or to a given room. WriteToEstData lets the
 * base class write first, then stores flags, counts, strings and comma-joined tag lists under one
 * standard filter. FillStructureDefaultInputData and InitializeRoom rebuild default answers; room
 * setup assigns size, type-specific properties and quality before filling defaults and material
 * values. The section helpers map indexes to tags through xvDataQuestSectTags and to applicability
 * through ResQuestSection and the room's GroupingType, and GetRoomQuestionSections builds each
 * room's section list from them.
 */
using System;
using Core.Data.Estimation;
using Core.Sys;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.XV;

namespace XV
{
    public partial class XVDataRes : XVData
    {
        public override void WriteToEstData()
        {
            // The project's XpertVars tree is both the target of these writes and the tree that
            // FillStructureDefaultInputData wipes and refills.
            ABSymbolTree3Doc root = ((ProjectDoc)EstData).Info.XpertVars;
            ABPairSet standardFilter = GetStandardFilter();
            // The base class writes its own values first; every write below goes to the same root
            // under the same standard filter.
            base.WriteToEstData();

            WriteInt(root, standardFilter, TAG_HALF_STORY_FIN_PERCENT, _percentHalfStoryFinished);
            WriteBool(root, standardFilter, TAG_DEFAULTS_APPLIED, DefaultsApplied);
            WriteBool(root, standardFilter, TAG_STYLE_DEFAULTS_APPLIED, this._styleDefaultsApplied);
            WriteBool(root, standardFilter, TAG_FOUNDATION_DEFAULTS_APPLIED, this._foundationDefaultsApplied);
            WriteBool(root, standardFilter, TAG_NON_FOUNDATION_DEFAULTS_APPLIED, this._nonFoundationDefaultsApplied);
            WriteInt(root, standardFilter, TAG_YEAR_BUILT, YearBuilt);
            WriteBool(root, standardFilter, TAG_SF_KNOWN, _SFKnown);
            WriteInt(root, standardFilter, TAG_USER_TOTAL_SF, UserDefinedTotalSF);
            // Basement applicability is computed by BelowGradeRoomsApply at save time rather than
            // read from a stored field.
            WriteBool(root, standardFilter, TAG_BASEMENT_APPLIES, BelowGradeRoomsApply());
            WriteString(root, standardFilter, TAG_BASEMENT_QUALITY, this._basementQuality);
            WriteString(root, standardFilter, TAG_BASEMENT_QUALITY, this.BasementQuality);
            // Edited structure variables are stored as a tag list built from the StructVarsEdited
            // bit flags rather than as raw flags.
            WriteString(root, standardFilter, TAG_EDITED_VARS, StructVars.BitFlagsToTagList(this.StructVarsEdited));
            WriteString(root, standardFilter, TAG_DEFAULT_WINDOWS_MATERIAL, this._defaultWindowsMaterial);
            WriteString(root, standardFilter, TAG_QUALITY_WIZARD_KITCHEN_COUNTERTOP_MATERIAL, _qualityWizardKitchenCountertopMaterial);

            // Builds a comma-separated list of the tags of edited sections, in table order with no
            // leading or trailing comma. For example, if only sections 0 and 2 are edited the
            // result is tag 0, a comma, then tag 2; if none are edited the empty string is
            // written. The loop runs over the tag table, so _questionSectionsEdited must have at
            // least as many entries as xvDataQuestSectTags.
            String sectionFilter = "";
            for (int nLoop = 0; nLoop < xvDataQuestSectTags.Length; ++nLoop)
            {
                if (this._questionSectionsEdited[nLoop])
                {
                    if (sectionFilter.Length != 0)
                        sectionFilter += ",";
                    sectionFilter += xvDataQuestSectTags[nLoop];
                }
            }
            WriteString(root, standardFilter, TAG_EDITED_SECTIONS, sectionFilter);
            String strTmp2 = RoomTypeIHValues.BitFlagsToTagList(_roomTypesEdited);
            // The Count check keeps the index in range. When position 34 exists and is set,
            // FAKE_GRP_TYPE_FAMILY_TAG goes at the front. The comma is inserted first, and only
            // when the list is non-empty, so an empty list becomes just that tag.
            if (34 < _roomTypesEdited.Count && _roomTypesEdited[34])
            {
                if (strTmp2.Length != 0)
                    strTmp2 = strTmp2.Insert(0, ",");
                strTmp2 = strTmp2.Insert(0, FAKE_GRP_TYPE_FAMILY_TAG);
            }
            WriteString(root, standardFilter, TAG_EDITED_ROOMS, strTmp2);
            WriteDouble(root, standardFilter, TAG_SMOOTHING_FACTOR, this.LastSmoothingFactor);
            WriteInt(root, standardFilter, TAG_CURRENT_PAGE, CurrentPage);
            // The reapply state comes in three families, each with style, foundation and
            // non-foundation variants: whether to reapply, the user's last selection, and whether
            // the user has been prompted.
            WriteBool(root, standardFilter, TAG_REAPPLY_STYLE_DEFAULTS, _reapplyStyleDefaults);
            WriteBool(root, standardFilter, TAG_REAPPLY_FOUNDATION_DEFAULTS, _reapplyFoundationDefaults);
            WriteBool(root, standardFilter, TAG_REAPPLY_NON_FOUNDATION_DEFAULTS, _reapplyNonFoundationDefaults);
            WriteBool(root, standardFilter, TAG_USERS_LAST_SELECTION_TO_REAPPLY_STYLE_DEFAULTS, _usersLastSelectionToReapplyStyleDefaults);
            WriteBool(root, standardFilter, TAG_USERS_LAST_SELECTION_TO_REAPPLY_FOUNDATION_DEFAULTS, _usersLastSelectionToReapplyFoundationDefaults);
            WriteBool(root, standardFilter, TAG_USERS_LAST_SELECTION_TO_REAPPLY_NON_FOUNDATION_DEFAULTS, _usersLastSelectionToReapplyNonFoundationDefaults);
            WriteBool(root, standardFilter, TAG_USER_HAS_BEEN_PROMPTED_TO_REAPPLY_STYLE_DEFAULTS, _userHasBeenPromptedToReapplyStyleDefaults);
            WriteBool(root, standardFilter, TAG_USER_HAS_BEEN_PROMPTED_TO_REAPPLY_FOUNDATION_DEFAULTS, _userHasBeenPromptedToReapplyFoundationDefaults);
            WriteBool(root, standardFilter, TAG_USER_HAS_BEEN_PROMPTED_TO_REAPPLY_NON_FOUNDATION_DEFAULTS, _userHasBeenPromptedToReapplyNonFoundationDefaults);
            WriteInt(root, standardFilter, TAG_RES_NUM_CROWN_MOLDING, this._numCrownMolding);
            WriteInt(root, standardFilter, TAG_RES_NUM_EXPOSED_BEAMS, this._numExposedBeams);
            WriteInt(root, standardFilter, TAG_NUM_JETTED_TUBS, this._numJettedTubs);
            WriteInt(root, standardFilter, TAG_NUM_COFFERED_CEILINGS, this._numCofferedCeilings);
            WriteInt(root, standardFilter, TAG_NUM_VAULTED_CEILINGS, this._numVaultedCeilings);
            WriteInt(root, standardFilter, TAG_NUM_TWO_STORY_CEILINGS, this._numTwoStoryCeilings);

            // The condo inclusion flags are written only for condo BWI data.
            // GetRoomQuestionSections reads the same flags to decide which kitchen and bath
            // sections a condo room gets.
            if (IsCondoBWI)
            {
                WriteBool(root, standardFilter, TAG_CONDO_INCLUDES_APPLIANCES, _condoIncludesAppliances);
                WriteBool(root, standardFilter, TAG_CONDO_INCLUDES_CABINETS_AND_COUNTERTOPS, _condoIncludesCabinetsAndCountertops);
                WriteBool(root, standardFilter, TAG_CONDO_INCLUDES_EXTERIOR_DOORS, _condoIncludesExteriorDoors);
                WriteBool(root, standardFilter, TAG_CONDO_INCLUDES_ELECTRICAL_ROUGH_IN, _condoIncludesElectricalRoughIn);
                WriteBool(root, standardFilter, TAG_CONDO_INCLUDES_GARAGE_FINISHES, _condoIncludesGarageFinishes);
                WriteBool(root, standardFilter, TAG_CONDO_INCLUDES_HEATING_ROUGH_IN, _condoIncludesHeatingRoughIn);
                WriteBool(root, standardFilter, TAG_CONDO_INCLUDES_INTERIOR_DOORS_AND_MOLDING, _condoIncludesInteriorDoorsAndMolding);
                WriteBool(root, standardFilter, TAG_CONDO_INCLUDES_INTERIOR_WALL_MATERIALS, _condoIncludesInteriorWallMaterials);
                WriteBool(root, standardFilter, TAG_CONDO_INCLUDES_LIGHT_FIXTURES, _condoIncludesLightFixtures);
                WriteBool(root, standardFilter, TAG_CONDO_INCLUDES_OTHER_ATTACHED_STRUCTURES, _condoIncludesOtherAttachedStructures);
                WriteBool(root, standardFilter, TAG_CONDO_INCLUDES_PLUMBING_FIXTURES, _condoIncludesPlumbingFixtures);
                WriteBool(root, standardFilter, TAG_CONDO_INCLUDES_PLUMBING_ROUGH_IN, _condoIncludesPlumbingRoughIn);
                WriteBool(root, standardFilter, TAG_CONDO_INCLUDES_WINDOWS, _condoIncludesWindows);
            }
            WriteBool(root, standardFilter, TAG_PROMPT_FOR_POOL_LANAI_MISMATCH, this._promptForPoolLanaiMismatch);
        }

        /// <summary>
        /// Convenience overload that passes reset as false.
        /// </summary>
        public override void FillStructureDefaultInputData(bool doSecondaryOccupancies)
        {
            FillStructureDefaultInputData(doSecondaryOccupancies, false);
        }

        /// <summary>
        /// Rebuilds the structure-level default answers in a fixed order: existing answers are
        /// wiped from the XpertVars tree, the input data blocks are refilled from the item
        /// hierarchy with reset passed through, and the blocks are then processed into that same
        /// tree.
        /// </summary>
        public override void FillStructureDefaultInputData(bool doSecondaryOccupancies, bool reset)
        {
            // Only residential data with ResUseDefaults off stops here; non-residential data
            // continues whatever that setting is.
            if (IsResidential && !Settings.ResUseDefaults)
                return;

            ABSymbolTree3Doc CurrChoiceRoot = ((ProjectDoc)EstData).Info.XpertVars;

            // clear out all of our existing answers
            WipeExistingStructureAnswers(CurrChoiceRoot);
            // Filling comes after the wipe and before processing, and processing takes the same
            // root that was just cleared.
            FillInputDataBlocksFromItemHierarchy(reset);
            ProcessInputDataBlocks(CurrChoiceRoot);
        }

        /// <summary>
        /// Maps a section index to its tag. Any negative index, such as the -1 from a failed
        /// GetQuestionSectionIndex, gives the empty string. Non-negative indexes go straight into
        /// the table, so they must be below its length.
        /// </summary>
        public override string GetQuestionSectionTag(int index)
        {
            if (index > -1)
                return xvDataQuestSectTags[index];
            return "";
        }

        /// <summary>
        /// Uses the same index rule as GetQuestionSectionTag but reads the UI resource name table,
        /// so that table is indexed by the same section positions.
        /// </summary>
        public override string GetQuestionSectionDesc(int index)
        {
            if (index > -1)
                return xvDataQuestSectUIResNames[index];
            return "";
        }

        public override bool GetQuestionSectionEdited(int index)
        {
            // A negative index counts as not edited; the short-circuit keeps it from indexing the
            // array.
            return (index > -1 && _questionSectionsEdited[index]);
        }

        public override int GetQuestionSectionIndex(String tag)
        {
            // Linear search of the tag table with string equality. It returns the first matching
            // index, or -1 when no tag matches.
            for (int nCount = 0; nCount < xvDataQuestSectTags.Length; ++nCount)
                if (xvDataQuestSectTags[nCount] == tag)
                    return nCount;
            return -1;
        }

        public override String GetTagForQuestionSection(int qs)
        {
            // Has no guard for a negative qs, so qs must be a valid index into
            // xvDataQuestSectTags.
            return xvDataQuestSectTags[qs];
        }

        public override bool IsQuestionSectionCount(int qs)
        {
            // Returns true only for the sections listed here. Every other section, and any qs with
            // no matching enum member, falls through to false. The set cuts across scope:
            // RoomFeatures and KitchenAppliances are room-level in DoesQuestionSectionApply, while
            // Fireplaces and PoolsAndSpas are house-level there.
            switch ((ResQuestSection)qs)
            {
                case ResQuestSection.RoomFeatures:
                case ResQuestSection.KitchenAppliances:
                case ResQuestSection.BathroomFeatures:
                case ResQuestSection.CabinetVanityFeatures:
                case ResQuestSection.ExteriorFeatures:
                case ResQuestSection.HeatingAppliances:
                case ResQuestSection.HomeSystems:
                case ResQuestSection.DetachedStructures:
                case ResQuestSection.AdditionalFeatures:
                case ResQuestSection.InteriorFeatures:
                case ResQuestSection.AirConditioning:
                case ResQuestSection.Fireplaces:
                case ResQuestSection.AdditionalFireplaceOptions:
                case ResQuestSection.ExteriorDoorsAndWindows:
                case ResQuestSection.PoolsAndSpas:
                case ResQuestSection.Lighting:
                case ResQuestSection.StaircasesAndConveyances:
                case ResQuestSection.ElectricalFeatures:
                case ResQuestSection.HandicapAccess:
                case ResQuestSection.WindowType:
                case ResQuestSection.WindowMaterial:
                case ResQuestSection.WindowSize:
                case ResQuestSection.WindowFeatures:
                case ResQuestSection.SportCourtRoomFeatures:
                case ResQuestSection.HistoricHomes:
                case ResQuestSection.AlternativeEnergy:
                case ResQuestSection.OutdoorAppliances:
                case ResQuestSection.DeckRoomFeatures:
                    return true;
                default:
                    break;
            }

            return false;
        }

        /// <summary>
        /// True for a section answered for the whole house: one that applies with no room given.
        /// </summary>
        internal bool IsHouseQuestionSection([NotNull] string section)
        {
            // An unknown tag gives -1 and returns false before DoesQuestionSectionApply is called.
            // Passing null as the room selects that method's house-level answer.
            int qs = GetQuestionSectionIndex(section);
            return qs != -1 && DoesQuestionSectionApply(qs, null);
        }

        protected override bool DoesQuestionSectionApply(int qs, XVRoomDoc pRoom)
        {
            // With pRoom null, type stays Unknown, so only the house-level group and sections
            // missing from the switch return true. With a room, the house-level group returns
            // false and each room group tests the type. Example: Fireplaces applies only with no
            // room, KitchenAppliances only to a Kitchen room, and an unlisted section applies in
            // every case.
            GroupingType type = GroupingType.Unknown;
            if (pRoom != null)
                type = pRoom.Type;

            switch ((ResQuestSection)qs)
            {
                case ResQuestSection.ExteriorWallFinish:
                case ResQuestSection.RoofCovering:
                case ResQuestSection.ExteriorFeatures:
                case ResQuestSection.HeatingAppliances:
                case ResQuestSection.HomeSystems:
                case ResQuestSection.DetachedStructures:
                case ResQuestSection.AdditionalFeatures:
                case ResQuestSection.InteriorFeatures:
                case ResQuestSection.AirConditioning:
                case ResQuestSection.Fireplaces:
                case ResQuestSection.AdditionalFireplaceOptions:
                case ResQuestSection.Foundation:
                case ResQuestSection.FoundationMaterial:
                case ResQuestSection.FoundationOptions:
                case ResQuestSection.FoundationShape:
                case ResQuestSection.FoundationSlope:
                case ResQuestSection.RoofFeatures:
                case ResQuestSection.RoofTypes:
                case ResQuestSection.InteriorOptions:
                case ResQuestSection.Purpose:
                case ResQuestSection.Profile:
                case ResQuestSection.Style:
                case ResQuestSection.ExteriorDoorsAndWindows:
                case ResQuestSection.PoolsAndSpas:
                case ResQuestSection.Lighting:
                case ResQuestSection.StaircasesAndConveyances:
                case ResQuestSection.ElectricalFeatures:
                case ResQuestSection.SiteAccess:
                case ResQuestSection.HandicapAccess:
                case ResQuestSection.WindowType:
                case ResQuestSection.WindowMaterial:
                case ResQuestSection.WindowSize:
                case ResQuestSection.WindowFeatures:
                case ResQuestSection.ExteriorWallType:
                case ResQuestSection.HistoricHomes:
                case ResQuestSection.AlternativeEnergy:
                case ResQuestSection.RoofStructure:
                    // House-level sections apply only when asked without a room.
                    return pRoom == null;
                case ResQuestSection.WallMaterial:
                case ResQuestSection.InteriorWallFinish:
                case ResQuestSection.CeilingFinish:
                case ResQuestSection.FloorCovering:
                    // Standard interior sections apply to any room that is not an attached type;
                    // attached rooms match the Attached sections further down instead.
                    return pRoom != null && !GroupingRoutines.IsAttachedType(type);
                case ResQuestSection.KitchenAppliances:
                    return pRoom != null && type == GroupingType.Kitchen;

                case ResQuestSection.BathroomFeatures:
                    return pRoom != null && GroupingRoutines.IsBathType(type);

                case ResQuestSection.CounterVanityTops:
                case ResQuestSection.CabinetVanityFeatures:
                    // Counter and cabinet sections are shared by kitchens and every bath type.
                    return pRoom != null && (type == GroupingType.Kitchen || GroupingRoutines.IsBathType(type));

                case ResQuestSection.RoomFeatures:
                    return pRoom != null && !GroupingRoutines.IsAttachedType(type);

                case ResQuestSection.SportCourtRoomFeatures:
                    return pRoom != null && type == GroupingType.SportCourt;

                case ResQuestSection.AttachedWallMaterial:
                case ResQuestSection.AttachedInteriorWallFinish:
                case ResQuestSection.AttachedCeilingFinish:
                case ResQuestSection.AttachedFloorCovering:
                case ResQuestSection.AttachedExteriorWallFinish:
                case ResQuestSection.AttachedRoofCovering:
                case ResQuestSection.AttachedExteriorWallType:
                    // The Attached sections cover all attached types, while each deck, garage,
                    // porch, carport, sunroom, greenhouse, pool, outdoor kitchen and lanai group
                    // below matches exactly one GroupingType.
                    return pRoom != null && GroupingRoutines.IsAttachedType(type);

                case ResQuestSection.DeckCeilingFinish:
                case ResQuestSection.DeckExteriorWallFinish:
                case ResQuestSection.DeckFloorCovering:
                case ResQuestSection.DeckInteriorWallFinish:
                case ResQuestSection.DeckRoofCovering:
                case ResQuestSection.DeckRoomFeatures:
                case ResQuestSection.DeckWallMaterials:
                    return pRoom != null && type == GroupingType.Deck;

                case ResQuestSection.GarageCeilingFinish:
                case ResQuestSection.GarageExteriorWallFinish:
                case ResQuestSection.GarageFloorCovering:
                case ResQuestSection.GarageInteriorWallFinish:
                case ResQuestSection.GarageRoofCovering:
                case ResQuestSection.GarageWallMaterial:
                    return pRoom != null && type == GroupingType.Garage;

                case ResQuestSection.PorchCeilingFinish:
                case ResQuestSection.PorchExteriorWallFinish:
                case ResQuestSection.PorchFloorCovering:
                case ResQuestSection.PorchInteriorWallFinish:
                case ResQuestSection.PorchRoofCovering:
                case ResQuestSection.PorchWallMaterial:
                    return pRoom != null && type == GroupingType.Porch;

                case ResQuestSection.CarportCeilingFinish:
                case ResQuestSection.CarportExteriorWallFinish:
                case ResQuestSection.CarportFloorCovering:
                case ResQuestSection.CarportInteriorWallFinish:
                case ResQuestSection.CarportRoofCovering:
                case ResQuestSection.CarportWallMaterial:
                case ResQuestSection.CarportStorage:
                    return pRoom != null && type == GroupingType.Carport;

                case ResQuestSection.SunroomCeilingFinish:
                case ResQuestSection.SunroomExeriorWallFinish:
                case ResQuestSection.SunroomFloorCovering:
                case ResQuestSection.SunroomInteriorWallFinish:
                case ResQuestSection.SunroomRoofCovering:
                case ResQuestSection.SunroomWallMaterial:
                    return pRoom != null && type == GroupingType.Sunroom;

                case ResQuestSection.GreenhouseCeilingFinish:
                case ResQuestSection.GreenhouseExteriorWallFinish:
                case ResQuestSection.GreenhouseFloorCovering:
                case ResQuestSection.GreenhouseInteriorWallFinish:
                case ResQuestSection.GreenhouseRoofCovering:
                case ResQuestSection.GreenhouseWallMaterial:
                    return pRoom != null && type == GroupingType.Greenhouse;

                case ResQuestSection.PoolMaterial:
                    return pRoom != null && type == GroupingType.PoolSpa;

                case ResQuestSection.OutdoorCountertopMaterial:
                case ResQuestSection.OutdoorAppliances:
                case ResQuestSection.OutdoorFloorCovering:
                    return pRoom != null && type == GroupingType.OutdoorKitchen;

                case ResQuestSection.LanaiQuality:
                    return pRoom != null && type == GroupingType.ScreenedLanai;
            }

            // Any section not listed above applies both with and without a room.
            return true;
        }

        public override bool InitializeRoom(XVRoomDoc pRoom)
        {
            // The shorter InitializeRoom overloads chain down to the four-argument one, defaulting
            // thruDefaultAdd to false and both fillInputDataBlocks and resetCachedRoomInputData to
            // true.
            return InitializeRoom(pRoom, false, true);
        }

        public override bool InitializeRoom(XVRoomDoc pRoom, bool thruDefaultAdd)
        {
            return InitializeRoom(pRoom, thruDefaultAdd, true);
        }

        public bool InitializeRoom(XVRoomDoc pRoom, bool thruDefaultAdd, bool fillInputDataBlocks)
        {
            return InitializeRoom(pRoom, thruDefaultAdd, fillInputDataBlocks, true);
        }

        /// <summary>
        /// Sets a room's starting state: size index, type-specific properties, quality, edited
        /// flags copied from the house, default answers and material values. Returns false when the
        /// room belongs to another XVData; otherwise returns true, including when its type is not
        /// allowed, in which case nothing after that check is set.
        /// </summary>
        public override bool InitializeRoom(XVRoomDoc pRoom, bool thruDefaultAdd, bool fillInputDataBlocks, bool resetCachedRoomInputData)
        {
            // The base setup runs first, always with thruDefaultAdd false, and before the
            // ownership check below.
            base.InitializeRoom(pRoom, false);

            GroupingType roomType = pRoom.Type;
            if (pRoom.XVRooms.XVData != this)
                return false;

            if (!IsAllowedGrpType((int)pRoom.Type))
                return true;

            /* So that user has to really modify 0 SF room sizes */
            if (!thruDefaultAdd)
            {
                // Rooms not added through defaults get a size index derived from the F value of
                // their dimension sum.
                DimDoc pDim                 = (DimDoc)pRoom.Dim;
                DimVarsSumDoc pDimVarsSum   = (DimVarsSumDoc)pDim.DimVarsSum;

                double dimVarsSumF;
                pDimVarsSum.GetF(out dimVarsSumF);

                // A zero sum means no measured size, so the room gets the size list's default
                // index.
                if (dimVarsSumF == 0)
                    pRoom.RoomSize = pRoom.RoomSizeValues.DefaultIndex;
                else
                {
                    //set to smallest room size that is at least the actual room size
                    int iRoomSizeLoop = 0;
                    // Picks the first size whose SF is at least the measured sum, checking every
                    // entry except the last; if none fits, the index ends on the last entry. With
                    // sizes of 100, 200 and 300 SF, a sum of 150 gives 1, 200 gives 1, and 450
                    // gives 2. xvRoomSizes for this type needs at least Count - 1 entries.
                    for (; iRoomSizeLoop < (pRoom.RoomSizeValues.Count - 1); iRoomSizeLoop++)
                    {
                        int currRoomSizeSqFt = xvRoomSizes[(int)roomType].size[iRoomSizeLoop].SF;
                        if (dimVarsSumF <= currRoomSizeSqFt)
                            break;
                    }
                    pRoom.RoomSize = iRoomSizeLoop;
                }
            }

            if (roomType == GroupingType.Garage)
            {
                // Garages start with the first garage subtype tag and a living-space-above value
                // of zero.
                pRoom.GarageSubtype = xvDataGarageSubTypeTags[0];

                int temp;
                if (SysConvert.StringToInt("0", out temp))
                    pRoom.PutVarS32(TAG_LIVING_SPACE_ABOVE, temp);
            }

            if (roomType == GroupingType.Deck)
            {
                // Decks start with the first deck shape, a height of 3 and one level.
                pRoom.DeckShape = xvDataDeckShapes[0];
                pRoom.DeckHeight = 3;
                pRoom.DeckLevels = 1;
            }

            if (roomType == GroupingType.Sunroom ||
                roomType == GroupingType.Greenhouse)
            {
                pRoom.Heated = false;
            }

            // Above-grade rooms take the structure quality and below-grade rooms take the basement
            // quality. In both branches an unknown or empty tag falls back to "A", and the quality
            // points are looked up from the tag finally stored, so tag and points match.
            if (!pRoom.BelowGrade)
            {
                string roomQuality = StructQuality;
                if (IsUnknownQualityTag(roomQuality) || roomQuality.Length == 0)
                    roomQuality = "A";
                pRoom.RoomQuality = roomQuality;
                pRoom.RoomQualityPoints = pRoom.GetRoomQualityPointsFromTag(roomQuality);
            }
            else
            {
                string roomQuality = BasementQuality;
                if (IsUnknownQualityTag(roomQuality) || roomQuality.Length == 0)
                    roomQuality = "A";
                pRoom.RoomQuality = roomQuality;
                pRoom.RoomQualityPoints = pRoom.GetRoomQualityPointsFromTag(roomQuality);
            }

            // Copies the house-level edited flags for crown moldings, decorative beams and jetted
            // tubs onto the room. Flags that are not set at house level are left as they are on
            // the room.
            if (GetTagEditedForQuestionSection((int)ResQuestSection.RoomFeatures, ROOM_FEATURE_CROWN_MOLDINGS))
                pRoom.PutTagEditedForQuestionSection((int)ResQuestSection.RoomFeatures, ROOM_FEATURE_CROWN_MOLDINGS, true);

            if (GetTagEditedForQuestionSection((int)ResQuestSection.RoomFeatures, ROOM_FEATURE_DECORATIVE_BEAMS))
                pRoom.PutTagEditedForQuestionSection((int)ResQuestSection.RoomFeatures, ROOM_FEATURE_DECORATIVE_BEAMS, true);

            if (GetTagEditedForQuestionSection((int)ResQuestSection.BathroomFeatures, BATH_FEATURE_JETTED_TUBS))
                pRoom.PutTagEditedForQuestionSection((int)ResQuestSection.BathroomFeatures, BATH_FEATURE_JETTED_TUBS, true);

            // Defaults are filled only for residential data with ResUseDefaults on, or for condo
            // BWI data. The kitchen countertop check runs before FillRoomDefaultInputData.
            if ((IsResidential && Settings.ResUseDefaults)||
                IsCondoBWI)
            {
                CheckQualityWizardForKitchenCountertops(pRoom);
                FillRoomDefaultInputData(pRoom,fillInputDataBlocks, resetCachedRoomInputData);
            }

            // Wall material, wall finish and ceiling finish are assigned only to rooms not added
            // through defaults; floor covering is assigned to every room that reaches this point.
            if (!thruDefaultAdd)
            {
                AssignValue(pRoom, ResQuestSection.WallMaterial, XDR_UI_SECTION.XDR_UI_WALL_MATERIAL);
                AssignValue(pRoom, ResQuestSection.InteriorWallFinish, XDR_UI_SECTION.XDR_UI_WALL_FINISH);
                AssignValue(pRoom, ResQuestSection.CeilingFinish, XDR_UI_SECTION.XDR_UI_CEILING_FINISH);
            }
            AssignValue(pRoom, ResQuestSection.FloorCovering, XDR_UI_SECTION.XDR_UI_FLOOR_MATERIAL);

            return true;
        }

        /// <summary>
        /// Copies the quality wizard's kitchen countertop tag into a kitchen room's
        /// CounterVanityTops answer with value 100. Nothing happens for non-kitchen rooms, rooms
        /// whose section is already edited, a house-level section that is not edited, or a null or
        /// empty wizard tag. Afterwards the room's section is marked edited whether or not
        /// SaveRoomValue found the tag, so later calls return early.
        /// </summary>
        private void CheckQualityWizardForKitchenCountertops(XVRoomDoc pRoom)
        {
            if (pRoom.Type != GroupingType.Kitchen)
                return;

            // don't overwrite stuff user has manually changed
            if (pRoom.GetQuestionSectionEdited((int)ResQuestSection.CounterVanityTops))
                return;

            string tag = this.QualityWizardKitchenCountertopMaterial;
            if (!this.GetQuestionSectionEdited((int)ResQuestSection.CounterVanityTops) || string.IsNullOrEmpty(tag))
                return;

            SaveRoomValue(pRoom, ResQuestSection.CounterVanityTops, tag, 100);
            pRoom.PutQuestionSectionEdited((int)ResQuestSection.CounterVanityTops, true);
        }

        private void SaveRoomValue([NotNull] XVRoomDoc room, ResQuestSection section, [NotNull] string tag, int val)
        {
            // Saves tag with val as the room's answer for section, but only when tag matches one
            // of that section's question tags and the room's section is not yet edited; otherwise
            // nothing is written. The search stops at the first match, and the answer goes into
            // the room's XpertVars under a filter built from the section's tag.
            Questions questions = GetQuestions((int)section);

            int nChoiceLoop = 0;
            int nChoiceCount = questions.Count;
            for (; nChoiceLoop < nChoiceCount; nChoiceLoop++)
            {
                String newTag = questions[nChoiceLoop].Tag;
                if (String.Equals(newTag, tag) &&
                    !room.GetQuestionSectionEdited((int)section))
                {
                    ABPairSet reqFilter = new ABPairSet();
                    ABPair reqPair = new ABPair(tag, val);
                    CreateSectionFilter(reqFilter, xvDataQuestSectTags[(int)section]);

                    room.XpertVars.SaveAnswer(reqFilter, reqPair);
                    return;
                }
            }
        }

        public override XVValues GetRoomSizeValues(XVRoomDoc pRoom)
        {
            // All garage types share the garage size list; every other type uses
            // StandardRoomSizeValues.
            return GroupingRoutines.IsGarageType(pRoom.Type) ? this._garageSizeValues : StandardRoomSizeValues;
        }

        public virtual String GetRoomSummaryGroup(XVRoomDoc pRoom)
        {
            // Returns the plural database name for the room's type. The exception is a Living room
            // whose upper-cased description contains FAKE_GRP_TYPE_FAMILY_TAG, which is grouped as
            // family rooms instead.
            GroupingType type = pRoom.Type;

            if (type == GroupingType.Living)
            {
                String desc = pRoom.Desc;
                if (desc.ToUpper().IndexOf(FAKE_GRP_TYPE_FAMILY_TAG) != -1)
                    return FAMILY_ROOM_PLURAL_DB_VALUE;
            }
            GroupingRoutines g = new GroupingRoutines();
            return g.GetDBNamePlural(type);
        }

        public override string GetRoomQuestionSections(XVRoomDoc pRoom, bool requiredOnly)
        {
            // Builds a comma-separated list of the section tags a room is asked, always starting
            // with RoomFeatures. Attached types get the empty string; with requiredOnly, so do
            // rooms of unknown, minimal finish, economy, standard or above-average quality.
            // Example: a residential kitchen gets the RoomFeatures, KitchenAppliances,
            // CounterVanityTops and CabinetVanityFeatures tags joined by commas.
            string output = "";
            GroupingType type = pRoom.Type;

            if (GroupingRoutines.IsAttachedType(type))
                return "";

            string quality = pRoom.RoomQuality;
            if (requiredOnly)
                if (IsUnknownQualityTag(quality) || IsMinimalFinishQualityTag(quality) || IsEconomyQualityTag(quality) ||
                    IsStandardQualityTag(quality) || IsAboveAverageQualityTag(quality))
                    return "";

            output += GetQuestionSectionTag((int)ResQuestSection.RoomFeatures);

            // Residential kitchens and baths always get their extra sections. Condo BWI data adds
            // each one only when the matching inclusion flag is set. Data that is neither gets
            // only RoomFeatures.
            if (type == GroupingType.Kitchen)
            {
                if (IsResidential)
                {
                    output += "," + GetQuestionSectionTag((int)ResQuestSection.KitchenAppliances);
                    output += "," + GetQuestionSectionTag((int)ResQuestSection.CounterVanityTops);
                    output += "," + GetQuestionSectionTag((int)ResQuestSection.CabinetVanityFeatures);
                }
                else if (IsCondoBWI)
                {
                    if (CondoIncludesAppliances)
                        output += "," + GetQuestionSectionTag((int)ResQuestSection.KitchenAppliances);

                    if (CondoIncludesCabinetsAndCountertops)
                    {
                        output += "," + GetQuestionSectionTag((int)ResQuestSection.CounterVanityTops);
                        output += "," + GetQuestionSectionTag((int)ResQuestSection.CabinetVanityFeatures);
                    }
                }
            }
            else if (GroupingRoutines.IsBathType(type))
            {
                if (IsResidential)
                {
                    output += "," + GetQuestionSectionTag((int)ResQuestSection.BathroomFeatures);
                    output += "," + GetQuestionSectionTag((int)ResQuestSection.CounterVanityTops);
                    output += "," + GetQuestionSectionTag((int)ResQuestSection.CabinetVanityFeatures);
                }
                else if (IsCondoBWI)
                {
                    if (CondoIncludesPlumbingFixtures)
                        output += "," + GetQuestionSectionTag((int)ResQuestSection.BathroomFeatures);

                    if (CondoIncludesCabinetsAndCountertops)
                    {
                        output += "," + GetQuestionSectionTag((int)ResQuestSection.CounterVanityTops);
                        output += "," + GetQuestionSectionTag((int)ResQuestSection.CabinetVanityFeatures);
                    }
                }
            }
            else if (type == GroupingType.SportCourt)
            {
                // Sport courts add their own room features section after RoomFeatures.
                output += "," + GetQuestionSectionTag((int)ResQuestSection.SportCourtRoomFeatures);
            }

            return output;
        }

        public override void SetInitialDefaults()
        {
            // Applies the base defaults first, then sets the initial default year built.
            base.SetInitialDefaults();

            this.PutYearBuilt(InitialDefaultYearBuilt);
        }

        protected override double GetSfForSfRateCalc()
        {
            // Rate calculations use the user-defined total SF, the same value WriteToEstData
            // stores under TAG_USER_TOTAL_SF.
            return this.UserDefinedTotalSF;
        }
    }
}
