using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using System;
using System.Collections.Generic;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using EmailFormatting = Core.Sys.EmailFormatting;

namespace Ixrerio.Busi
{

    /// <summary>Business object for acting on a ProjectDoc where all of the contained coverages need to be checked to pass inspection</summary>
    public partial class ProjMasterInspectDataNew
    {
        #region Violations
        /// <summary>Checks building and contents reserve amounts against advance payments</summary>
        /// <returns>The required input status</returns>
        private RequiredInputStatus CheckAdvanceToReserve()
        {
            // The first structural and first contents coverages supply the reserves. Other
            // coverages of the same kind are not part of the comparison.
            double reserveBuilding = _estData.Adm.CoverageLossInfo.Coverages.GetFirstStructural().ReserveAmount;
            double reserveContents = _estData.Adm.CoverageLossInfo.Coverages.GetFirstContents().ReserveAmount;

            PreliminaryRptDoc prelimData = _estData.ClaimInfo.PreliminaryRpt;
            double advanceBuilding = prelimData.AdvancePayment.Building;
            double advanceContents = prelimData.AdvancePayment.Contents;

            // An advance only counts as a mismatch when it was requested. Either coverage advance
            // above its own reserve is enough; a building advance of 5000 against a reserve of
            // 4000 fails even if contents are within reserve.
            if ((advanceBuilding > reserveBuilding || advanceContents > reserveContents) && prelimData.AdvancePayment.Requested)
            {
                return RequiredInputStatus.INVALID;   
            }

            return RequiredInputStatus.OK;
        }

        /// <summary>Returns the total loss amount of a given coverage as recorded in the final report section</summary>
        /// <param name="doc">The coverage of interest</param>
        /// <param name="buildingOrContentsType">Specifies if the user is interested in the building or contents coverage type</param>
        /// <returns>Returns the total loss of the coverage as recorded on the final report</returns>
        private double GetTotalLoss(CoverageDoc doc, FemaCoverageTypeEnum buildingOrContentsType)
        {
            // The final report removal amounts are read right after this, so they have to be
            // accumulated first.
            UpdateFinalReportAmounts();

            double totalLoss = 0;

            // Any other coverage type adds no removal amount and returns the ACV loss alone.
            switch (buildingOrContentsType)
            {
                case FemaCoverageTypeEnum.Building:
                    totalLoss = _estData.ClaimInfo.FinalRpt.BldgMain.Removal;
                    break;
                case FemaCoverageTypeEnum.DetachedGarage:
                    totalLoss = _estData.ClaimInfo.FinalRpt.BldgUnit.Removal;
                    break;
                case FemaCoverageTypeEnum.PersonalProperty:
                    totalLoss = _estData.ClaimInfo.FinalRpt.CntsMain.Removal;
                    break;
            }

            // A null coverage adds zero ACV, so only the removal amount remains. For example, an
            // ACV loss of 1200 plus a removal of 300 gives 1500.
            double grandTotal = (doc != null ? doc.LossRecapData.ACVLoss : 0) + totalLoss;
            return grandTotal;
        }
        #endregion Violations

        #region Utility

        // Updates the final report accumulator only if more than 1 second has passed since the last update (to minimize performance drag)
        private void UpdateFinalReportAmounts()
        {
            // The accumulator only runs when more than one second has passed since the last call.
            // Calls closer together reuse the totals already in the final report.
            if (SysMath.DoubleGT((DateTime.Now - _timeLastAccumulated).TotalSeconds, 1.0))
            {
                FinalReportAmounts.Accumulate(true);
            }

            // The timestamp is reset on every call, even when nothing was accumulated. A steady
            // run of calls under one second apart therefore never accumulates again.
            _timeLastAccumulated = DateTime.Now;
        }

        #endregion Utility

        #region Inspection Check Logic

