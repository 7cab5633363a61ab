/*
 * Drives a dialog that shows the definition graphic and description of one TransferItemDoc.
 * Initialized runs DetermineItemType and stores its result in InitializedAndReadyToOpen. Items of
 * type Item must have a price list, must fill from it unless they come from a component, and must
 * have a matching activity; those that pass get their title, image and description from
 * PrepareItemInformationWindow. Notes, images and sound clips are rejected, and each failed check
 * raises EventInitializationFailure with a message and returns false. Any other type returns true
 * without preparing anything. Several setters call OnChange so bound views refresh, and the image
 * may arrive later from an asynchronous load guarded by LoadingImage.
 */
using System;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Proj.Model;
using RS = Ixrerio.Data.Res.RS;

namespace Ixrerio.MP.Proj.Presenter
{
    public class ItemDefGraphicFormPresenter : Core.Sys.PresenterDialog<ItemDefGraphicFormModel>
    {
        public ItemDefGraphicFormPresenter(ItemDefGraphicFormModel model) : base(model) { }

        public Action<string> EventShowPrint { get; set; }
        public Action<string> EventInitializationFailure { get; set; }

        public override void Initialized()
        {
            TestEvents();
            InitializedAndReadyToOpen = this.DetermineItemType();
        }

        /// <summary>
        /// Holds DetermineItemType's result as computed during Initialized.
        /// </summary>
        public bool InitializedAndReadyToOpen { get; private set;}

        public bool ShowItemInformationWindow
        {
            get { return _model.ShowItemInformationWindow; }
            set { _model.ShowItemInformationWindow = value; }
        }

        public EDPL EdPL
        {
            get { return _model.EdPL; }
            set { _model.EdPL = value; }
        }

        public TransferItemDoc TrItem
        {
            get { return _model.TrItem; }
            set { _model.TrItem = value; }
        }

        public string WindowTitle
        {
            get { return _model.WindowTitle; }
            set
            {
                _model.WindowTitle = value;
                OnChange("WindowTitle");
            }
        }

        public byte[] ItemImage
        {
            get { return _model.ItemImage; }
            set
            {
                _model.ItemImage = value;
                OnChange("ItemImage");
            }
        }

        public string ItemDescription
        {
            get { return _model.ItemDescription; }
            set
            {
                _model.ItemDescription = value;
                OnChange("ItemDescription");
            }
        }

        public string CurrentAct
        {
            get { return _model.CurrentAct; }
            set { _model.CurrentAct = value; }
        }

        public Core.Interface.ITables.ICoreState CoreState
        {
            get { return _model.CoreState; }
            set { _model.CoreState = value; }
        }

        private void TestEvents()
        {
        }

        private void CloseForm(bool accept)
        {
            _model.DialogAccepted = accept;
            // This dialog closes through CloseWindow rather than a close event, after recording
            // acceptance on the model.
            this.CloseWindow();
        }

        public void CloseButtonPressed()
        {
            CloseForm(true);
        }

        public void PrintButtonPressed()
        {
            EventShowPrint.RunAction(string.Empty);
        }

        public bool LoadingImage
        {
            get { return _model.LoadingImage; }
            set 
            { 
                _model.LoadingImage = value;
                OnChange("LoadingImage");
            }
        }

        public bool Printing
        {
            get { return _model.Printing; }
            set 
            { 
                _model.Printing = value;
                OnChange("Printing");
            }
        }

        private void InitializationFailure(string message)
        {
            EventInitializationFailure.RunAction(message);
        }

