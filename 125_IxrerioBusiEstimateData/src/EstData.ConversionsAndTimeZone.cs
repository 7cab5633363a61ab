/*
 * Computes a level and an accumulated labor-hour total for each phase used by the estimate's
 * summary items, resolves the property address's GMT offset and turns it into a TimeSpan, runs
 * conversion passes after a load, and builds a reduced estimate copy that is mailed out for roof
 * measurement. For phases, GetPhaseLevelDataAsync first sums labor hours per phase, then asks
 * GetPhaseLevel for each phase's level; GetPhaseLevel and GetLastPhaseLevel call each other
 * through the predecessor chain. All three share one PhaseLevelData, and its IsLevelCalculated
 * flag lets later lookups reuse a stored level. The instance GetZipGmtOffset overloads all end in
 * the four-argument one, which tries a registered delegate, then the property postal code, then
 * the local zone. Successful lookups are cached in _gmtOffset/_tzApply, and GetTimeSpan parses the
 * resulting "GMT±h[.f]" string.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi.EstimateData
{
    public partial class EstData : Ixrerio.Data.ProjDoc.EstimateDoc, IJewelryInformationProvider
    {
        #region Convert Methods and Properties...

        /// <summary>
        /// Builds the phase data in two passes and hands it to onComplete through
        /// SysAction.RunAction; the whole computation runs inside this call. Pass one walks every
        /// summary item that passes IsSumInFilter, then each activity and each of its assemblies,
        /// and sums labor hours per phase. Pass two gives each collected phase a Level, a chosen
        /// PredID and a TotalLaborHours, which is its own hours plus the chosen predecessor's
        /// total. Only phases that are keys of phaseHash are ever added to the result.
        /// </summary>
        void GetPhaseLevelDataAsync(GroupMarks groupMarks, PhasesLevDoc phasesLevDoc, bool allExistingPreds, Dictionary<int, Core.Data.PhaseItem> phaseHash, Action<PhaseLevelData> onComplete)
        {
            SumItemsDoc sumItems;
            PhaseLevelData result;

            sumItems = this.SumItems;
            SumItemDoc sumItemDoc;
            // The result is created from phaseHash.Count and then filled through Add, so it holds
            // only phases met in summary activities.
            result = new PhaseLevelData(phaseHash.Count);

            // With no known phases nothing can be added, so the empty result is reported at once
            // and the summary items are not walked.
            if (phaseHash.Count == 0)
            {
                Core.Sys.SysAction.RunAction(onComplete, result);
                return;
            }

            //--
            if (sumItems.GetFirst(out sumItemDoc))
            {
                do
                {
                    if (IsSumInFilter(sumItemDoc, groupMarks))
                    {
                        SumActivitiesDoc sumActivities = sumItemDoc.SumActivities;
                        SumActivityDoc sumAct;
                        if (sumActivities.GetFirst(out sumAct))
                        {
                            do
                            {
                                // Reset for each activity, so each activity's labor is added to
                                // its phase separately rather than carried into the next activity.
                                double laborHours = 0.0;

                                var phaseId = sumAct.PhaseID;

                                // Activities whose phase is not in phaseHash get no entry; Find
                                // below then returns null and their hours are dropped.
                                if (phaseHash.ContainsKey(phaseId)) { result.Add(phaseId, -1, phaseHash[phaseId].Desc); }

                                SumAssembliesDoc sumAssemblies = sumAct.SumAssemblies;
                                SumAssemblyDoc sumAssembly;
                                if (sumAssemblies.GetFirst(out sumAssembly))
                                {
                                    do
                                    {
                                        ComponentDoc component;
                                        base.Get(sumAssembly.CmpRef, out component);
                                        // Only components in division "L" count as labor; each one
                                        // adds the project-accumulated quantity for this item,
                                        // component and activity, read as hours.
                                        if (component.Div == "L")
                                        {
                                            laborHours += GetTotalComponentQtyAsUsedInProjAccum(sumItemDoc.ID, sumAssembly.CmpRef, sumAct.Act,
                                                                                                 groupMarks, null);
                                        }
                                    } while (sumAssemblies.GetNext(ref sumAssembly));
                                }

                                // Looked up after the Add above, so a phase from phaseHash always
                                // has an item here even when no labor component was found.
                                var phaseDataItem = result.Find(phaseId);
                                if (phaseDataItem != null)
                                {
                                    // The value is added, so every matching activity for a
                                    // phase counts towards its hours; credit items give
                                    // negative hours.
                                    phaseDataItem.LaborHours += (sumItemDoc.IsCredit ? -1 * laborHours : laborHours);
                                }
                            } while (sumActivities.GetNext(ref sumAct));
                        }
                    }
                } while (sumItems.GetNext(ref sumItemDoc));
            }
            //--

            PhasesLevDoc phases = phasesLevDoc ?? this.Phases;
            PhaseLevDoc phaseDoc;

            bool phasesFilled = phases.GetFirst(out phaseDoc);

            // The loop bound is read once, before any levels are computed, so only the phases
            // collected in pass one are visited.
            int countBeforeAdded = result.Count;
            // These three are declared outside the loop but are set again for each phase before
            // use: the phases-document branch sets them, and the phaseHash branch resets them
            // whenever that branch did not fix a level.
            int levelSumsOnHeaderEtc = 0,
                predIdOnHeaderEtc = -1;
            double totalLaborHoursOnHeaderEtc = 0.0;
            for (
                int pd = 0;
                pd < countBeforeAdded;
                pd++
            )
            {
                var phaseData = result.GetItem(pd);
                // A phase already given a level, for example through recursion from an earlier
                // phase, is skipped.
                if (!phaseData.IsLevelCalculated && phaseHash.ContainsKey(phaseData.PhaseID))
                {
                    bool phaseLevelSet = false;

                    // A matching entry in the phase-level document takes precedence over the
                    // predecessor list in phaseHash.
                    if (phasesFilled && phases.GetFromID(phaseData.PhaseID, out phaseDoc))
                    {
                        // A negative PredID in the document marks a root phase: level 0, no
                        // predecessor, and TotalLaborHours becomes the phase's own hours at the
                        // end.
                        if (phaseDoc.PredID < 0)
                        {
                            /// no predecessor, this is its level
                            phaseLevelSet = true;

                            levelSumsOnHeaderEtc = 0;
                            predIdOnHeaderEtc = -1;
                        }
                        else
                        {
                            // GetPhaseLevel returns the predecessor's level plus one, or 0 if the
                            // predecessor has no entry in result; only a nonzero answer fixes this
                            // phase's level.
                            levelSumsOnHeaderEtc = EstData.GetPhaseLevel(phaseHash, phaseDoc.PredID, result, true, phases, Xm8State, allExistingPreds);
                            if (levelSumsOnHeaderEtc != 0)
                            {
                                phaseLevelSet = true;
                                predIdOnHeaderEtc = phaseDoc.PredID;
                                // Find cannot return null here, because GetPhaseLevel returns
                                // nonzero only when it found the predecessor in result.
                                totalLaborHoursOnHeaderEtc = phaseData.LaborHours + result.Find(phaseDoc.PredID).TotalLaborHours;
                            }
                        }
                    }

                    // Falls back to the predecessor list from phaseHash when the phase-level
                    // document gave no entry or only a predecessor that has no data.
                    if (!phaseLevelSet && phaseHash.ContainsKey(phaseData.PhaseID))
                    {
                        levelSumsOnHeaderEtc = 0;
                        predIdOnHeaderEtc = -1;
                        totalLaborHoursOnHeaderEtc = 0.0;

                        var phaseItem = phaseHash[phaseData.PhaseID];
                        var predStr = PredsToString(phaseItem.Preds);
                        if (predStr.Trim().Length > 0)
                        {
                            // With allExistingPreds, predecessors that have no phase data are
                            // replaced by their own predecessors, so the chain skips phases not
                            // used in the estimate.
                            if (allExistingPreds) { predStr = EstData.AllExistingPreds(predStr, result, phaseHash); }

                            // RemoveEmptyEntries matters because AllExistingPreds can leave empty
                            // pieces, for example "5,,3" when a skipped predecessor had no
                            // predecessors of its own.
                            var preds = predStr.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                            foreach (var predecessorStr in preds)
                            {
                                int predecessor = Convert.ToInt32(predecessorStr);
                                // Self-references and predecessors already recorded for this phase
                                // are skipped, which also stops the same predecessor from being
                                // counted twice.
                                if (predecessor == phaseItem.PhaseID || phaseData.Preds.Contains(predecessor))
                                {
                                    continue;
                                }

                                var recursiveLevel = EstData.GetPhaseLevel(phaseHash, predecessor, result, phasesFilled, phases, Xm8State, allExistingPreds);
                                // The deepest predecessor wins. Example: predecessors 10 at level
                                // 0 and 20 at level 2 return 1 and 3, so the level becomes 3,
                                // PredID becomes 20, and the total is own hours plus phase 20's
                                // total.
                                if (recursiveLevel > levelSumsOnHeaderEtc)
                                {
                                    levelSumsOnHeaderEtc = recursiveLevel;
                                    predIdOnHeaderEtc = predecessor;

                                    var predPhase = result.Find(predecessor);
                                    totalLaborHoursOnHeaderEtc = phaseData.LaborHours + predPhase.TotalLaborHours;
                                    phaseData.Preds.Add(predecessor);
                                }
                                else if (recursiveLevel != 0 && recursiveLevel == levelSumsOnHeaderEtc)
                                {
                                    // predIdOnHeaderEtc is a real phase here, since a nonzero tie
                                    // means an earlier predecessor already set the level and
                                    // PredID.
                                    var predPhase = result.Find(predIdOnHeaderEtc);
                                    var currentLineItem = result.Find(predecessor);

                                    if (currentLineItem.TotalLaborHours > predPhase.TotalLaborHours)
                                    {
                                        predIdOnHeaderEtc = predecessor;
                                        totalLaborHoursOnHeaderEtc = phaseData.LaborHours + currentLineItem.TotalLaborHours;
                                    }
                                    phaseData.Preds.Add(predecessor);
                                }
                            }
                        }
                    }
                    // Level 0 means no usable predecessor, so the total is just the phase's own
                    // labor hours.
                    phaseData.TotalLaborHours = (levelSumsOnHeaderEtc == 0 ? phaseData.LaborHours : totalLaborHoursOnHeaderEtc);
                    phaseData.Level = levelSumsOnHeaderEtc;
                    // With allExistingPreds the level is not marked as calculated, so later
                    // GetPhaseLevel calls compute it again instead of reusing it.
                    phaseData.IsLevelCalculated = !allExistingPreds;
                    phaseData.PredID = predIdOnHeaderEtc;
                }
            }
            Core.Sys.SysAction.RunAction(onComplete, result);
        }

        [NotNull]
        private static string PredsToString([NotNull]int[] preds)
        {
            // Joins the IDs with commas, for example {3,7} gives "3,7"; TrimEnd removes the final
            // comma and an empty array gives an empty string.
            StringBuilder theStringBuilder = new StringBuilder();
            foreach (var predecessor in preds)
            {
                theStringBuilder.AppendFormat("{0},", predecessor);
            }
            return theStringBuilder.ToString().TrimEnd(new char[] { ',' });
        }

        private static string AllExistingPreds
        (
            [NotNull] string predsStr,
            [NotNull] PhaseLevelData phases,
            [NotNull] Dictionary<int, Core.Data.PhaseItem> phaseHash
        )
        {
            // Replaces every predecessor that has no entry in phases, but is known in phaseHash,
            // with its own predecessors, and applies the same rule again to those. Example: "5,7"
            // where 7 has no data and phaseHash[7].Preds is {3,4}, both with data, gives "5,3,4".
            // IDs found in neither collection stay as they are.
            string[] preds = predsStr.Split(',');
            int sz = preds.Length;
            for (int i = 0; i < sz; i++)
            {
                string predStr = preds[i];

                // Blank tokens are kept in their place unchanged, so the Join below keeps their
                // positions.
                if (predStr.Trim().Length == 0)
                    continue;

                int predecessor = Convert.ToInt32(predStr);
                PhaseLevelItem pd = phases.Find(predecessor);
                if (pd == null && phaseHash.ContainsKey(predecessor))
                {
                    string predPredsStr = PredsToString(phaseHash[predecessor].Preds);
                    preds[i] = AllExistingPreds(predPredsStr, phases, phaseHash);
                }
            }

            // A replaced token can be empty, which leaves doubled commas; the caller splits with
            // RemoveEmptyEntries.
            return string.Join(",", preds);
        }

        //not const due to returning the phases
        public static int GetPhaseLevel
        (
            [NotNull] Dictionary<int, Core.Data.PhaseItem> phaseHash,
            int predID,
            [NotNull] PhaseLevelData phases,
            bool usePhasesDoc,
            [NotNull] PhasesLevDoc phasesLevDoc,
            [NotNull] Ixrerio.Interface.ITables.IXm8State xm8State,
            bool allExistingPreds
        )
        {
            // Returns the level that a phase gets from predID as its predecessor: the
            // predecessor's Level plus one, or 0 when predID has no entry in phases. A level that
            // is not yet calculated is first worked out through GetLastPhaseLevel and stored on
            // the item, so later calls can reuse it.
            int levelSums = 0;

            PhaseLevelItem pd = phases.Find(predID);
            if (pd != null)
            {
                if (pd.IsLevelCalculated)
                {
                    // A cached level is reused as it is; for example a predecessor stored at level
                    // 2 yields 3.
                    return pd.Level + 1;
                }
                else
                {
                    // The two methods call each other through the predecessor chain, filling in
                    // Level, PredID and totals for every phase they pass.
                    levelSums = GetLastPhaseLevel(phaseHash, pd, phases, usePhasesDoc, phasesLevDoc, xm8State, allExistingPreds);
                    if (levelSums == 0)
                    {
                        pd.TotalLaborHours = pd.LaborHours;
                    }
                    else
                    {
                        // Total hours are this phase's own hours plus the chosen predecessor's
                        // total, as in the main loop.
                        PhaseLevelItem prd = phases.Find(pd.PredID);
                        // prd is found, because a nonzero level only comes from a predecessor that
                        // has an entry in phases.
                        pd.TotalLaborHours = pd.LaborHours + prd.TotalLaborHours;
                    }

                    pd.Level = levelSums;
                    // Same rule as the main loop: with allExistingPreds nothing is marked
                    // calculated.
                    pd.IsLevelCalculated = !allExistingPreds;

                    return levelSums + 1;
                }
            }

            // Reached only when predID has no phase data, so that predecessor adds nothing to the
            // level.
            return levelSums;
        }

        //not const due to returning the phases
        public static int GetLastPhaseLevel
        (
            [NotNull] Dictionary<int, Core.Data.PhaseItem> phaseHash,
            [NotNull] PhaseLevelItem phaseItem,
            [NotNull] PhaseLevelData phases,
            bool usePhasesDoc,
            [NotNull] PhasesLevDoc phasesLevDoc,
            [NotNull] Ixrerio.Interface.ITables.IXm8State xm8State,
            bool allExistingPreds
        )
        {
            // Computes phaseItem's own level as the highest level offered by its predecessors and
            // records the chosen PredID and the visited IDs in Preds. The phase-level document is
            // consulted first when usePhasesDoc is set, then the phaseHash predecessors.
            // allExistingPreds is only passed on here; the predecessor list is not expanded.
            int levelSums = 0;

            bool phasePredefined = false;
            PhaseLevDoc phaseDoc;
            if (usePhasesDoc && phasesLevDoc.GetFromID(phaseItem.PhaseID, out phaseDoc))
            {
                // A root entry clears PredID; phasePredefined stays false, so the phaseHash
                // predecessors below are still consulted for this phase.
                if (phaseDoc.PredID < 0)
                {
                    levelSums = 0;
                    phaseItem.PredID = -1;
                }
                else
                {
                    // A document predecessor is final: the phaseHash list below is skipped even if
                    // this lookup returns 0.
                    phasePredefined = true;
                    levelSums = GetPhaseLevel(
                        phaseHash, phaseDoc.PredID, phases, true, phasesLevDoc, xm8State, allExistingPreds
                    );
                    phaseItem.PredID = phaseDoc.PredID;
                    phaseItem.Preds.Add(phaseDoc.PredID);
                }
            }

            if (!phasePredefined && phaseHash.ContainsKey(phaseItem.PhaseID))
            {
                var phase = phaseHash[phaseItem.PhaseID];
                levelSums = 0;

                string predsStr = PredsToString(phase.Preds);

                if (predsStr.Trim().Length > 0)
                {
                    // The string comes straight from PredsToString, so every token is a number and
                    // no empty entries need removing.
                    string[] preds = predsStr.Split(',');
                    foreach (string predStr in preds)
                    {
                        int predecessor = Convert.ToInt32(predStr);
                        if (predecessor == phase.PhaseID || phaseItem.Preds.Contains(predecessor))
                            continue;

                        int predLevelSums = GetPhaseLevel(
                            phaseHash, predecessor, phases, usePhasesDoc, phasesLevDoc, xm8State, allExistingPreds
                        );
                        // Same choice as the main loop: the higher level wins and that predecessor
                        // becomes PredID.
                        if (predLevelSums > levelSums)
                        {
                            levelSums = predLevelSums;
                            phaseItem.PredID = predecessor;
                            phaseItem.Preds.Add(predecessor);
                        }
                        else if (predLevelSums != 0 && predLevelSums == levelSums)
                        {
                            // On a tie, the larger TotalLaborHours picks PredID; if the current
                            // PredID has no data, the tied predecessor is not recorded in Preds.
                            var predecessorItem = phases.Find(phaseItem.PredID);
                            if (predecessorItem != null)
                            {
                                var currentLineItem = phases.Find(predecessor);
                                if (currentLineItem.TotalLaborHours > predecessorItem.TotalLaborHours)
                                {
                                    phaseItem.PredID = predecessor;
                                }
                                phaseItem.Preds.Add(predecessor);
                            }
                        }
                    }
                }
            }

            // 0 means no predecessor with data, and GetPhaseLevel then sets TotalLaborHours to the
            // phase's own hours.
            return levelSums;
        }
        #endregion Convert Methods and Properties...

        #region Misc

        public bool HasRoofingItems()
        {
            // Returns true at the first summary item flagged as roofing; an empty list gives
            // false.
            SumItemDoc itemDoc;
            SumItemsDoc sumsList = this.SumItems;
            if (sumsList.GetFirst(out itemDoc))
            {
                do
                {
                    if (itemDoc.IsRoofing)
                        return true;
                } while (sumsList.GetNext(ref itemDoc));
            }
            return false;
        }

        /// <summary>
        /// Sets the locale to the culture specified in the file (so that floating point numbers are read correctly)
        /// </summary>
        /// <param name="culture">culture specified in the file</param>
        public void SetCulture(string culture)
        {
            // The culture is stored on Xm8State, not on this document.
            this.Xm8State.CultureCode = culture;
        }

        #region TimeZone

        /// <summary>
        /// Parses "GMT", "GMT+5", "GMT-3.5" and similar; the part after the dot is read as a fraction
        /// of an hour, so "GMT-3.5" gives minus 3 hours 30 minutes.
        /// </summary>
        public static void GetTimeSpan([NotNull] string offset, out TimeSpan ts)
        {
            // Any three-character string is treated as plain "GMT" and gives a zero span.
            if (offset.Length == 3)//"GMT"
            {
                ts = new TimeSpan();
                return;
            }

            // The sign comes from the first '+' if there is one; otherwise the position of '-' is
            // used and the span is made negative.
            bool isPlus = true;
            int dotIndex;
            int plusIndex = offset.IndexOf('+');
            if (plusIndex == -1)
            {
                plusIndex = offset.IndexOf('-');
                isPlus = false;
            }
            dotIndex = offset.IndexOf('.');

            int hours = 0, minutes = 0;
            if (dotIndex != -1)
            {
                // Hours are the digits between the sign and the dot. Example "GMT-3.5": the sign
                // is at 3 and the dot at 5, so Substring(4, 1) gives 3.
                hours = Convert.ToInt16(offset.Substring(plusIndex + 1, dotIndex - plusIndex - 1));
                // The fraction keeps its leading dot and is parsed with the invariant culture, so
                // ".5" times 60 rounds to 30 minutes whatever the current locale.
                minutes = (int)Math.Round(Convert.ToDouble(offset.Substring(dotIndex), System.Globalization.CultureInfo.InvariantCulture) * 60);
            }
            else if (offset.Length != 0)
            {
                hours = Convert.ToInt16(offset.Substring(plusIndex + 1));
            }

            // The whole span is negated, so for "GMT-3.5" both parts turn negative and the result
            // is minus 3:30.
            if (isPlus)
                ts = new TimeSpan(hours, minutes, 0);
            else
                ts = new TimeSpan(0, 0, 0) - (new TimeSpan(hours, minutes, 0)); 
        }

        /// <summary>
        /// 3 possible outputs:
        /// 0 diff from GMT (local computer time is same as the estimate time zone)
        /// negative ts (local computer time is behind time in estimate)
        /// positive ts (local computer time is ahead time in estimate)
        /// </summary>
        public void GetZipGmtDiff(out TimeSpan ts, out bool isDST)
        {
            // Lets the registered offset delegate answer first.
            this.GetZipGmtDiff(out ts, out isDST, true);
        }

        public void GetZipGmtDiff(out TimeSpan ts, out bool isDST, bool checkDelegate)
        {
            string offset;
            // Falls back to the local zone when the postal code gives nothing; if no offset comes
            // back at all, the difference is zero.
            if (this.GetZipGmtOffset(true, out offset, out isDST, checkDelegate))
                GetTimeSpan(offset, out ts);
            else
                ts = new TimeSpan();
        }

        /// <summary>
        /// Get the GMTOffset of the client address postal code, checking local if non-existent.
        /// </summary>
        /// <returns>True if found, False if not.</returns>
        public bool GetZipGmtOffset(out string gmtOffset, out bool tzApply)
        {
            // Falls back to the local zone and lets the registered delegate answer first.
            return this.GetZipGmtOffset(true, out gmtOffset, out tzApply);
        }

        /// <summary>
        /// Get the GMTOffset of the client address postal code.
        /// </summary>
        /// <param name="defaultLocal">Default to the local current timezone if postal code was not found.</param>
        /// <param name="gmtOffset">Time zone's gmt offset as defined in the PostalTimeZones table.</param>
        /// <param name="tzApply">Time zone's DST flag as defined in the PostalTimeZones table.</param>
        /// <returns>True if found, False if not.</returns>
        public bool GetZipGmtOffset(bool defaultLocal, out string gmtOffset, out bool tzApply)
        {
            // The delegate is consulted as well.
            return this.GetZipGmtOffset(defaultLocal, out gmtOffset, out tzApply, true);
        }

        /// <summary>
        /// Get the GMTOffset of the client address postal code.
        /// </summary>
        /// <param name="defaultLocal">Default to the local current timezone if postal code was not found.</param>
        /// <param name="gmtOffset">Time zone's gmt offset as defined in the PostalTimeZones table.</param>
        /// <param name="tzApply">Time zone's DST flag as defined in the PostalTimeZones table.</param>
        /// <param name="checkDelegate">Whether to ask the registered offset handler first.</param>
        /// <returns>True if found, False if not.</returns>
        public bool GetZipGmtOffset(bool defaultLocal, out string gmtOffset, out bool tzApply, bool checkDelegate)
        {
            // Tries in order: the OnlGetZipGMTOffset delegate, the client's "Property" address,
            // the local zone when defaultLocal is set, and finally the cached _gmtOffset/_tzApply
            // from an earlier lookup. Every successful address or local lookup updates the cache
            // and switches the target zone through TimeZonesInfo. An answer from the delegate does
            // neither.
            bool result = false;
            gmtOffset = null;
            // tzApply defaults to true, the value it keeps when nothing below changes it.
            tzApply = true;

            //Check if we have a special value to return, this is normally only used by the roofing applications
            if (checkDelegate && OnlGetZipGMTOffset != null)
                result = OnlGetZipGMTOffset(this, this.Xm8State, out gmtOffset, out tzApply);


            // When the delegate answered, its offset is returned as it is, without caching or
            // switching the target zone.
            if (!result)
            {
                Ixrerio.Data.Contact.AddressDoc addressDoc;
                if (this.Contacts.Client.Addresses.Get("Property", out addressDoc) && addressDoc != null)
                {
                    if (addressDoc.Postal.Length > 0)
                    {
                        // With the new handling, the offset is fixed per country and DST always
                        // applies; for example a German address gives "GMT+1". Countries not
                        // listed get "GMT".
                        if (this.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.NewTimeZoneHandling))
                        {
                            Core.Sys.CountryType countryType = addressDoc.Country;
                            _tzApply = tzApply = true;
                            switch (countryType)
                            {
                                case Core.Sys.CountryType.BRAZIL:
                                    _gmtOffset = gmtOffset = "GMT-3";
                                    break;
                                case Core.Sys.CountryType.FRANCE:
                                case Core.Sys.CountryType.GERMANY:
                                case Core.Sys.CountryType.Italy:
                                case Core.Sys.CountryType.SPAIN:
                                    _gmtOffset = gmtOffset = "GMT+1";
                                    break;
                                case Core.Sys.CountryType.AUSTRALIA:
                                    _gmtOffset = gmtOffset = "GMT+8";
                                    break;
                                case Core.Sys.CountryType.NEW_ZEALAND:
                                    _gmtOffset = gmtOffset = "GMT+12";
                                    break;
                                default:
                                    _gmtOffset = gmtOffset = "GMT";
                                    break;
                            }
                            Core.Sys.TimeZonesInfo.SwitchTargetTimeZone(gmtOffset, true);
                            return true;
                        }

                        // An unknown country is looked up under the USA code; the static overload
                        // below passes the country through unchanged.
                        string countryCode = Core.Sys.CountryCode.GetCode(addressDoc.Country == Core.Sys.CountryType.UNKNOWN ? Core.Sys.CountryType.USA : addressDoc.Country);
                        Core.Data.PostalTimeZoneDoc timeZoneDoc;
                        // The PostalTimeZones table is keyed by country code and postal code and
                        // supplies both the offset and the DST flag.
                        if (this.Xm8State.PostalTimeZones.Get(countryCode, addressDoc.Postal, out timeZoneDoc))
                        {
                            _tzApply = tzApply = timeZoneDoc.DST;
                            _gmtOffset = gmtOffset = timeZoneDoc.GMTOffset;
                            Core.Sys.TimeZonesInfo.SwitchTargetTimeZone(gmtOffset, tzApply);

                            return true;
                        }
                    }
                }
                // GetLocalGmtOffset always returns true, so with defaultLocal the lookup always
                // succeeds here.
                if (defaultLocal && GetLocalGmtOffset(out gmtOffset, out tzApply))
                {
                    _tzApply = tzApply;
                    _gmtOffset = gmtOffset;
                    Core.Sys.TimeZonesInfo.SwitchTargetTimeZone(gmtOffset, tzApply);
                    return true;
                }

                // Reached only with defaultLocal false: the last cached values are handed back,
                // but false is still returned.
                tzApply = _tzApply;
                gmtOffset = _gmtOffset;
            }

            return result;
        }

        /// <summary>
        /// Where available, gets the standard time description to display based on voice file settings. If unavailable, 
        /// attempt to fetch it from the internal property of this document.
        /// </summary>
        /// <returns>A string of the times standard name description is returned. If unavailable, String.Empty.</returns>
        public string GetZipStandardTimeDesc()
        {
            return this.GetZipStandardTimeDesc(true);
        }


        /// <summary>
        /// Where available, gets the standard time description to display based on voice file settings. If unavailable, 
        /// attempt to fetch it from the internal property of this document.
        /// </summary>
        /// <param name="defaultLocal">Default to the local current timezone if postal code was not found.</param>
        /// <returns>A string of the times standard name description is returned. If unavailable, String.Empty.</returns>
        public string GetZipStandardTimeDesc(bool defaultLocal)
        {
            string gmtOffset;
            bool tzApply;
            // Maps the offset string to a display name from the resources; only the exact strings
            // listed below are recognised, so "GMT+5" goes to the default branch.
            if (this.GetZipGmtOffset(defaultLocal, out gmtOffset, out tzApply))
            {
                switch (gmtOffset)
                {
                    case "GMT":
                        return Ixrerio.Data.Res.RS.TZ_GMT;
                    case "GMT+1":
                        return Ixrerio.Data.Res.RS.TZ_CENTRAL_EUROPEAN;
                    case "GMT+8":
                        return Ixrerio.Data.Res.RS.TZ_AUSTRALIAN;
                    case "GMT+12":
                        return Ixrerio.Data.Res.RS.TZ_NEW_ZEALAND;
                    case "GMT-3":
                        return Ixrerio.Data.Res.RS.TZ_BRASILIA;
                    case "GMT-3.5":
                        return Ixrerio.Data.Res.RS.TZ_NEWFOUNDLAND;
                    case "GMT-4":
                        return Ixrerio.Data.Res.RS.TZ_ATLANTIC;
                    case "GMT-5":
                        return Ixrerio.Data.Res.RS.TZ_EASTERN;
                    case "GMT-6":
                        return Ixrerio.Data.Res.RS.TZ_CENTRAL;
                    case "GMT-7":
                        // GMT-7 without DST is shown as the Arizona zone, with DST as Mountain.
                        return (tzApply == false) ?
                                Ixrerio.Data.Res.RS.TZ_ARIZONA :
                                Ixrerio.Data.Res.RS.TZ_MOUNTAIN;
                    case "GMT-8":
                        return Ixrerio.Data.Res.RS.TZ_PACIFIC;
                    case "GMT-9":
                        return Ixrerio.Data.Res.RS.TZ_ALASKA;
                    case "GMT-10":
                        return Ixrerio.Data.Res.RS.TZ_HAWAII;
                    default:
                        string localGmtOffset;
                        bool dst;
                        // An unlisted offset shows the computer's standard zone name if it equals
                        // the local offset, otherwise the raw offset string. GetLocalGmtOffset
                        // also switches the target zone to the current one.
                        if (GetLocalGmtOffset(out localGmtOffset, out dst) && localGmtOffset == gmtOffset)
                            return System.TimeZone.CurrentTimeZone.StandardName;
                        else
                            return gmtOffset;
                }
            }
            else if (defaultLocal)
            {
                return System.TimeZone.CurrentTimeZone.StandardName;
            }
            return String.Empty;
        }
        #endregion

        [NotNull]
        public static Ixrerio.Data.ProjDoc.ProjectDoc.ProjectDocConversionParams GetConversionParams(
                [NotNull]Ixrerio.Interface.ITables.IXm8State xm8State)
        {
            // A null profile code is passed on as an empty string; the remaining values are
            // feature-availability flags and the depreciation limit from the system settings.
            return new Ixrerio.Data.ProjDoc.ProjectDoc.ProjectDocConversionParams(
                    xm8State.ProfileCode ?? string.Empty,
                    xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.upgradeTo8),
                    xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.EarthquakeDamage),
                    xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.NewXNetAccumulators),
                    xm8State.SystemSettings.MaxDepreciationLimit);
        }

        /// <summary>
        /// Actually do Convert tasks. This is NOT for external callers!! only classes
        /// that know about convert and implement IConverted should call this function.
        /// </summary>
        /// <returns></returns>
        protected override bool CheckConvert()
        {
            // Runs the base conversion first and stops with false if it fails. GenerateQuickLookup
            // runs last, after both conversion passes have changed the items.
            if (!base.CheckConvert())
                return false;

            this.DoConversionsRequiringParams(GetConversionParams(Xm8State));
            this.DoConversionsRequiringMilSearch();
            this.GenerateQuickLookup();

            return true;
        }

        /// <summary>
        /// Do any conversions that require the MILSearch object.
        /// </summary>
        public void DoConversionsRequiringMilSearch()
        {
            // Runs once per document: the "MilItems" converted tag is set only after a pass
            // completes. When MIL search is unavailable the tag stays unset, so the pass is tried
            // again on a later conversion.
            if (!this.ConvertedTagExists("MilItems"))
            {
                Core.Busi.MILSearchManager milSearchManager = Core.Busi.GlobalXCMILSearch.MILSearch;
                if (milSearchManager.IsMILAvailable)
                {
                    Ixrerio.Data.ProjDoc.SumItemDoc sumItemDoc;
                    if (this.SumItems.GetFirst(out sumItemDoc))
                    {
                        do
                        {
                            Core.Data.SearchResultItem searchResultItem = sumItemDoc.SearchResultItem;
                            // Items with ItemID 0 are skipped; otherwise the stored search result
                            // is replaced only when the MIL lookup finds an item.
                            if (searchResultItem.ItemID != 0)
                            {
                                Core.Data.SearchResultItem mILItem = milSearchManager.GetItemByStoreID(searchResultItem.ItemID, searchResultItem.VendorID, "*", true);

                                // set the search result item to the mil item.
                                if (mILItem != null)
                                    sumItemDoc.SearchResultItem = mILItem;
                            }

                            Core.Data.SearchResultItem mILRetiredInfo = sumItemDoc.MILRetiredInfo;
                            // Retired info is refreshed only when it points at a MILPTS drill-down
                            // entry, and it is kept when the retired lookup returns null.
                            if (mILRetiredInfo.DrillDownType == Core.Data.SearchResultItem.DrillDownEnum.MILPTS)
                            {
                                Core.Data.SearchResultItem mILRetiredItem = milSearchManager.GetRetiredItemByID(mILRetiredInfo.DrillDownItemID, "*");

                                if (mILRetiredItem != null)
                                    sumItemDoc.MILRetiredInfo = mILRetiredItem;
                            }
                        } while (this.SumItems.GetNext(ref sumItemDoc));
                    }
                    this.SetConvertedTag("MilItems", true);
                }
            }
        }

        /// <summary>
        /// For the given EstimateDoc, retrieve the time difference of its gmt offset, based either on the
        /// postal code of the property address or on the local time settings.
        /// </summary>
        /// <param name="estDoc"></param>
        /// <param name="xm8State"></param>
        /// <param name="ts"></param>
        public static void GetZipGmtDiff([NotNull]EstimateDoc estDoc, [NotNull]Ixrerio.Interface.ITables.IXm8State xm8State, out System.TimeSpan ts)
        {
            // Starts at zero. The static GetZipGmtOffset ends in GetLocalGmtOffset, which always
            // returns true, so an offset is always parsed.
            ts = new TimeSpan();
            string offset;
            bool tzApply;
            if (EstData.GetZipGmtOffset(estDoc, xm8State, out offset, out tzApply))
                EstData.GetTimeSpan(offset, out ts);
        }

        /// <summary>
        /// For the given EstimateDoc, retrieve the appropriate gmt offset to adjust a time/date stamp by (if needed) based on
        /// either a postal code lookup or the local time settings.
        /// Local: will return a std gmt offset or 0:00 setting.
        /// Postal: will return a gmt offset.
        /// Postal New TimeZone Handling: will return a std gmt offset with tzApply getting set for the US dynamic GMT times.
        /// </summary>
        /// <param name="estDoc">The estimate document being opened to be adjusted if a different time by postal code.</param>
        /// <param name="gmtOffset">Outputs the GMTOffset for the given gmt estDoc.</param>
        /// <param name="tzApply">Outputs the TimeZone Handling Flag.</param>
        /// <returns></returns>
        public static bool GetZipGmtOffset([NotNull]EstimateDoc estDoc, [NotNull]Ixrerio.Interface.ITables.IXm8State xm8State, [NotNull]out string gmtOffset, out bool tzApply)
        {
            // Static counterpart of the instance lookup for any EstimateDoc. It asks no delegate,
            // caches nothing, and does not switch the target zone on an address hit. It tries the
            // new per-country offsets, then the PostalTimeZones table, then the local zone.
            Ixrerio.Data.Contact.AddressDoc addressDoc;
            if (estDoc.Contacts.Client.Addresses.Get("Property", out addressDoc) && addressDoc != null)
            {
                if (addressDoc.Postal.Length > 0)
                {
                    if (xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.NewTimeZoneHandling))
                    {
                        switch (addressDoc.Country)
                        {
                            case Core.Sys.CountryType.BRAZIL:
                                gmtOffset = "GMT-3";
                                break;
                            case Core.Sys.CountryType.FRANCE:
                            case Core.Sys.CountryType.GERMANY:
                            case Core.Sys.CountryType.Italy:
                            case Core.Sys.CountryType.SPAIN:
                                gmtOffset = "GMT+1";
                                break;
                            case Core.Sys.CountryType.AUSTRALIA:
                                gmtOffset = "GMT+8";
                                break;
                            case Core.Sys.CountryType.NEW_ZEALAND:
                                gmtOffset = "GMT+12";
                                break;
                            default:
                                gmtOffset = "GMT";
                                break;
                        }
                        tzApply = true;
                        return true;
                    }

                    // Unlike the instance method, an unknown country is not mapped to USA before
                    // the table lookup.
                    string countryCode = Core.Sys.CountryCode.GetCode(addressDoc.Country);
                    Core.Data.PostalTimeZoneDoc timeZoneDoc;
                    if (xm8State.PostalTimeZones.Get(countryCode, addressDoc.Postal, out timeZoneDoc))
                    {
                        tzApply = timeZoneDoc.DST;
                        gmtOffset = timeZoneDoc.GMTOffset;
                        return true;
                    }
                }
            }
            return EstData.GetLocalGmtOffset(out gmtOffset, out tzApply);
        }

        public static bool GetLocalGmtOffset(out string gmtOffset, out bool tzApply)
        {
            // Switches the target zone to the current zone before reading its offset and DST
            // support, so callers of this method also change the target zone. It always returns
            // true.
            Core.Sys.TimeZonesInfo.SwitchTargetToCurrentTimeZone();

            gmtOffset = Core.Sys.TimeZonesInfo.CurrentUtcOffset();
            tzApply = Core.Sys.TimeZonesInfo.CurrentTimeZoneSupportDaylightSaving; //If we default to local here ever, this will return false

            return true;
        }

        /// <summary>
        /// returns true if any summary item is in the estimate is lannera
        /// </summary>
        /// <returns>bool</returns>
        public Boolean HasLanneraItems()
        {
            // Returns true at the first summary item flagged IsLANNERA; an empty list gives false.
            SumItemDoc itemDoc;
            SumItemsDoc sumsList = this.SumItems;
            if (sumsList.GetFirst(out itemDoc))
            {
                do
                {
                    if (itemDoc.IsLANNERA)
                        return true;
                } while (sumsList.GetNext(ref itemDoc));
            }
            return false;
        }

        public Boolean GetLanneraItemSampleType(out Ixrerio.Data.ProjDoc.LANNERAItemSampleType lanneraSampleType, int sketchClassID, int sketchGroupID)
        {
            //Default just in case
            lanneraSampleType = Ixrerio.Data.ProjDoc.LANNERAItemSampleType.Paint;
            // Only the listed class IDs are recognised and return true. For 768 the group ID
            // chooses laminate or carpet; any other class leaves the Paint default and returns
            // false.
            switch (sketchClassID)
            {
                case 489:
                    lanneraSampleType = Ixrerio.Data.ProjDoc.LANNERAItemSampleType.Paint;
                    return true;
                case 519: //schedule of finishes
                    lanneraSampleType = Ixrerio.Data.ProjDoc.LANNERAItemSampleType.Stain;
                    return true;
                case 997:
                    lanneraSampleType = Ixrerio.Data.ProjDoc.LANNERAItemSampleType.WallCovering;
                    return true;
                case 758:
                    lanneraSampleType = Ixrerio.Data.ProjDoc.LANNERAItemSampleType.Wood;
                    return true;
                case 787:
                    lanneraSampleType = Ixrerio.Data.ProjDoc.LANNERAItemSampleType.MountableSample;
                    return true;
                case 768:
                    if (sketchGroupID == SKETCH_GROUP_LAMINATE)
                        lanneraSampleType = Ixrerio.Data.ProjDoc.LANNERAItemSampleType.LaminateSample;
                    else
                        lanneraSampleType = Ixrerio.Data.ProjDoc.LANNERAItemSampleType.Carpet;
                    return true;
            }
            return false;
        }

        public int FindCustomItemID(CustomItemDoc customItem)
        {
            // Returns the 1-based position of the first item that Equals customItem. When no item
            // matches, it returns Count + 1, the position just after the last item.
            int pos = 1;
            CustomItemDoc itemDoc;
            CustomItemsDoc itemsList = this.CustomItems;
            if (itemsList.GetFirst(out itemDoc))
            {
                do
                {
                    if (customItem.Equals(itemDoc))
                        return pos;
                    pos++;
                } while (itemsList.GetNext(ref itemDoc));
            }
            return itemsList.Count + 1;
        }
        #endregion Misc

        #region SendEstimateToRoofMeasurement...
        /// <summary>
        /// Creates a ZIP of this estimate and sends it to XRM.
        /// </summary>
        public void SendEstimateToRoofMeasurement(bool isProperty, string provider, Ixrerio.Data.Contact.AddressDoc property, Ixrerio.Data.Contact.ContactDoc contact, string claimNumber)
        {
            //Remove any existing roof measurements
            RemoveExistingRoofSmartObject(isProperty, provider);

            // Builds a new, otherwise empty EstData holding only what the measurement request
            // needs: a copy of the property address, one contact, the claim or file number, loss
            // data, transaction and project identifiers, and the roof key and Xid. That copy is
            // saved to ZIP bytes and attached to a RoofMeasurement smart object addressed to the
            // provider's email. If no email is configured for the provider, the method returns
            // after saving and nothing is created.
            EstData eStimateToRoofMeasurement = new EstData(this.Xm8State);
            eStimateToRoofMeasurement.Info.Version = string.Empty;
            eStimateToRoofMeasurement.Info.RoofMsrVersion = "16";
            eStimateToRoofMeasurement.Info.RoofMsrReqNotes = Info.RoofMsrReqNotes;

            // With no address given, this estimate's client "Property" address is used.
            if (property == null)
            {
                //Default to what we know (although we should be given this)
                this.Client.Addresses.Get("Property", out property);
            }
            var addrCopy = new Ixrerio.Data.Contact.AddressDoc(property);
            eStimateToRoofMeasurement.Client.Addresses.Add(addrCopy);

            // The contact goes to ClaimRep when the cabinet estimator is available or the simple
            // contact model is not, otherwise to Estimator; a null contact means this estimate's
            // own one.
            if (this.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.CabinetEstimator) ||
                !this.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.SimpleContactModel))
            {
                eStimateToRoofMeasurement.Contacts.ClaimRep.Assign(contact == null ? this.Contacts.ClaimRep : contact);
            }
            else
            {
                eStimateToRoofMeasurement.Contacts.Estimator.Assign(contact == null ? this.Contacts.Estimator : contact);
            }

            string claimNo;

            // A null claimNumber keeps this estimate's value; whichever field is used, the value
            // written becomes claimNo for the smart object.
            if (this.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.AdminCoverageLossClaim))
            {
                eStimateToRoofMeasurement.Adm.CoverageLossInfo.Claim = claimNumber == null ?
                                                                       this.Adm.CoverageLossInfo.Claim :
                                                                       claimNumber;
                claimNo = eStimateToRoofMeasurement.Adm.CoverageLossInfo.Claim;
            }
            else
            {
                eStimateToRoofMeasurement.Adm.FileNumber = claimNumber == null ?
                                                           this.Adm.FileNumber :
                                                           claimNumber;
                claimNo = eStimateToRoofMeasurement.Adm.FileNumber;
            }    

            // The client name is copied only for profile code "2T".
            if (this.Info.ProfileCode == "2T")
            {
                eStimateToRoofMeasurement.Client.Name = this.Client.Name;
            }

            eStimateToRoofMeasurement.Adm.DateOfLoss = this.Adm.DateOfLoss;
            eStimateToRoofMeasurement.Adm.CoverageLossInfo.Catastrophe = this.Adm.CoverageLossInfo.Catastrophe;

            eStimateToRoofMeasurement.XNetInfo.TransactionID = this.XNetInfo.TransactionID;
            eStimateToRoofMeasurement.XNetInfo.ProfileCompanyCode = this.XNetInfo.ProfileCompanyCode;
            eStimateToRoofMeasurement.Info.ProjectGUID = this.Info.ProjectGUID;
            eStimateToRoofMeasurement.Info.ProjCode = this.Info.ProjCode;
            eStimateToRoofMeasurement.Info.RoofKey = Core.Interface.ITables.IniFileRecord.FormatCDKey(Core.Interface.ITables.IniFileRecord.GetCDKey(Xm8State.CoreTables));
            eStimateToRoofMeasurement.Info.RoofXid = this.Xm8State.UserRecord.Xid;
            eStimateToRoofMeasurement.DoubleZip = false;

            byte[] zipData;
            eStimateToRoofMeasurement.Save(out zipData, true);
            eStimateToRoofMeasurement.DoubleZip = false;

            //Update the smart file
            Core.Busi.SmartObjects.RoofMeasurementUpdate smartObject = new Core.Busi.SmartObjects.RoofMeasurementUpdate(isProperty, this.Xm8State, Core.Busi.SmartObjects.SmartObjectOperations.RoofMeasurement);

            smartObject.Profile = this.Xm8State.ProfileCode;
            smartObject.TransactionID = this.XNetInfo.TransactionID;
            smartObject.TransactionID2 = this.XNetInfo.TransactionID2;

            smartObject.EstimateName = this.Info.ProjCode;
            smartObject.ClaimNumber = claimNo;

            //Get the RoofMeasurement Email
            string email;
            Core.Sys.XactDoc infoInstanceDataDoc;
            // The recipient email is looked up per provider, under the property or the
            // non-property roof email type.
            bool foundProvider = this.Xm8State.CoreTables.InstanceData.Get(isProperty ? 
                    Core.Interface.ITables.InstanceDataType.RoofEmailProp : Core.Interface.ITables.InstanceDataType.RoofEmail, 
                provider, out email, out infoInstanceDataDoc);

            if (!foundProvider)
                return;

            smartObject.Recipients.Add(email);
            // The saved ZIP bytes are the only attachment.
            smartObject.Files.Add(new Core.Busi.SmartObjects.AttachedFile(zipData, "ZIP", "001", true, false));
            smartObject.Create(Core.Busi.SmartObjects.DirectoryType.ServerOnly, this.Xm8Tables.Core);
        }
        private void RemoveExistingRoofSmartObject(bool property, string provider)
        {
            string email;
            Core.Sys.XactDoc infoInstanceDataDoc;
            // Uses the same provider email lookup as the sender and does nothing when the provider
            // has no email.
            bool foundProvider = this.Xm8State.CoreTables.InstanceData.Get(
                property ? Core.Interface.ITables.InstanceDataType.RoofEmailProp : Core.Interface.ITables.InstanceDataType.RoofEmail,
                provider, out email, out infoInstanceDataDoc);

            if (!foundProvider)
                return;

            Core.Interface.ITables.ICoreTables coreTables = this.Xm8State.CoreTables;

            //Check for previous send request
            Core.Interface.ITables.SmartObjectRecord[] records;
            // Reads the records for the "O" value whose type matches the property or non-property
            // roof measurement update.
            coreTables.SmartObject.GetRecs(null, new[] { "O" }, new Core.Interface.ITables.SmartObjectTypeEnum[] { property ? Core.Interface.ITables.SmartObjectTypeEnum.RoofMeasurementPropertyUpdate : Core.Interface.ITables.SmartObjectTypeEnum.RoofMeasurementUpdate }, out records);
            if (records != null)
            {
                Core.Busi.SmartObjects.SmartObject dummyObject;
                foreach (Core.Interface.ITables.SmartObjectRecord objRecord in records)
                {
                    dummyObject = new Core.Busi.SmartObjects.SmartObject(objRecord, coreTables);
                    // Deletes at most one record: the first whose transaction IDs match this
                    // estimate and whose only recipient equals the provider email, compared
                    // case-insensitively through ToUpper.
                    if (dummyObject.XnIDsMatch(this.XNetInfo.TransactionID, this.XNetInfo.TransactionID2))
                    {
                        if (!string.IsNullOrEmpty(email) &&
                            dummyObject.Recipients.Count == 1 &&
                            dummyObject.Recipients[0].ToUpper() == email.ToUpper())
                        {
                            coreTables.SmartObject.Delete(objRecord.Stamp);
                            break;
                        }
                    }
                }
            }
        }
        #endregion SendEstimateToRoofMeasurement...


    }
}
