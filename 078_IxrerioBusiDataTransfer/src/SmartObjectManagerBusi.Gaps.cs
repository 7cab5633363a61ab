// Written for the build from their callers: two helpers of SmartObjectManagerBusi that its handlers call and
// that no file of any version declares. LoadDoc (DoSollaTroorationUpdate, DoPackOutInventoryImport) loads the
// smart object's attached file into the document it is given, as the other handlers load theirs, and appends
// the document's error to reason when it cannot; GetUpdateData (DoRoofMeasurementResponse, DoCustomItemUpdate:
// "Get current data from 001 file", null when it cannot) reads the estimate document of the "001" file.
using Core.Busi.SmartObjects;
using Core.Sys;
using Ixrerio.Data.ProjDoc;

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
    }
}