        /// <summary>Checks the address</summary>
        /// <param name="addr">Primary address</param>
        /// <returns>Returns false if the address is invalid, else returns true</returns>
        private static bool CheckAddress([NotNull] AddressDoc addr)
        {
            // Spaces are stripped once here, so both the length check and the UK pattern match
            // below run on the compacted code; "SW1A 1AA" becomes "SW1A1AA", seven characters.
            string postal = addr.Postal.Replace(" ", "");
            if (addr.Format == AddressFormats.CanadaFormat)
            {
                // A CDN format address needs a street, a city, a state and at least five postal
                // characters once spaces are removed. No pattern is checked for it.
                if (addr.Street.Length == 0 ||
                    addr.City.Length == 0 ||
                    addr.State.Length == 0 ||
                    postal.Length < 5)
                {
                    return false;
                }
            }
            else
            {
                // For non-CDN formats, only a Canada country relaxes the street and postal checks.
                // Every other country, UK included, must have a street and a postal code that
                // validates.
                bool isUs = addr.Country != CountryType.CANADA;

                // US should pass if street is blank
                if ((addr.Street.Length == 0 && isUs) ||
                    addr.City.Length == 0 ||
                    (!ZipCodeFormatting.ValidatePostal(addr.Format, addr.Country, postal, false) && isUs))
                {
                    return false;
                }
                if(addr.Country == CountryType.UK)
                {
                    // A UK postal code passes when it matches at least one of these shapes, where
                    // A is a letter and N a digit. The spaces only make the shapes readable and
                    // are removed before comparing.
                    string[] possibleFormats = { "AN NAA", "ANN NAA", "AAN NAA", "AANN NAA", "ANA NAA", "AANA NAA" };
                    int falseCount = 0;

                    foreach(string format in possibleFormats)
                    {
                        string checkFormat = format.Replace(" ", "");
                        // A shape of a different length can never match, so it counts as one
                        // failure and the next shape is tried without a character walk.
                        if(postal.Length != checkFormat.Length)
                        {
                            ++falseCount;
                            continue;
                        }
                        for(int i = 0, j = 0; i < checkFormat.Length && j < postal.Length; ++i, ++j )
                        {
                            if(i >= checkFormat.Length || j >= postal.Length)
                            {
                                ++falseCount;
                                break;
                            }
                            // Any character that breaks the shape fails that shape only. Other
                            // characters in the shape, such as a space, are not checked here.
                            if ((checkFormat[i] == 'A' && !Char.IsLetter(postal[j])) ||
                                (checkFormat[i] == 'N' && !Char.IsNumber(postal[j])))
                            {
                                ++falseCount;
                                break;
                            }
                        }
                    }
                    // Each shape adds at most one to the count, so a count below six means at
                    // least one shape matched. With "SW1A1AA", only "AANA NAA" survives and the
                    // count ends at five.
                    return falseCount < possibleFormats.Length;
                }
            }

            return true;
        }

        /// <summary>Checks the policy Number</summary>
        /// <returns>Returns the RequireInputStatus code</returns>
        private RequiredInputStatus CheckLossInfoPolicyNum()
        {
            // Assignments whose policy number cannot be edited skip this check.
            if (_estData.Info.IsAsgn && !_estData.Xm8State.IsAvailable(AvailableEnum.LossInfoPolNum_Edit))
            {
                return RequiredInputStatus.OK;
            }

            if (_estData.Xm8State.IsAvailable(AvailableEnum.lossInfoPolicyCheckValid))
            {
                bool federal = _estData.Info.ProjType == ProjectType.FemaFlood;
                // The policy number is read without formatting, and the agency option decides
                // which form is returned. NFIP projects are checked as federal.
                return ValidProjData.CheckValidPolicyNum(_estData.Adm.CoverageLossInfo.GetPolicyUnformatted(_estData.Xm8State.IsAvailable(AvailableEnum.LossInfo_Agency)), _estData.Xm8State, _estData.Info.IsAsgn, federal);
            }

            return RequiredInputStatus.OK;
        }

        /// <summary>Checks the Adjuster's File Number</summary>
        /// <returns>Returns the RequireInputStatus code</returns>
        private RequiredInputStatus CheckAdjusterFileNumber()
        {
            // The file number is only checked on USDAFSAFederal projects where it is shown. An
            // empty value and one over 20 characters get different statuses.
            if (!_estData.Xm8State.IsAvailable(AvailableEnum.AdmAdjFileNum_Show) || _estData.Info.ProjType != ProjectType.USDAFSAFederal)
            {
                return RequiredInputStatus.OK;
            }

            string fileNum = _estData.Adm.FileNumber;

            if (string.IsNullOrEmpty(fileNum))
            {
                return RequiredInputStatus.EMPTY;
            }

            if (fileNum.Length > 20)
            {
                return RequiredInputStatus.INVALID;
            }

            return RequiredInputStatus.OK;
        }

        /// <summary>Checks an xwdatetime time part, but takes into consideration that 'Time' compaired to 'ReceivedTime' and 'ContactedTime'
        /// can contain a date, which only affects the calculations of days and weeks and doesn't alter how the values are displayed</summary>
        /// <returns>a positve integer if time2 is greater than time1 or a negative integer if time2 is less than time1.  0 if time1 is equal to time2</returns>
        internal static int CompareTime(XWDateTime time1, XWDateTime time2)
        {
            // Only hour, minute and second are compared; the date parts of both values are
            // ignored. The result is the first difference that is not zero, so 10:05 against 09:50
            // gives -1 from the hours alone.
            int result = 0;

            // check hours        
            result = checked(time2.Hour - time1.Hour);
            if (result != 0)
            {
                return result;
            }

            // check minutes
            result = checked(time2.Minute - time1.Minute);
            if (result != 0)
            {
                return result;
            }

            // check seconds
            result = checked(time2.Second - time1.Second);
            if (result != 0)
            {
                return result;
            }

            return 0;
        }
        #endregion Inspection Check Logic

