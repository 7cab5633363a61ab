// Written for the build from their callers: two helpers of SmartObjectManagerBusi that its handlers call and
// that no file of any version declares. LoadDoc (DoSollaTroorationUpdate, DoPackOutInventoryImport) loads the
// smart object's attached file into the document it is given, as the other handlers load theirs, and appends
// the document's error to reason when it cannot; GetUpdateData (DoRoofMeasurementResponse, DoCustomItemUpdate:
// "Get current data from 001 file", null when it cannot) reads the estimate document of the "001" file.
// GetUpdateEstimateData (the update handlers of .3, .7, .8 and .9) finds the estimate a package updates, as
// DoXactInfoEstimateUpdate and DoCustomFileUpdate do in place: Failed stops the package with a reason, Done
// means the user chose to drop the package (no estimate, or it is in use), Succeeded gives the loaded EstData;
// isLocked says whether it took the lock the callers release.
// DoSystemSetupUpdate and DoIOSInventoryUpdate (ImportSmartObject's SystemSetup and IOSInventoryRequestUpdate cases):
// no part holds what a system setup package carries or how it applies, and the iOS inventory importer (172's
// IOSInventoryImporter) is out of 172's build, so both refuse the package with the "application does not handle
// this type" reason the dispatcher gives for types it does not know.
using Core.Busi.SmartObjects;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi.DataTransfer
{
    public partial class SmartObjectManagerBusi
    {
        private static bool LoadDoc([NotNull] XactDoc doc, [NotNull] AttachedFile af, [CanBeNull] ref string reason)
        {
            if (doc.Load(af.GetContent(), true))
                return true;
            reason = AppendReason(reason, doc.LastErrorMsg);
            return false;
        }

        [CanBeNull]
        private static EstimateDoc GetUpdateData([NotNull] SmartObject smartObj)
        {
            AttachedFile af = smartObj.Files["001"];
            if (af == null)
                return null;
            EstimateDoc doc = new EstimateDoc();
            return doc.Load(af.GetContent(), true) ? doc : null;
        }

        private GetUpdateEstimateDataEnum GetUpdateEstimateData([NotNull] SmartObject smartObj, [NotNull] string restoreType, bool lockEstimate,
            out bool isLocked, [CanBeNull] out EstData estData, [CanBeNull] out EstimateRecord estRecord, [CanBeNull] ref string reason)
        {
            return GetUpdateEstimateData(smartObj, restoreType, lockEstimate, false, out isLocked, out estData, out estRecord, ref reason);
        }

        // fullEstimate: no caller passes true and nothing in the tree says what it changes, so it changes nothing here.
        private GetUpdateEstimateDataEnum GetUpdateEstimateData([NotNull] SmartObject smartObj, [NotNull] string restoreType, bool lockEstimate,
            bool fullEstimate, out bool isLocked, [CanBeNull] out EstData estData, [CanBeNull] out EstimateRecord estRecord, [CanBeNull] ref string reason)
        {
            isLocked = false;
            estData = null;
            string xnid = smartObj.Properties.GetValue(PropertyID.XactnetID);
            string xnid2 = smartObj.Properties.GetValue(PropertyID.XactnetID2);
            string claim = smartObj.Properties.GetValue(PropertyID.ClaimNum);
            bool isQr = smartObj.Properties.HasValue(PropertyID.Xm8Details, "QR");
            if (!XfrUtils.GetRecordByXnIDOrClaim(_xm8State, xnid, xnid2, claim, isQr, out estRecord) ||
                estRecord == null || estRecord.Name == null)
            {
                smartObj.Properties.SetValue(PropertyID.AutomaticUpdateError, "Yes", true);
                if (AskQuestion(RS.ASGN_NOT_FOUND_ON_UPDATE_SMART_OBJ + " \n" + RS.DELETE_UPDATE_SMART_OBJ(restoreType), false) == ApplicationData.BoolEnum.Yes)
                    return GetUpdateEstimateDataEnum.Done;
                reason = AppendReason(reason, RS.COULD_NOT_FIND_PROJECT_XACTNET(xnid));
                return GetUpdateEstimateDataEnum.Failed;
            }

            IEstimate estimate = _xm8State.Xm8Tables.Estimate;
            if (lockEstimate)
            {
                string[] lockedBy;
                if (!estimate.Lock(estRecord.Profile, estRecord.Name, LockTypeEnum.Unknown, null, out lockedBy))
                {
                    smartObj.Properties.SetValue(PropertyID.AutomaticUpdateError, "Yes", true);
                    if (AskQuestion(RS.SMOBJ_MGR_TRG_EST_IN_USE(estRecord.Name) + " \n" + RS.DELETE_UPDATE_SMART_OBJ(restoreType), false) == ApplicationData.BoolEnum.Yes)
                        return GetUpdateEstimateDataEnum.Done;
                    reason = AppendReason(reason, RS.DATATRANSFER_CANT_COPY_PROJECT(estRecord.Name, lockedBy[0] ?? "<null>"));
                    return GetUpdateEstimateDataEnum.Failed;
                }
                isLocked = true;
            }

            estData = new EstData(_xm8State);
            string junk;
            if (!estimate.SelectDoc(estRecord.Profile, estRecord.Name, estData, true, out junk))
            {
                reason = AppendReason(reason, string.Format("Could not get estimate {0}. Reason: '{1}'", estRecord.Name, junk));
                return GetUpdateEstimateDataEnum.Failed;
            }
            return GetUpdateEstimateDataEnum.Succeeded;
        }

        private bool DoSystemSetupUpdate([NotNull] SmartObject smartObj, [CanBeNull] ref string reason)
        {
            reason = AppendReason(reason, RS.APPLICATION_DOESNT_HANDLE_SMARTOBJECT_TYPE(smartObj.DestinationApplication ?? "<null>", smartObj.TypeString ?? "<null>"));
            return false;
        }

        private bool DoIOSInventoryUpdate([NotNull] SmartObject smartObj, [CanBeNull] ref string reason)
        {
            reason = AppendReason(reason, RS.APPLICATION_DOESNT_HANDLE_SMARTOBJECT_TYPE(smartObj.DestinationApplication ?? "<null>", smartObj.TypeString ?? "<null>"));
            return false;
        }
    }
}
