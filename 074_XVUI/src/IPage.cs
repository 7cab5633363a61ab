/*
 * Contract for a page that loads, validates, saves, focuses and clears its own data.
 */
using Core.Busi;

namespace XV.UI {
    public interface IPage
    {
        void LoadData();
        PageErrorInfo ValidatePage();
        void SaveData(bool clearPicklists);
        void SetFocus();
        void ClearData();
    }
}