        #region Custom Global Estimating Inspections
        /// <summary>Various inspections use the warnings, errors, and ignored inspections of a project.  This common function checks for such conditions
        /// and returns that the data within the claim is either valid but there are warnings or it's passing inspection.  Return invalid for
        /// false (doesn't pass inspection) and return warning/ignored for true but with warning/ignored.  Else, return success (no warnings/errors/ignored)
        /// </summary>
        /// <param name="violations">A list of violations to be checked, typically based on the aviability of the XmAvailable values</param>
        /// <param name="launchMode">Specifes whether the inspection is being run globally or for an estimate</param>
        /// <param name="ignoreViolationsWithBypassNote">Treat unresolved violations that have a bypass note as warnings</param>
        /// <returns>Invalid if the inspection fails, WarningOrByPassed if it passes with warnings or ignored violations, else Valid</returns>
        public InspStatus InspectionStatus(List<Violation> violations, InspSettingsEnum launchMode, bool ignoreViolationsWithBypassNote)
        {
            InspectEstimateDoc inspectDoc = _estData.InspectionAudit.InspectEstimate;
            InspectionSettingsDoc settingsDoc = _estData.Xm8State.InspectionSettings;
            bool hasWarnings = false, invalid = false;

            foreach (Violation vio in violations)
            {
                // Check to see if we are ignoring the rule or suppressing it.
                if (!settingsDoc.GetShouldRun(vio.RuleName, launchMode)) continue;

                // A rule set to ignore unresolved violations only downgrades the result to a
                // warning, whatever its resolution state.
                if (InspectionSettings.GetBoolValue(vio.RuleName, InspSettingsEnum.SetTo_IgnoreUnresolved))
                {
                    // This violation is ignored
                    hasWarnings = true;
                    continue;
                }

                // This check runs before the audit lookup, so such a violation fails the claim
                // even if it has a resolved entry.
                if (vio.DoNotSaveViolationInXml)
                {
                    // This violation which should never be saved in the xml, is found, so mark claim as invalid
                    invalid = true;
                    // The first failure ends the loop because nothing later can undo an invalid
                    // result. Warnings gathered so far no longer matter.
                    break;
                }

                InspectRoomDoc roomDoc;
                InspectViolationDoc violationDoc;

                // if the violation is returned, it's unresolved
                if (inspectDoc.GetRoomFromId(vio.GrpId, out roomDoc) &&
                    roomDoc.GetUnresolvedViolationFromId(vio.RuleName, out violationDoc))
                {
                    // It's possible the violation is marked resolved but the resolution is not accepted.  In that case the
                    // violation is still unresolved and this claim fails inspection

                    if (ignoreViolationsWithBypassNote && !string.IsNullOrEmpty(violationDoc.IgnoredExplanationViolationLevel))
                    {
                        //Ignore violations/warnings with bypass notes when checking started adjusters bypass file (SR7152, 7202)
                        //Fixed issue where not bypassing inspection for checking the 'Ready to Finalize' box (SR 7306)
                        //Bypass warnings only for global inspection, not for estimate inspection
                        hasWarnings = true;
                        continue;
                    }
                    invalid = true;
                    break;
                }
            }

            // Invalid takes priority over warnings, and an empty list gives Valid.
            return invalid ? InspStatus.Invalid : (hasWarnings ? InspStatus.WarningOrByPassed : InspStatus.Valid);
        }

        /// <summary>
        /// Check to see if the Admin has a valid date assigned
        /// </summary>
        /// <param name="field">Which date field</param>
        /// <param name="name">The output string name</param>
        /// <returns>The required input status</returns>
        private RequiredInputStatus CheckAdminDateAssigned(RequiredField field, out string name)
        {
            RequiredInputStatus requiredInputStatus = RequiredInputStatus.OK;

            // USDAFSAFederal projects validate the assigned date even when the field is not
            // showing.
            if (IsDateShowing(field) || _estData.Info.ProjType == ProjectType.USDAFSAFederal) // Fed ignores avail
            {
                // Validate the date and time pickers
                XWDateTime dateAssigned = _estData.Adm.DateAssigned;
                requiredInputStatus = CheckValidDate(dateAssigned, _estData.Adm.ZipUTCDiff);

                // Check against the w/l date
                if (requiredInputStatus == RequiredInputStatus.OK && _estData.Xm8State.IsAvailable(AvailableEnum.AdmDAssigned_WithinWL))
                {
                    XWDateTime dol = _estData.Adm.DateOfLoss;

                    // The loss date comparison only applies when the loss date is filled in, so an
                    // empty loss date never makes the assigned date fail.
                    if (dateAssigned.CompareToIgnoreTimeIfNotEntered(dol) < 0 && !dol.IsEmpty)
                    {
                        requiredInputStatus = RequiredInputStatus.OUT_OF_SEQ;
                    }
                }
            }
            name = requiredInputStatus != RequiredInputStatus.OK ? GetDateName(field) : string.Empty;
            return requiredInputStatus;
        }

