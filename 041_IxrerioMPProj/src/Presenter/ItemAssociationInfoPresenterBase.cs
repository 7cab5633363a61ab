/*
 * Base presenter for an item-association panel. Subclasses supply two row collections
 * (code-upgrade items and less-associated items) and an RCV total, and this class fills two
 * SmartListPresenters with the same read-only column layout. The two-argument Initialized gathers
 * the data, sets ShowCodeUpgradeItems and RCVTotal, and configures both lists. It then raises
 * EventSetInitialStates, so handlers see the lists already filled. BuildItemInfoRows is the shared
 * helper that turns ItemInfo objects into ItemInfoRow rows, translating codes to display text when
 * a translator is given.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Core.Data;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Data.Res;
using Ixrerio.MP.Proj.Model;

namespace Ixrerio.MP.Proj.Presenter
{
    public abstract class ItemAssociationInfoPresenterBase : Presenter<ItemAssociationInfoModelBase>
    {
        protected ItemAssociationInfoPresenterBase(ItemAssociationInfoModelBase model) : base(model)
        {
        }

        public delegate void DelegateSetStates();
        public DelegateSetStates EventSetInitialStates { get; set; }

        /// <summary>
        /// The parameterless override only passes EventSetInitialStates to TestEventList; the lists
        /// are set up only through the overload that takes the two SmartListPresenters.
        /// </summary>
        public override void Initialized()
        {
            TestEventList(EventSetInitialStates);
        }

        /// <summary>
        /// EventSetInitialStates is invoked directly at the end, so it must be assigned before this
        /// overload is called.
        /// </summary>
        public void Initialized(SmartListPresenter slCodeUpgradePresenter, SmartListPresenter slLessAssocItemsPresenter)
        {
            TestEvents();
            SetupSmartLists(slCodeUpgradePresenter, slLessAssocItemsPresenter);
            EventSetInitialStates();
        }


        public double RCVTotal
        {
            get { return _model.RCVTotal; }
            set { _model.RCVTotal = value; }
        }

        public bool ShowCodeUpgradeItems
        {
            get { return _model.ShowCodeUpgradeItems; }
            set { _model.ShowCodeUpgradeItems = value; }
        }

        private void TestEvents()
        {
        }

        private void SetupSmartLists(SmartListPresenter slCodeUpgradePresenter, SmartListPresenter slLessAssocItemsPresenter)
        {
            ObservableCollection<object> codeUpgradeListData, lessAssocItemsListData;
            double total;
            GetUpgradeAndLessAssocListData(out codeUpgradeListData, out lessAssocItemsListData, out total);

            // The panel is shown when either list has at least one row; for example, zero upgrade
            // rows and two less-associated rows still give true.
            ShowCodeUpgradeItems = codeUpgradeListData.Count > 0 || lessAssocItemsListData.Count > 0;
            RCVTotal = total;

            CreateColumnsAndSettings(slCodeUpgradePresenter, codeUpgradeListData);
            CreateColumnsAndSettings(slLessAssocItemsPresenter, lessAssocItemsListData);
        }

        /// <summary>
        /// Implementations must assign all three outputs. The ED and PT subclasses return empty
        /// collections and a total of 0 when they find nothing to show.
        /// </summary>
        protected abstract void GetUpgradeAndLessAssocListData(out ObservableCollection<object> codeUpgradeListData, out ObservableCollection<object> lessAssocItemsListData, out double rcvTotal);

        /// <summary>
        /// Adds five columns bound by name to Cat, Sel, Act, Description and RCV, with fixed widths
        /// summing to 615 (40+75+75+355+70). It then hides the group, buttons, search and combo
        /// panels, turns off the Delete key, and loads the rows.
        /// </summary>
        private void CreateColumnsAndSettings(SmartListPresenter slPresenter, ObservableCollection<object> listData)
        {
            SmartListColumn category = new SmartListColumn("Cat", RS.CH_CAT, typeof(string), true, false, false, true, true, true);
            category.Width = 40;
            slPresenter.ColumnsList.Add(category);

            SmartListColumn selection = new SmartListColumn("Sel", RS.CH_SEL, typeof(string), true, false, false, true, true, true);
            selection.Width = 75;
            slPresenter.ColumnsList.Add(selection);

            SmartListColumn activity = new SmartListColumn("Act", RS.PLC_CH_ACT, typeof(string), true, false, false, true, true, true);
            activity.Width = 75;
            slPresenter.ColumnsList.Add(activity);

            SmartListColumn description = new SmartListColumn("Description", RS.IXRERIO_DESC, typeof(string), true, false, false, true, true, true);
            description.Width = 355;
            slPresenter.ColumnsList.Add(description);

            SmartListColumn rcv = new SmartListColumn("RCV", RS.REP_UI_PROP_RCV, typeof(string), true, false, false, true, true, true);
            rcv.Width = 70;
            slPresenter.ColumnsList.Add(rcv);

            slPresenter.ShowGroupPanel = false;
            slPresenter.ShowButtonsPanel = false;
            slPresenter.ShowSearchPanel = false;
            slPresenter.ShowComboBox = false;
            slPresenter.DeleteKeyEnabled = false;

            //Disable Duplicate, Cut, Copy, Paste menus
            DisableMenuItem(slPresenter.FindContextMenu(SmartListModel.DUPLICATE_MENU));
            DisableMenuItem(slPresenter.FindContextMenu(SmartListModel.CUT_MENU));
            DisableMenuItem(slPresenter.FindContextMenu(SmartListModel.COPY_MENU));
            DisableMenuItem(slPresenter.FindContextMenu(SmartListModel.PASTE_MENU));

            // OfType keeps only elements that are SmartListRow, so any other object in listData is
            // dropped from the list without an error.
            slPresenter.SetListData(listData.OfType<SmartListRow>());
        }

        /// <summary>
        /// A null argument is tolerated, so a list that lacks one of the four context menus is
        /// still configured.
        /// </summary>
        private void DisableMenuItem(ContextMenuController menuItem)
        {
            if (menuItem != null)
                menuItem.IsEnabled = false;
        }

        /// <summary>
        /// Entries that are not ItemInfo are skipped. With a translator, a new ItemInfo is built
        /// that carries display forms of Cat, Sel, Act and the description while keeping the
        /// original ID and RCV. Without a translator, the original ItemInfo is wrapped unchanged.
        /// </summary>
        protected ObservableCollection<object> BuildItemInfoRows(Core.Interface.ITables.Translator translator, ObservableCollection<object> itemInfos)
        {
            ObservableCollection<object> theRows = new ObservableCollection<object>();
            foreach (object obj in itemInfos)
            {
                var itemInfo = obj as ItemInfo;
                if (itemInfo != null)
                {
                    if (translator != null)
                    {
                        string theCat = itemInfo.Cat;
                        string theSel = itemInfo.Sel;
                        string theAct = itemInfo.Act;

                        string catDisp = translator.CatCodeToDisplay(theCat);
                        string selDisp = translator.SelCodeToDisplay(theCat, theSel);
                        string actDisp = translator.ActCodeToDisplay(theAct);
                        // The description is translated using the raw Cat and Sel codes, not their
                        // display forms.
                        string itemDescription = translator.ItemDescToDisplay(theCat, theSel, itemInfo.Description);

                        var newTranslatedInfo = new ItemInfo(itemInfo.ID, catDisp, selDisp, actDisp, itemDescription, itemInfo.RCVAsDouble);

                        theRows.Add(new ItemInfoRow(newTranslatedInfo));
                    }
                    else
                    {
                        theRows.Add(new ItemInfoRow(itemInfo));
                    }
                }
            }
            return theRows;
        }

    }
}
