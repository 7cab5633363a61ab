/*
 * Fills an XVDataResCalc with the structure inputs for a residential estimate: unit count,
 * story-type fractions, finished basement and attic fractions, room counts, closet and door
 * counts, average interior and exterior wall heights, and central air and fireplace counts.
 * GatherStructureInfo is the main path. It walks XVRooms once, calls CalcNumExteriorDoors before
 * the closet math that reads ExtDoors, and writes each result to the calculation log. The
 * square-footage helpers sum room footprints from the static room-size table, and GetAdditionalSF
 * reads the closet counts and story fractions that GatherStructureInfo sets.
 * LoadPropertyConfigurationCalculator turns the fractions back into percentages, adds the
 * foundation percentages, passes them all to _pcc and asks it to compute square footage by floor.
 */
using System;

using Core.Data.Estimation;
using Ixrerio.Data.ProjDoc;
using Core.Sys;
using Ixrerio.Data.XV;

namespace XV
{
    public partial class XVDataRes:XVData
    {
        /// <summary>
        /// The room, bath, closet and garage counts are added with +=, so they build on whatever
        /// values dataCalc already holds, while the fractions and heights are assigned outright.
        /// </summary>
        private void GatherStructureInfo(XVDataResCalc dataCalc)
        {
            // Zip code processing runs on demand, once per object as tracked by ZipCodeProcessed,
            // and always before AffluenceFactor is copied.
            if (!ZipCodeProcessed)
                ProcessZipCode();
            dataCalc.AffluenceFactor = AffluenceFactor;

            // Only the strings "1" to "4" give that many units; any other value, including null,
            // takes the default of 1.
            switch (StructPurpose)
            {
                case "1":
                    dataCalc.NumUnits = 1;
                    break;               
                case "2":
                    dataCalc.NumUnits = 2;
                    break;
                case "3":
                    dataCalc.NumUnits = 3;
                    break;
                case "4":
                    dataCalc.NumUnits = 4;
                    break;
                default:
                    dataCalc.NumUnits = 1;
                    break;
            }

            // An empty log line separates each group of results in the calculation log.
            LogCalcResult("");
            LogCalcResult("Number of Units = " + dataCalc.NumUnits);

            // First we create the structure equation
            // Load up our data using data from the quality wizard, also referred to as the structure profile.
            dataCalc.OneStoryFrac = GetPercentStructType(QualityWizardPointSystem.GetProfileTag(0)) / 100.0;
            // Each percentage from 0 to 100 becomes a fraction from 0 to 1, for example 50 becomes
            // 0.5.
            dataCalc.OneAndAHalfStoryFrac = GetPercentStructType(QualityWizardPointSystem.GetProfileTag(1)) / 100.0;
            dataCalc.TwoStoryFrac = GetPercentStructType(QualityWizardPointSystem.GetProfileTag(2)) / 100.0;
            dataCalc.TwoAndAHalfStoryFrac = GetPercentStructType(QualityWizardPointSystem.GetProfileTag(3)) / 100.0;
            dataCalc.ThreeStoryFrac = GetPercentStructType(QualityWizardPointSystem.GetProfileTag(4)) / 100.0;
            // The profile tag indices are not in story order: 8 and 9 feed 3.5 and 4 story, 5 and
            // 6 feed bi-level and split-level, and 7 is split between two story and bi-level
            // below.
            dataCalc.ThreeAndAHalfStoryFrac = GetPercentStructType(QualityWizardPointSystem.GetProfileTag(8)) / 100.0;
            dataCalc.FourStoryFrac = GetPercentStructType(QualityWizardPointSystem.GetProfileTag(9)) / 100.0;
            dataCalc.BiLevelFrac = GetPercentStructType(QualityWizardPointSystem.GetProfileTag(5)) / 100.0;
            dataCalc.SplitLevelFrac = GetPercentStructType(QualityWizardPointSystem.GetProfileTag(6)) / 100.0;

            // 4 level split counts as half bilevel, half 2 story
            if (GetPercentStructType(QualityWizardPointSystem.GetProfileTag(7)) > 0) //some4-levelsplit
            {
                // Dividing by 200 turns the percentage into half of its fraction, so a 40 percent
                // 4-level split adds 0.2 to both TwoStoryFrac and BiLevelFrac.
                double half4LevelContribution = GetPercentStructType(QualityWizardPointSystem.GetProfileTag(7)) / 200.0;
                dataCalc.TwoStoryFrac += half4LevelContribution;
                dataCalc.BiLevelFrac += half4LevelContribution;
                LogCalcResult("(4 level split has been divided into 2 story and bi-level)");
            }
            // Cape Ann style: everything below 2 story becomes 2 story, 2.5 story becomes 3 story
            if (StructStyle == "CA" && dataCalc.TwoStoryFrac + dataCalc.ThreeStoryFrac != 1) //we have something other than just 2 story and 3 story
            {
                // The branch is skipped only when 2 story plus 3 story already sum to exactly 1.
                // For example, 0.6 one story and 0.4 two story become 1.0 two story. The 3.5 and 4
                // story fractions are left as they are.
                dataCalc.TwoStoryFrac += dataCalc.SplitLevelFrac + dataCalc.BiLevelFrac +
                                        dataCalc.OneStoryFrac + dataCalc.OneAndAHalfStoryFrac;
                dataCalc.SplitLevelFrac = 0.0;
                dataCalc.BiLevelFrac = 0.0;
                dataCalc.OneStoryFrac = 0.0;
                dataCalc.OneAndAHalfStoryFrac = 0.0;

                dataCalc.ThreeStoryFrac += dataCalc.TwoAndAHalfStoryFrac;
                dataCalc.TwoAndAHalfStoryFrac = 0.0;
                LogCalcResult("(Cape Ann structure style - Split level, bi-level, 1 story and 1.5 story moved into 2 story.  2.5 story moved into 3 story");
            }

            // This runs after the Cape Ann merge, so a style that had only 1.5 or 2.5 story parts
            // no longer sets FinAtticFrac. When no half-story fraction is nonzero, FinAtticFrac
            // keeps whatever dataCalc already held.
            if (dataCalc.OneAndAHalfStoryFrac != 0 || dataCalc.TwoAndAHalfStoryFrac != 0 || dataCalc.ThreeAndAHalfStoryFrac != 0) // if we have at least some 1.5 story
            {
                dataCalc.FinAtticFrac = PercentHalfStoryFinished / 100.0;
            }

            // 'B' is basement, 'HB' is half basement
            if (GetPercentFoundConstr("B") > 0 || GetPercentFoundConstr(FOUNDATION_TYPE_TAG_HALF_BASEMENT) > 0)
            {
                // The 'B' and half-basement foundation percentages are read as whole percentages,
                // and the finished share applies whenever either is above zero.
                dataCalc.FinBaseFrac = PercentBasementFinished / 100.0;
            }
            // if we have bi-level split we have basement
            if (GetPercentStructType(QualityWizardPointSystem.GetProfileTag(5)) > 0)
            {
                // The raw bi-level profile percentage is tested here rather than BiLevelFrac. A
                // share moved in from a 4-level split therefore does not trigger this, and the
                // Cape Ann reset of BiLevelFrac does not undo it.
                dataCalc.FinBaseFrac = PercentBasementFinished / 100.0;
            }

            LogCalcResult("");
            // Formatting with the en-US culture keeps the fractions printed with a period as the
            // decimal mark on any system locale.
            LogCalcResult(string.Format(SysLang.CULTURE_INFO_ENGLISH_US, "1 story Fraction = {0}", dataCalc.OneStoryFrac));
            LogCalcResult(string.Format(SysLang.CULTURE_INFO_ENGLISH_US, "1.5 story Fraction = {0}", dataCalc.OneAndAHalfStoryFrac));
            LogCalcResult(string.Format(SysLang.CULTURE_INFO_ENGLISH_US, "2 story Fraction = {0}", dataCalc.TwoStoryFrac));
            LogCalcResult(string.Format(SysLang.CULTURE_INFO_ENGLISH_US, "2.5 story Fraction = {0}", dataCalc.TwoAndAHalfStoryFrac));
            LogCalcResult(string.Format(SysLang.CULTURE_INFO_ENGLISH_US, "3 story Fraction = {0}", dataCalc.ThreeStoryFrac));
            LogCalcResult(string.Format(SysLang.CULTURE_INFO_ENGLISH_US, "3.5 story Fraction = {0}", dataCalc.ThreeAndAHalfStoryFrac));
            LogCalcResult(string.Format(SysLang.CULTURE_INFO_ENGLISH_US, "4 story Fraction = {0}", dataCalc.FourStoryFrac));
            LogCalcResult(string.Format(SysLang.CULTURE_INFO_ENGLISH_US, "Bi-Level Fraction = {0}", dataCalc.BiLevelFrac));
            LogCalcResult(string.Format(SysLang.CULTURE_INFO_ENGLISH_US, "Split-Level Fraction = {0}", dataCalc.SplitLevelFrac));
            LogCalcResult(string.Format(SysLang.CULTURE_INFO_ENGLISH_US, "Finished Basement Fraction = {0}", dataCalc.FinBaseFrac));
            LogCalcResult(string.Format(SysLang.CULTURE_INFO_ENGLISH_US, "Finished Attic Fraction = {0}", dataCalc.FinAtticFrac));

            // determine number of stories
            if (dataCalc.FourStoryFrac > 0 || dataCalc.ThreeAndAHalfStoryFrac > 0)
                dataCalc.NumStories = 4;
            else if (dataCalc.ThreeStoryFrac > 0 || dataCalc.TwoAndAHalfStoryFrac > 0)
                dataCalc.NumStories = 3;
            else if (dataCalc.TwoStoryFrac > 0 || dataCalc.OneAndAHalfStoryFrac > 0)
                dataCalc.NumStories = 2;
            else
                dataCalc.NumStories = 1;

            // NumStories above takes the highest level that has any fraction, with a half story
            // rounding up, so 0.9 one story and 0.1 2.5 story gives 3. Bi-level and split-level
            // alone give 1.
            LogCalcResult("");
            LogCalcResult("Number of Stories = " + dataCalc.NumStories);

            // and now create the size equation factors
            double totalHeight = 0;
            // These totals cover only non-attached rooms and feed the average interior wall height
            // after the loop.
            int totalNumRms = 0;

            // One XVRoomDoc is reused. GetFirst fills it with the head room, GetNext advances it
            // in place, and the loop ends when GetNext returns false. With no rooms the whole loop
            // is skipped and every count stays as it was.
            XVRoomDoc pXVRoom = new XVRoomDoc();
            if (XVRooms.GetFirst(pXVRoom)) // if we have pXVRoom head
            {
                do
                {
                    // The name is upper-cased so that the prefix tests below match a description
                    // in any letter case.
                    string szRoomName = pXVRoom.Desc.ToUpper();

                    GroupingType RoomType = pXVRoom.Type;
                    // Each room adds exactly one to whichever counters it matches.
                    int count = 1;

                    // The living and recreation tests are separate ifs, so such a room can also be
                    // counted again by the else-if chain and the type checks below.
                    if (szRoomName.StartsWith("LIVING"))
                        dataCalc.NumLivingRooms += count;
                    if (szRoomName.StartsWith("RECREATION"))
                        dataCalc.NumRecRooms += count;
                    // Within this chain only the first match counts, and name prefixes are tested
                    // before room types. A room named "STORAGE..." is therefore counted as storage
                    // even when its type is WalkInCloset or Bed.
                    if (szRoomName.StartsWith(DESC_FAMILY_ROOM))
                        dataCalc.NumFamilyRooms += count;
                    else if (szRoomName.StartsWith("STUDY"))
                    {
                        dataCalc.NumStudys += count;
                        // A study also adds a bedroom closet, the same as a bedroom.
                        dataCalc.BedroomClosets += count;
                    }
                    else if (szRoomName.StartsWith("MUD"))
                        dataCalc.NumMudRooms += count;
                    else if (szRoomName.StartsWith("SUNROOM"))
                        dataCalc.NumSunRooms += count;
                    else if (szRoomName.StartsWith("STORAGE"))
                        dataCalc.NumStorageRooms += count;
                    else if (RoomType == GroupingType.WalkInCloset)
                        dataCalc.NumWalkinClosets += count;
                    else if (GroupingRoutines.IsBathType(pXVRoom.Type))
                    {
                        // Every bath type adds to NumBathrooms, and every type except BathHalf
                        // also adds to NumFullBathrooms.
                        dataCalc.NumBathrooms += count;
                        if (RoomType != GroupingType.BathHalf)
                            dataCalc.NumFullBathrooms += count;
                    }
                    else if (RoomType == GroupingType.Kitchen)
                        dataCalc.NumKitchens += count;
                    else if (RoomType == GroupingType.Deck)
                        dataCalc.NumDecks += count;
                    else if (RoomType == GroupingType.Dining)
                        dataCalc.NumDiningRooms += count;
                    else if (RoomType == GroupingType.Laundry)
                        dataCalc.NumLaundrys += count;
                    else if (RoomType == GroupingType.Entry)
                    {
                        // Each entry adds a coat closet, but it counts as a foyer only when its
                        // name starts with ENTRY.
                        dataCalc.NumEntries += count;
                        dataCalc.CoatClosets += count;
                        if (szRoomName.StartsWith("ENTRY"))
                            dataCalc.NumFoyers += count;
                    }
                    else if (RoomType == GroupingType.LINEN_CLOSET)
                        dataCalc.CoatClosets += count;
                    else if (RoomType == GroupingType.SportCourt)
                        dataCalc.NumSportCourts += count;
                    else if (RoomType == GroupingType.Den)
                        dataCalc.NumDens += count;
                    else if (RoomType == GroupingType.Library)
                        dataCalc.NumLibraries += count;
                    else if (RoomType == GroupingType.Pantry)
                        dataCalc.NumPantries += count;
                    else if (RoomType == GroupingType.PoolSpa)
                        dataCalc.NumPoolSpas += count;
                    else if (RoomType == GroupingType.OutdoorKitchen)
                        dataCalc.NumOutdoorKithens += count;

                    // These counts are not literal, some bedrooms are counted in other room types.
                    if (RoomType == GroupingType.Bed)
                    {
                        // This test sits outside the chain above, so a Bed-type room named STUDY
                        // adds two bedroom closets, one from each branch.
                        dataCalc.NumBedrooms += count;
                        dataCalc.BedroomClosets += count; // every bedroom gets a closet
                    }

                    // Attached types and walk-in closets are left out of the room total.
                    if (!GroupingRoutines.IsAttachedType(RoomType) && RoomType != GroupingType.WalkInCloset)
                        dataCalc.TotalNumConsRooms += count;

                    // Only the Living and Dining types count here, whatever the room is named.
                    if (RoomType == GroupingType.Living || RoomType == GroupingType.Dining)
                        dataCalc.TotalLivingSpacesRooms += count;

                    // Bedroom types include small rooms in the basement.
                    if (RoomType == GroupingType.Bed || RoomType == GroupingType.Entry || RoomType == GroupingType.LINEN_CLOSET || RoomType == GroupingType.STORAGE)
                        dataCalc.TotalBedroomAndMiscRooms += count;

                    // The car count comes from xvDataNumCars indexed by the room's size. Rooms of
                    // type Garage whose subtype differs from GarageSubTypeValues.GetTag(1) also
                    // add to the count of spaces not part of the basement.
                    if (GroupingRoutines.IsGarageType(RoomType)) // if attached or identified garage
                    {
                        int numcars = xvDataNumCars[pXVRoom.RoomSize];
                        dataCalc.NumAttachedCarSpaces += numcars;
                        if (pXVRoom.Type == GroupingType.Garage && pXVRoom.GarageSubtype != GarageSubTypeValues.GetTag(1))
                        {
                            dataCalc.NumACSNotPartOfBasement += numcars;
                            int LivingSpaceAbove = pXVRoom.GetVarS32(TAG_LIVING_SPACE_ABOVE);
                            // LivingSpaceAbove is treated as a percentage, so a two-car garage
                            // with 50 adds 2 × 0.5 = 1.0 car spaces.
                            if (LivingSpaceAbove > 0)
                                dataCalc.NumACSNPOBLivingSpaceAbove += numcars * (LivingSpaceAbove / 100.0);
                        }
                    }
                    // The height average uses the same attached-type filter as the room total but
                    // includes walk-in closets.
                    if (!GroupingRoutines.IsAttachedType(RoomType))
                    {
                        totalNumRms += count;
                        totalHeight += GetRoomHeight(pXVRoom.ID) * count;
                    }
                } while (XVRooms.GetNext(pXVRoom, pXVRoom));
            }

            // The counts below are logged only after the loop, so each line shows the final total.
            LogCalcResult("");
            LogCalcResult("Number of Bathrooms = " + dataCalc.NumBathrooms);
            LogCalcResult("Number of Bathrooms 3/4 or larger = " + dataCalc.NumFullBathrooms);
            LogCalcResult("Number of Bedrooms (including Hobby, Library, Office, and Computer rooms) = " + dataCalc.NumBedrooms);
            LogCalcResult("Number of Decks = " + dataCalc.NumDecks);
            LogCalcResult("Number of Dining Rooms = " + dataCalc.NumDiningRooms);
            LogCalcResult("Number of Family Rooms = " + dataCalc.NumFamilyRooms);
            LogCalcResult("Number of Foyers = " + dataCalc.NumFoyers);
            LogCalcResult("Number of Kithens = " + dataCalc.NumKitchens);
            LogCalcResult("Number of Laundry Rooms = " + dataCalc.NumLaundrys);
            LogCalcResult("Number of Living Rooms = " + dataCalc.NumLivingRooms);
            LogCalcResult("Number of Mud Rooms = " + dataCalc.NumMudRooms);
            LogCalcResult("Number of Recreation Rooms = " + dataCalc.NumRecRooms);
            LogCalcResult("Number of Storage Rooms = " + dataCalc.NumStorageRooms);
            LogCalcResult("Number of Studies = " + dataCalc.NumStudys);
            LogCalcResult("Number of Sun Rooms = " + dataCalc.NumSunRooms);
            LogCalcResult("Number of Walk-In Closets = " + dataCalc.NumWalkinClosets);

            LogCalcResult("");
            LogCalcResult("Number of Living Spaces = " + dataCalc.TotalLivingSpacesRooms);
            LogCalcResult("Number of Bedrooms and Small Living Spaces = " + dataCalc.TotalBedroomAndMiscRooms);

            LogCalcResult("");
            LogCalcResult("Number of Attached Car Spaces = " + dataCalc.NumAttachedCarSpaces);
            LogCalcResult("Number of Attached Car Spaces not part of basement = " + dataCalc.NumACSNotPartOfBasement);
            LogCalcResult("Number of Sport Courts = " + dataCalc.NumSportCourts);
            LogCalcResult("Number of Dens = " + dataCalc.NumDens);
            LogCalcResult("Number of Libraries = " + dataCalc.NumLibraries);
            LogCalcResult("Number of Pantries = " + dataCalc.NumPantries);
            LogCalcResult("Number of Pools/Spas = " + dataCalc.NumPoolSpas);
            LogCalcResult("Number of Outdoor Kitchens = " + dataCalc.NumOutdoorKithens);
            // The living-space-above line is written only when at least one garage space outside
            // the basement was counted.
            if (dataCalc.NumACSNotPartOfBasement > 0)
                LogCalcResult("Fractional Attached Car Spaces (not part of basement) with living space above = " + dataCalc.NumACSNPOBLivingSpaceAbove);

            // num ext doors and closets
            CalcNumExteriorDoors(dataCalc);

            // Walk-in closets replace bedroom closets one for one. For example, 1 bedroom with 2
            // walk-ins gives -1, which the clamp below raises to 0.
            dataCalc.BedroomClosets -= dataCalc.NumWalkinClosets; // subtract walk in closets
            if (dataCalc.BedroomClosets < 0)
                dataCalc.BedroomClosets = 0; // could be negative if house has bedrooms in the basement or over garage

            LogCalcResult("");
            LogCalcResult("Number of Bedroom Closets = " + dataCalc.BedroomClosets);

            // One bathroom's closet is dropped, with a floor of 1: 3 bathrooms give 2 linen
            // closets, while 0 or 1 bathroom gives 1.
            dataCalc.LinenClosets = dataCalc.NumBathrooms - 1; // subtract equiry closet
            if (dataCalc.LinenClosets <= 0) //want a minimum of one closet
                dataCalc.LinenClosets = 1;

            LogCalcResult("Number of Linen Closets = " + dataCalc.LinenClosets);

            // The larger of exterior doors and entries is added on top of the coat closets already
            // counted from entry and linen-closet rooms. For example, 2 entries and 3 exterior
            // doors give 2 + 3 = 5.
            if (dataCalc.ExtDoors > dataCalc.NumEntries) //more exterior doors than entries?
                dataCalc.CoatClosets += dataCalc.ExtDoors;
            else
                dataCalc.CoatClosets += dataCalc.NumEntries;

            LogCalcResult("Number of Coat Closets = " + dataCalc.CoatClosets);

            // Walk-in closets count here as rooms with a door, even though they were subtracted
            // from the bedroom closets.
            dataCalc.IntDoors = dataCalc.NumBedrooms + dataCalc.NumStudys + dataCalc.NumLaundrys + dataCalc.NumMudRooms +
                                dataCalc.NumDiningRooms + dataCalc.NumStorageRooms + dataCalc.NumWalkinClosets;

            LogCalcResult("Number of Interior Doors (exlcuding bedroom/coat/linent closet doors) = " + dataCalc.IntDoors);
            LogCalcResult("Number of Exterior Doors = " + dataCalc.ExtDoors);

            // The average stays 0 when there are no non-attached rooms or when every room height
            // is 0.
            double fAvgRoomHeight = 0;
            if (totalNumRms > 0)
                fAvgRoomHeight = totalHeight / totalNumRms;

            // A zero average falls back to an 8-foot interior wall.
            if (fAvgRoomHeight == 0)
                dataCalc.InteriorWallHeight = 8;
            else
                dataCalc.InteriorWallHeight = fAvgRoomHeight;

            LogCalcResult("");
            LogCalcResult(string.Format(SysLang.CULTURE_INFO_ENGLISH_US, "Average Interior Wall Height (Average Room Height) = {0} feet", dataCalc.InteriorWallHeight));

            // calculate exterior wall height
            // average exterior height = 1 ft (floor joist) + average interior height (top to bottom) + 1 ft (ceiling thickness) for each story 
            // - one story extra for each story with a short story        

            // calculate number of total stories in structure
            double numStories = (dataCalc.OneStoryFrac + dataCalc.OneAndAHalfStoryFrac) * 1 +   // NOTE - 1.5 story counts as 1 story
                               (dataCalc.TwoStoryFrac + dataCalc.TwoAndAHalfStoryFrac) * 2 +
                               (dataCalc.ThreeStoryFrac + dataCalc.ThreeAndAHalfStoryFrac) * 3 +
                               dataCalc.FourStoryFrac * 4 +
                               dataCalc.BiLevelFrac * 1.5 +
                               dataCalc.SplitLevelFrac * 1.75; // 1.75 between one and bi-level

            // numStories is a weighted story count. For example, 0.5 one story plus 0.5 bi-level
            // gives 0.5 + 0.75 = 1.25. Each story's height adds 1 foot to the interior wall
            // height.
            double adjustedWallHeight = dataCalc.InteriorWallHeight + 1;
            // The wall height is built as a crawl-space share plus a full-depth share, each
            // weighted by its foundation fraction.
            double extWallHeight = 0;

            // ------ handle crawl spaces differently ------
            double perCrawl = GetPercentFoundConstr("CS") / 100.0;
            // SysMath.CompareDoubles returning 1 is used throughout as "greater than", so this
            // branch runs only for a crawl-space percentage above zero.
            if (SysMath.CompareDoubles(perCrawl, 0) == 1) // we do have crawl space
            {
                double crawlStories = numStories;
                // Over a crawl space, the first story adds only the interior height, with no extra
                // foot.
                if (SysMath.CompareDoubles(crawlStories, 1) >= 0) // one story or more
                {
                    extWallHeight += perCrawl * dataCalc.InteriorWallHeight;
                    // The first story is taken off the count, so only the upper stories remain for
                    // the next step.
                    crawlStories--;
                }

                // Each remaining story adds the interior height plus 2 feet. With an 8-foot
                // interior and 2 stories fully on crawl space: 8 + 10 × 1 = 18.
                extWallHeight += perCrawl * (adjustedWallHeight + 1) * crawlStories;
            }

            // ------ now handle the rest of the structures - full depth basements -----
            if (SysMath.CompareDoubles(1 - perCrawl, 0) == 1)
            {
                // Full-depth structures add interior height plus 1 for the first story and plus 2
                // for each one above. With an 8-foot interior and 2 stories: 9 + 1 × 10 = 19.
                extWallHeight += (1 - perCrawl) * (adjustedWallHeight + (numStories - 1) * (adjustedWallHeight + 1));
            }

            // The stored value is the blend of both shares, for example 18 × 0.5 + 19 × 0.5 =
            // 18.5.
            dataCalc.ExteriorWallHeight = extWallHeight;

            LogCalcResult(string.Format(SysLang.CULTURE_INFO_ENGLISH_US, "Average Exterior Wall Height = {0}", extWallHeight));

            // number of central air units
            LogCalcResult("");
            // The input values are cast to int, so any fractional part is dropped before central
            // AC and heat pumps are summed.
            int NumAC = (int)GetInputDataPoint(dataCalc.InputData, xvDataQuestSectTags[48], "AC");
            int NumHP = (int)GetInputDataPoint(dataCalc.InputData, xvDataQuestSectTags[12], "HP");
            dataCalc.NumCentralAirUnits = NumAC + NumHP;
            LogCalcResult("Number of Central Air Units = " + dataCalc.NumCentralAirUnits + " (Central AC + Heat Pumps)");

            int NumFireplace = (int)GetInputDataPoint(dataCalc.InputData, xvDataQuestSectTags[49], "FIR");
            int NumStove = (int)GetInputDataPoint(dataCalc.InputData, xvDataQuestSectTags[49], "STV");
            // Fireplaces and stoves are not summed; only the larger count is kept, so 2 fireplaces
            // and 1 stove give 2.
            dataCalc.NumQpFireplaces = Math.Max(NumFireplace, NumStove);

            LogCalcResult("Number of QP Fireplaces = " + dataCalc.NumQpFireplaces + " (Greater of masonry fireplaces and wood stoves only)");
        }

