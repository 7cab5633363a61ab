/*
 * Contract for a work order page: an activity flag, a write-only data hand-off, validation with or
 * without failure detail, saving and reloading.
 */
using System.Windows.Forms;
using Ixrerio.Busi.WorkOrder;

namespace Ixrerio.UI.WorkOrder
{
    public interface IWorkOrderPage
    {
        bool Active { get; set; }
        WorkOrderData Data { set; }
        bool ValidatePage(out string message, out Control invalidControl);
        bool ValidatePage();
        void SaveData();
        void ReloadData();
    }
}
