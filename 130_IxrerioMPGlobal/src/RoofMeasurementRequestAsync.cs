/*
 * Sends selected estimates to a roof measurement provider and reports one message per project,
 * plus a count of successes, through onComplete. The batch overload checks each item, switches to
 * the item's profile, locks and loads the estimate, sends it, unlocks it and restores the profile
 * it started in. The single-item overload takes an estimate that is already loaded and skips
 * locking and loading. Both go through a private CreateSingleRequest that switches profile around
 * the static CreateSingleRequest. That static method gathers address, contact and claim data,
 * checks what the provider needs, and then either packages a referral for the geo estimator
 * provider or calls SendEstimateToRoofMeasurement.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PLData;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.Rpt.DataParse;
using res = Ixrerio.Data.Res.RS;
using Core.Data;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.Global
{
    public class RoofMeasurementRequestAsync : IRoofMeasurementRequest
    {
        /// <summary>
        /// Each public method overwrites this field, and AttemptLock and the private
        /// CreateSingleRequest read it, so a second call on the same instance replaces the state of
        /// the first.
        /// </summary>
        IXm8State _state = null;
        public void CreateRoofMeasurementRequestsAsync(bool isProperty, IXm8State state, string provider, bool allowNonAsgn, string note, string addressDocXml, string contactDocXml, string claimNumber, bool isFromEstimate,
            ObservableCollection<EstimateSelectionItem> selectedEstimateItems,
            Action<int, ObservableCollection<string>> onComplete)
        {
            _state = state;
            ObservableCollection<string> resultMsgs = new ObservableCollection<string>();
            // Counts only items whose request returned true; refused or failed items add a message
            // but are not counted.
            int requestedCount = 0;

            foreach (EstimateSelectionItem esi in selectedEstimateItems)
            {
                string projCode = esi.Name;
                string profileCode = esi.Profile;

                // This is reassigned on every pass, but once it is false it stays false.
                // Non-assignment requests are only honoured when the caller asks for them and the
                // state grants RoofMsrNonAssign.
                allowNonAsgn = allowNonAsgn && state.IsAvailable(AvailableEnum.RoofMsrNonAssign);

                // project must be an assignment to be sent to roof measurement.
                if ((!allowNonAsgn && esi.AssignmentName.Length <= 0) ||
                    (esi.ProjectType != ProjectType.Standard && esi.ProjectType != ProjectType.Quote))
                {
                    // Reached when the assignment name is empty and non-assignment requests are
                    // not allowed, or for any project type other than Standard or Quote whatever
                    // allowNonAsgn is; for example, a Standard project with AssignmentName ""
                    // passes only while allowNonAsgn is still true.
                    resultMsgs.Add(projCode + " : " + RS.NOT_AN_ASSIGNMENT);
                }
                else
                {
                    string resultStr = string.Empty;
                    bool resultVal = false;

                    // AttemptLock switches the active profile to the item's profile, and
                    // CreateSingleRequest restores only the profile active when it starts, so the
                    // profile active before the lock is restored here once the item is done.
                    string startProfile = _state.ProfileCode;
                    // When locking fails, AttemptLock has still switched the profile, which is why
                    // the restore below sits outside this branch.
                    bool lockSucceeded = AttemptLock(profileCode, projCode);
                    if (lockSucceeded)
                    {
                        IEstimate estInterface = _state.Xm8Tables.Estimate;
                        try
                        {
                            // A fresh EstData for each item; SelectDoc fills it, and on a failed
                            // load its errMsg becomes the item's message.
                            EstData estData = new EstData(_state);
                            string errMsg;
                            // The request is built only when the load succeeds.
                            if (estInterface.SelectDoc(profileCode, projCode, estData, true, out errMsg))
                                resultVal = CreateSingleRequest(isProperty, projCode, profileCode, isFromEstimate, provider, allowNonAsgn, note, addressDocXml, contactDocXml, claimNumber, out resultStr, estData);
                            else
                                resultStr = projCode + " : " + errMsg;
                        }
                        finally
                        {
                            // Unlock runs even if CreateSingleRequest throws.
                            estInterface.Unlock(profileCode, projCode);
                        }
                    }
                    else
                    {
                        resultMsgs.Add(projCode + " : " + RS.PROJ_COPY_IN_USE);
                    }
                    // Runs for locked and unlocked items alike, after Unlock, and returns to the
                    // profile that was active before this item.
                    Busi.ProfileUtils.SwitchProfile(startProfile, _state);

                    // Added for every item that passed the checks, whether it holds a success or a
                    // failure text.
                    resultMsgs.Add(resultStr);
                    if (resultVal)
                        requestedCount++;
                }
            }

            // Runs once, after all items, with the success count and all messages in item order.
            SysAction.RunAction(onComplete, requestedCount, resultMsgs);
        }

        public void CreateRoofMeasurementRequestsAsync(bool isProperty, IXm8State state, string provider, bool allowNonAsgn, string note, string addressDocXml, string contactDocXml, string claimNumber, EstimateSelectionItem esi,
            Action<int, ObservableCollection<string>> onComplete, EstData estData)
        {
            _state = state;
            // This overload works on the caller's estimate data and never loads, locks or unlocks
            // the project itself.
            if (null == estData) { throw new System.ArgumentNullException("estData", "You can't pass a null EstData object to this function"); }
            ObservableCollection<string> resultMsgs = new ObservableCollection<string>();
            int requestedCount = 0;
            string projCode = esi.Name;
            string profileCode = esi.Profile;

            // The same gating as the batch overload, applied again on each call.
            allowNonAsgn = allowNonAsgn && state.IsAvailable(AvailableEnum.RoofMsrNonAssign);

            // project must be an assignment to be sent to roof measurement.
            if ((!allowNonAsgn && esi.AssignmentName.Length <= 0) ||
                (esi.ProjectType != ProjectType.Standard && esi.ProjectType != ProjectType.Quote))
            {
                // A refusal is reported through onComplete with a count of 0 rather than thrown.
                resultMsgs.Add(projCode + " : " + RS.NOT_AN_ASSIGNMENT);
                SysAction.RunAction(onComplete, requestedCount, resultMsgs);
                return;
            }

            string resultStr = string.Empty;
            // isFromEstimate is always passed as true from here.
            bool resultVal = CreateSingleRequest(isProperty, projCode, profileCode, true, provider, allowNonAsgn, note, addressDocXml, contactDocXml, claimNumber, out resultStr, estData);
            
            resultMsgs.Add(resultStr);
            // A single item, so the count is 0 or 1.
            if (resultVal)
                requestedCount = 1;

            SysAction.RunAction(onComplete, requestedCount, resultMsgs);
        }

        // attempt project lock
        bool AttemptLock([NotNull] String profileCode, [NotNull] String projCode)
        {
            // The switch stays in place after return, and callers restore the earlier profile.
            Busi.ProfileUtils.SwitchProfile(profileCode, _state);

            Ixrerio.Interface.ITables.IXm8Tables xtable = _state.Xm8Tables;
            Ixrerio.Interface.ITables.IEstimate estInterface = xtable.Estimate;

            string[] users;
            // Locks for the current user with the Normal lock type; the users output is not read
            // here.
            bool lockSucceeded = estInterface.Lock(
                                                profileCode,
                                                projCode,
                                                Core.Interface.ITables.LockTypeEnum.Normal,
                                                _state.UserCode,
                                                out users);

            return lockSucceeded;
        }

        bool CreateSingleRequest(bool isProperty, String projCode, String profileCode, bool isFromEstimate, string provider, bool allowNonAsgn, string note, string addressDocXml, string contactDocXml, string claimNumber,
            [NotNull] out string resultStr, EstData estData)
        {
            // Records the profile active on entry (in the batch path that is already the item's
            // profile) and restores it in finally, even if the request throws.
            string startProfile = _state.ProfileCode;
            Busi.ProfileUtils.SwitchProfile(profileCode, _state);
            bool resultVal = false;
            try
            {
                // fromOnlineService is always false from here, so this path never saves the work
                // estimate.
                resultVal = CreateSingleRequest(isProperty, _state, note, addressDocXml, contactDocXml, claimNumber, estData, projCode, provider, allowNonAsgn, false, out resultStr);
            }
            finally
            {
                ProfileUtils.SwitchProfile(startProfile, _state);
            }

            return resultVal;
        }

        public static bool CreateSingleRequest(bool isProperty, Ixrerio.Interface.ITables.IXm8State state, string note, string addressDocXml, string contactDocXml, string claimNumber,
            EstData estData, string projCode, string provider, bool allowNonAsgn, bool fromOnlineService, [NotNull] out string resultStr)
        {
            // A null note becomes empty before it is copied into the referral and project notes.
            if (null == note) { note = ""; }

            resultStr = string.Empty;
            ProjInfoDoc projInfo = estData.Info;

            // QR assignments are refused before any data is gathered.
            if (projInfo.IsQRAsgn)
            {
                resultStr = projCode + " : " + RS.QR_ASSIGNMENT;
                return false;
            }

            AddressDoc liabilityAddressDoc = null;

            if (!string.IsNullOrWhiteSpace(addressDocXml))
            {
                liabilityAddressDoc = new AddressDoc();
                if (!liabilityAddressDoc.LoadFromString(addressDocXml, false /*not clean*/ ))
                    liabilityAddressDoc = null;
            }
            
            // An address XML that fails to load is dropped, and the client's "Property" address is
            // used instead, as it is when no XML is given.
            if (null == liabilityAddressDoc)
                estData.Client.Addresses.Get("Property", out liabilityAddressDoc);
            

            ContactDoc insDoc = null;

            if (!string.IsNullOrWhiteSpace(contactDocXml))
            {
                insDoc = new ContactDoc();
                if (!insDoc.LoadFromString(contactDocXml, false/*not clean*/ ))
                    insDoc = null;
            }

            // Contact fallback: the claim rep when AgentRoofMeasurement is available, otherwise
            // the estimator when RoofMsrSendToRes is available; with neither, insDoc stays null.
            if (null == insDoc)
            {
                if (state.IsAvailable(AvailableEnum.AgentRoofMeasurement))
                    insDoc = estData.Contacts.ClaimRep;
                else if (state.IsAvailable(AvailableEnum.RoofMsrSendToRes))
                    insDoc = estData.Contacts.Estimator;
            }

            // Only a null claim number is replaced, and an empty string passed in is kept; the
            // replacement is the coverage claim when SePolDataInEst is available, otherwise the
            // file number.
            if (claimNumber == null)
            {
                if (state.IsAvailable(AvailableEnum.SePolDataInEst))
                    claimNumber = estData.Adm.CoverageLossInfo.Claim;
                else
                    claimNumber = estData.Adm.FileNumber;
            }

            List<string> reasons = new List<string>();

            var table = state.Xm8Tables;

            // Applied again here because this public static method can be called directly, without
            // going through the overloads above.
            allowNonAsgn = allowNonAsgn && state.IsAvailable(AvailableEnum.RoofMsrNonAssign);

            // For the geo estimator provider, a missing transaction ID fails at once unless
            // non-assignment is allowed; the missing referral rule and the checkpoint price list
            // problems are collected together, not just the first.
            if (provider == RS.NAME_GEO_ESTIMATOR)
            {
                if (!allowNonAsgn && string.IsNullOrEmpty(estData.XNetInfo.TransactionID))
                {
                    resultStr = projCode + " : " + RS.ASSIGNMENT_TRANSACTION_ID_NOT_FOUND;
                    return false;
                }

                var cpPLCode = estData.ChkPntPLCode;
                if (!ReferralUtils.IsRoofMeasureProviderFoundInReferralRules(estData, provider))
                {
                    reasons.Add(res.NO_REFERRAL_RULES_FOR_PROVIDER_ON_EST(provider, projCode));
                }
                if (cpPLCode.Length == 0)
                    reasons.Add(RS.AUDIT_NO_CHECKPOINT_PL);
                else if (!table.PriceList.Exists(state.GetPriceListProfiles(true), cpPLCode))
                    reasons.Add(RS.CHECKPOINT_PL_NOT_FOUND(cpPLCode));
            }
            else
            {
                // Other providers use the estimate's own missing-information check on the address,
                // contact and claim number resolved above.
                reasons = EstData.GetMissingRoofMeasurementInfo(false, liabilityAddressDoc, insDoc,
                                                                    claimNumber, state);
            }



            if (reasons.Count == 0)
            {
                if (provider == RS.NAME_GEO_ESTIMATOR)
                {
                    Ixrerio.Data.PLDoc.PLDoc doc;
                    string errMsg;
                    // If the checkpoint price list or the referral filter list cannot be loaded,
                    // control falls through to the final return false with resultStr still empty.
                    if (table.PriceList.SelectDoc(estData.ChkPntPLCode, out doc, out errMsg))
                    {
                        Ixrerio.Busi.PL.PriceList chkPntPL = new Ixrerio.Busi.PL.PriceList(doc);

                        bool defaultPLUsed;
                        List<ReferralDoc> matchedReferrals = ReferralUtils.GetMatchedReferrals(
                            estData, out defaultPLUsed);
                        List<ReferralDoc> list = ReferralUtils.GetProviderReferralRules(
                                                            estData.Xm8State, matchedReferrals, provider);

                        ReferralsDoc referralList;
                        if (ReferralUtils.GetReferralFilterList(estData.Xm8Tables, false, out referralList))
                        {
                            ReferralDoc referral;
                            // Takes the first provider rule and looks that referral up by ID in
                            // the filter list so it can be edited and saved.
                            if (!referralList.Get(list[0].ID, out referral))
                            {
                                resultStr = projCode + " : Referral information could not be found.";
                                return false;
                            }

                            // The referral is set to carry the note, skip category and coverage
                            // selection, return completed work, and use the rule's Xnet address.
                            referral.Note = note;
                            referral.CategorySelect = false;
                            referral.CoverageSelect = false;
                            referral.Return = true;
                            referral.ToXNetAddress = false;
                            referral.XnetAddress = list[0].XnetAddress;

                            // The estimate's referrals, print tag filters and referral notes are
                            // replaced, so only this one referral is packaged.
                            estData.Referrals = new List<string>();
                            estData.Referrals.Add(referral.ID);

                            estData.Setting.PrintFilters.TagFilters = new Core.Data.TagFilterCollection();

                            projInfo.RoofMsrReqNotes = note;
                            projInfo.IncludeAssnNotes = false;
                            projInfo.ReturnCompletedReferral = true;

                            projInfo.ReferralNotes.RemoveAll();
                            var rfn = new ReferralNoteDoc() { ReferralID = referral.ID };

                            projInfo.ReferralNotes.Add(rfn);

                            // The edited filter list is saved before packaging, and a failed save
                            // ends the request here.
                            if (!ReferralUtils.UpdateFilters(estData.Xm8Tables, referralList))
                            {
                                resultStr = projCode + " : Unable to update Referral in the Profile Data Table";
                                return false;
                            }

                            PackageEstimate package = new PackageEstimate(estData, chkPntPL);
                            // Packages to the address taken from the rule; on success the estimate
                            // is saved as a work estimate only for online-service calls.
                            bool retValue = package.PackageReferrals(referral.XnetAddress);
                            if (retValue)
                            {
                                if (fromOnlineService)
                                {
                                    Busi.DataTransfer.XfrUtils.SaveWorkEstimate(state, estData, null, null, "", ref errMsg);
                                }

                                resultStr = projCode + " : " + RS.DATA_XFR_SUCCEEDED;
                                return true;
                            }

                            resultStr = RS.REFER_FAILED + package.ErrorMsg;
                            return false;
                        }
                    }
                }
                else
                {
                    // Non-geo providers are sent the estimate directly, and then a line is added
                    // to the project notes, built as newline, the request text, " : ", the short
                    // date, a space and the short time.
                    estData.Info.RoofMsrReqNotes = note;
                    estData.SendEstimateToRoofMeasurement(isProperty, provider, liabilityAddressDoc, insDoc,
                                                          claimNumber);

                    XWDateTime nowTime = new XWDateTime(true);
                    projInfo.Notes += "\n" + RS.GLOBAL_ROOF_MEASUREMENT_REQUEST + " : " + nowTime.ToShortDateString() + " " + nowTime.ToShortTimeString();

                    resultStr = projCode + " : " + RS.DATA_XFR_SUCCEEDED;
                    return true;
                }

            }
            else
            {
                // Each reason is followed by a comma, so reasons A and B give "P1 : <missing
                // text>(A,B,)".
                StringBuilder b = new StringBuilder();
                foreach (string reason in reasons)
                {
                    b.Append(reason + ",");
                }

                resultStr = projCode + " : " + RS.IDS_TERM_REQUIRED_DATA_MISSING + "(" + b.ToString() + ")";
                return false;
            }

            // Reached only from the geo path, when the price list or the referral filter list
            // fails to load.
            return false;
        }
    }
}
