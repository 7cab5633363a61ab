/*
 * Wraps an estimate together with a work order built from it. The constructor creates the
 * WorkOrderData and calls ResetFromEstimate(true) on it before anyone can read it.
 */
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.WorkOrder;

namespace Ixrerio.MP.WorkOrder.Model
{
    public class BlankWorkOrderModel : IModel
    {
        private EstData _estData;

        private WorkOrderData _woData;

        public EstData EstData
        {
            get { return _estData; }
        }

        public WorkOrderData WorkOrderData
        {
            get { return _woData; }
        }

        public BlankWorkOrderModel(EstData estData)
        {
            _estData = estData;

            _woData = new WorkOrderData(_estData);

            _woData.ResetFromEstimate(true);
        }
    }
}
