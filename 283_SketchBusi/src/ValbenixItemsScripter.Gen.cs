/*
 * Fills a script runtime object with values taken from a room: a zone and structure association,
 * auto-select IDs from the room's floor and ceiling affected areas, and external variables. The
 * variables hold appliance counts, a door count, and per-category counts, summed days and the
 * single highest days for drying equipment. Each method writes straight into the
 * ScripterRuntimeObject it is given and returns nothing, so the object's state after a call is the
 * result. The staircase entry point checks for a null staircase, raising a corruption flag held by
 * the caller through a ref parameter, and otherwise hands the work to SetupRoomRuntimeObj.
 */
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System;
using Sketch.Busi.Data;
using Sketch.CoreEnumerations;
using Sketch.Interface;

namespace Sketch.Busi
{
    public partial class ValbenixItemsScripter : ValbenixItemsScripterBase
    {
        #region ValbenixItemsAssociations Methods
        
        /// <summary>
        /// It sets up the default script external vairable associations that a room script has (e.g. structure, zone, etc.)
        /// </summary>
        /// <param name="room">The room we are going to setup.  It is assumed that the Scripter associations have already been updated with the correct ScriptID</param>
        /// <param name="runtimeObj"></param>
        private static void SetupRoomRuntimeObjAssociations(Room room, ScripterRuntimeObject runtimeObj)
        {
            //------------------------------
            //.NET3 Set Room Associations
            //------------------------------
            if (room.WaterMitigationZoneId.IsValid())
                runtimeObj.SetAssociation((long)room.WaterMitigationZoneId, SCRIPT_ASSOC_ZONE);
            else
                runtimeObj.RemoveAssociation(SCRIPT_ASSOC_ZONE);

            // The zone is handled differently: it is associated only when WaterMitigationZoneId is
            // valid and is removed otherwise, so a zone from an earlier pass does not stay on a
            // reused runtime object. The structure association is written with no check, so every
            // room is expected to return a structure here; its ID is cast to long for
            // SetAssociation.
            runtimeObj.SetAssociation((long)room.GetStructure().ID, SCRIPT_ASSOC_STRUCTURE);
        }

        /// <summary>
        /// It sets up the default script autoselected for a room script (e.g. Affectedarea, etc.)
        /// </summary>
        /// <param name="room">The room where we are getting auto select GIDs from.</param>
        /// <param name="runtimeObj"></param>
        private static void SetupRoomRuntimeObjAutoSelectIDs(Room room, ScripterRuntimeObject runtimeObj)
        {
            //------------------------------
            //.NET3 Set Room AutoSelect IDs
            //------------------------------
            runtimeObj.ClearAutoSelectIDs();

            // The auto-select list was cleared just above, so after this method it holds only this
            // room's areas: floor areas first, then ceiling areas.
            foreach (AffectedArea a in room.GetFloorAffectedAreas())
            {
                runtimeObj.SetAutoSelectIDs((long)a.ID);
            }

            // Ceiling areas are appended after the floor areas with no duplicate check in this
            // method; whether a repeated ID matters is up to SetAutoSelectIDs.
            foreach (AffectedArea a in room.GetCeilingAffectedAreas())
            {
                runtimeObj.SetAutoSelectIDs((long)a.ID);
            }
        }

        /// <summary>
        /// It adds the default script external variables a room script has (e.g. MAJOR_TYPE, ROOM_REFRIGERATOR_COUNT, etc.)
        /// </summary>
        /// <param name="room"></param>
        /// <param name="runtimeObj"></param>
        private static void AddOrChangeRoomRuntimeObjVars(Room room, ScripterRuntimeObject runtimeObj)
        {
            // MAJOR_TYPE is set to the interior answer on every call, before any counting, so a
            // room script always sees it even when every count below is zero.
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_MAJOR_TYPE, SCRIPT_ANS_MAJOR_TYPE_INTERIOR);