        /// <summary>
        /// Check to see if the Admin has a valid date contacted
        /// </summary>
        /// <param name="field">Which date field</param>
        /// <param name="name">The output string name</param>
        /// <returns>The required input status</returns>
        private RequiredInputStatus CheckAdminDateContacted(RequiredField field, out string name)
        {
            RequiredInputStatus requiredInputStatus = RequiredInputStatus.OK;

            if (IsDateShowing(field))
            {
                // Validate the date and time pickers
                XWDateTime dateContacted = _estData.Adm.DateContacted;

                requiredInputStatus = CheckValidDate(dateContacted, _estData.Adm.ZipUTCDiff);
                if (requiredInputStatus == RequiredInputStatus.OK)
                {
                    // The time is validated whenever the date holds a time, or whenever a time is
                    // always required. The daylight flag is stored on the admin doc before
                    // CheckValidTime reads it.
                    if (dateContacted.SavesTime || _estData.Xm8State.IsAvailable(AvailableEnum.AdmDContacted_TimeAlwaysRequired))
                    {
                        // Seconds are dropped so the daylight test uses only the entered minute.
                        // The test uses the local machine time zone, not the zip offset.
                        var localTime = new DateTime(dateContacted.Year,
                                                     dateContacted.Month,
                                                     dateContacted.Day,
                                                     dateContacted.Hour,
                                                     dateContacted.Minute,
                                                     0);
                        // This writes to shared admin state, so the last date checked decides the
                        // stored daylight flag.
                        _estData.Adm.InDaylightSavings = TimeZoneInfo.Local.IsDaylightSavingTime(localTime);
                        requiredInputStatus = CheckValidTime(dateContacted, _estData.Adm.ZipUTCDiff, _estData.Adm.InDaylightSavings);
                    }

                    if (requiredInputStatus == RequiredInputStatus.OK)
                    {
                        XWDateTime dol = _estData.Adm.DateOfLoss;

                        if (dateContacted.CompareToIgnoreTimeIfNotEntered(dol) < 0 && !dol.IsEmpty && _estData.Xm8State.IsAvailable(AvailableEnum.AdmDContacted_WithinWL))
                        {
                            requiredInputStatus = RequiredInputStatus.OUT_OF_SEQ;
                        }
                    }
                }
            }
            name = requiredInputStatus != RequiredInputStatus.OK ? GetDateName(field) : string.Empty;
            return requiredInputStatus;
        }

        /// <summary>
        ///  Check to see if the Admin has a valid date contents completed
        /// </summary>
        /// <param name="field">Which date field</param>
        /// <param name="name">The output string name</param>
        /// <returns>The required input status</returns>
        private RequiredInputStatus CheckAdminDateContentsCompleted(RequiredField field, out string name)
        {
            RequiredInputStatus requiredInputStatus = RequiredInputStatus.OK;

            if (IsDateShowing(field))
            {
                XWDateTime dateContentsCompleted = _estData.Adm.DateContentsCompleted;

                // Validate the date and time pickers
                requiredInputStatus = CheckValidDate(dateContentsCompleted, _estData.Adm.ZipUTCDiff);

                // A missing date is fine when no contents were estimated
                if (requiredInputStatus == RequiredInputStatus.EMPTY && !_estData.CoverageTypeInUseByItems(
                    CovBaseType.Contents, false, false, false, false))
                {
                    name = string.Empty;
                    return RequiredInputStatus.OK;
                }

                if (requiredInputStatus == RequiredInputStatus.OK)
                {
                    if (dateContentsCompleted.SavesTime || _estData.Xm8State.IsAvailable(AvailableEnum.AdmDContacted_TimeAlwaysRequired))
                    {
                        var localTime = new DateTime(dateContentsCompleted.Year,
                                                     dateContentsCompleted.Month,
                                                     dateContentsCompleted.Day,
                                                     dateContentsCompleted.Hour,
                                                     dateContentsCompleted.Minute,
                                                     0);
                        _estData.Adm.InDaylightSavings = TimeZoneInfo.Local.IsDaylightSavingTime(localTime);
                        requiredInputStatus = CheckValidTime(dateContentsCompleted, _estData.Adm.ZipUTCDiff, _estData.Adm.InDaylightSavings);
                    }

                    // This comparison runs even after a failed time check and can replace that
                    // failure with the loss date status.
                    XWDateTime dol = _estData.Adm.DateOfLoss;

                    // This tests whether the contents date itself is empty, not the loss date. An
                    // empty loss date is therefore not excluded by this condition.
                    if (dateContentsCompleted.CompareToIgnoreTimeIfNotEntered(dol) < 0 && !dateContentsCompleted.IsEmpty && _estData.Xm8State.IsAvailable(AvailableEnum.AdmDContacted_WithinWL))
                    {
                        requiredInputStatus = RequiredInputStatus.OUT_OF_SEQ;
                    }
                }
            }
            name = requiredInputStatus != RequiredInputStatus.OK ? GetDateName(field) : string.Empty;

            return requiredInputStatus;
        }

