/*
 * Base for work order models. It takes State from the work order's connected estimate, so derived
 * constructors can use both State and Data.
 */
using Core.Sys;
using Ixrerio.Busi.WorkOrder;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.WorkOrder.Model
{
    public abstract class WorkOrderDataModel : IModel
    {
        protected WorkOrderDataModel(WorkOrderData data)
        {
            State = data.ConnectedEDPL.ED.Xm8State;
            Data = data;
        }

        public WorkOrderData Data { get; set; }

        public IXm8State State { get; set; }
    }
}