        /// <summary>
        /// The eight door tags from one question section are summed into ExtDoors, with the first
        /// assignment replacing any earlier value. When dataCalc or its InputData is null, ExtDoors
        /// is left as it was.
        /// </summary>
        private static void CalcNumExteriorDoors([CanBeNull] XVDataResCalc dataCalc)
        {
            ABSymbolTree3Doc input = dataCalc?.InputData;
            if (input != null)
            {
                dataCalc.ExtDoors = (int)GetInputDataPoint(input, xvDataQuestSectTags[75], TAG_EXT_DOORS);
                dataCalc.ExtDoors += (int)GetInputDataPoint(input, xvDataQuestSectTags[75], TAG_DOUBLE_EXT_DOORS);
                dataCalc.ExtDoors += (int)GetInputDataPoint(input, xvDataQuestSectTags[75], TAG_8_FT_DOUBLE_EXT_DOORS);
                dataCalc.ExtDoors += (int)GetInputDataPoint(input, xvDataQuestSectTags[75], TAG_8_FT_EXT_DOORS);
                dataCalc.ExtDoors += (int)GetInputDataPoint(input, xvDataQuestSectTags[75], TAG_ARCHED_TOP_EXT_DOORS);
                dataCalc.ExtDoors += (int)GetInputDataPoint(input, xvDataQuestSectTags[75], TAG_DOUBLE_ARCHED_TOP_EXT_DOORS);
                dataCalc.ExtDoors += (int)GetInputDataPoint(input, xvDataQuestSectTags[75], TAG_DOUBLE_FRENCH_DOOR);
                dataCalc.ExtDoors += (int)GetInputDataPoint(input, xvDataQuestSectTags[75], TAG_SLIDING_PATIO_DOOR);
            }
        }