        /// <summary>
        /// Check to see if the Admin has a valid date entered date
        /// </summary>
        /// <param name="field">Which date field</param>
        /// <param name="name">The output string name</param>
        /// <returns>The required input status</returns>
        private RequiredInputStatus CheckAdminDateEntered(RequiredField field, out string name)
        {
            RequiredInputStatus requiredInputStatus = RequiredInputStatus.OK;

            if (IsDateShowing(field))
            {
                XWDateTime dateEntered = _estData.Adm.DateEntered;

                // Validate the date and time pickers
                requiredInputStatus = CheckValidDate(dateEntered, _estData.Adm.ZipUTCDiff);
                if (requiredInputStatus == RequiredInputStatus.OK && dateEntered.SavesTime) 
                {
                    var localTime = new DateTime(dateEntered.Year,
                                                 dateEntered.Month,
                                                 dateEntered.Day,
                                                 dateEntered.Hour,
                                                 dateEntered.Minute,
                                                 0);
                    _estData.Adm.InDaylightSavings = TimeZoneInfo.Local.IsDaylightSavingTime(localTime);
                    requiredInputStatus = CheckValidTime(dateEntered, _estData.Adm.ZipUTCDiff, _estData.Adm.InDaylightSavings);
                }
                if (requiredInputStatus == RequiredInputStatus.OK)
                {
                    XWDateTime dol = _estData.Adm.DateOfLoss;

                    if (dateEntered.CompareToIgnoreTimeIfNotEntered(dol) < 0 && !dol.IsEmpty && _estData.Xm8State.IsAvailable(AvailableEnum.AdmDContacted_WithinWL))
                    {
                        requiredInputStatus = RequiredInputStatus.OUT_OF_SEQ;
                    }
                }
            }
            name = requiredInputStatus != RequiredInputStatus.OK ? GetDateName(field) : string.Empty;
            return requiredInputStatus;
        }

        /// <summary>
        /// Check to see if the Admin has a valid date inspected
        /// </summary>
        /// <param name="field">Which date field</param>
        /// <param name="name">The output string name</param>
        /// <returns>The required input status</returns>
        private RequiredInputStatus CheckAdminDateInspected(RequiredField field, out string name)
        {
            RequiredInputStatus requiredInputStatus = RequiredInputStatus.OK;
            IXm8State state = _estData.Xm8State;
            AdmDoc admDoc = _estData.Adm;

            if (IsDateShowing(field))
            {
                // Some clients claim contractor flag does not apply because it requires inspection info we don't use (SR11640)
                if (!state.IsAvailable(AvailableEnum.CDayClaimContr) || (state.IsAvailable(AvailableEnum.CDayClaimContr) && !state.ProjDefaults.InsideClaimHandler))
                {
                    if (!admDoc.InspectionNotPerformed)
                    {
                        XWDateTime dateInspected = admDoc.DateInspected;

                        // Ignore question of whether DofC is after Insp'd date for ASR projects (SR 4821)
                        if (_estData.Xm8State.IsAvailable(AvailableEnum.AdmDInspected_InspNotPerf) && dateInspected.IsEmpty)
                        {
                            name = string.Empty;
                            return requiredInputStatus;
                        }

                        requiredInputStatus = CheckValidDate(dateInspected, _estData.Adm.ZipUTCDiff);
                        if (requiredInputStatus == RequiredInputStatus.OK)
                        {
                            if (dateInspected.SavesTime || _estData.Xm8State.IsAvailable(AvailableEnum.AdmDContacted_TimeAlwaysRequired))
                            {
                                var localTime = new DateTime(dateInspected.Year,
                                                             dateInspected.Month,
                                                             dateInspected.Day,
                                                             dateInspected.Hour,
                                                             dateInspected.Minute,
                                                             0);
                                _estData.Adm.InDaylightSavings = TimeZoneInfo.Local.IsDaylightSavingTime(localTime);
                                requiredInputStatus = CheckValidTime(dateInspected, admDoc.ZipUTCDiff, admDoc.InDaylightSavings);
                            }
                        }
                        if (requiredInputStatus == RequiredInputStatus.OK)
                        {
                            XWDateTime dol = admDoc.DateOfLoss;

                            if (dateInspected.CompareToIgnoreTimeIfNotEntered(dol) < 0 && !dol.IsEmpty && _estData.Xm8State.IsAvailable(AvailableEnum.AdmDContacted_WithinWL))
                            {
                                requiredInputStatus = RequiredInputStatus.OUT_OF_SEQ;
                            }
                        }
                    }
                }
            }
            name = requiredInputStatus != RequiredInputStatus.OK ? GetDateName(field) : string.Empty;
            return requiredInputStatus;
        }

