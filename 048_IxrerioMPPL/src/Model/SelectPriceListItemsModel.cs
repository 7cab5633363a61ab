/*
 * Lists the codes and descriptions of a price list's items in a read-only smart list so that
 * several can be picked at once. The constructor fixes the price list. InitSmartList must then be
 * called once to build the two columns, strip the editing buttons and load the rows through
 * RefreshData. SelectedItemCodes is not set here; it is filled from outside once a selection is
 * confirmed.
 */
namespace Ixrerio.MP.PL.Model
{
    using System.Collections.Generic;
    using Ixrerio.Busi.PL;
    using Ixrerio.Data.SmartListRows;
    using Ixrerio.Data.Res;
    using Core.MP.Model;
    using Core.Sys.ButtonControllers;
    using Core.Data;
    using Ixrerio.Data.PLDoc;
    using Core.Sys;

    public class SelectPriceListItemsModel : SmartListModel
    {
        public PriceList PriceList { get; private set; }

        /// <summary>
        /// The dialog presenter fills this with the chosen rows' codes on OK, and sets it to null
        /// on cancel or when the window closes without a result.
        /// </summary>
        public List<string> SelectedItemCodes { get; set; }

        public SelectPriceListItemsModel(PriceList list) 
        {
            if (list == null) {
                throw new System.ArgumentNullException("list");
            }
            PriceList = list;
        }

        public void InitSmartList()
        {
            _codeColumn = new SmartListColumn("Code", RS.EWD2_COMPONENT_CODE, typeof(string), true, false, false, true, true, true) {
                Width = 115,
            };
            ColumnsList.Add(_codeColumn);

            _descColumn = new SmartListColumn("Desc", RS.EWD2_DESCRIPTION, typeof(string), true, false, false, true, true, true) {
                Width = 320,
            };
            ColumnsList.Add(_descColumn);

            ShowGroupPanel = false;
            ShowSearchPanel = true;
            ShowComboBox = false;
            ShowButtonsPanel = true;
            OptionsButton.DropDownVisible = false;
            // Each flag is set on its own, so any other flags the base sets stay as they are.
            // View, special operations and Excel import/export have no SLFlags member; the View
            // button is removed below.
            Flags |= SmartListModel.SLFlags.SL_NO_ADD;
            Flags |= SmartListModel.SLFlags.SL_NO_DELETE;
            Flags |= SmartListModel.SLFlags.SL_NO_EDIT;
            Flags |= SmartListModel.SLFlags.SL_OK_MULTIPLE;
            SelectedKeys = null;

            List<ButtonController> buttons = new List<ButtonController>();
            buttons.Add(AddButton);
            buttons.Add(EditButton);
            buttons.Add(DeleteButton);
            buttons.Add(ViewButton);
            buttons.Add(OpenButton);
            buttons.Add(this.OptionsButton);
            // Removes Add, Edit, Delete, View, Open and Options from the button panel, so the list
            // can only be used for picking rows.
            RemoveButtons<ButtonController>(buttons);

            ButtonListDockingSide = SmartListModel.ButtonListDockSide.Bottom;

            // find all the child records, and add them to the smartlist.
            RefreshData();
        }

        private void RefreshData()
        {
            if (PriceList != null) {
                // Holding the lock on the price list object stops other code that locks the same
                // object from running while the rows are rebuilt.
                lock(PriceList) {
                    try {
                        // If clearing fails, the error is logged and the old rows stay in place
                        // with no reload.
                        ListData.Clear();
                    } catch (System.Exception e) {
                        Log.LogException(e);
                        return;
                    }
                    List<string> itemcodes = PriceList.GetCompleteItemList();
                    // Codes that are null or empty, or for which GetItem returns null, are
                    // skipped; for example, codes {"A", "", "B"} where "B" has no item yield one
                    // row.
                    foreach (string codestr in itemcodes) {
                        if (!string.IsNullOrEmpty(codestr)) {
                            ItemDoc item = PriceList.GetItem(codestr);
                            if (item != null) {
                                ListData.Add(new SelectPriceListItemsRow(codestr, item.Description));
                            }
                        }
                    }
                }
            }
        }
        private SmartListColumn _codeColumn;
        private SmartListColumn _descColumn;
    }
}
