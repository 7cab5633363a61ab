/*
 * Sends estimates to a roof measurement provider and reports one result line per estimate through
 * a callback. The list overload checks each selected item from its list data, loads the estimate
 * into a new EstData and passes it on. The single-estimate overload passes its EstData on
 * directly. The public CreateRoofMeasurementRequest switches to the estimate's profile, repeats
 * the eligibility check on the loaded document and hands off to CreateSingleRequest.
 * CreateSingleRequest resolves the address, contact and claim number, checks for missing data and
 * sends the request.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

using Core.Interface.ITables;
using Core.Sys;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Extensions.ProjDoc;

using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using AvailableEnum = Core.Interface.ITables.AvailableEnum;
using ProjectType = Ixrerio.Data.ProjDoc.ProjectType;

namespace Ixrerio.Busi
{
    public class RoofMeasurementRequest : IRoofMeasurementRequest
    {
        /// <summary>
        /// Each selected item adds exactly one line to resultList, in selection order. The success
        /// count covers only the requests that were sent, and the callback runs once, after the
        /// loop.
        /// </summary>
        public void CreateRoofMeasurementRequestsAsync(bool isProperty, IXm8State state, string provider,
            bool allowNonAsgn, string note,
            string addressDocXml, string contactDocXml, string claimNumber,
            bool isFromEstimate, ObservableCollection<EstimateSelectionItem> selectedEstimateItems,
            Action<int, ObservableCollection<string>> onComplete)
        {
            ObservableCollection<string> resultList = new ObservableCollection<string>();
            int successCount = 0;
            foreach (EstimateSelectionItem itemInfo in selectedEstimateItems)
            {
                var name = itemInfo.Name;
                var sourceEstimate = itemInfo.Profile;
                // The parameter is ANDed with the RoofMsrNonAssign availability on each pass, so
                // once it is false it stays false for the rest of the loop.
                allowNonAsgn = allowNonAsgn && state.IsAvailable(AvailableEnum.RoofMsrNonAssign);
                // Because && binds tighter than ||, an item is rejected when it has an empty XnID
                // and non-assignments are not allowed, or when its type is neither Standard nor
                // Quote. For example, a Quote with an empty XnID passes when non-assignments are
                // allowed.
                if (!allowNonAsgn && itemInfo.XnID.Length <= 0 ||
                    itemInfo.ProjectType != ProjectType.Standard && itemInfo.ProjectType != ProjectType.Quote)
                {
                    resultList.Add(name + " : " + RS.IXRERIO_NOT_AN_ASSIGNMENT);
                }
                else
                {
                    string resultStr;
                    var charEstData = new EstData(state);
                    var estimateDataAccess = state.Xm8Tables.Estimate;
                    string errMsg;
                    // The result of SelectDoc and errMsg are not examined here; the loaded
                    // document goes through the same eligibility check again in
                    // CreateRoofMeasurementRequest.
                    estimateDataAccess.SelectDoc(sourceEstimate, name, charEstData.EstimateDoc, true, out errMsg);
                    var result = CreateRoofMeasurementRequest(charEstData,
                        state, isProperty, provider, allowNonAsgn, note, addressDocXml, contactDocXml, claimNumber, out resultStr);
                    resultList.Add(resultStr);
                    if (result)
                    {
                        successCount++;
                    }
                }
            }
            SysAction.RunAction(onComplete, successCount, resultList);
        }

        /// <summary>
        /// Same callback contract for one estimate: the list has one entry and the count is 0 or 1.
        /// </summary>
        public void CreateRoofMeasurementRequestsAsync(EstData estData, IXm8State state, bool isProperty, string provider,
            bool allowNonAsgn, string note,
            string addressDocXml, string contactDocXml, string claimNumber,
            Action<int, ObservableCollection<string>> onComplete)
        {
            ObservableCollection<string> resultList = new ObservableCollection<string>();
            int successCount = 0;
            var result = CreateRoofMeasurementRequest(estData, state, isProperty, provider, allowNonAsgn, note, addressDocXml, contactDocXml,
                claimNumber, out string resultStr);
            resultList.Add(resultStr);
            if (result)
            {
                successCount = 1;
            }
            // 处理完成回调
            SysAction.RunAction(onComplete, successCount, resultList);
        }

        private bool CreateRoofMeasurementRequest(EstData estData, IXm8State state, bool isProperty, string provider, bool allowNonAsgn, string note,
                string addressDocXml, string contactDocXml, string claimNumber, out string resultStr)
        {
            // Always passes false for msrReqCN.
            return CreateRoofMeasurementRequest(estData, state, isProperty, provider, allowNonAsgn, note, addressDocXml, contactDocXml, claimNumber, false, out resultStr);
        }
        

        public bool CreateRoofMeasurementRequest(EstData estData, IXm8State state, bool isProperty, string provider, bool allowNonAsgn, string note,
                    string addressDocXml, string contactDocXml, string claimNumber, bool msrReqCN, out string resultStr)
        {
            // The caller's profile is saved first so that the finally block can restore it after
            // an early return or an exception.
            var profileCode = state.ProfileCode;
            ProfileUtils.SwitchProfile(estData.EstimateDoc.Info.ProfileCode, state);
            try
            {
                // Same eligibility rule as in the list overload, but applied to the loaded
                // document's AsgnCode and ProjType.
                allowNonAsgn = allowNonAsgn && state.IsAvailable(AvailableEnum.RoofMsrNonAssign);
                if (!allowNonAsgn && estData.EstimateDoc.Info.AsgnCode.Length <= 0 ||
                    estData.EstimateDoc.Info.ProjType != ProjectType.Standard &&
                    estData.EstimateDoc.Info.ProjType != ProjectType.Quote)
                {
                    // The rejection line is keyed by ProjCode, while the list overload uses the
                    // item name.
                    resultStr = estData.EstimateDoc.Info.ProjCode + " : " + RS.IXRERIO_NOT_AN_ASSIGNMENT;
                    return false;
                }
                return CreateSingleRequest(estData, state, isProperty, note, addressDocXml, contactDocXml, claimNumber, provider, msrReqCN, out resultStr);
            }
            finally
            {
                ProfileUtils.SwitchProfile(profileCode, state);
            }
        }

        private static bool CreateSingleRequest(EstData estData, IXm8State state, bool isProperty, string note,
                string addressDocXml, string contactDocXml, string claimNumber, string provider, bool msrReqCN,
                out string resultStr)
        {
            if (note == null)
            {
                note = "";
            }

            var info = estData.EstimateDoc.Info;
            var projCode = info.ProjCode;
            // QR assignments are refused before any address or contact is resolved.
            if (info.IsQRAsgn())
            {
                resultStr = projCode + " : " + RS.QR_ASSIGNMENT;
                return false;
            }
            AddressDoc addressDoc = null;
            // Supplied XML wins. Blank XML, or XML that fails to load, falls back to the client's
            // "Property" address.
            if (!string.IsNullOrWhiteSpace(addressDocXml))
            {
                addressDoc = new AddressDoc();
                if (!addressDoc.LoadFromString(addressDocXml, false))
                {
                    addressDoc = null;
                }
            }
            if (addressDoc == null)
            {
                estData.EstimateDoc.Contacts.Client.Addresses.Get("Property", out addressDoc);
            }
            ContactDoc contactDoc = null;
            if (!string.IsNullOrWhiteSpace(contactDocXml))
            {
                contactDoc = new ContactDoc();
                if (!contactDoc.LoadFromString(contactDocXml, false))
                {
                    contactDoc = null;
                }
            }
            // With no usable contact XML, the claim rep is used when AgentRoofMeasurement is
            // available, otherwise the estimator when RoofMsrSendToRes is available; otherwise
            // contactDoc stays null for the missing-data check.
            if (contactDoc == null)
            {
                if (state.IsAvailable(AvailableEnum.AgentRoofMeasurement))
                {
                    contactDoc = estData.EstimateDoc.Contacts.ClaimRep;
                }
                else if (state.IsAvailable(AvailableEnum.RoofMsrSendToRes))
                {
                    contactDoc = estData.EstimateDoc.Contacts.Estimator;
                }
            }
            // Only null triggers the fallback, so an empty string is kept as given. The claim
            // comes from coverage loss info when SePolDataInEst is available, otherwise from the
            // file number.
            if (claimNumber == null)
            {
                if (state.IsAvailable(AvailableEnum.SePolDataInEst))
                {
                    claimNumber = estData.EstimateDoc.Adm.CoverageLossInfo.Claim;
                }
                else
                {
                    claimNumber = estData.EstimateDoc.Adm.FileNumber;
                }
            }
            var missingDataStringList = EstData.GetMissingRoofMeasurementInfo(false, addressDoc, contactDoc, claimNumber, state);
            if (missingDataStringList.Count == 0)
            {
                // The note is stored on the estimate before sending, so it stays set even when the
                // send fails.
                info.RoofMsrReqNotes = note;
                if (estData.SendEstimateToRoofMeasurement(isProperty, provider, addressDoc, contactDoc, claimNumber, msrReqCN, out string errStr, out string providerName))
                {
                    // Only on success is a request line appended to the estimate notes, stamped
                    // with the date and time of an XWDateTime created here.
                    XWDateTime now = new XWDateTime(true);
                    info.Notes += "\n" + RS.GLOBAL_ROOF_MEASUREMENT_REQUEST + " : " + now.ToShortDateString() + " " +
                                   now.ToShortTimeString();
                    resultStr = projCode + " : " + RS.DATA_XFR_SUCCEEDED;
                    return true;
                }
                else
                {
                    // The provider name returned by the send call goes into the failure message.
                    resultStr = projCode + " : " + RS.FAILED_TO_SEND_ESTIMATE_FOR_ROOF_MEASUREMENT(providerName);

                    return false;
                }
            }
            else
            {
                var missingData = "";
                // Each missing entry is followed by a comma; for example, entries "A" and "B"
                // produce "(A,B,)" after the message.
                missingData = missingDataStringList.Aggregate(missingData,
                    (current,
                        s) => current + s + ",");
                resultStr = projCode + " : " + RS.IDS_TERM_REQUIRED_DATA_MISSING + "(" +
                            missingData + ")";
                return false;
            }
        }
    }
}
