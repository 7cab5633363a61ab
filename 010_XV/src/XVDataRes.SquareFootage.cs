/*
 * Derives square-footage figures for a building estimate and stores them on an XVDataResCalc
 * object, logging each value as it goes. CalculateAllSF runs the steps in a fixed order: total and
 * room SF first, then garage SF, then per-floor SF, then wall lengths, perimeters and footprint
 * sides, each step reading fields that earlier steps filled in. Per-floor values come from the
 * square-footage detail entries when these match the expected level counts, and from the `_pcc`
 * calculator otherwise. Separate helpers give garage SF bounds by room size, room dimensions,
 * condo include questions, quality points by tag, and clearing basement answers.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.Data.Estimation;
using Core.Sys;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.XV;
using Ixrerio.Data.XVRes;

namespace XV
{
    public partial class XVDataRes : XVData
    {
        /// <summary>
        /// Walks every room and adds up lower and upper SF bounds for garages, using each garage
        /// room's RoomSize index. Totals are split by garage subtype. Attached garages also add a
        /// share of their bounds to the living-space-above totals. That share comes from the room's
        /// percentage answer, so it is part of the attached figures and is not added on top of
        /// them.
        /// </summary>
        public void CalculateGarageSFLimits(out double attachedMaxSF, out double attachedMinSF, out double livingSpaceAboveMaxSF,
            out double livingSpaceAboveMinSF, out double basementMaxSF, out double basementMinSF)
        {
            // All six outputs start at zero, so a room list with no garage rooms gives zeros to
            // the caller.
            attachedMaxSF = 0;
            attachedMinSF = 0;
            livingSpaceAboveMaxSF = 0;
            livingSpaceAboveMinSF = 0;
            basementMaxSF = 0;
            basementMinSF = 0;
            // One XVRoomDoc is reused for the whole walk. GetFirst fills it, and GetNext(pRoom,
            // pRoom) refills the same object in place with the next room until it returns false.
            XVRoomDoc pRoom = new XVRoomDoc();
            if (XVRooms.GetFirst(pRoom))
            {
                do
                {
                    if (GroupingRoutines.IsGarageType(pRoom.Type))
                    {
                        int roomSize = pRoom.RoomSize;
                        // An out-of-range size gets 0 from both lookups, so that garage adds
                        // nothing to any total.
                        int maxGarageSfBySize = GetGarageMaxSfBySize(roomSize);
                        int minGarageSfBySize = GetGarageMinSfBySize(roomSize);
                        // Subtype tag 0 is counted as attached and tag 1 as basement. A garage
                        // room of any other subtype passes the garage check but adds to no total.
                        if (pRoom.GarageSubtype == xvDataGarageSubTypeTags[0])
                        {
                            attachedMaxSF += maxGarageSfBySize;
                            attachedMinSF += minGarageSfBySize;
                            // The stored value is a whole percentage scaled to a fraction. For
                            // example, 50 becomes 0.5, so a size-2 garage (bounds 397..576) adds
                            // 198.5 and 288 to the living-space-above min and max.
                            double livingSpaceAboveFrac = pRoom.GetVarS32(TAG_LIVING_SPACE_ABOVE) * 0.01;
                            livingSpaceAboveMaxSF += maxGarageSfBySize * livingSpaceAboveFrac;
                            livingSpaceAboveMinSF += minGarageSfBySize * livingSpaceAboveFrac;
                        }
                        else if (pRoom.GarageSubtype == xvDataGarageSubTypeTags[1])
                        {
                            basementMaxSF += maxGarageSfBySize;
                            basementMinSF += minGarageSfBySize;
                        }
                    }
                } while (XVRooms.GetNext(pRoom, pRoom));
            }
        }

        /// <summary>
        /// Maps a garage size index from 0 to 15 to the upper SF bound of that size; any other
        /// index gives 0. The table pairs with GetGarageMinSfBySize so that each size's minimum is
        /// one more than the previous size's maximum. For example, size 0 ends at 280 and size 1
        /// spans 281..396, so the bands are contiguous and do not overlap.
        /// </summary>
        private static int GetGarageMaxSfBySize(int garageSize)
        {
            int sf;
            switch (garageSize)
            {
                case 0:
                    sf = 280;
                    break;

                case 1:
                    sf = 396;
                    break;

                case 2:
                    sf = 576;
                    break;

                case 3:
                    sf = 672;
                    break;

                case 4:
                    sf = 780;
                    break;

                case 5:
                    sf = 884;
                    break;

                case 6:
                    sf = 1040;
                    break;

                case 7:
                    sf = 1144;
                    break;

                case 8:
                    sf = 1248;
                    break;

                case 9:
                    sf = 1404;
                    break;

                case 10:
                    sf = 1512;
                    break;

                case 11:
                    sf = 1674;
                    break;

                case 12:
                    sf = 1782;
                    break;

                case 13:
                    sf = 1890;
                    break;

                case 14:
                    sf = 1998;
                    break;

                case 15:
                    sf = 2160;
                    break;

                default:
                    sf = 0;
                    break;
            }
            return sf;
        }

        /// <summary>
        /// Lower SF bound for a garage size index, each value being the previous index's maximum
        /// plus one (size 2: 396 + 1 = 397). Size 0 has its own floor of 180, and indexes outside
        /// 0..15 give 0.
        /// </summary>
        private static int GetGarageMinSfBySize(int garageSize)
        {
            int sf;
            switch (garageSize)
            {
                case 0:
                    sf = 180;
                    break;

                case 1:
                    sf = 281;
                    break;

                case 2:
                    sf = 397;
                    break;

                case 3:
                    sf = 577;
                    break;

                case 4:
                    sf = 673;
                    break;

                case 5:
                    sf = 781;
                    break;

                case 6:
                    sf = 885;
                    break;

                case 7:
                    sf = 1041;
                    break;

                case 8:
                    sf = 1145;
                    break;

                case 9:
                    sf = 1249;
                    break;

                case 10:
                    sf = 1405;
                    break;

                case 11:
                    sf = 1513;
                    break;

                case 12:
                    sf = 1675;
                    break;

                case 13:
                    sf = 1783;
                    break;

                case 14:
                    sf = 1891;
                    break;

                case 15:
                    sf = 1999;
                    break;

                default:
                    sf = 0;
                    break;
            }
            return sf;
        }

        /// <summary>
        /// The order matters. CalculateSFForFloors reads GarageAttachedSF and GarageInSF, which
        /// CalculateSFForGarages writes, when it uses detail entries. CalculateOtherVars reads
        /// TotalFinishedSF, FinishedSF and FirstFloorSF from the floor step. The last call passes
        /// the finished totals only after they exist.
        /// </summary>
        private void CalculateAllSF(XVDataResCalc dataCalc, string homeQuality)
        {
            LoadPropertyConfigurationCalculator(dataCalc);
            CalculateTotalSF(dataCalc, homeQuality);
            CalculateSFForGarages(dataCalc);
            CalculateSFForFloors(dataCalc);
            CalculateOtherVars(dataCalc, homeQuality);
            PutAboveGradeSFAndBelowGradeSF(dataCalc.TotalFinishedSF, dataCalc.FinishedSF[0]);
        }

        private void CalculateTotalSF(XVDataResCalc dataCalc, string homeQuality)
        {
            // CalculatedTotalRoomSf is kept apart from TotalRoomSF so that FillDimensioningVars
            // can later scale room sizes by their ratio.
            dataCalc.CalculatedTotalRoomSf = GetTotalCalculatedRoomSF();
            dataCalc.AdditionalSF = GetAdditionalSF(dataCalc, homeQuality);
            // With a user-entered total, room SF is backed out of it. For example, 2000 / 1.0863 ≈
            // 1841.1, and with 100 additional SF that leaves 1741.1, rounded to 1741. TotalSF
            // keeps the user's 2000 unchanged.
            if (SFKnown)
            {
                dataCalc.TotalRoomSF = (UserDefinedTotalSF / 1.0863) - dataCalc.AdditionalSF;
                dataCalc.TotalRoomSF = SysMath.Round(dataCalc.TotalRoomSF, 0);
                dataCalc.TotalSF = UserDefinedTotalSF;
            }
            else
            {
                // Without a user total, the calculated room SF is used and scaled up. For example,
                // (1500 + 100) × 1.0863 = 1738.08, rounded to 1738.
                dataCalc.TotalRoomSF = dataCalc.CalculatedTotalRoomSf;
                dataCalc.TotalSF = dataCalc.TotalRoomSF + dataCalc.AdditionalSF;
                dataCalc.TotalSF *= 1.0863;
                dataCalc.TotalSF = SysMath.Round(dataCalc.TotalSF, 0);
            }
            // The wall SF is the 0.0863 excess of the same factor. It is only logged and is not
            // stored on dataCalc.
            double wallSF = (dataCalc.TotalRoomSF + dataCalc.AdditionalSF) * (1.0863 - 1.0);
            LogCalcResult("", new object[0]);
            LogCalcResult(string.Format(SysLang.CULTURE_INFO_ENGLISH_US, "Total Room SF = {0}", new object[] { dataCalc.TotalRoomSF }), new object[0]);
            LogCalcResult(string.Format(SysLang.CULTURE_INFO_ENGLISH_US, "Additional SF (due to stairs/halls/closets) = {0}", new object[] { dataCalc.AdditionalSF }), new object[0]);
            LogCalcResult(string.Format(SysLang.CULTURE_INFO_ENGLISH_US, "Total SF occupied by walls = {0}", new object[] { wallSF }), new object[0]);
            LogCalcResult(string.Format(SysLang.CULTURE_INFO_ENGLISH_US, "Total Structure SF (excluding unfinished basement/attic)= {0}", new object[] { dataCalc.TotalSF }), new object[0]);
        }

        /// <summary>
        /// Copies the three garage SF figures from the configuration calculator. When either
        /// dataCalc or `_pcc` is null, nothing is written, and the garage fields keep whatever
        /// values they already held.
        /// </summary>
        private void CalculateSFForGarages(XVDataResCalc dataCalc)
        {
            if ((dataCalc != null) && (_pcc != null))
            {
                dataCalc.GarageUnderSF = _pcc.BsmtGarageSfToUse;
                dataCalc.GarageInSF = _pcc.LivingSpaceAboveGarageSfToUse;
                dataCalc.GarageAttachedSF = _pcc.AttGarageSfToUse;
                LogCalcResult("", new object[0]);
                LogCalcResult(string.Format("SF of garages that are part of the basement = {0}", dataCalc.GarageUnderSF), new object[0]);
                LogCalcResult(string.Format("SF of garages under living space = {0}", dataCalc.GarageInSF), new object[0]);
                LogCalcResult(string.Format("SF of regular attached garages = {0}", dataCalc.GarageAttachedSF), new object[0]);
            }
        }

        /// <summary>
        /// Fills per-floor SF either from the square-footage detail entries or from `_pcc`. The
        /// calculator is used when there are no detail entries, when the build type excludes them,
        /// or when the details fail validation. The whole method does nothing if dataCalc or `_pcc`
        /// is null.
        /// </summary>
        private void CalculateSFForFloors(XVDataResCalc dataCalc)
        {
            if ((dataCalc != null) && (_pcc != null))
            {
                bool useCalculator = true;
                // Detail entries are never used for the IsEldaVio build type.
                bool hasSqFtDetails = !BuildType.IsEldaVio && (NewXVDoc.XVSqFtDetails.Count > 0);
                if (hasSqFtDetails)
                {
                    // GetSFForFloors writes to dataCalc even when it returns false. The calculator
                    // branch then overwrites every one of those fields, so a partly valid detail
                    // set never leaks into the result.
                    bool detailsValid = GetSFForFloors(dataCalc);
                    useCalculator = !detailsValid;
                }
                if (useCalculator)
                {
                    dataCalc.BasementSF = _pcc.TotalBsmtSfExcludingGarage;
                    dataCalc.FinishedSF[0] = _pcc.FinishedBsmtSF;
                    dataCalc.FirstFloorSF = _pcc.Footprint;
                    dataCalc.FinishedSF[1] = _pcc.Asf1;
                    dataCalc.FinishedSF[2] = _pcc.Asf2;
                    dataCalc.FinishedSF[3] = _pcc.Asf3;
                    dataCalc.FinishedSF[4] = _pcc.Asf4;
                    dataCalc.AtticSF = _pcc.TotalAtticSF;
                    // Finished attic SF is the sum of the calculator's three half-story values.
                    dataCalc.FinishedAtticSF = (_pcc.Asf1_5 + _pcc.Asf2_5) + _pcc.Asf3_5;
                    dataCalc.TotalFinishedSF = _pcc.TotalFinishedSF;
                    dataCalc.TotalStructureSF = _pcc.TotalSF;
                }
                LogCalcResult("", new object[0]);
                LogCalcResult(string.Format("Total Basement SF = {0}", dataCalc.BasementSF), new object[0]);
                LogCalcResult(string.Format("Finished Basment SF (FinishedSF[0])= {0}", dataCalc.FinishedSF[0]), new object[0]);
                LogCalcResult(string.Format("Total First Floor SF = {0}", dataCalc.FirstFloorSF), new object[0]);
                LogCalcResult(string.Format("Finished First Floor SF (FinishedSF[1])= {0}", dataCalc.FinishedSF[1]), new object[0]);
                LogCalcResult(string.Format("Finished Second Floor SF (FinishedSF[2])= {0}", dataCalc.FinishedSF[2]), new object[0]);
                LogCalcResult(string.Format("Finished Third Floor SF (FinishedSF[3]) = {0}", dataCalc.FinishedSF[3]), new object[0]);
                LogCalcResult(string.Format("Finished Fourth Floor SF (FinishedSF[4]) = {0}", dataCalc.FinishedSF[4]), new object[0]);
                LogCalcResult(string.Format("Total Attic SF = {0}", dataCalc.AtticSF), new object[0]);
                LogCalcResult(string.Format("Finished Attic SF = {0}", dataCalc.FinishedAtticSF), new object[0]);
                LogCalcResult(string.Format("Total Finished SF = {0}", dataCalc.TotalFinishedSF), new object[0]);
                LogCalcResult(string.Format("Total Structure SF = {0}", dataCalc.TotalStructureSF), new object[0]);
            }
        }

        /// <summary>
        /// Checks each grade (ground, above, below, attic) in turn. The number of detail items of
        /// that grade must equal the level count that GetNumberOfLevelsByGrade expects from the
        /// story-style fractions. Matching grades are copied into dataCalc and added to running
        /// totals. The totals are stored whatever the outcome, but the method returns true only
        /// when all four grades match.
        /// </summary>
        private bool GetSFForFloors(XVDataResCalc dataCalc)
        {
            bool groundValid = false;
            bool aboveGroundValid = false;
            bool basementValid = false;
            bool atticValid = false;
            bool isSplitLevel = false;
            int totalFinishedSF = 0;
            int totalStructureSF = 0;
            XVSqFtDetailsDoc xVSqFtDetails = NewXVDoc.XVSqFtDetails;

            List<XVSqFtDetailDoc> xvSFDetailItemDocs;
            // The ground grade is valid only with exactly one expected level and exactly one
            // detail item. A ground item that fails this check adds nothing, and it also leaves
            // isSplitLevel false for the above-grade step.
            if (GetGroundLevelDetailItem(xVSqFtDetails, out xvSFDetailItemDocs))
            {
                XVSqFtDetailDoc groundDetail = xvSFDetailItemDocs[0];
                int groundLevels = GetNumberOfLevelsByGrade(dataCalc, XVSqFtUtil.GradeType.Ground);
                if (((groundLevels == xvSFDetailItemDocs.Count) && (groundLevels == 1)))
                {
                    groundValid = true;
                    isSplitLevel = groundDetail.IsSplitLevel;
                    int finishedSF = groundDetail.FinishedSF;
                    // The garage figures set by CalculateSFForGarages adjust the ground entry. For
                    // example, 1500 finished SF, a 400 SF attached garage and 200 SF of garage
                    // under living space give FirstFloorSF 1900 and FinishedSF[1] 1300. The totals
                    // still take the raw 1500.
                    dataCalc.FirstFloorSF = finishedSF + dataCalc.GarageAttachedSF;
                    dataCalc.FinishedSF[1] = finishedSF - dataCalc.GarageInSF;
                    totalStructureSF += finishedSF;
                    totalFinishedSF += finishedSF;
                }
            }
            xvSFDetailItemDocs = GetSFDetailItems(xVSqFtDetails, XVSqFtUtil.GradeType.Above);
            int aboveGroundLevels = GetNumberOfLevelsByGrade(dataCalc, XVSqFtUtil.GradeType.Above);
            // Above-grade entries are accepted for zero to three levels when the count matches.
            // Zero matching items still counts as valid.
            if (((aboveGroundLevels == xvSFDetailItemDocs.Count) && (aboveGroundLevels >= 0)) && (aboveGroundLevels <= 3))
            {
                aboveGroundValid = true;
                int index = 0;
                int count = xvSFDetailItemDocs.Count;
                while (index < count)
                {
                    XVSqFtDetailDoc levelDetail = xvSFDetailItemDocs[index];
                    int level = levelDetail.Level;
                    int levelFinishedSF = levelDetail.FinishedSF;
                    // For a split-level ground entry, every above-grade level is folded into the
                    // first floor, adding to both FirstFloorSF and FinishedSF[1], instead of being
                    // stored by level number.
                    if (isSplitLevel)
                    {
                        dataCalc.FirstFloorSF += levelFinishedSF;
                        dataCalc.FinishedSF[1] += levelFinishedSF;
                    }
                    else
                    {
                        // Only level numbers 2, 3 and 4 are stored per floor. An entry with any
                        // other level number is not stored, yet it is still added to both totals
                        // below.
                        switch (level)
                        {
                            case 2:
                                dataCalc.FinishedSF[2] = levelFinishedSF;
                                break;

                            case 3:
                                dataCalc.FinishedSF[3] = levelFinishedSF;
                                break;

                            case 4:
                                dataCalc.FinishedSF[4] = levelFinishedSF;
                                break;
                        }
                    }
                    totalStructureSF += levelFinishedSF;
                    totalFinishedSF += levelFinishedSF;

                    index++;
                }
            }
            xvSFDetailItemDocs = GetSFDetailItems(xVSqFtDetails, XVSqFtUtil.GradeType.Below);
            int basementLevels = GetNumberOfLevelsByGrade(dataCalc, XVSqFtUtil.GradeType.Below);
            // A basement is valid with zero or one level. With zero, the basement fields are left
            // as they were, but the grade still counts as valid.
            if ((basementLevels == xvSFDetailItemDocs.Count) && ((basementLevels == 0) || (basementLevels == 1)))
            {
                basementValid = true;
                if (basementLevels == 1)
                {
                    XVSqFtDetailDoc basementDetail = xvSFDetailItemDocs[0];
                    // For basement and attic, total SF goes to the structure total and finished SF
                    // goes to the finished total. Ground and above-grade entries add their
                    // finished SF to both totals.
                    int basementTotalSF = basementDetail.TotalSF;
                    int basementFinishedSF = basementDetail.FinishedSF;
                    dataCalc.BasementSF = basementTotalSF;
                    dataCalc.FinishedSF[0] = basementFinishedSF;
                    totalStructureSF += basementTotalSF;
                    totalFinishedSF += basementFinishedSF;
                }
            }
            xvSFDetailItemDocs = GetSFDetailItems(xVSqFtDetails, XVSqFtUtil.GradeType.Attic);
            int atticLevels = GetNumberOfLevelsByGrade(dataCalc, XVSqFtUtil.GradeType.Attic);
            if ((atticLevels == xvSFDetailItemDocs.Count) && ((atticLevels == 0) || (atticLevels == 1)))
            {
                atticValid = true;
                if (atticLevels == 1)
                {
                    XVSqFtDetailDoc atticDetail = xvSFDetailItemDocs[0];
                    int atticTotalSF = atticDetail.TotalSF;
                    int atticFinishedSF = atticDetail.FinishedSF;
                    dataCalc.AtticSF = atticTotalSF;
                    dataCalc.FinishedAtticSF = atticFinishedSF;
                    totalStructureSF += atticTotalSF;
                    totalFinishedSF += atticFinishedSF;
                }
            }
            dataCalc.TotalStructureSF = totalStructureSF;
            dataCalc.TotalFinishedSF = totalFinishedSF;
            if ((groundValid && aboveGroundValid) && basementValid)
            {
                return atticValid;
            }
            return false;
        }

        /// <summary>
        /// Returns how many detail levels a grade should have, based on which story-style fractions
        /// are present. The result is 0 or 1 for ground, basement and attic, and 0 to 3 for above
        /// grade, except that split-level takes its count from the detail items themselves.
        /// </summary>
        private int GetNumberOfLevelsByGrade(XVDataResCalc dataCalc, XVSqFtUtil.GradeType gradeType)
        {
            // A style counts as present when CompareDoubles of its fraction against 0.0 returns 1.
            bool hasOneStory = SysMath.CompareDoubles(dataCalc.OneStoryFrac, 0.0) == 1;
            bool hasOneAndAHalfStory = SysMath.CompareDoubles(dataCalc.OneAndAHalfStoryFrac, 0.0) == 1;
            bool hasTwoStory = SysMath.CompareDoubles(dataCalc.TwoStoryFrac, 0.0) == 1;
            bool hasTwoAndAHalfStory = SysMath.CompareDoubles(dataCalc.TwoAndAHalfStoryFrac, 0.0) == 1;
            bool hasThreeStory = SysMath.CompareDoubles(dataCalc.ThreeStoryFrac, 0.0) == 1;
            bool hasThreeAndAHalfStory = SysMath.CompareDoubles(dataCalc.ThreeAndAHalfStoryFrac, 0.0) == 1;
            bool hasFourStory = SysMath.CompareDoubles(dataCalc.FourStoryFrac, 0.0) == 1;
            bool hasBiLevel = SysMath.CompareDoubles(dataCalc.BiLevelFrac, 0.0) == 1;
            bool hasSplitLevel = SysMath.CompareDoubles(dataCalc.SplitLevelFrac, 0.0) == 1;
            int levels = 0;

            switch (gradeType)
            {
                case XVSqFtUtil.GradeType.Ground:
                    // Any present style at all gives one ground level. With every fraction at zero
                    // the count is 0, so GetSFForFloors rejects the ground grade.
                    if ((((((((hasOneStory || hasOneAndAHalfStory) || (hasTwoStory || hasTwoAndAHalfStory)) || ((hasThreeStory || hasThreeAndAHalfStory) || hasFourStory)) || hasBiLevel) || hasSplitLevel))))
                    {
                        levels = 1;
                    }
                    break;

                case XVSqFtUtil.GradeType.Above:
                    // Styles are checked in priority order, and a mix takes the first match.
                    // Bi-level gives 0, then split-level, then two-story gives 1, three-story 2,
                    // four-story 3. A one-story or one-and-a-half-story home gives 0.
                    if (hasBiLevel)
                    {
                        levels = 0;
                    }
                    else if (hasSplitLevel)
                    {
                        // For split-level the expected count is the number of above-grade detail
                        // items. The count check in GetSFForFloors always passes here, leaving
                        // only its upper limit of 3.
                        XVSqFtDetailsDoc sqFtDetails = NewXVDoc.XVSqFtDetails;
                        List<XVSqFtDetailDoc> aboveGroundItems = GetSFDetailItems(sqFtDetails, XVSqFtUtil.GradeType.Above);
                        levels = aboveGroundItems.Count;
                    }
                    else if (hasTwoStory || hasTwoAndAHalfStory)
                    {
                        levels = 1;
                    }
                    else if (hasThreeStory || hasThreeAndAHalfStory)
                    {
                        levels = 2;
                    }
                    else if (hasFourStory)
                    {
                        levels = 3;
                    }
                    break;

                case XVSqFtUtil.GradeType.Below:
                {
                    // One basement level is expected when the "B" or "HB" foundation percentage is
                    // above zero, or when bi-level is present.
                    int percentBasement = GetPercentFoundConstr("B");
                    int percentHalfBasement = GetPercentFoundConstr("HB");
                    if (((percentBasement > 0) || (percentHalfBasement > 0)) || hasBiLevel)
                    {
                        levels = 1;
                    }
                    break;
                }
                case XVSqFtUtil.GradeType.Attic:
                    // Bi-level or split-level rule out an attic level even if a half-story style
                    // is also present. Otherwise any half-story style expects one attic level.
                    if (hasBiLevel || hasSplitLevel)
                    {
                        levels = 0;
                    }
                    else if ((hasOneAndAHalfStory || hasTwoAndAHalfStory) || hasThreeAndAHalfStory)
                    {
                        levels = 1;
                    }
                    break;
            }
            return levels;
        }

        /// <summary>
        /// Derives the foundation offset count, interior partition wall length, floor perimeters,
        /// exterior wall areas and first-floor length and width from the SF figures set earlier.
        /// Only NumOffsets, EPW[1], IPW[0], StructX[1] and StructY[1] are stored; the other results
        /// are only logged.
        /// </summary>
        private void CalculateOtherVars(XVDataResCalc dataCalc, string homeQuality)
        {
            int numOffsets = 0;
            string foundShape = FoundShape;
            if (foundShape != null)
            {
                if (foundShape == "L")
                {
                    numOffsets = 1;
                }
                else if (foundShape == "T" || foundShape == "U" || foundShape == "Z")
                {
                    numOffsets = 2;
                }
                else if (foundShape == "H")
                {
                    numOffsets = 3;
                }
                else if (foundShape == "I")
                {
                    if (IsEconomyQualityTag(homeQuality) || IsStandardQualityTag(homeQuality))
                    {
                        numOffsets = 3;
                    }
                    else if (homeQuality == "H")
                    {
                        numOffsets = 4;
                    }
                    else
                    {
                        numOffsets = 5;
                    }
                }
            }

            dataCalc.NumOffsets = numOffsets;
            LogCalcResult(string.Format("Number of foundation offsets = {0}", numOffsets), new object[0]);
            double interiorWallLF = 0.0;
            // checked makes an int overflow here, and in the closet term below, throw
            // OverflowException instead of wrapping.
            int numRooms = checked(dataCalc.TotalNumConsRooms + dataCalc.NumWalkinClosets);
            // Each story fraction is weighted by its story count. By operator precedence, the 0.75
            // applies only to the last term: the half-story fractions times FinAtticFrac.
            double storyWeight = ((((((dataCalc.BiLevelFrac + dataCalc.OneStoryFrac) + dataCalc.SplitLevelFrac) + dataCalc.OneAndAHalfStoryFrac) + ((dataCalc.TwoStoryFrac + dataCalc.TwoAndAHalfStoryFrac) * 2.0)) + ((dataCalc.ThreeStoryFrac + dataCalc.ThreeAndAHalfStoryFrac) * 3.0)) + (dataCalc.FourStoryFrac * 4.0)) + (((dataCalc.OneAndAHalfStoryFrac + dataCalc.TwoAndAHalfStoryFrac) + dataCalc.ThreeAndAHalfStoryFrac) * dataCalc.FinAtticFrac) * 0.75;
            // The shares split the weighted total into one-story, level-style and multi-story
            // parts that add up to 1. For example, 0.5 one-story and 0.5 two-story give
            // storyWeight 1.5, a one-story share of 0.333 and a multi-story share of 0.667.
            double oneStoryWeight = dataCalc.OneStoryFrac / storyWeight;
            double levelWeight = (dataCalc.BiLevelFrac + dataCalc.SplitLevelFrac) / storyWeight;
            double multiStoryWeight = 1.0 - (oneStoryWeight + levelWeight);
            // Each style has its own linear formula in finished SF, offsets, rooms or attached car
            // spaces. Each formula is weighted by its share, and a share of exactly zero skips its
            // formula.
            if (oneStoryWeight != 0.0)
            {
                interiorWallLF += ((17.07 + ((0.060321 * dataCalc.TotalFinishedSF) + (7.996764 * numOffsets))) + (16.15 * dataCalc.NumAttachedCarSpaces)) * oneStoryWeight;
            }
            if (multiStoryWeight != 0.0)
            {
                interiorWallLF += ((6.48 + (0.051275 * dataCalc.TotalFinishedSF)) + (5.646001 * numRooms)) * multiStoryWeight;
            }
            if (levelWeight != 0.0)
            {
                interiorWallLF += (((66.01 + (0.03652228 * dataCalc.TotalFinishedSF)) + (2.25978396 * numRooms)) + (6.20886528 * dataCalc.NumAttachedCarSpaces)) * levelWeight;
            }
            // The weighted sum is rounded to three decimals before the fixed allowances are added.
            // For example, 10 interior doors and 3 bedroom closets add 25 + 18 = 43 LF.
            interiorWallLF = SysMath.Round(interiorWallLF, 3);
            interiorWallLF += (dataCalc.IntDoors * 2.5) + checked(dataCalc.BedroomClosets * 6);
            double firstFloorPerimeter = 0.0;
            double secondFloorPerimeter = 0.0;
            double thirdFloorPerimeter = 0.0;
            double fourthFloorPerimeter = 0.0;
            int numACSNotPartOfBasement = dataCalc.NumACSNotPartOfBasement;
            // Any style of two or more stories takes this branch. The first floor's formula
            // includes offsets and attached car spaces outside the basement. Upper floors use one
            // shared formula on their own finished SF, and third and fourth floors are added only
            // for styles that have them.
            if ((((dataCalc.TwoStoryFrac > 0) || (dataCalc.TwoAndAHalfStoryFrac > 0)) || (dataCalc.ThreeStoryFrac > 0)) || ((dataCalc.ThreeAndAHalfStoryFrac > 0) || (dataCalc.FourStoryFrac > 0)))
            {
                firstFloorPerimeter = (71.65 + (0.06738 * dataCalc.FinishedSF[1])) + (16.48 * numOffsets) + (15.39 * numACSNotPartOfBasement);
                secondFloorPerimeter = 79.978 + (0.053536 * dataCalc.FinishedSF[2]);
                if (((dataCalc.ThreeStoryFrac > 0) || (dataCalc.ThreeAndAHalfStoryFrac > 0)) || (dataCalc.FourStoryFrac > 0))
                {
                    thirdFloorPerimeter = 79.978 + (0.053536 * dataCalc.FinishedSF[3]);
                }
                if (dataCalc.FourStoryFrac > 0.0)
                {
                    fourthFloorPerimeter = 79.978 + (0.053536 * dataCalc.FinishedSF[4]);
                }
            }
            else if ((dataCalc.BiLevelFrac > 0) || (dataCalc.SplitLevelFrac > 0))
            {
                // Bi-level or split-level without multi-story uses its own first-floor formula.
                // Its last term shrinks as a larger share of the attached car spaces has living
                // space above. The ratio stays 0 when there are no such car spaces, which avoids
                // dividing by zero.
                double livingSpaceAboveRatio = 0.0;
                if (dataCalc.NumACSNotPartOfBasement != 0)
                {
                    livingSpaceAboveRatio = dataCalc.NumACSNPOBLivingSpaceAbove / dataCalc.NumACSNotPartOfBasement;
                }
                double noLivingSpaceAboveRatio = 1.0 - livingSpaceAboveRatio;
                firstFloorPerimeter = (75.995 + (0.052264 * dataCalc.FinishedSF[1])) + (7.5292 * numOffsets) + (12.309 * numACSNotPartOfBasement) + (18.3451904 * noLivingSpaceAboveRatio);
            }
            else
            {
                // One-story and one-and-a-half-story homes (or no style at all) use only a
                // first-floor perimeter. The upper perimeters stay 0.
                firstFloorPerimeter = (44.258 + (0.0846 * dataCalc.FinishedSF[1])) + (11.68 * numOffsets) + (16.64 * numACSNotPartOfBasement);
            }
            // Each perimeter is rounded to three decimals before the total is summed, so the total
            // matches the logged parts.
            firstFloorPerimeter = SysMath.Round(firstFloorPerimeter, 3);
            secondFloorPerimeter = SysMath.Round(secondFloorPerimeter, 3);
            thirdFloorPerimeter = SysMath.Round(thirdFloorPerimeter, 3);
            fourthFloorPerimeter = SysMath.Round(fourthFloorPerimeter, 3);
            double totalPerimeter = ((firstFloorPerimeter + secondFloorPerimeter) + thirdFloorPerimeter) + fourthFloorPerimeter;
            dataCalc.EPW[1] = firstFloorPerimeter;
            LogCalcResult(string.Format(SysLang.CULTURE_INFO_ENGLISH_US, "First Floor Perimeter = {0:F3}", new object[] { dataCalc.EPW[1] }), new object[0]);
            LogCalcResult(string.Format(SysLang.CULTURE_INFO_ENGLISH_US, "Second Floor Perimeter = {0:F3}", new object[] { secondFloorPerimeter }), new object[0]);
            LogCalcResult(string.Format(SysLang.CULTURE_INFO_ENGLISH_US, "Third Floor Perimeter = {0:F3}", new object[] { thirdFloorPerimeter }), new object[0]);
            LogCalcResult(string.Format(SysLang.CULTURE_INFO_ENGLISH_US, "Fourth Floor Perimeter = {0:F3}", new object[] { fourthFloorPerimeter }), new object[0]);
            LogCalcResult(string.Format(SysLang.CULTURE_INFO_ENGLISH_US, "Total Floor Perimeter = {0:F3}", new object[] { totalPerimeter }), new object[0]);
            double finishedFirstFloorPerimeter;
            // With attached car spaces outside the basement, the attached garage SF divided by 26
            // is taken off the first-floor perimeter. For example, 520 SF removes 20 LF.
            if (numACSNotPartOfBasement == 0)
            {
                finishedFirstFloorPerimeter = firstFloorPerimeter;
            }
            else
            {
                finishedFirstFloorPerimeter = firstFloorPerimeter - (dataCalc.GarageAttachedSF / 26.0);
            }
            // The crawl-space percentage splits the exterior wall area into two shares. For
            // example, 25 gives 0.25 and 0.75.
            double crawlSpaceRatio = GetPercentFoundConstr("CS") / 100.0;
            double nonCrawlSpaceRatio = (100.0 - GetPercentFoundConstr("CS")) / 100.0;
            // The crawl-space share multiplies both perimeter parts by InteriorWallHeight and adds
            // 1.0 once. The remaining share multiplies the whole perimeter by InteriorWallHeight +
            // 1.0.
            double exteriorWallSF = crawlSpaceRatio * ((((totalPerimeter - finishedFirstFloorPerimeter) * dataCalc.InteriorWallHeight) + 1.0) + (finishedFirstFloorPerimeter * dataCalc.InteriorWallHeight));
            exteriorWallSF += (totalPerimeter * (dataCalc.InteriorWallHeight + 1.0)) * nonCrawlSpaceRatio;
            double exteriorFramingWallSF = totalPerimeter * dataCalc.InteriorWallHeight;
            // The footprint is treated as a near-square rectangle. Length is the square root times
            // 1.03, and width is area divided by length, so length × width ≈ FirstFloorSF. For
            // example, 1600 SF gives 41.2 by 38.835.
            double firstFloorLength = SysMath.Round(Math.Sqrt((double) dataCalc.FirstFloorSF) * 1.03, 3);
            double firstFloorWidth = SysMath.Round(((double) dataCalc.FirstFloorSF) / firstFloorLength, 3);
            double interiorPartitionWallSF = interiorWallLF * dataCalc.InteriorWallHeight;
            dataCalc.IPW[0] = interiorWallLF;
            LogCalcResult(string.Format(SysLang.CULTURE_INFO_ENGLISH_US, "Interior Partition Wall LF = {0}", new object[] { interiorWallLF }), new object[0]);
            LogCalcResult(string.Format(SysLang.CULTURE_INFO_ENGLISH_US, "Finished First Floor Perimeter = {0}", new object[] { finishedFirstFloorPerimeter }), new object[0]);
            LogCalcResult(string.Format(SysLang.CULTURE_INFO_ENGLISH_US, "Exterior Wall SF of House = {0}", new object[] { exteriorWallSF }), new object[0]);
            LogCalcResult(string.Format(SysLang.CULTURE_INFO_ENGLISH_US, "Exterior Framing Walls SF of House = {0}", new object[] { exteriorFramingWallSF }), new object[0]);
            dataCalc.StructX[1] = firstFloorLength;
            LogCalcResult(string.Format(SysLang.CULTURE_INFO_ENGLISH_US, "First Floor Wall Length = {0}", new object[] { firstFloorLength }), new object[0]);
            dataCalc.StructY[1] = firstFloorWidth;
            LogCalcResult(string.Format(SysLang.CULTURE_INFO_ENGLISH_US, "First Floor Wall Width = {0}", new object[] { firstFloorWidth }), new object[0]);
            LogCalcResult(string.Format(SysLang.CULTURE_INFO_ENGLISH_US, "Interior Partition Walls SF = {0}", new object[] { interiorPartitionWallSF }), new object[0]);
        }

        /// <summary>
        /// Works out the length, width and height passed on to the full FillDimensioningVars
        /// overload, then hands the filled dimVars to the evaluation handler. Circulation and
        /// storage room types are treated as squares; other types get their length and width from
        /// GetRoomLength and GetRoomWidth, together with a scaling ratio.
        /// </summary>
        private void FillDimensioningVars(ref DimVars dimVars, XVDataResCalc dataCalc, XVRoomDoc pRoom, int roomSize, ref ResEvalHandler resEvalHandler)
        {
            double ratio = 1.0;
            double lengthIn;
            double widthIn;
            GroupingType type = pRoom.Type;
            switch (type)
            {
                case GroupingType.Staircase:
                case GroupingType.AtticStairs:
                case GroupingType.Closet:
                case GroupingType.WalkInCloset:
                case GroupingType.Hall:
                case GroupingType.AtticAccess:
                case GroupingType.Landing:
                {
                    // These types are treated as squares of their own SF. For example, 36 SF gives
                    // sides of 6.
                    double dividend = pRoom.TotalSF;
                    double side = Math.Sqrt(dividend);
                    lengthIn = side;
                    widthIn = side;
                    break;
                }
                default:
                {
                    // A user-entered total makes TotalRoomSF differ from the calculated room SF.
                    // Their ratio is passed on, for example 1741 / 1500 ≈ 1.161. Attached types,
                    // and the case where the calculated SF is zero, keep a ratio of 1, which also
                    // avoids dividing by zero.
                    if (!SysMath.IsZero(dataCalc.CalculatedTotalRoomSf) && !GroupingRoutines.IsAttachedType(pRoom.Type))
                    {
                        ratio = dataCalc.TotalRoomSF / dataCalc.CalculatedTotalRoomSf;
                    }
                    lengthIn = GetRoomLength(pRoom, roomSize);
                    widthIn = GetRoomWidth(pRoom, roomSize);
                    break;
                }
            }
            double heightIn = GetRoomHeight(pRoom.ID);
            FillDimensioningVars(ref dimVars, pRoom, type, roomSize, ratio, lengthIn, widthIn, heightIn);
            // dimVars is passed by ref and then copied onto the handler, so both the caller and
            // resEvalHandler see the filled values.
            resEvalHandler.DimVars = dimVars;
        }

        /// <summary>
        /// Appends "name: count" to a running label, with comma and two spaces between entries. For
        /// example, "" with (Bedroom, 2) gives "Bedroom: 2", then (Bath, 1) gives "Bedroom: 2,
        /// Bath: 1". editedRooms must not be null, because its Length is read first.
        /// </summary>
        private void ConcatEditedRoomsLabel(string grpTypeUIName, int roomCount, ref string editedRooms)
        {
            if (editedRooms.Length != 0)
            {
                editedRooms += ",  ";
            }
            editedRooms = editedRooms + grpTypeUIName + ": " + roomCount.ToString();
        }

        /// <summary>
        /// This method and the three that follow cover the same three question sections. Each
        /// section maps to one condo include flag and one prompt text, so the four switches must
        /// list the same cases.
        /// </summary>
        public bool IsCondoIncludeQuestion(ResQuestSection questionSection)
        {
            switch (questionSection)
            {
                case ResQuestSection.ExteriorDoorsAndWindows:
                case ResQuestSection.Lighting:
                case ResQuestSection.ElectricalFeatures:
                    return true;
            }
            return false;
        }

        public string GetCondoIncludeText(ResQuestSection questionSection)
        {
            // Sections without a condo include question get an empty string.
            string result = "";
            switch (questionSection)
            {
                case ResQuestSection.ExteriorDoorsAndWindows:
                    result = XVRS.CHECK_HERE_TO_INCLUDE_EXTERIOR_DOORS;
                    break;

                case ResQuestSection.ElectricalFeatures:
                    result = XVRS.CHECK_HERE_TO_INCLUDE_ELECTRICAL_FEATURES;
                    break;

                case ResQuestSection.Lighting:
                    result = XVRS.CHECK_HERE_TO_INCLUDE_LIGHTING;
                    break;
            }
            return result;
        }

        public bool GetCondoQuestionIsIncluded(ResQuestSection questionSection)
        {
            // Sections without a condo include question read as not included.
            bool result = false;
            switch (questionSection)
            {
                case ResQuestSection.ExteriorDoorsAndWindows:
                    result = CondoIncludesExteriorDoors;
                    break;

                case ResQuestSection.ElectricalFeatures:
                    result = CondoIncludesElectricalRoughIn;
                    break;

                case ResQuestSection.Lighting:
                    result = CondoIncludesLightFixtures;
                    break;
            }
            return result;
        }

        public void SaveCondoQuestionIsIncluded(ResQuestSection questionSection, bool include)
        {
            // Sections without a condo include question are ignored and no flag changes.
            switch (questionSection)
            {
                case ResQuestSection.ExteriorDoorsAndWindows:
                    CondoIncludesExteriorDoors = include;
                    break;

                case ResQuestSection.ElectricalFeatures:
                    CondoIncludesElectricalRoughIn = include;
                    break;

                case ResQuestSection.Lighting:
                    CondoIncludesLightFixtures = include;
                    break;
            }
        }

        /// <summary>
        /// Scans the section's questions in order and returns the Qwp of the first one whose tag
        /// matches exactly. The match is ordinal and case-sensitive. The result is 0 when no tag
        /// matches, so a missing tag cannot be told apart from a zero score.
        /// </summary>
        public int GetQualityWizardPointsFromTag(string tag, ResQuestSection questionSection)
        {
            Questions questions = GetQuestions((int) questionSection);
            int count = questions.Count;
            int index = 0;
            while (index < count)
            {
                Question question = questions[index];
                if (string.Equals(question.Tag, tag))
                {
                    return question.Qwp;
                }

                index++;
            }
            return 0;
        }

        public static bool IsValidProfileTag(string profileStr, double profileVal)
        {
            double value;
            // The result is true only when the string parses as a double and CompareDoubles
            // reports it equal to profileVal. For example, "2.5" against 2.5 is true, while an
            // unparsable string is false.
            return SysConvert.StringToDouble(profileStr, out value) && (SysMath.CompareDoubles(value, profileVal) == 0);
        }

        /// <summary>
        /// Resets the basement answers in question section 63. The "B" and "HB" answers are saved
        /// as 0, and both the section and those two tags are marked as not edited. The
        /// percent-finished values are also reset to 0. "B" and "HB" are the same tags that
        /// GetNumberOfLevelsByGrade passes to GetPercentFoundConstr.
        /// </summary>
        public void ClearBasementSelectionsFromSFDetail()
        {
            // The cast throws InvalidCastException if EstData is not a ProjectDoc.
            ABSymbolTree3Doc xpertVars = ((ProjectDoc) EstData).Info.XpertVars;
            ABPairSet pairSet = new ABPairSet();
            // The filter pairSet scopes both SaveAnswer calls below to section 63.
            CreateSectionFilter(pairSet, xvDataQuestSectTags[63]);
            PutQuestionSectionEdited(63, false);
            ABPair answerPair = new ABPair("B", 0);
            xpertVars.SaveAnswer(pairSet, answerPair);
            PutTagEditedForQuestionSection(63, "B", false);
            answerPair = new ABPair("HB", 0);
            xpertVars.SaveAnswer(pairSet, answerPair);
            PutTagEditedForQuestionSection(63, "HB", false);
            PercentBasementFinished = 0;
            GetLoadedPercentBasementFinished = 0;
        }
    }
}