        /// <summary>
        /// Attached types are skipped, and an empty room list gives 0.
        /// </summary>
        private double GetTotalCalculatedRoomSF()
        {
            double total = 0.0;

            XVRoomDoc pXVRoom = new XVRoomDoc();
            if (XVRooms.GetFirst(pXVRoom)) // if we have pXVRoom head
            {
                do
                {
                    GroupingType RoomType = pXVRoom.Type;
                    if (!GroupingRoutines.IsAttachedType(RoomType))
                    {
                        total += GetRoomCalculatedSF(pXVRoom);
                    }
                }
                while (XVRooms.GetNext(pXVRoom, pXVRoom));
            }
            return total;
        }

        /// <summary>
        /// This helper reads the given collection rather than XVRooms and includes only rooms
        /// marked in grpMarks, with no type filter.
        /// </summary>
        private double GetTotalCalculatedSFForMarkedRooms(XVRoomsDoc pRooms, Ixrerio.Busi.EstimateData.GroupMarks grpMarks)
        {
            double total = 0.0;

            XVRoomDoc pXVRoom = new XVRoomDoc();
            if (pRooms.GetFirst(pXVRoom)) // if we have pXVRoom head
            {
                do
                {
                    if (grpMarks.IsMarked(pXVRoom.ID))
                    {
                        total += GetRoomCalculatedSF(pXVRoom);
                    }
                }
                while (pRooms.GetNext(pXVRoom, pXVRoom));
            }
            return total;
        }

