using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;

using Jalterel.Core.Project;
using Ixrerio.Interface.ITables;

namespace Shared.Xm8Operations
{
    public class Xm8EstDataOperations : global::Xm8Operations.IXm8EstDataOperations
    {
        private EstData _estData;
        public Xm8EstDataOperations(EstData estData)
        {
            _estData = estData;
        }

        public PrmDoc PrmDoc => _estData.EstimateDoc.Prm;

        public void ProjectAuditTrail(AuditType auditType, string note)
        {
            // The three extra audit fields are always passed as empty strings.
            _estData.ProjectAuditTrail(auditType, note, "", "", "");
        }

#if false // No caller; EDPL here holds no GetXOAdminProfileDepreciationDefaultsAsync.
        public void SetDefaultDepreciationValues()
        {
            var xm8State = _estData.Xm8State;
            var estimateDoc = _estData.EstimateDoc;
            var depreciationDefaultsDoc = new DepreciationDefaultsDoc();
            // The defaults arrive in the callback, which only sets a local variable; nothing is
            // written to the estimate here.
            EDPL.GetXOAdminProfileDepreciationDefaultsAsync(xm8State, pp =>
           {
               depreciationDefaultsDoc = pp;
           });
        }
#endif
    }
}