        /// <summary>
        /// Check to see if the Admin has a valid Date of Loss
        /// </summary>
        /// <param name="field">Which date field</param>
        /// <param name="name">The output string name</param>
        /// <returns>The required input status</returns>
        private RequiredInputStatus CheckAdminDateOfLoss(RequiredField field, out string name)
        {
            RequiredInputStatus requiredInputStatus = RequiredInputStatus.OK;

            if (IsDateShowing(field))
            {
                // Validate the date and time pickers
                XWDateTime dateOfLoss = _estData.Adm.DateOfLoss;
                requiredInputStatus = CheckValidDate(dateOfLoss, _estData.Adm.ZipUTCDiff);

                // USDAFSAFederal projects always have their loss time validated, even when the
                // date saves no time.
                if (requiredInputStatus == RequiredInputStatus.OK && (dateOfLoss.SavesTime || _estData.Info.ProjType == ProjectType.USDAFSAFederal))
                {
                    var localTime = new DateTime(dateOfLoss.Year,
                                                 dateOfLoss.Month,
                                                 dateOfLoss.Day,
                                                 dateOfLoss.Hour,
                                                 dateOfLoss.Minute,
                                                 0);
                    _estData.Adm.InDaylightSavings = TimeZoneInfo.Local.IsDaylightSavingTime(localTime);
                    requiredInputStatus = CheckValidTime(dateOfLoss, _estData.Adm.ZipUTCDiff, _estData.Adm.InDaylightSavings);
                }
            }
            name = requiredInputStatus != RequiredInputStatus.OK ? GetDateName(field) : string.Empty;
            return requiredInputStatus;
        }

        /// <summary>
        /// Check to see if the Admin has a valid date received
        /// </summary>
        /// <param name="field">Which date field</param>
        /// <param name="name">The output string name</param>
        /// <returns>The required input status</returns>
        private RequiredInputStatus CheckAdminDateRecieved(RequiredField field, out string name)
        {
            RequiredInputStatus requiredInputStatus = RequiredInputStatus.OK;

            if (IsDateShowing(field))
            {
                // Validate the date and time pickers
                XWDateTime dateReceived = _estData.Adm.DateReceived;
                requiredInputStatus = CheckValidDate(dateReceived, _estData.Adm.ZipUTCDiff);
                if (requiredInputStatus == RequiredInputStatus.OK && dateReceived.SavesTime)
                {
                    var localTime = new DateTime(dateReceived.Year,
                                                 dateReceived.Month,
                                                 dateReceived.Day,
                                                 dateReceived.Hour,
                                                 dateReceived.Minute,
                                                 0);
                    _estData.Adm.InDaylightSavings = TimeZoneInfo.Local.IsDaylightSavingTime(localTime);
                    requiredInputStatus = CheckValidTime(dateReceived, _estData.Adm.ZipUTCDiff, _estData.Adm.InDaylightSavings);
                }

                // The received date is only compared with the loss date when both the assigned and
                // the contacted within-loss-date options are available.
                if(requiredInputStatus == RequiredInputStatus.OK && _estData.Xm8State.IsAvailable(AvailableEnum.AdmDAssigned_WithinWL))
                {
                    XWDateTime dol = _estData.Adm.DateOfLoss;

                    if (dateReceived.CompareToIgnoreTimeIfNotEntered(dol) < 0 && !dol.IsEmpty && _estData.Xm8State.IsAvailable(AvailableEnum.AdmDContacted_WithinWL))
                    {
                        requiredInputStatus = RequiredInputStatus.OUT_OF_SEQ;
                    }
                }

            }
            name = requiredInputStatus != RequiredInputStatus.OK ? GetDateName(field) : string.Empty;
            return requiredInputStatus;
        }

        private RequiredInputStatus CheckAdminDenialOption()
        {
            if (_estData.Xm8State.IsAvailable(AvailableEnum.AdmDenialReason_Show) && _estData.Adm.Denial == DenialEnum.Unknown)
            {
                return RequiredInputStatus.EMPTY;
            }

            return RequiredInputStatus.OK;
        }