            //------------------------------
            //Receptacle count quetions
            //------------------------------
            Level level = room.GetLevel();
            // All twelve appliance counters start at zero, so a room with none of a given
            // appliance still writes 0 for that variable rather than leaving it unset.
            int refridge = 0;
            int range_gas = 0;
            int range_electric = 0;
            int dishwasher = 0;
            int washer = 0;
            int dryer_gas = 0;
            int dryer_electric = 0;
            int microwave = 0;
            int range_hood = 0;
            int cooktop = 0;
            int built_in_oven = 0;
            int ice_maker = 0;
            // The scan covers every Sector on the room's whole level, not only the room's own
            // children, and a sector is counted for this room only when its ContainGroupID equals
            // room.ID. For example, two FRIDGE sectors tagged with this room's ID and one tagged
            // with another room give refridge = 2.
            foreach (Sector child in level.ChildrenOfType<Sector>())
            {
                if (child.ContainGroupID == room.ID)
                {
                    // PIElementType is matched as an exact, case-sensitive string. There is no
                    // default branch, so any element type not listed here is ignored and adds to
                    // no counter.
                    switch (child.PIElementType)
                    {
                        case "FRIDGE":
                            // "AIFridge","JCFridge","ARFridge"                        
                            refridge++;
                            break;
                        case "RANGE_GAS":
                            range_gas++; // "AIRangeGas","ARRangeGas","JCRangeGas"
                            break;
                        case "RANGE_ELECTRIC": // hot plate "AIRangeElectric","ARRangeElectric","JCRangeElectric"
                            range_electric++;
                            break;
                        case "DISHWASHER":
                            dishwasher++;  // "AIDishwasher","JCDishwasher","ARDishwasher"
                            break;
                        case "WASHER": // "AIWasher","JCWasher","ARWasher"
                            washer++;
                            break;
                        case "DRYER_GAS": // "JCDryerGas","AIDryerGas","ARDryerGas"
                            dryer_gas++;
                            break;
                        case "DRYER_ELECTRIC": // "JCDryerElectric","AIDryerElectric","ARDryerElectric"
                            dryer_electric++;
                            break;
                        case "MICROWAVE": // "JCMicrowave", "AIMicrowave", "ARMicrowave"
                            microwave++;
                            break;
                        case "RANGE_HOOD": // "JCRangeHoodVent","AIRangeHoodVent","ARRangeHoodVent"
                            range_hood++;
                            break;
                        case "COOKTOP": // "JCCooktop","AICooktop","ARCooktop"
                            cooktop++;
                            break;
                        case "BUILT_IN_OVEN": //"AIOvenBuiltIn","ARBuiltInOven", "JCBuiltInOven"
                            built_in_oven++;
                            break;
                        case "ICE_MAKER": // "JCICEMAKER","AIIceMaker","ARIceMaker"
                            ice_maker++;
                            break;
                    }
                }
            }

