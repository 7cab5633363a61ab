/*
 * Three views whose status can change; WorkOrder is zero, the default.
 */
namespace Ixrerio.MP.EWD.Presenter
{
    public enum ChangeStatusViews
    {
        WorkOrder,
        PaymentTracker,
        UnderwritingChecklist
    }
}