        private RequiredInputStatus CheckAdminDenialNotes()
        {
            // A denial explanation is only required for a chosen reason other than Accepted.
            if (_estData.Xm8State.IsAvailable(AvailableEnum.AdmDenialReason_Show)  &&
                _estData.Adm.Denial != DenialEnum.Unknown &&
                _estData.Adm.Denial != DenialEnum.CoveredLoss &&
                _estData.Adm.DenialExplanation.Length == 0)
            {
                return RequiredInputStatus.EMPTY;
            }

            return RequiredInputStatus.OK;
        }

        /// <summary>
        /// Validate the email
        /// </summary>
        /// <returns>The required input status</returns>
        private RequiredInputStatus CheckAdminEmail()
        {
            // A null address is turned into an empty string before validation, so a missing e-mail
            // goes through the same validator rather than being skipped.
            string email = ((ContactBaseDoc) _estData.Client).ContactMethods.Email.Address ?? string.Empty;
            if (EmailFormatting.ValidateEmail(email) == false)
            {
                return RequiredInputStatus.INVALID;
            }

            return RequiredInputStatus.OK;
        }

        /// <summary>
        /// Check for a claim rep quick code
        /// </summary>
        /// <returns>The required input status</returns>
        private RequiredInputStatus CheckAdminClaimRep()
        {
            // An empty claim rep quick code only fails when the field is showing and the option
            // that allows it to be empty is off.
            if (IsContactShowing(RequiredField.ADM_CLAIM_REP) &&
                ((ContactBaseDoc) _estData.Contacts.ClaimRep).QuickCode.Length == 0 &&
                _estData.Xm8State.IsAvailable(AvailableEnum.AdmClaimRep_EmptyValid) == false)
            {
                return RequiredInputStatus.EMPTY;
            }

            return RequiredInputStatus.OK;
        }

        /// <summary>
        /// Check for an estimator quick code
        /// </summary>
        /// <returns>The required input status</returns>
        private RequiredInputStatus CheckAdminEstimator()
        {
            if (IsContactShowing(RequiredField.ADM_ESTIMATOR) && ((ContactBaseDoc) _estData.Contacts.Estimator).QuickCode.Length == 0)
            {
                return RequiredInputStatus.EMPTY;
            }

            return RequiredInputStatus.OK;
        }

        /// <summary>
        /// Check for a contractor quick code
        /// </summary>
        /// <returns>The required input status</returns>
        private RequiredInputStatus CheckAdminContractor()
        {
            return RequiredInputStatus.OK;
        }

        /// <summary>
        /// Check for an agency quickcode and address
        /// </summary>
        /// <returns>The required input status</returns>
        private RequiredInputStatus CheckAdminAgency()
        {
            // Agency details are only required on USDAFSAFederal projects.
            if (_estData.Info.ProjType != ProjectType.USDAFSAFederal)
            {
                return RequiredInputStatus.OK;
            }

            if (IsContactShowing(RequiredField.ADM_AGENCY))
            {
                if (((ContactBaseDoc) _estData.Contacts.Agency).QuickCode.Length == 0)
                {
                    return RequiredInputStatus.EMPTY;
                }

                // A missing primary address and an address that fails CheckAddress report the same
                // status.
                if (((ContactBaseDoc) _estData.Contacts.Agency).Addresses.GetPrimary(out AddressDoc primaryAddress) == false)
                {
                    return RequiredInputStatus.INCOMPLETE_ADDRESS;
                }

                if (CheckAddress(primaryAddress) == false)
                {
                    return RequiredInputStatus.INCOMPLETE_ADDRESS;
                }
            }

            return RequiredInputStatus.OK;
        }

        /// <summary>
        /// Check for valid emergency landlines and cell phones
        /// </summary>
        /// <param name="phones">Emergency landlines and cell phones to check</param>
        /// <returns>The required input status</returns>
        private RequiredInputStatus CheckAdminEmergency(PhoneDoc[] phones)
        {
            // An empty phone list returns OK. The first invalid phone stops the loop and returns
            // INVALID.
            RequiredInputStatus val = RequiredInputStatus.OK;

            foreach (PhoneDoc phone in phones)
            {
                val = Core.Data.PhoneFormatting.ValidatePhone(phone.Format, phone.PhoneUnformatted) ? RequiredInputStatus.OK : RequiredInputStatus.INVALID;
                if (val != RequiredInputStatus.OK)
                {
                    break;
                }
            }

            return val;
        }

        /// <summary>
        /// Check for a valid reference quickcode
        /// </summary>
        /// <returns>The required input status</returns>
        private RequiredInputStatus CheckAdminReference()
        {
            if (((ContactBaseDoc) _estData.Contacts.Reference).QuickCode.Length == 0 && _estData.Info.ProjType == ProjectType.USDAFSAFederal)
            {
                return RequiredInputStatus.EMPTY;
            }

            return RequiredInputStatus.OK;
        }