            // The twelve appliance counts are written as int, while the door and equipment values
            // below are written as double.
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ROOM_REFRIGERATOR_COUNT, refridge);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ROOM_RANGE_GAS_COUNT, range_gas);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ROOM_RANGE_ELECTRIC_COUNT, range_electric);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ROOM_DISHWASHER_COUNT, dishwasher);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ROOM_WASHINGMACHINE_COUNT, washer);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ROOM_DRYER_GAS_COUNT, dryer_gas);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ROOM_DRYER_ELECTRIC_COUNT, dryer_electric);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ROOM_MICROWAVE_COUNT, microwave);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ROOM_RANGE_HOOD_COUNT, range_hood);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ROOM_COOKTOP_COUNT, cooktop);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ROOM_BUILT_IN_OVEN_COUNT, built_in_oven);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ROOM_ICE_MAKER_COUNT, ice_maker);

            //------------------------------
            //Door count quetion
            //------------------------------
            double doorCount = room.ChildrenOfType<WallOpening>().Where(opening=>opening.OpeningType == WOPTypeID.SKT_WOP_DOOR).Count();
            // Only wall openings whose OpeningType is the door type are counted, so windows and
            // other openings add nothing. Count() returns an int, which is widened to double.
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ROOM_DOOR_COUNT, doorCount);

            //------------------------------
            // .NET3 Air Mover Scripts
            //------------------------------
            IEnumerable<Sector> airMovers = room.GetAirMovers();
            IEnumerable<Sector> miniAirMovers = room.GetMiniAirMovers();
            IEnumerable<Sector> axialFans = room.GetAxialFans();
            IEnumerable<Sector> largeAxialFans = room.GetLargeAxialFans();
            IEnumerable<Sector> wallCavityEquipment = room.GetWallCavityAirMovers();

            // Each equipment sequence fetched above is used three times: for its count here, for
            // its day sum, and in the highest-days step at the end.
            double airMoverCount = Convert.ToDouble(airMovers.Count());
            double miniAirMoverCount = Convert.ToDouble(miniAirMovers.Count());
            double axialFanCount = Convert.ToDouble(axialFans.Count());
            double largeAxialFanCount = Convert.ToDouble(largeAxialFans.Count());
            // Wall cavity equipment comes from its own getter and is reported as a separate
            // category. It is not included in airMoverCount.
            double wallCavityEquipmentCount = Convert.ToDouble(wallCavityEquipment.Count());
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ROOM_AIR_MOVER_COUNT, airMoverCount);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ROOM_MINI_AIR_MOVER_COUNT, miniAirMoverCount);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ROOM_AXIAL_FAN_COUNT, axialFanCount);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ROOM_LARGE_AXIAL_FAN_COUNT, largeAxialFanCount);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ROOM_WALL_CAVITY_COUNT, wallCavityEquipmentCount);
            
            // Days are summed per category across all units of that type. For example, three air
            // movers with EquipmentDays of 3, 3 and 4 give AIR_MOVER_DAYS = 10, and an empty
            // category sums to 0.
            double airMoverDays = Convert.ToDouble(airMovers.Sum(a => a.EquipmentDays));
            double miniAirMoverDays = Convert.ToDouble(miniAirMovers.Sum(a => a.EquipmentDays));
            double axialFanDays = Convert.ToDouble(axialFans.Sum(a => a.EquipmentDays));
            double largeAxialFanDays = Convert.ToDouble(largeAxialFans.Sum(a => a.EquipmentDays));
            double wallCavityEquipmentDays = Convert.ToDouble(wallCavityEquipment.Sum(a => a.EquipmentDays));
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ROOM_AIR_MOVER_DAYS, airMoverDays);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ROOM_MINI_AIR_MOVER_DAYS, miniAirMoverDays);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ROOM_AXIAL_FAN_DAYS, axialFanDays);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ROOM_LARGE_AXIAL_FAN_DAYS, largeAxialFanDays);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ROOM_WALL_CAVITY_DAYS, wallCavityEquipmentDays);

            //------------------------------
            //.NET3 Air Scrubber Scripts
            //------------------------------
            IEnumerable<Sector> airScrubbers = room.GetAirScrubbers();
            IEnumerable<Sector> largeAirScrubbers = room.GetLargeAirScrubbers();
            IEnumerable<Sector> xLargeAirScrubbers = room.GetXLargeAirScrubbers();

            // Air scrubbers use the same count-then-days pattern as the air movers, in three size
            // categories with separate variables.
            double airScrubberCount = Convert.ToDouble(airScrubbers.Count());
            double largeAirScrubberCount = Convert.ToDouble(largeAirScrubbers.Count());
            double xLargeAirScrubberCount = Convert.ToDouble(xLargeAirScrubbers.Count());
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ROOM_AIR_SCRUBBER_COUNT, airScrubberCount);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ROOM_AIR_SCRUBBER_LARGE_COUNT, largeAirScrubberCount);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ROOM_AIR_SCRUBBER_XLARGE_COUNT, xLargeAirScrubberCount);

            // As with air movers, each scrubber category's days are the sum over its units, and an
            // empty category gives 0.
            double airScrubberDays = Convert.ToDouble(airScrubbers.Sum(a => a.EquipmentDays));
            double largeAirScrubberDays = Convert.ToDouble(largeAirScrubbers.Sum(a => a.EquipmentDays));
            double xLargeAirScrubberDays = Convert.ToDouble(xLargeAirScrubbers.Sum(a => a.EquipmentDays));
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ROOM_AIR_SCRUBBER_DAYS, airScrubberDays);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ROOM_AIR_SCRUBBER_LARGE_DAYS, largeAirScrubberDays);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ROOM_AIR_SCRUBBER_XLARGE_DAYS, xLargeAirScrubberDays);

            //------------------------------
            //.NET3 Dehumidifier Scripts
            //------------------------------
            IEnumerable<Sector> dehumidifier = room.GetDehumidifiers();
            IEnumerable<Sector> largeDehumidifier = room.GetLargeDehumidifiers();
            IEnumerable<Sector> xLargeDehumidifier = room.GetXLargeDehumidifiers();
            IEnumerable<Sector> xxLargeDehumidifier = room.GetXXLargeDehumidifiers();
            IEnumerable<Sector> envControlDehumidifier = room.GetEnvControlDehumidifiers();
            IEnumerable<Sector> boosterDehumidifier = room.GetBoosterDehumidifiers();
            IEnumerable<Sector> smallDesiccantDehumidifier = room.GetSmallDesiccantDehumidifiers();
            IEnumerable<Sector> desiccantDehumidifier = room.GetDesiccantDehumidifiers();
            IEnumerable<Sector> largeDesiccantDehumidifier = room.GetLargeDesiccantDehumidifiers();
            IEnumerable<Sector> _2kDesiccantDehumidifier = room.Get2KDesiccantDehumidifiers();
            IEnumerable<Sector> _3kDesiccantDehumidifier = room.Get3KDesiccantDehumidifiers();
            IEnumerable<Sector> _5kDesiccantDehumidifier = room.Get5KDesiccantDehumidifiers();
            IEnumerable<Sector> _9kDesiccantDehumidifier = room.Get9KDesiccantDehumidifiers();


            double dehumidifierCount = dehumidifier.Count();
            double largeDehumidifierCount = largeDehumidifier.Count();
            double xLargeDehumidifierCount = xLargeDehumidifier.Count();
            double xxLargeDehumidifierCount = xxLargeDehumidifier.Count();
            double envControlDehumidifierCount = envControlDehumidifier.Count();
            double boosterDehumidifierCount = boosterDehumidifier.Count();
            double smallDesiccantDehumidifierCount = smallDesiccantDehumidifier.Count();
            double desiccantDehumidifierCount = desiccantDehumidifier.Count();
            double largeDesiccantDehumidifierCount = largeDesiccantDehumidifier.Count();
            double _2kDesiccantDehumidifierCount = _2kDesiccantDehumidifier.Count();
            double _3kDesiccantDehumidifierCount = _3kDesiccantDehumidifier.Count();
            double _5kDesiccantDehumidifierCount = _5kDesiccantDehumidifier.Count();
            double _9kDesiccantDehumidifierCount = _9kDesiccantDehumidifier.Count();

            // Each of the thirteen dehumidifier categories gets its own count variable. No
            // combined dehumidifier total is written.
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ROOM_DHM_COUNT, dehumidifierCount);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ROOM_DHM_LARGE_COUNT, largeDehumidifierCount);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ROOM_DHM_XLARGE_COUNT, xLargeDehumidifierCount);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ROOM_DHM_XXLARGE_COUNT, xxLargeDehumidifierCount);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ROOM_DHMAC_COUNT, envControlDehumidifierCount);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ROOM_DHMB_COUNT, boosterDehumidifierCount);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ROOM_DHMD_SMALL_COUNT, smallDesiccantDehumidifierCount);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ROOM_DHMD_COUNT, desiccantDehumidifierCount);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ROOM_DHMD_LARGE_COUNT, largeDesiccantDehumidifierCount);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ROOM_DHMDT2K_COUNT, _2kDesiccantDehumidifierCount);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ROOM_DHMDT3K_COUNT, _3kDesiccantDehumidifierCount);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ROOM_DHMDT5K_COUNT, _5kDesiccantDehumidifierCount);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ROOM_DHMDT9K_COUNT, _9kDesiccantDehumidifierCount);


            // The day sums are assigned directly to double. As above, each value is the total of
            // EquipmentDays over that category, and an empty category gives 0.
            double dehumidifierDays = dehumidifier.Sum(d => d.EquipmentDays);
            double largeDehumidifierDays = largeDehumidifier.Sum(d => d.EquipmentDays);
            double xLargeDehumidifierDays = xLargeDehumidifier.Sum(d => d.EquipmentDays);
            double xxLargeDehumidifierDays = xxLargeDehumidifier.Sum(d => d.EquipmentDays);
            double envControlDehumidifierDays = envControlDehumidifier.Sum(d => d.EquipmentDays);
            double boosterDehumidifierDays = boosterDehumidifier.Sum(d => d.EquipmentDays);
            double smallDesiccantDehumidifierDays = smallDesiccantDehumidifier.Sum(d => d.EquipmentDays);
            double desiccantDehumidifierDays = desiccantDehumidifier.Sum(d => d.EquipmentDays);
            double largeDesiccantDehumidifierDays = largeDesiccantDehumidifier.Sum(d => d.EquipmentDays);
            double _2kDesiccantDehumidifierDays = _2kDesiccantDehumidifier.Sum(d => d.EquipmentDays);
            double _3kDesiccantDehumidifierDays = _3kDesiccantDehumidifier.Sum(d => d.EquipmentDays);
            double _5kDesiccantDehumidifierDays = _5kDesiccantDehumidifier.Sum(d => d.EquipmentDays);
            double _9kDesiccantDehumidifierDays = _9kDesiccantDehumidifier.Sum(d => d.EquipmentDays);
            
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ROOM_DHM_DAYS, dehumidifierDays);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ROOM_DHM_LARGE_DAYS, largeDehumidifierDays);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ROOM_DHM_XLARGE_DAYS, xLargeDehumidifierDays);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ROOM_DHM_XXLARGE_DAYS, xxLargeDehumidifierDays);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ROOM_DHMAC_DAYS, envControlDehumidifierDays);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ROOM_DHMB_DAYS, boosterDehumidifierDays);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ROOM_DHMD_SMALL_DAYS, smallDesiccantDehumidifierDays);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ROOM_DHMD_DAYS, desiccantDehumidifierDays);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ROOM_DHMD_LARGE_DAYS, largeDesiccantDehumidifierDays);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ROOM_DHMDT2K_DAYS, _2kDesiccantDehumidifierDays);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ROOM_DHMDT3K_DAYS, _3kDesiccantDehumidifierDays);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ROOM_DHMDT5K_DAYS, _5kDesiccantDehumidifierDays);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ROOM_DHMDT9K_DAYS, _9kDesiccantDehumidifierDays);

            //---------------------------------
            //.NET3 HighestEquipmentDaysVariable
            //---------------------------------
            double magnitude = 0;
            // HIGHEST_EQUIPMENT_DAYS takes the largest EquipmentDays of any single unit across all
            // categories, starting from 0. DefaultIfEmpty turns an empty sequence into one null
            // element, so Max does not throw on an empty category. The null-conditional with ?? 0
            // then maps that null to 0, so an empty category leaves magnitude unchanged.
            magnitude = Math.Max(magnitude, Convert.ToDouble(airMovers.DefaultIfEmpty().Max(a => a?.EquipmentDays ?? 0)));
            magnitude = Math.Max(magnitude, Convert.ToDouble(miniAirMovers.DefaultIfEmpty().Max(a => a?.EquipmentDays ?? 0)));
            magnitude = Math.Max(magnitude, Convert.ToDouble(axialFans.DefaultIfEmpty().Max(a => a?.EquipmentDays ?? 0)));
            magnitude = Math.Max(magnitude, Convert.ToDouble(largeAxialFans.DefaultIfEmpty().Max(a => a?.EquipmentDays ?? 0)));
            magnitude = Math.Max(magnitude, Convert.ToDouble(wallCavityEquipment.DefaultIfEmpty().Max(a => a?.EquipmentDays ?? 0)));

            // The dehumidifier categories are folded into the same running maximum. Because
            // Math.Max is order-independent, the order of these lines does not change the result.
            magnitude = Math.Max(magnitude, Convert.ToDouble(dehumidifier.DefaultIfEmpty().Max(a => a?.EquipmentDays ?? 0)));
            magnitude = Math.Max(magnitude, Convert.ToDouble(largeDehumidifier.DefaultIfEmpty().Max(a => a?.EquipmentDays ?? 0)));
            magnitude = Math.Max(magnitude, Convert.ToDouble(xLargeDehumidifier.DefaultIfEmpty().Max(a => a?.EquipmentDays ?? 0)));
            magnitude = Math.Max(magnitude, Convert.ToDouble(xxLargeDehumidifier.DefaultIfEmpty().Max(a => a?.EquipmentDays ?? 0)));
            magnitude = Math.Max(magnitude, Convert.ToDouble(envControlDehumidifier.DefaultIfEmpty().Max(a => a?.EquipmentDays ?? 0)));
            magnitude = Math.Max(magnitude, Convert.ToDouble(boosterDehumidifier.DefaultIfEmpty().Max(a => a?.EquipmentDays ?? 0)));
            magnitude = Math.Max(magnitude, Convert.ToDouble(smallDesiccantDehumidifier.DefaultIfEmpty().Max(a => a?.EquipmentDays ?? 0)));
            magnitude = Math.Max(magnitude, Convert.ToDouble(desiccantDehumidifier.DefaultIfEmpty().Max(a => a?.EquipmentDays ?? 0)));
            magnitude = Math.Max(magnitude, Convert.ToDouble(largeDesiccantDehumidifier.DefaultIfEmpty().Max(a => a?.EquipmentDays ?? 0)));
            magnitude = Math.Max(magnitude, Convert.ToDouble(_2kDesiccantDehumidifier.DefaultIfEmpty().Max(a => a?.EquipmentDays ?? 0)));
            magnitude = Math.Max(magnitude, Convert.ToDouble(_3kDesiccantDehumidifier.DefaultIfEmpty().Max(a => a?.EquipmentDays ?? 0)));
            magnitude = Math.Max(magnitude, Convert.ToDouble(_5kDesiccantDehumidifier.DefaultIfEmpty().Max(a => a?.EquipmentDays ?? 0)));
            magnitude = Math.Max(magnitude, Convert.ToDouble(_9kDesiccantDehumidifier.DefaultIfEmpty().Max(a => a?.EquipmentDays ?? 0)));

            // The scrubbers complete the 21 sequences folded in (5 air-mover, 13 dehumidifier, 3
            // scrubber). For example, air movers at 2 and 5 days with one scrubber at 7 days give
            // magnitude = 7.
            magnitude = Math.Max(magnitude, Convert.ToDouble(airScrubbers.DefaultIfEmpty().Max(a => a?.EquipmentDays ?? 0)));
            magnitude = Math.Max(magnitude, Convert.ToDouble(largeAirScrubbers.DefaultIfEmpty().Max(a => a?.EquipmentDays ?? 0)));
            magnitude = Math.Max(magnitude, Convert.ToDouble(xLargeAirScrubbers.DefaultIfEmpty().Max(a => a?.EquipmentDays ?? 0)));

            // This is the highest single unit's days, not a sum. Two air movers at 3 days each
            // give 3 here but 6 in AIR_MOVER_DAYS, and a room with no equipment gives 0.
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ROOM_HIGHEST_EQUIPMENT_DAYS, magnitude);
        }

        /// <summary>
        /// It adds the default script external variables a staircase script has
        /// </summary>
        /// <param name="staircase"></param>
        /// <param name="runtimeObj"></param>
        /// <param name="corruptObj"></param>
        private static void SetupStaircaseRuntimeObj(Staircase staircase, ScripterRuntimeObject runtimeObj, ref bool corruptObj)
        {
            // A null staircase sets the caller's flag to true and returns at once, so runtimeObj
            // is left untouched in that case.
            if (staircase == null)
            {
                corruptObj = true;
                return;
            }
            // A non-null staircase goes through the room setup, with the same ref flag passed on,
            // so the flag's value after this call also depends on SetupRoomRuntimeObj. This method
            // never resets the flag to false, so a true value the caller already holds stays true.
            SetupRoomRuntimeObj(staircase, runtimeObj, ref corruptObj);
        }

        #endregion


    }
}