        /// <summary>
        /// A garage with a positive TotalSF returns that value directly. Every other room,
        /// including a garage with no TotalSF, is sized as length × width from the room-size table,
        /// which gives 0 when the size index is out of range.
        /// </summary>
        private static double GetRoomCalculatedSF(XVRoomDoc pXVRoom)
        {
            double sf = 0.0;
            if (pXVRoom.Type == GroupingType.Garage || pXVRoom.Type == GroupingType.Garage)
            {
                // Apparently detached garages with 0 garage stalls can still be specified with total SF.
                if (pXVRoom.TotalSF > 0)
                {
                    sf = pXVRoom.TotalSF;
                    return sf;
                }
            }

            double length = GetRoomLength(pXVRoom, pXVRoom.RoomSize);
            double width = GetRoomWidth(pXVRoom, pXVRoom.RoomSize);
            {
                sf += (length * width);
            }

            return sf;
        }

        /// <summary>
        /// This helper returns closet, linen and coat area plus a per-level allowance from the
        /// closet counts and story fractions. Economy and standard quality use 14, 9 and 40, and
        /// any other quality uses 20, 12 and 46.
        /// </summary>
        private double GetAdditionalSF(XVDataResCalc dataCalc, string homeQuality)
        {
            double sf = 0.0;
            int baseSF;

            if (IsEconomyQualityTag(homeQuality) || IsStandardQualityTag(homeQuality))
            {
                baseSF = 14;
            }
            else
            {
                baseSF = 20;
            }

            // Bedroom closets get the largest allowance per closet.
            sf += dataCalc.BedroomClosets * baseSF;

            if (IsEconomyQualityTag(homeQuality) || IsStandardQualityTag(homeQuality))
            {
                baseSF = 9;
            }
            else
            {
                baseSF = 12;
            }

            sf += (dataCalc.LinenClosets + dataCalc.CoatClosets) * baseSF;

            if (IsEconomyQualityTag(homeQuality) || IsStandardQualityTag(homeQuality))
            {
                baseSF = 40;
            }
            else
            {
                baseSF = 46;
            }

            // The last value of baseSF, 40 or 46, is reused as the per-level allowance for every
            // step below.
            sf += baseSF;

            if (GetPercentFoundConstr("B") > 0 || GetPercentFoundConstr(FOUNDATION_TYPE_TAG_HALF_BASEMENT) > 0) // if we have whole and/or half basement
            {
                sf += baseSF;                
                // The basement adds a full allowance plus its finished share. For example, 40 + 40
                // × 0.5 = 60 at 50 percent finished.
                sf+= baseSF * (PercentBasementFinished / 100.0);
            }

            if (dataCalc.TwoStoryFrac > 0 || dataCalc.TwoAndAHalfStoryFrac > 0 ||
                dataCalc.ThreeStoryFrac > 0 || dataCalc.ThreeAndAHalfStoryFrac > 0 || dataCalc.FourStoryFrac > 0)  // if 2nd story
            {
                sf += baseSF;
                // Each upper level adds the base allowance plus 20 less. Standard quality with 3
                // bedroom closets, 3 linen and coat closets, a 50 percent finished basement and a
                // second story gives 42 + 27 + 40 + 60 + 60 = 229.
                sf += baseSF - 20;

            }

            if (dataCalc.ThreeStoryFrac > 0 || dataCalc.ThreeAndAHalfStoryFrac > 0 || dataCalc.FourStoryFrac > 0)  // if 3rd story
            {
                sf += baseSF;
                sf += baseSF - 20;
            }

            if (dataCalc.FourStoryFrac > 0) //if4thStory
            {
                sf += baseSF;
                sf += baseSF - 20;
            }

            if (dataCalc.OneAndAHalfStoryFrac > 0 || dataCalc.TwoAndAHalfStoryFrac > 0 || dataCalc.ThreeAndAHalfStoryFrac > 0)  // if knee wall height
            {
                sf += baseSF;
                // The half-story level adds the base allowance, plus the finished share of the
                // reduced allowance.
                sf += (baseSF - 20) * (PercentHalfStoryFinished / 100.0);
            }

            return sf;
        }