        /// <summary>
        /// Check for an edited first name unless it's a RRP project which doesn't require it in ClaimTaker
        /// </summary>
        /// <returns>The required input status</returns>
        private RequiredInputStatus CheckAdminFirstName()
        {
            // The client name is only required for field estimates, assignments or USDAFSAFederal
            // projects.
            if (!(_estData.FieldEstimateFlag || _estData.Info.IsAsgn || _estData.Info.ProjType == ProjectType.USDAFSAFederal))
            {
                return RequiredInputStatus.OK;
            }

            if (((ContactBaseDoc) _estData.Client).Name.Length != 0)
            {
                return RequiredInputStatus.OK;
            }

            return RequiredInputStatus.EMPTY;
        }

        /// <summary>
        /// Check for a valid phone number
        /// </summary>
        /// <returns>The required input status</returns>
        private RequiredInputStatus CheckAdminPhone()
        {
            string val = string.Empty;
            // Don't by validated during ctor in case Loss contact's phones are not parsed yet
            if (((ContactBaseDoc) _estData.Client).ContactMethods.GetPrimaryPhone(out PhoneDoc primaryPhone))
            {
                              val = primaryPhone.PhoneUnformatted;
            }

            // A missing primary phone only fails on USDAFSAFederal projects. Everywhere else it
            // passes.
            if (string.IsNullOrEmpty(val))
            {
                // Request f-6995 asked to check this
                if (_estData.Info.ProjType == ProjectType.USDAFSAFederal)
                {
                    return RequiredInputStatus.EMPTY;
                }

                return RequiredInputStatus.OK;
            }

            // The length test can never be true here, because empty values already returned above.
            return (val.Length == 0 || Core.Data.PhoneFormatting.ValidatePhone(primaryPhone.Format, val)) ? RequiredInputStatus.OK : RequiredInputStatus.INVALID;
        }

        /// <summary>
        /// Custom check for the admin project ranges
        /// </summary>
        /// <param name="field">Which date field</param>
        /// <param name="dateInQuestion">The date to validate</param>
        /// <param name="dateToCompare">The date to check against</param>
        /// <param name="isStart">bool specifying the direction between two dates</param>
        /// <param name="name">The output string name</param>
        /// <returns>The required input status</returns>
        private RequiredInputStatus CheckAdminProjectRanges(RequiredField field, XWDateTime dateInQuestion, XWDateTime dateToCompare, bool isStart, out string name)
        {
            RequiredInputStatus requiredInputStatus = RequiredInputStatus.OK;

            if (IsDateShowing(field))
            {
                // Validate the date and time pickers
                requiredInputStatus = CheckValidDate(dateInQuestion, _estData.Adm.ZipUTCDiff);
                if (requiredInputStatus == RequiredInputStatus.OK)
                {
                    if (dateInQuestion.SavesTime)
                    {
                        var localTime = new DateTime(dateInQuestion.Year,
                            dateInQuestion.Month,
                            dateInQuestion.Day,
                            dateInQuestion.Hour,
                            dateInQuestion.Minute,
                            0);
                        _estData.Adm.InDaylightSavings = TimeZoneInfo.Local.IsDaylightSavingTime(localTime);
                        requiredInputStatus = CheckValidTime(dateInQuestion, _estData.Adm.ZipUTCDiff, _estData.Adm.InDaylightSavings);
                    }

                    // Check that the dates are in chronilogical order
                    if (checked(dateInQuestion.CompareToIgnoreTimeIfNotEntered(dateToCompare) * (isStart ? 1 : -1)) > 0 && !dateToCompare.IsEmpty)
                    {
                        requiredInputStatus = RequiredInputStatus.OUT_OF_SEQ;
                    }
                }

                // An empty date is accepted for project ranges, but other invalid date results
                // still fail.
                if (requiredInputStatus == RequiredInputStatus.EMPTY)
                {
                    requiredInputStatus = RequiredInputStatus.OK; // Empty is fine for project ranges
                }
            }
            name = requiredInputStatus != RequiredInputStatus.OK ? GetDateName(field) : string.Empty;
            return requiredInputStatus;
        }

        private RequiredInputStatus CheckAdminRoofReplacement()
        {
            RequiredInputStatus requiredInputStatus = RequiredInputStatus.OK;

            if (_estData.Xm8State.IsAvailable(AvailableEnum.AdmInclPartialRoofReplace))
            {
                // When the option is off, the status stays None and roof replacement is not
                // checked.
                CheckValidRoofReplacement(out requiredInputStatus);
            }

            return requiredInputStatus;
        }

        #endregion Custom Global Estimating Inspections

    }
}
