/*
 * Fills a script runtime object with variables, associations and ID lists taken from sketch model
 * objects (a deck, a wall surface, a water mitigation zone or a structure), so a script run
 * against that object can read them. Each Setup method sets the caller's corruptObj flag to true
 * and returns at once when its model object is null; otherwise it leaves the flag as it was. A
 * wall surface is set up in three steps: auto-select IDs, then variables, then associations. A
 * zone gets a structure association and then a large block of variables: category and class, a
 * count and a day total for each equipment group, affected areas, room and nook counts, plus
 * member-room and equipment ID lists. A structure gets the highest zone category found on any of
 * its levels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

using Sketch.CoreEnumerations;

namespace Sketch.Busi
{
    public partial class ValbenixItemsScripter : ValbenixItemsScripterBase
    {
        #region Setup Methods
        /// <summary>
        /// Only sets the major-type variable to the literal "EXTERIOR". A null deck flags the
        /// object as corrupt and adds nothing.
        /// </summary>
        private static void SetupDeckRuntimeObj(Deck deck, ScripterRuntimeObject runtimeObj, ref bool corruptObj)
        {
            if (deck == null)
            {
                corruptObj = true;
                return;
            }
            runtimeObj.ExternalVars.AddVar(SCRIPT_VAR_MAJOR_TYPE, "EXTERIOR");
        }

        /// <summary>
        /// Null leaves runtimeObj unchanged apart from the corrupt flag. Otherwise the three
        /// helpers below run in a fixed order, and each of them reads the wall surface's room
        /// again.
        /// </summary>
        private static void SetupWallSurfaceRuntimeObj(WallSurface ws, ScripterRuntimeObject runtimeObj, string type, ref bool corruptObj)
        {
            if (ws == null)
            {
                corruptObj = true;
                return;
            }
            SetupWallSurfaceRuntimeObjAutoSelectIDs(ws, runtimeObj);
            AddOrChangeWallSurfaceObjVars(ws, runtimeObj);
            SetupWallSurfaceRuntimeObjAssociations(ws, runtimeObj);
        }

        /// <summary>
        /// Builds the auto-select list from scratch: the owning room's ID first, then one entry per
        /// affected area of the wall surface. Clearing first keeps IDs from an earlier setup of the
        /// same runtime object from staying in the list.
        /// </summary>
        private static void SetupWallSurfaceRuntimeObjAutoSelectIDs(WallSurface ws, ScripterRuntimeObject runtimeObj)
        {
            runtimeObj.ClearAutoSelectIDs();
            SktID roomID = ws.GetRoom().ID;
            runtimeObj.SetAutoSelectIDs((long)roomID);
            foreach (AffectedArea affectedArea in ws.GetAffectedAreas())
            {
                runtimeObj.SetAutoSelectIDs((long)affectedArea.ID);
            }
        }

        /// <summary>
        /// Links the object to its structure and room. What happens next depends on the runtime
        /// type. A wall-surface object is linked to the room's water mitigation zone when that zone
        /// ID is valid. When it is not, the zone association is removed, so a room taken out of its
        /// zone loses the old link. Any other type instead gets the room ID as its deck
        /// association.
        /// </summary>
        private static void SetupWallSurfaceRuntimeObjAssociations(WallSurface ws, ScripterRuntimeObject runtimeObj)
        {
            Room room = ws.GetRoom();
            runtimeObj.SetAssociation((long)ws.GetStructure().ID, SCRIPT_ASSOC_STRUCTURE);
            runtimeObj.SetAssociation((long)room.ID, SCRIPT_ASSOC_ROOM);

            if (runtimeObj.IsType(SCRIPT_MT_WALL_SURFACE))
            {
                if (room.WaterMitigationZoneId.IsValid())
                    runtimeObj.SetAssociation((long)room.WaterMitigationZoneId, SCRIPT_ASSOC_ZONE);
                else
                    runtimeObj.RemoveAssociation(SCRIPT_ASSOC_ZONE);
            }
            else
                runtimeObj.SetAssociation((long)room.ID, SCRIPT_ASSOC_DECK);
        }

        /// <summary>
        /// Only wall-surface objects get the interior major type. Runtime objects of other types
        /// keep whatever major-type value they already had.
        /// </summary>
        private static void AddOrChangeWallSurfaceObjVars(WallSurface ws, ScripterRuntimeObject runtimeObj)
        {
            if (runtimeObj.IsType(SCRIPT_MT_WALL_SURFACE))
                runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_MAJOR_TYPE, SCRIPT_ANS_MAJOR_TYPE_INTERIOR);
        }

        /// <summary>
        /// Sets the structure association before the variables are written. The variable helper
        /// does its own null check, so it can also be called on its own.
        /// </summary>
        private static void SetupZoneRuntimeObj(WaterMitigationZone zone, ScripterRuntimeObject runtimeObj, string type, ref bool corruptObj)
        {
            if (zone == null)
            {
                corruptObj = true;
                return;
            }

            runtimeObj.SetAssociation((long)zone.GetStructure().ID, SCRIPT_ASSOC_STRUCTURE);

            AddOrChangeZoneRuntimeObjVars(zone, runtimeObj);
        }

        /// <summary>
        /// Returns without writing anything when zone is null. Category and class are stored as the
        /// integer values of their enums.
        /// </summary>
        private static void AddOrChangeZoneRuntimeObjVars(WaterMitigationZone zone, ScripterRuntimeObject runtimeObj)
        {
            if (zone == null)
                return;
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ZONE_CATEGORY, (int)zone.Category);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ZONE_CLASS, (int)zone.Class);

            //Autopick AXI
            string catChar = "Cat" + (int)zone.Category;
            // The dropdown answer is built from the category number, so a category with value 2
            // becomes "Cat2", with no space. The class answer below has a space, so a class value
            // of 3 becomes "Class 3".
            runtimeObj.AddOrChangeDropDownAnswer("PROPERTYINSIGHTWATERMITIGATION.CATEGORY", catChar, false);
            string classChar = "Class " +(int)zone.Class;
            runtimeObj.AddOrChangeDropDownAnswer("PROPERTYINSIGHTWATERMITIGATION.CLASS",classChar,false);

            // Five air-mover groups. Each sequence is enumerated once for Count and again for Sum
            // below, so each zone query may run twice.
            IEnumerable<Sector> airMovers = zone.GetAirMovers();
            IEnumerable<Sector> miniAirMovers = zone.GetMiniAirMovers();
            IEnumerable<Sector> axialFans = zone.GetAxialFans();
            IEnumerable<Sector> largeAxialFans = zone.GetLargeAxialFans();
            IEnumerable<Sector> wallCavityAirMovers = zone.GetWallCavityAirMovers();

            // Counts are stored as doubles, like every other numeric zone variable here except
            // category and class. An empty group gives 0.
            double airMoverCount = Convert.ToDouble(airMovers.Count());
            double miniAirMoverCount = Convert.ToDouble(miniAirMovers.Count());
            double axialFanCount = Convert.ToDouble(axialFans.Count());
            double largeAxialFanCount = Convert.ToDouble(largeAxialFans.Count());
            double wallCavityAirMoverCount = Convert.ToDouble(wallCavityAirMovers.Count());
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ZONE_AIR_MOVER_COUNT, airMoverCount);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ZONE_MINI_AIR_MOVER_COUNT, miniAirMoverCount);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ZONE_AXIAL_FAN_COUNT, axialFanCount);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ZONE_LARGE_AXIAL_FAN_COUNT, largeAxialFanCount);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ZONE_WALL_CAVITY_COUNT, wallCavityAirMoverCount);

            // Equipment days are summed across all sectors in a group and converted to double. An
            // empty group sums to 0, so the days variable is still written.
            double airMoverDays = Convert.ToDouble(airMovers.Sum(a => a.EquipmentDays));
            double miniAirMoverDays = Convert.ToDouble(miniAirMovers.Sum(a => a.EquipmentDays));
            double axialFanDays = Convert.ToDouble(axialFans.Sum(a => a.EquipmentDays));
            double largeAxialFanDays = Convert.ToDouble(largeAxialFans.Sum(a => a.EquipmentDays));
            double wallCavityAirMoverDays = Convert.ToDouble(wallCavityAirMovers.Sum(a => a.EquipmentDays));
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ZONE_AIR_MOVER_DAYS, airMoverDays);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ZONE_MINI_AIR_MOVER_DAYS, miniAirMoverDays);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ZONE_AXIAL_FAN_DAYS, axialFanDays);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ZONE_LARGE_AXIAL_FAN_DAYS, largeAxialFanDays);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ZONE_WALL_CAVITY_DAYS, wallCavityAirMoverDays);

            // The linear and area figures are converted through Dimensioned with false as the
            // second argument before they go to the script. A script that reads these variables
            // works in the units that conversion returns.
            // The linear area deducts openings, as the room's own variable does (Room.Variables). The
            // lower/upper split height (2 ft) and the nook depth (18 in), in sketch units of 1524 a
            // foot, are assumed: no caller in the tree names them; they are the usual wall-height
            // split and nook size of water mitigation drying rules.
            double linearAffectedArea = Convert.ToDouble(Dimensioned.LinearUnits(zone.GetLinearAffectedArea(true), false, String.Empty));
            // 2 * 1524.0 is 3048 sketch units. The same split height goes to both the lower and
            // the upper query, so the two areas share one boundary.
            double lowerAffectedArea = Convert.ToDouble(Dimensioned.AreaUnits(zone.GetLowerAffectedArea(2 * 1524.0), false, String.Empty));
            double upperAffectedArea = Convert.ToDouble(Dimensioned.AreaUnits(zone.GetUpperAffectedArea(2 * 1524.0), false, String.Empty));
            // Room count and nook count are not passed through Dimensioned, so the script gets
            // them as plain counts.
            double roomCount = Convert.ToDouble(zone.GetRoomCount());
            // 18 * 127.0 is 2286 sketch units, the nook depth passed to the zone's nook count.
            double nookCount = Convert.ToDouble(zone.GetNookCount(18 * 127.0));
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ZONE_LINEAR_AFFECTED_AREA, linearAffectedArea);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ZONE_LOWER_AFFECTED_AREA, lowerAffectedArea);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ZONE_UPPER_AFFECTED_AREA, upperAffectedArea);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ZONE_ROOM_COUNT, roomCount);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ZONE_NOOK_COUNT, nookCount);

            // Thirteen dehumidifier groups. Each one gets a count variable and a days variable,
            // written in the same order as the groups are listed here.
            IEnumerable<Sector> dehumidifiers = zone.GetDehumidifiers();
            IEnumerable<Sector> largeDehunidifiers = zone.GetLargeDehumidifiers();
            IEnumerable<Sector> xlargeDehunidifiers = zone.GetXLargeDehumidifiers();
            IEnumerable<Sector> xxlargeDehunidifiers = zone.GetXXLargeDehumidifiers();
            IEnumerable<Sector> envControlDehumidifiers = zone.GetEnvControlDehumidifiers();
            IEnumerable<Sector> boosterDehumidifiers = zone.GetBoosterDehumidifiers();
            IEnumerable<Sector> smallDesiccantDehumidifiers = zone.GetSmallDesiccantDehumidifiers();
            IEnumerable<Sector> desiccantDehumidifiers = zone.GetDesiccantDehumidifiers();
            IEnumerable<Sector> largeDesiccantDehumidifiers = zone.GetLargeDesiccantDehumidifiers();
            IEnumerable<Sector> desiccant2KDehumidifiers = zone.Get2KDesiccantDehumidifiers();
            IEnumerable<Sector> desiccant3KDehumidifiers = zone.Get3KDesiccantDehumidifiers();
            IEnumerable<Sector> desiccant5KDehumidifiers = zone.Get5KDesiccantDehumidifiers();
            IEnumerable<Sector> desiccant9KDehumidifiers = zone.Get9KDesiccantDehumidifiers();

            // Count() returns int, which is implicitly widened to double, so no Convert call is
            // needed here, unlike the days sums.
            double numberOfDehumidifiers = dehumidifiers.Count();
            double numberOfLargeDehumidifiers = largeDehunidifiers.Count();
            double numberOfXLargeDehumidifiers = xlargeDehunidifiers.Count();
            double numberOfXXLargeDehumidifiers = xxlargeDehunidifiers.Count();
            double numberOfEnvControlDehumidifiers = envControlDehumidifiers.Count();
            double numberOfBoosterDehumidifiers = boosterDehumidifiers.Count();
            double numberOfSmallDesiccantDehumidifiers = smallDesiccantDehumidifiers.Count();
            double numberOfDesiccantDehumidifiers = desiccantDehumidifiers.Count();
            double numberOfLargeDesiccantDehumidifiers = largeDesiccantDehumidifiers.Count();
            double numberOfDesiccant2KDehumidifiers = desiccant2KDehumidifiers.Count();
            double numberOfDesiccant3KDehumidifiers = desiccant3KDehumidifiers.Count();
            double numberOfDesiccant5KDehumidifiers = desiccant5KDehumidifiers.Count();
            double numberOfDesiccant9KDehumidifiers = desiccant9KDehumidifiers.Count();

            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ZONE_DHM_COUNT, numberOfDehumidifiers);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ZONE_DHM_LARGE_COUNT, numberOfLargeDehumidifiers);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ZONE_DHM_XLARGE_COUNT, numberOfXLargeDehumidifiers);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ZONE_DHM_XXLARGE_COUNT, numberOfXXLargeDehumidifiers);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ZONE_DHMAC_COUNT, numberOfEnvControlDehumidifiers);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ZONE_DHMB_COUNT, numberOfBoosterDehumidifiers);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ZONE_DHMD_SMALL_COUNT, numberOfSmallDesiccantDehumidifiers);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ZONE_DHMD_COUNT, numberOfDesiccantDehumidifiers);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ZONE_DHMD_LARGE_COUNT, numberOfLargeDesiccantDehumidifiers);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ZONE_DHMDT2K_COUNT, numberOfDesiccant2KDehumidifiers);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ZONE_DHMDT3K_COUNT, numberOfDesiccant3KDehumidifiers);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ZONE_DHMDT5K_COUNT, numberOfDesiccant5KDehumidifiers);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ZONE_DHMDT9K_COUNT, numberOfDesiccant9KDehumidifiers);

            // The same sum-and-convert pattern as the air movers. Each dehumidifier group's
            // sequence is enumerated a second time here.
            double dehumidifiersDays = Convert.ToDouble(dehumidifiers.Sum(d => d.EquipmentDays));
            double largeDehunidifiersDays = Convert.ToDouble(largeDehunidifiers.Sum(d => d.EquipmentDays));
            double xlargeDehunidifiersDays = Convert.ToDouble(xlargeDehunidifiers.Sum(d => d.EquipmentDays));
            double xxlargeDehunidifiersDays = Convert.ToDouble(xxlargeDehunidifiers.Sum(d => d.EquipmentDays));
            double envControlDehunidifiersDays = Convert.ToDouble(envControlDehumidifiers.Sum(d => d.EquipmentDays));
            double boosterDehunidifiersDays = Convert.ToDouble(boosterDehumidifiers.Sum(d => d.EquipmentDays));
            double smallDesiccantDehunidifiersDays = Convert.ToDouble(smallDesiccantDehumidifiers.Sum(d => d.EquipmentDays));
            double desiccantDehunidifiersDays = Convert.ToDouble(desiccantDehumidifiers.Sum(d => d.EquipmentDays));
            double largeDesiccantDehunidifiersDays = Convert.ToDouble(largeDesiccantDehumidifiers.Sum(d => d.EquipmentDays));
            double desiccant2KDehunidifiersDays = Convert.ToDouble(desiccant2KDehumidifiers.Sum(d => d.EquipmentDays));
            double desiccant3KDehunidifiersDays = Convert.ToDouble(desiccant3KDehumidifiers.Sum(d => d.EquipmentDays));
            double desiccant5KDehunidifiersDays = Convert.ToDouble(desiccant5KDehumidifiers.Sum(d => d.EquipmentDays));
            double desiccant9KDehunidifiersDays = Convert.ToDouble(desiccant9KDehumidifiers.Sum(d => d.EquipmentDays));

            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ZONE_DHM_DAYS, dehumidifiersDays);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ZONE_DHM_LARGE_DAYS, largeDehunidifiersDays);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ZONE_DHM_XLARGE_DAYS, xlargeDehunidifiersDays);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ZONE_DHM_XXLARGE_DAYS, xxlargeDehunidifiersDays);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ZONE_DHMAC_DAYS, envControlDehunidifiersDays);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ZONE_DHMB_DAYS, boosterDehunidifiersDays);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ZONE_DHMD_SMALL_DAYS, smallDesiccantDehunidifiersDays);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ZONE_DHMD_DAYS, desiccantDehunidifiersDays);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ZONE_DHMD_LARGE_DAYS, largeDesiccantDehunidifiersDays);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ZONE_DHMDT2K_DAYS, desiccant2KDehunidifiersDays);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ZONE_DHMDT3K_DAYS, desiccant3KDehunidifiersDays);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ZONE_DHMDT5K_DAYS, desiccant5KDehunidifiersDays);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ZONE_DHMDT9K_DAYS, desiccant9KDehunidifiersDays);

            // Three air scrubber groups, each handled the same way as the other equipment: a count
            // variable, then a days-total variable.
            IEnumerable<Sector> airScrubbers = zone.GetAirScrubbers();
            IEnumerable<Sector> largeAirScrubbers = zone.GetLargeAirScrubbers();
            IEnumerable<Sector> xlargeAirScrubbers = zone.GetXLargeAirScrubbers();
            double numberOfAirScrubbers = airScrubbers.Count();
            double numberOfLargeAirScrubbers = largeAirScrubbers.Count();
            double numberOfXLargeAirScrubbers = xlargeAirScrubbers.Count();
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ZONE_AIR_SCRUBBER_COUNT, numberOfAirScrubbers);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ZONE_AIR_SCRUBBER_LARGE_COUNT, numberOfLargeAirScrubbers);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ZONE_AIR_SCRUBBER_XLARGE_COUNT, numberOfXLargeAirScrubbers);
            double airScrubbersDays = Convert.ToDouble(airScrubbers.Sum(a => a.EquipmentDays));
            double largeAirScrubbersDays = Convert.ToDouble(largeAirScrubbers.Sum(a => a.EquipmentDays));
            double xlargeAirScrubbersDays = Convert.ToDouble(xlargeAirScrubbers.Sum(a => a.EquipmentDays));
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ZONE_AIR_SCRUBBER_DAYS, airScrubbersDays);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ZONE_AIR_SCRUBBER_LARGE_DAYS, largeAirScrubbersDays);
            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_ZONE_AIR_SCRUBBER_XLARGE_DAYS, xlargeAirScrubbersDays);

            // Only member rooms whose zone ID is nonzero are listed. A zone with no such rooms
            // passes an empty list to SetShownWithOtherIDs.
            List<long> membersIDs = new List<long>();
            foreach (Room room in zone.GetAllMembers())
            {
                if (room.WaterMitigationZoneId != 0)
                    membersIDs.Add((long)room.ID);
            }
            runtimeObj.SetShownWithOtherIDs(membersIDs);
            // Every equipment sector in the zone's air mover, air scrubber and dehumidifier groups
            // is added to the auto-select list, one ID per sector, in that group order.
            foreach (Sector equipment in zone.GetAllAirMoverTypes())
                runtimeObj.SetAutoSelectIDs((long)equipment.ID);
            foreach (Sector equipment in zone.GetAllAirScrubberTypes())
                runtimeObj.SetAutoSelectIDs((long)equipment.ID);
            foreach (Sector equipment in zone.GetAllDehumidiferTypes())
                runtimeObj.SetAutoSelectIDs((long)equipment.ID);

        }

        /// <summary>
        /// This method is an instance method because it reads _curLevelId, the current level of
        /// this scripter. The other setup methods here are static.
        /// </summary>
        private void SetupStructureRuntimeObj(Structure structure, ScripterRuntimeObject runtimeObj, string type, ref bool corruptObj)
        {
            if (structure == null)
            {
                corruptObj = true;
                return;
            }
            // The current level ID is added to the auto-select list before the zone scan.
            runtimeObj.SetAutoSelectIDs((long)_curLevelId);

            // Starts at 0, so a structure with no zones, or with only zones whose category value
            // is 0, stores 0.
            int highestCategoryInStructure = 0;

            // Scans every zone on every level and keeps the largest category value. For example,
            // zones with categories 1, 3 and 2 end with 3.
            foreach (Level Level in structure.GetLevels())
            {
                foreach (WaterMitigationZone Zone in Level.ChildrenOfType<WaterMitigationZone>())
                    if ((int)Zone.Category > highestCategoryInStructure)
                        highestCategoryInStructure = (int)Zone.Category;
            }

            runtimeObj.ExternalVars.AddOrChangeVar(SCRIPT_VAR_STRUCTURE_HIGHEST_ZONE_CATEGORY, highestCategoryInStructure);
        }
        #endregion
    }
}