        /// <summary>
        /// The table row is chosen by the room type's integer value, and s must be a valid index in
        /// that row. A size of -1 or any index past the end gives 0.
        /// </summary>
        private static double GetRoomLength(XVRoomDoc pRoom, int s)
        {
            if (s > -1 && s < xvRoomSizes[(int)pRoom.Type].size.Length)
            {
                return xvRoomSizes[(int)pRoom.Type].size[s].length;
            }
            return 0;
        }

        /// <summary>
        /// This uses the same bounds rule as GetRoomLength, so an out-of-range size gives a width
        /// of 0 and a room area of 0.
        /// </summary>
        private static double GetRoomWidth(XVRoomDoc pRoom, int s)
        {
            if (s > -1 && s < xvRoomSizes[(int)pRoom.Type].size.Length)
            {
                return xvRoomSizes[(int)pRoom.Type].size[s].width;
            }
            return 0;
        }

        #region PropertyConfigurationCalculator Methods

        /// <summary>
        /// Nothing happens when dataCalc is null. Condo BWI uses the by-square-foot valuation type,
        /// and every other case uses the manual type.
        /// </summary>
        private void LoadPropertyConfigurationCalculator(XVDataResCalc dataCalc)
        {
            if (dataCalc != null)
            {
                // Get the data necessary
                ValuationType valType = IsCondoBWI ? ValuationType.BYSF : ValuationType.MANUAL;
                double totalSF = UserDefinedTotalSF;
                // The fractions become percentages again, for example 0.25 becomes 25.
                double perOneStory = dataCalc.OneStoryFrac * 100;
                double perOneAndAHalfStory = dataCalc.OneAndAHalfStoryFrac * 100;
                double perTwoStory = dataCalc.TwoStoryFrac * 100;
                double perTwoAndAHalfStory = dataCalc.TwoAndAHalfStoryFrac * 100;
                double perThreeStory = dataCalc.ThreeStoryFrac * 100;
                double perThreeAndAHalfStory = dataCalc.ThreeAndAHalfStoryFrac * 100;
                double perFourStory = dataCalc.FourStoryFrac * 100;
                double perBiLevel = dataCalc.BiLevelFrac * 100;
                double perSplitLevel = dataCalc.SplitLevelFrac * 100;
                double perFinAttic = dataCalc.FinAtticFrac * 100;
                double perCarportSF, perCarportQSF, carportStalls, attachedQSF, detachedSF, detachedQSF;
                // The six garage and carport limits come back through out parameters and are
                // passed straight into the calculator below.
                CalculateGarageSFLimits(out perCarportSF, out perCarportQSF, out carportStalls, out attachedQSF, out detachedSF, out detachedQSF);


                double perFinBase = 0.0;
                double perWholeBase = 0.0;
                double perHalfBase = 0.0;
                double perCrawlSpace = 0.0;
                double perHalfCrawlSpace = 0.0;
                double perPiers = 0.0;
                double perElevated = 0.0;
                double perSweptAway = 0.0;
                double perOnPiles = 0.0;
                bool bFinBase = false;


                // For condo BWI the foundation is chosen from the detached garage area alone.
                // Every other foundation percentage stays 0, and the finished-basement flag stays
                // false.
                if (IsCondoBWI)
                {
                    // With a detached garage we use a full depth basement, otherwise a crawl space.
                    if (SysMath.CompareDoubles(detachedSF, 0) == 1)
                        perWholeBase = 100.0;
                    else
                        perCrawlSpace = 100.0;
                }
                else
                {
                    // Each foundation type's percentage is read separately, and the
                    // finished-basement flag is set when the finished percentage is above zero.
                    perFinBase = PercentBasementFinished;
                    perWholeBase = GetPercentFoundConstr("B");
                    perHalfBase = GetPercentFoundConstr(FOUNDATION_TYPE_TAG_HALF_BASEMENT);
                    perCrawlSpace = GetPercentFoundConstr("CS");
                    perHalfCrawlSpace = GetPercentFoundConstr(FOUNDATION_TYPE_TAG_CRAWLSPACE);
                    perPiers = GetPercentFoundConstr("P");
                    perElevated = GetPercentFoundConstr("E");
                    perSweptAway = GetPercentFoundConstr(FOUNDATION_TYPE_TAG_ELEVATED_POST_SWEEP_AWAY);
                    perOnPiles = GetPercentFoundConstr(FOUNDATION_TYPE_TAG_PILE);
                    bFinBase = SysMath.CompareDoubles(perFinBase, 0) == 1;
                }

                // This is 1 when there is any whole basement, half basement or bi-level part, and
                // 0 otherwise.
                int numInGround;
                if (SysMath.CompareDoubles(perWholeBase, 0) != 1 && SysMath.CompareDoubles(perHalfBase, 0) != 1 && SysMath.CompareDoubles(perBiLevel, 0) != 1)
                    numInGround = 0;
                else
                    numInGround = 1;


                // Set all the values
                _pcc.Initialize(valType, totalSF, perOneStory, perOneAndAHalfStory, perTwoStory, perTwoAndAHalfStory,
                              perThreeStory, perThreeAndAHalfStory, perFourStory, perBiLevel, perSplitLevel, perFinAttic,
                              perCarportSF, perCarportQSF, carportStalls, attachedQSF, detachedSF, detachedQSF, perFinBase,
                              perWholeBase, perHalfBase, perCrawlSpace, perHalfCrawlSpace, perPiers,
                              perElevated, perSweptAway, perOnPiles, bFinBase, numInGround);
                // Calculate the square footage by floor for the current constraints
                _pcc.CalculateSFByFloorFromConfiguration();
            }
        }

        #endregion
    }
}