        private bool DetermineItemType()
        {
            var item = TrItem;
            if (item.Type == Jalterel.Core.Project.TransferItemType.Item)
            {
                string errorString = RS.EWD2_TERM_ILLUSTRATION_NOT_AVAIL;
                // A null EdPL, or an empty PriceList in its parameters, fails with the
                // not-available message.
                if (EdPL == null || EdPL.ED.Prm.PriceList.Length == 0)
                {
                    this.InitializationFailure(errorString);
                    return false;
                }

                // Items from a component skip the price-list fill. All others must get Success
                // from GetFromPriceList, with PLItem flags and labor efficiencies not applied.
                if (!item.FromComponent &&
                    item.GetFromPriceList(EdPL.PL, item.Cat, item.Sel, item.Act, ItemFlags.PLItem /* 091 has no Recalc; the full price-list item fill */, Ixrerio.Data.LaborEfficienciesType.DontApply)
                    != ErrorStatus.Success)
                {
                    this.InitializationFailure(errorString);
                    return false;
                }

                string act = item.Act;
                // An activity code of "&" is looked up as "+" first and then as "-"; any other
                // code must exist exactly as given. Example: "&" with only a "-" activity passes,
                // while "&" with neither fails.
                bool isAmpersand = (act == "&");
                if (isAmpersand) act = "+";
                var activities = item.ItemActivities;
                TransferItemActivityDoc activity;
                if (!activities.Get(act, out activity))
                {
                    if (isAmpersand)
                    {
                        act = "-";
                        if (!activities.Get(act, out activity))
                        {
                            this.InitializationFailure(errorString);
                            return false;
                        }
                    }
                    else
                    {
                        this.InitializationFailure(errorString);
                        return false;
                    }
                }
                // ShowItemInformationWindow is set before the window is prepared, and the method
                // returns true even if preparation stops early.
                this.ShowItemInformationWindow = true;

                this.PrepareItemInformationWindow();
            }
            else if (item.Type == Jalterel.Core.Project.TransferItemType.Note)
            {
                InitializationFailure(RS.EWD2_ITEM_IS_A_NOTE);
                return false;
            }
            else if (item.Type == Jalterel.Core.Project.TransferItemType.Image)
            {
                InitializationFailure(RS.EWD2_ITEM_IS_AN_IMAGE);
                return false;
            }
            else if (item.Type == Jalterel.Core.Project.TransferItemType.Sound)
            {
                InitializationFailure(RS.EWD2_ITEM_IS_A_SOUND_CLIP);
                return false;
            }

            return true;
        }

        public ItemAssociationInfoPresenterED GetItemAssociationInfoModel()
        {
            // Each call builds a new ED presenter and model from this dialog's core state, EdPL
            // and transfer item.
            return new ItemAssociationInfoPresenterED(new ItemAssociationInfoModelED(CoreState, this.EdPL, this.TrItem));
        }

        private void PrepareItemInformationWindow()
        {
            string act = TrItem.Act;
            // An image already on the model is kept. A custom graphic name is loaded synchronously
            // from the price list's custom graphics; otherwise the definition graphic is fetched
            // asynchronously and assigned in the callback, which raises OnChange at that point.
            if (ItemImage == null)
            {
                if (!string.IsNullOrEmpty(TrItem.CustomGraphic))
                    ItemImage = EdPL.PL.PLDoc.PLInfo.CustomGraphics.GetCustomGraphic(TrItem.CustomGraphic).Image;
                else
                    GetImageAsync(TrItem.DefinitionGraphic, (image) => { ItemImage = image; });
            }
            CurrentAct = act;

            #region Window header stuff
            string theCat = TrItem.Cat;
            string theSel = TrItem.Sel;
            Translator translate = EdPL.Translator;

            string catDisp = translate.CatCodeToDisplay(theCat);
            string selDisp = translate.SelCodeToDisplay(theCat, theSel);
            string actDisp = translate.ActCodeToDisplay(act);

            WindowTitle = RS.EWD2_ITEM_INFO(Core.Data.Item.BuildCode(catDisp, selDisp), actDisp);
            #endregion

            TransferItemActivityDoc activity;
            // For "&" the "+" activity is tried, then the first activity. The activity found only
            // decides whether the description is filled; if none is found, ItemDescription stays
            // unchanged while the title and image are already set.
            if (act == "&")
            {
                if (!TrItem.ItemActivities.Get("+", out activity))
                {
                    if (!TrItem.ItemActivities.GetFirst(out activity))
                    {
                        return;
                    }
                }
            }
            else
            {
                if (!TrItem.ItemActivities.Get(act, out activity))
                {
                    return;
                }
            }

            string definition = TrItem.GetItemDefinition(translate);
            // Each "\n" becomes "\r\n" so the definition breaks lines in controls that expect
            // Windows line endings.
            ItemDescription = definition.Replace("\n", "\r\n");
        }

        /// <summary>
        /// Returns at once while a load is in progress, so a second request made during loading is
        /// dropped and its callback never runs. LoadingImage is cleared in the completion callback,
        /// before onComplete is called.
        /// </summary>
        private void GetImageAsync(string imgName, Action<byte[]> onComplete)
        {
            if (LoadingImage)
                return;

            LoadingImage = true;

            GraphicsInfo.TypeEnum type = GraphicsInfo.TypeEnum.DEFINITION;

            // The name XCONT, or an empty name on a Contents coverage item, selects TASK_IN_IRG
            // graphics instead of DEFINITION.
            if (imgName == "XCONT" || (string.Empty == imgName && TrItem.CoverageBaseType == Ixrerio.Data.CovBaseType.Contents))
                type = GraphicsInfo.TypeEnum.TASK_IN_IRG;

            GraphicsInfo.GetGraphicOrDefaultAsync(EdPL.ED.Xm8Tables, type, imgName, imageBytes =>
            {
                LoadingImage = false;
                onComplete.RunAction(imageBytes);
            });
        }
    }
}
