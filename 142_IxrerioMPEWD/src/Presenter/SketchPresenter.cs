using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Threading;
using Core.Busi.SmartObjects;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using static Core.MP.Model.SmartListModel;
using Core.Sys;
using Sketch.Interface;
using global::Sketch.CoreInterface;
using Ixrerio.Busi;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Model.Macro;
using Ixrerio.MP.EWD.Model.Search;
using Ixrerio.MP.EWD.Presenter.Macro;
using Ixrerio.MP.EWD.ViewModel.Search;
using Ixrerio.MP.GlobalChanges.Presenter;
using Ixrerio.MP.Proj.Model.UI;
using Ixrerio.MP.Proj.Presenter.Preferences.Sketch.Construction;
using Ixrerio.MP.Proj.Presenter.UI;

namespace Ixrerio.MP.EWD.Presenter
{
    public class SketchPresenter : Presenter<SketchModel>, IEstimateWriterTab
    {
        private const int NUM_RECENT_MACROS = 10;
        #region Members/Props

        public bool SymbolsFlagOn { get; set; }

        public string ThumbView
        {
            get { return RS.THUMB_VIEW; }
        }

        public string CurrentPriceList { get; set; }
        public string CurrentPricelistFilter { get; set; }

        [NotNull]
        public Dispatcher Dispatcher { get; private set; }

        [CanBeNull]
        public SearchPadViewModel SearchPadViewModel { get; private set; }

        [CanBeNull]
        public SketchPhotosPresenter PhotosPresenter { get; private set; }

        [CanBeNull]
        public SketchSymbolsPresenter SymbolsPresenter { get; private set; }

        public bool ThumbViewChecked { get; set; }

        [CanBeNull]
        public QuickEntryPresenter QuickEntryPresenter { get; set; }

        public LinPadDlgPresenter LinPadDialogPresenter { get; set; }

        [CanBeNull]
        private StaircasePropertyRefWinPresenter _stairRefWinPresenter;
        /// <summary>
        /// Created on first access from the model's staircase reference model, then reused.
        /// </summary>
        [NotNull]
        public StaircasePropertyRefWinPresenter StairRefWinPresenter
        {
            get
            {
                if (_stairRefWinPresenter == null)
                {
                    _stairRefWinPresenter = new StaircasePropertyRefWinPresenter(_model.StairRefWinModel);
                }
                return _stairRefWinPresenter;
            }
        }

        public QuickEntryModel QuickEntryModel
        {
            get { return _model.QuickEntryModel; }
        }

        public MacroSLDialogPresenter MacroPresenter { get; set; }

        public ByteConverterDelegate FixGoogleImageBytes { get; set; }

        [NotNull]
        public EDPL EDPL
        {
            get { return _model.EDPL; }
        }

        [NotNull]
        public EstData EstData
        {
            get { return EDPL.ED; }
        }

        [NotNull]
        public IDocument Doc
        {
            get { return _model.Doc; }
        }

        [NotNull]
        public ISketchWorkspace Workspace
        {
            get { return _model.EDPL.ED.SketchHost.Workspace; }
        }

        private MacroHelper _macroHelper;
        /// <summary>
        /// Created on first use. Each callback forwards to this presenter's matching field at call
        /// time, so handlers assigned later still receive the calls.
        /// </summary>
        [NotNull]
        public MacroHelper MacroHelper
        {
            get
            {
                if (_macroHelper == null)
                {
                    _macroHelper = new MacroHelper(_model.EDPL)
                    {
                        OnMacroRetrieve = obj => { if (OnMacroRetrieve != null) OnMacroRetrieve(obj); },
                        OnMacroSave = obj => { if (OnMacroSave != null) OnMacroSave(obj); },
                        OnShowPlAskUser = obj => { if (OnShowPlAskUser != null) OnShowPlAskUser(obj); },
                        ShowLinDupView = obj => { if (ShowLinDupView != null) ShowLinDupView(obj); },
                        ShowWarning = (str, obj) => { if (ShowWarning != null) ShowWarning(str, obj); },
                        ShowVariationSL = obj => { if (ShowVariationSL != null) ShowVariationSL(obj); },
                        MacrosFinished = RefreshItemList
                    };
                    _macroHelper.RefreshMacroList += RefreshMacroList;
                }
                return _macroHelper;
            }
        }

        public EDPL EstDataPriceList
        {
            get { return _model.EDPL; }
        }

        /// <summary>
        /// Hiding a pane also forces it pinned, so it does not return unpinned when shown again.
        /// Layout update and refocus run before the change notification.
        /// </summary>
        public bool IsPhotosPaneVisible
        {
            get
            {
                return _model.IsPhotosPaneVisible;
            }
            set
            {
                _model.IsPhotosPaneVisible = value;
                UpdateAfterPaneVisibilityChanged();
                if (value == false && !IsPhotosPanePinned)
                    IsPhotosPanePinned = true;

                OnChange("IsPhotosPaneVisible");
            }
        }

        public bool IsSymbolsPaneVisible
        {
            get
            {
                return _model.IsSymbolsPaneVisible;
            }
            set
            {
                _model.IsSymbolsPaneVisible = value;
                UpdateAfterPaneVisibilityChanged();
                if (value == false && !IsSymbolsPanePinned)
                    IsSymbolsPanePinned = true;

                OnChange("IsSymbolsPaneVisible");
            }
        }

        public bool IsSearchPaneVisible
        {
            get
            {
                return _model.IsSearchPaneVisible;
            }
            set
            {
                _model.IsSearchPaneVisible = value;
                UpdateAfterPaneVisibilityChanged();
                if (value == false && !IsSearchPanePinned)
                    IsSearchPanePinned = true;

                OnChange("IsSearchPaneVisible");
            }
        }

        public bool IsSummary
        {
            get { return QuickEntryModel.LineItemData.IsSummary; }
        }

        public bool IsItemPaneVisible
        {
            get { return _model.IsItemPaneVisible; }
            set
            {
                _model.IsItemPaneVisible = value;
                UpdateAfterPaneVisibilityChanged();
                if (value == false && !IsItemPanePinned)
                    IsItemPanePinned = true;

                OnChange("IsItemPaneVisible");
            }
        }

        public bool IsSearchPaneSelected
        {
            get { return _model.IsSearchPaneSelected; }
            set
            {
                _model.IsSearchPaneSelected = value;
                OnChange("IsSearchPaneSelected");
            }
        }

        public bool IsPhotosPaneSelected
        {
            get { return _model.IsPhotosPaneSelected; }
            set
            {
                _model.IsPhotosPaneSelected = value;
                OnChange("IsPhotosPaneSelected");
            }
        }

        public bool IsSymbolsPaneSelected
        {
            get { return _model.IsSymbolsPaneSelected; }
            set
            {
                _model.IsSymbolsPaneSelected = value;
                OnChange("IsSymbolsPaneSelected");
            }
        }

        public bool IsItemPanePinned
        {
            get { return _model.IsItemPanePinned; }
            set
            {
                _model.IsItemPanePinned = value;
                OnChange("IsItemPanePinned");
            }
        }

        public bool IsPhotosPanePinned
        {
            get { return _model.IsPhotosPanePinned; }
            set
            {
                _model.IsPhotosPanePinned = value;
                OnChange("IsPhotosPanePinned");
            }
        }
        
        public bool IsSymbolsPanePinned
        {
            get { return _model.IsSymbolsPanePinned; }
            set
            {
                _model.IsSymbolsPanePinned = value;
                OnChange("IsSymbolsPanePinned");
            }
        }

        public bool IsSearchPanePinned
        {
            get { return _model.IsSearchPanePinned; }
            set
            {
                _model.IsSearchPanePinned = value;
                OnChange("IsSearchPanePinned");
            }
        }

        //Is called when the sketch change summaries and updates the PriceList Grid to show the correct Summary/LineItem highlight
        private void OnIsSummaryChanged(bool obj)
        {
            if (QuickEntryPresenter != null)
                QuickEntryPresenter.ForceIsSummaryChangedUpdate(IsSummary);
        }

        #endregion

        public event UpdatbrimeRelWindows UpdatbrimeRelViewWindows;
        /// <param name="url">Path to local PDF file.</param>
        public event Action<string> OpenPdfWindow;
        public event MacroSLDelegate LoadMacroSmartList;
        public event Action<ImageDownloaderPresenter> ShowImageDownloader;
        public event Action<FileDialogArgs, Action<FileDialogArgs>> ShowImportImages;
        public event Action<string, Action> ShowConfirmImageDownloadMessage;
        public event Action<bool> SetBusyEstimateEvent;
        public event Action SaveEstimateEvent;
        public event Action EstimateStatusChangedEvent;
        public event Action ResetToDefaultLayoutEvent;
        public event Action RefreshMacrosList;
        public event Action<PLAskUserPresenter> ShowPlAskUserAction;

        /// <summary>
        /// The pane setters run here, so UpdatbrimeRelViewWindows and Workspace.SetFocus are touched
        /// before any workspace is attached. Workspace dereferences SketchHost directly.
        /// </summary>
        public SketchPresenter([NotNull] Dispatcher dispatcher, SketchModel model)
            : base(model)
        {
            Dispatcher = dispatcher;
            IsSearchPaneVisible = true;
            IsItemPaneVisible = true;
            IsPhotosPaneVisible = true;
            IsSymbolsPaneVisible = true;
            IsPhotosPanePinned = true;
            IsSymbolsPanePinned = true;
            IsItemPanePinned = true;
            IsSearchPanePinned = true;
            IsSearchPaneSelected = true;
            IsPhotosPaneSelected = false;
            IsSymbolsPaneSelected = false;
            SymbolsFlagOn = true;
            // The category collection is loaded here and again on every FinishRefresh, so it
            // follows price-list changes.
            this.SetCurrentPriceListUpdateCategoryCollection(_model.CategoryCollection);
            _model.EDPL.ED.UIExchange.EstUICommunicate += HandleUICommunicate;
            QuickEntryModel.LineItemData.IsSummaryChanged += OnIsSummaryChanged;
        }

        public override void Initialized()
        { Refresh(); }

        /// <summary>Delegate for Hyperlinking a Macro Smartlist from the ribbon.</summary>
        /// <param name="inx">Inx if the selected hyperlink.</param>
        /// <param name="macroSlPresenter"></param>
        public delegate void MacroSLDelegate(int inx, MacroSLDialogPresenter macroSlPresenter);

        public Action<MacroSavePresenter> OnMacroSave;
        public Action<MacroSLDialogPresenter> OnMacroRetrieve;
        public Action<VariationSLPresenter> ShowVariationSL;
        public Action<LinDupPresenter> ShowLinDupView;
        public Action<PLAskUserPresenter> OnShowPlAskUser;
        public Action<string, MessageBoxModel.MessageBoxDialogClosed> ShowWarning;

        #region IEstimateWriterTab Members

        /// <summary>
        /// Pushes the current price list into the search pad only if the pad already exists. The
        /// category collection is always refreshed.
        /// </summary>
        void IEstimateWriterTab.FinishRefresh() //Called once we have updated the price list
        {
            if (SearchPadViewModel != null)
            {
                SearchPadViewModel.SearchPadHomeViewModel.SetCurrentPriceList(_model.EDPL.ED.Prm.PriceList);
            }
            this.SetCurrentPriceListUpdateCategoryCollection(_model.CategoryCollection);
        }

        #endregion

        public void RefreshItemList()
        {
            if (IsItemPaneVisible)
            {
                if (QuickEntryModel != null)
                    QuickEntryModel.LineItemData.GroupMarks = EstDataPriceList.ED.EstItemsGroupMarks;

                if (QuickEntryPresenter != null)
                    QuickEntryPresenter.RefreshQuickEntry();

            }
        }

        /// <summary>
        /// Either flush or quick-entry creation creates the quick-entry presenter on demand before
        /// the grid is refreshed. A null callback is passed, so creation must tolerate it.
        /// </summary>
        void HandleUICommunicate(object sender, EstUICommunicateEventArgs e)
        {
            if (e.HasAnyFlagsSet(CommunicateMessage.LineItemsFlush | CommunicateMessage.QuickEntryNeedsCreation))
            {
                if (QuickEntryPresenter == null)
                    IntializeQuickEntryPresenter(null);

                RefreshItemList();
            }
        }

        #region Handle Quick Entry, Macros and Search Results

        /// <summary>Message Handler.</summary>
        private void RefreshMacroList()
        {
            SysAction.RunAction(RefreshMacrosList);
        }

        /// <summary>Retrieve a Macro.</summary>
        private void RetrieveMacro()
        {
            MacroHelper.RetrieveMacro();
        }

        /// <summary>
        /// Message Handler for Update SearchPad
        /// </summary>
        private void UpdateSearchPad(object sender, [NotNull] QuickEntrySelectedRowsChangedEventArgs e)
        {
            // The search pad shows a line item only for a single selected row with a positive ID.
            // Multiple selections, a non-positive ID or a failed lookup clear it to null.
            IEnumerable<int> selectedIds = e.SelectedRowIds;
            if (SearchPadViewModel != null && selectedIds != null)
            {
                List<int> selectedIdsList = selectedIds.ToList();
                TransferItemDoc tranItemDoc = null;
                Ixrerio.Data.ProjDoc.ItemDoc tempItem;
                if (selectedIdsList.Count == 1
                    && (selectedIdsList[0] > 0)
                    && EstData.Get(selectedIdsList[0], out tempItem))
                {
                    tranItemDoc = EstData.GetDisplayLinItemCheckForError(tempItem);
                }
                SearchPadViewModel.CurrentTransferItem = tranItemDoc;
            }
        }

        private void SaveLineItemMacro([NotNull] ObservableCollection<IQuickEntryRow> selectedItems)
        {
            List<int> lineIds = selectedItems.Select(item => item.ID).ToList();

            MacroHelper.SaveLineItemsMacro(lineIds);
        }

        #endregion

        #region Photes/Sym message handlers
        private void InsertGrahpic(int id) { Workspace.InsertSymbol(id); }
        private void InsertIcon(uint id) { Workspace.InsertIcon((int)id); }
        private void InsertAsUnderlay(uint id) { Workspace.InsertAsUnderlay((int)id); }
        private void InsertAsReference(uint id) { Workspace.InsertAsReference((int)id); }
        private void ImageSelected(uint id) { Workspace.ImageSelectionChanged((int)id); }
        private void PreImageDelete(int id) { if (EstData.UIExchange != null) EstData.UIExchange.EDCommSaveRestorePoint(RS.SKETCH_OPERATION); }
        private void PostImageDelete(int id) { if (EstData.UIExchange != null) EstData.UIExchange.EDCommPhotosModified(id, 0); }
        #endregion

        #region Print to scale handlers
        /// <summary>
        /// The PDF lives in a temp file that is deleted as soon as OpenPdfWindow returns, so
        /// handlers must read or copy it synchronously. The empty SketchRect is passed as the area
        /// argument.
        /// </summary>
        private void OnPrintToScale([NotNull] PrintToScaleEventArgs args)
        {
            var path = Paths.GetTempFilename(".pdf");
            EstData.SketchDocument.SaveLevelsPDF(new SketchRect(), path, args.PrintScale, args.LevelIDs, args.PaperSize,
                args.IsLandscape);
            OnPrintToScaleComplete(path, true);
            SysFile.SafeDeleteFile(path);
        }

        /// <summary>
        /// A null or empty path means no PDF was produced and is reported as a print timeout. The
        /// busy indicator is cleared in either case.
        /// </summary>
        private void OnPrintToScaleComplete([CanBeNull] string url, bool complete)
        {
            if (Workspace != null)
                Workspace.SetPrintToScaleBusyIndicator(false);

            if (!string.IsNullOrEmpty(url))
            {
                SysAction.RunAction(OpenPdfWindow, url);
            }
            else
            {
                SendWarning(RS.PRINT_UI_TIMEOUT);
            }
        }
        #endregion

        private void OnRefreshPhotos(bool inAerialSketch, bool canInsertImageUnderlay)
        {
            PhotosPresenter.InAerialSketch = inAerialSketch;
            PhotosPresenter.CanInsertImageUnderlay = canInsertImageUnderlay;
            PhotosPresenter.RefreshImages();
        }

        /// <summary>
        /// Each palette command toggles visibility and selects the pane only when it becomes
        /// visible. Reset is applied only if a layout handler is listening. Symbols is restored
        /// only while SymbolsFlagOn is set.
        /// </summary>
        private void ShowSketchWindow(MESSAGE_ID msg)
        {
            switch (msg)
            {
                case MESSAGE_ID.MSG_EWDCMD_SKETCHWINDOW_SHOW_SEARCH_PALETTE:
                    IsSearchPaneVisible = !IsSearchPaneVisible;
                    IsSearchPaneSelected = IsSearchPaneVisible;
                    break;

                case MESSAGE_ID.MSG_EWDCMD_SKETCHWINDOW_SHOW_PHOTOS_PALETTE:
                    IsPhotosPaneVisible = !IsPhotosPaneVisible;
                    IsPhotosPaneSelected = IsPhotosPaneVisible;
                    break;

                case MESSAGE_ID.MSG_EWDCMD_SKETCHWINDOW_SHOW_SYMBOLS_PALETTE:
                    IsSymbolsPaneVisible = !IsSymbolsPaneVisible;
                    IsSymbolsPaneSelected = IsSymbolsPaneVisible;
                    break;

                case MESSAGE_ID.MSG_EWDCMD_SKETCHWINDOW_SHOW_PRICELIST:
                    IsItemPaneVisible = !IsItemPaneVisible;
                    break;

                case MESSAGE_ID.MSG_EWDCMD_SKETCHWINDOW_RESET:
                    if (ResetToDefaultLayoutEvent != null)
                    {
                        IsSearchPaneVisible = true;
                        IsItemPaneVisible = true;
                        IsPhotosPaneVisible = true;
                        IsSymbolsPaneVisible = SymbolsFlagOn;
                        IsSearchPanePinned = true;
                        IsItemPanePinned = true;
                        IsPhotosPanePinned = true;
                        IsSymbolsPanePinned = true;
                        ResetToDefaultLayoutEvent();
                    }
                    break;

                // Pin-all deselects only the panes that are currently unpinned, which makes their
                // flyouts collapse.
                case MESSAGE_ID.MSG_EWDCMD_SKETCHWINDOW_PINALL:
                    if (!IsSearchPanePinned)
                        IsSearchPaneSelected = false;

                    if (!IsPhotosPanePinned)
                        IsPhotosPaneSelected = false;

                    if (!IsSymbolsPanePinned)
                        IsSymbolsPaneSelected = false;
                    break;
            }
        }

        private void UpdateAfterPaneVisibilityChanged()
        {
            if (UpdatbrimeRelViewWindows != null)
                UpdatbrimeRelViewWindows();

            if (Workspace != null)
                Workspace.SetFocus();
        }


        #region Aerial Images
        /// <summary>
        /// Unhooks every handler and delegate wired in ShowAerialImageDownloader, so the closed
        /// downloader no longer calls back into this presenter.
        /// </summary>
        private void ImageDownloaderWindowClosed([NotNull] ImageDownloaderModel model)
        {
            if (_imageDownloaderPresenter != null)
            {
                _imageDownloaderPresenter.AddImage -= ImageDownloaderAddImage;
                _imageDownloaderPresenter.WindowClosedEvent -= ImageDownloaderWindowClosed;
                _imageDownloaderPresenter.ImagePurchaseComplete = null;
                _imageDownloaderPresenter.ShowMoreInfo = null;
                _imageDownloaderPresenter = null;
            }
        }

        [CanBeNull]
        private ImageDownloaderPresenter _imageDownloaderPresenter;
        private bool _allowAerialImage;
        private void ImageDownloaderAddImage(
            [NotNull] byte[] imageBytes,
            [CanBeNull] string type,
            [CanBeNull] string takenBy,
            [CanBeNull] string dateTaken,
            double xScale,
            double yScale,
            int groupID,
            [CanBeNull] string providerID,
            bool billable,
            [CanBeNull] XWDateTime timeImported,
            [CanBeNull] string searchAddress,
            double latitude,
            double longitude,
            double heading)
        {
            // Only images from provider ID "1003" get their bytes passed through
            // FixGoogleImageBytes before being stored, and only when a converter has been
            // assigned. All other providers, including local imports that pass an empty provider,
            // are stored unchanged.
            if (providerID == "1003")
            {
                if (FixGoogleImageBytes != null)
                    imageBytes = FixGoogleImageBytes(imageBytes);
            }
            bool noImage;
            ImageViewerControlModel.AddAerialImage(
                EstData, imageBytes, type, takenBy, dateTaken, xScale, yScale, groupID, providerID, billable, timeImported,
                searchAddress, latitude, longitude, heading, out noImage);
            // PhotosPresenter is dereferenced without a check, so this path requires
            // InitializePhotosPresenter to have run first.
            PhotosPresenter.RefreshImages();
        }

        /// <summary>Called when the import command is chosen.</summary>
        private void ImportImages_Complete([NotNull] FileDialogArgs args)
        {
            if (args.FileInfos.Count <= 0)
                return;

            var disclaimerTxt = RS.PROJ_UI_AERIAL_DISCLAIMER;
            disclaimerTxt += "\r\n\r\n" + RS.PROJ_UI_AERIAL_DISCLAIMER_IMAGES_DONT_TRANSFER;
            Action callBack = () => SaveImportedImages(args);
            ShowConfirmImageDownloadMessage(disclaimerTxt, callBack);
        }

        /// <summary>
        /// This is the call back method allowing to be called back after some confirmation.
        /// See conditions in <see cref="ImportImages_Complete"/>
        /// </summary>
        /// <param name="args">Image imported path args</param>
        private void SaveImportedImages([NotNull] FileDialogArgs args)
        {
            // One group ID is taken before the loop, so every file picked in a single import
            // shares the same aerial image group. It stays 0 only if EstData is null.
            int grpID = 0;
            if (EstData != null)
                grpID = EstData.Info.AerialImages.NextAvailGroupID;

            foreach (var info in args.FileInfos)
            {
                byte[] imageBytes;
                using (var reader = info.OpenRead())
                {
                    imageBytes = new byte[reader.Length];
                    // A single Read is trusted to fill the whole buffer. The cast to int limits
                    // files to under 2 GB.
                    reader.Read(imageBytes, 0, (int)reader.Length);
                }

                ImportImagesAddImage(imageBytes, info.Name, grpID);
            }

            // One aerial transaction is recorded for the whole batch, not one per file.
            TransactionalEstimateAdmin.AddAerialImageTransactionUsingAddress(EstData);
        }
        #endregion

        /// <summary>
        /// Only the first search result is used; an empty list throws. The group 9601 is assigned
        /// to the item before it goes to the stylus.
        /// </summary>
        private void AddMilItemsFromSearch([NotNull] List<SearchResultItem> obj, [CanBeNull] SearchResultItem itemBeingReplaced)
        {
#if false // the sketch host's line item from a MIL search result stood in the C++ sketch client, which this tree lacks
            ISketchTransferItemDoc tranItem;
            if (_model.EDPL.ED.SketchHost.GetLineItemFromMIL(0, obj.First(), null, out tranItem, null) != Status.OK)
                return;

            tranItem.SketchGroup = 9601;

            Workspace.LoadStylus(doubleClick: false, item: tranItem);
#endif
        }

        private void ItemSelected([NotNull] string cat, [NotNull] string sel)
        {
            LoadStylusWithItem(cat, sel, doubleClick: false);
        }

        private void AddItemFromSearch([NotNull] string cat, [NotNull] string sel)
        {
            LoadStylusWithItem(cat, sel, doubleClick: true);
        }

        /// <summary>
        /// Display codes are turned into price-list codes when a translator exists. An item missing
        /// from the price list loads nothing. A null item found falls back to the "+" activity.
        /// </summary>
        private void LoadStylusWithItem([NotNull] string displayCat, [NotNull] string displaySel, bool doubleClick)
        {
            var cat = displayCat;
            var sel = displaySel;
            if (EstData != null && EstData.Xm8State != null)
            {
                var translator = EstData.Xm8State.Translator;

                if (translator != null)
                {
                    cat = translator.CatCodeFromDisplay(displayCat);
                    sel = translator.SelCodeFromDisplay(cat, displaySel);
                }
            }
            Ixrerio.Data.PLDoc.ItemDoc itemDoc;
            if (!EDPL.PL.GetItem(cat, sel, out itemDoc))
                return;

            var defAct = (itemDoc != null) ? EDPL.GetDefaultActivity(itemDoc) : "+";

            TransferItemDoc tranItem = TransferItemDoc.Create();
            tranItem.GetFromPLAsUsedInEstimate(
                EstData.Xm8State,
                EstData,
                EDPL.PL,
                0,
                itemDoc,
                defAct,
                ItemFlags.AllInputFields | ItemFlags.Aux);

            Workspace.LoadStylus(doubleClick: doubleClick, item: tranItem);
        }

        private void LanneraItemSelected(CustomItemDoc customItem)
        {
            LoadStylusWithLANNERA(customItem, doubleClick: false);
        }

        private void AddItemFromLANNERA(CustomItemDoc customItem)
        {
            LoadStylusWithLANNERA(customItem, doubleClick: true);
        }

        /// <summary>
        /// LANNERA items use the first marked group as their target, so EstItemsGroupMarks must hold
        /// at least one entry.
        /// </summary>
        private void LoadStylusWithLANNERA(CustomItemDoc customItem, bool doubleClick)
        {
            var pl = EstDataPriceList;

            var tranItem = TransferItemDoc.Create();
            var cat = customItem.Cat;
            var sel = customItem.Sel;
            var defAct = pl.GetDefaultActivity(cat, sel);

            var status = tranItem.GetFromCustomItem(
                pl.ED.Xm8State,
                pl.ED,
                pl.PL,
                pl.ED.EstItemsGroupMarks[0],
                customItem.Cat,
                customItem.Sel,
                defAct,
                pl.ED.FindCustomItemID(customItem));
            if (status != ErrorStatus.Success)
                return;

            Workspace.LoadStylus(doubleClick: doubleClick, item: tranItem);
        }

        /// <summary>
        /// Runs the macros one at a time. The next one starts only from the completion callback of
        /// the previous RetrieveMacro, after the finished name has been removed from the front of
        /// the list. An empty list ends the chain. The list passed in is consumed, so callers must
        /// not reuse it.
        /// </summary>
        private void RunMacros(List<string> macroNames)
        {
            if (macroNames.Count > 0)
            {
                var markedGroups = EstData.EstItemsGroupMarks;
                var macroName = macroNames[0];

                // The presenter is created lazily and then reused for every macro in the chain, so
                // its handlers are hooked only once per presenter.
                if (MacroPresenter == null)
                    InitializeMacroPresenter();

                MacroPresenter.RetrieveMacro(macroName, 0, markedGroups, true, () =>
                {
                    macroNames.RemoveAt(0);
                    RunMacros(macroNames);
                });
            }
        }

        private void InitializeMacroPresenter()
        {
            // The empty string must stay non-null for the model.
            var macroSlModel = new MacroSLModel(EstData.Xm8State, EstDataPriceList,
                /*needs to not be null*/ string.Empty,
                SLFlags.RestoreFromRecord, false, true);

            MacroPresenter = new MacroSLDialogPresenter(macroSlModel);
            MacroPresenter.Initialize(EstData, EstDataPriceList);
            MacroPresenter.MacroSLPresenter.RunMacros += RunMacros;
            MacroPresenter.ShowVariationSL += ShowVariationSL;
            MacroPresenter.ShowLinDupView += ShowLinDupView;
            MacroPresenter.MacrosFinished = RefreshItemList;
        }

        private void UnwireMacroPresenterEvents()
        {
            if (MacroPresenter != null)
            {
                MacroPresenter.ShowVariationSL -= ShowVariationSL;
                MacroPresenter.ShowLinDupView -= ShowLinDupView;
                MacroPresenter.MacrosFinished = null;
            }
        }

        /// <summary>
        /// Translates the array in place and returns the same instance, so callers must not rely on
        /// the argument still holding codes afterwards.
        /// </summary>
        private string[] MacrosToDisp([NotNull] string[] macros)
        {
            var translator = EstData.Xm8State.Translator;
            for (int i = 0; i < macros.Length; i++)
            {
                var macro = macros[i];
                macros[i] = translator.MacroCodeToDisplay(macro);
            }
            return macros;
        }

        #region IEstimateWriterTab
        public void SetBusyEstimate(bool isBusy)
        {
            if (SetBusyEstimateEvent != null)
            {
                SetBusyEstimateEvent(isBusy);
            }
        }

        public void SaveEstimate()
        {
            if (SaveEstimateEvent != null)
            {
                SaveEstimateEvent();
            }
        }

        public void RunAlgorithm()
        {
            if (Workspace != null)
            {
                Workspace.SendMsg(MESSAGE_ID.MSG_EWDCMD_RUNALGORITHM);
            }
        }

        public void OnExit()
        {
            if (Workspace != null)
            {
                Workspace.ClosePopupWindow(true);
            }
        }
        #endregion

        public void InitializeSearchPadPresenter(Action searchPadPresenterInitialized)
        {
            var searchModel = new SearchPadModel(EstData.Xm8State, _model.EDPL, true);
            SearchPadViewModel = new SearchPadViewModel(searchModel, null);
            SearchPadViewModel.AddItemFromSearch += AddItemFromSearch;
            SearchPadViewModel.AddItemFromLANNERA += AddItemFromLANNERA;
            SearchPadViewModel.AddMILItemsFromSearch += AddMilItemsFromSearch;
            SearchPadViewModel.SearchPriceListControlViewModel.AddAutoSuggestItem += ItemSelected;
            SearchPadViewModel.PriceListItemSelected += ItemSelected;
            SearchPadViewModel.LanneraItemSelected += LanneraItemSelected;
            SysAction.RunAction(searchPadPresenterInitialized);
        }

        public void InitializePhotosPresenter(Action photosPresenterInitialized)
        {
            PhotosPresenter = new SketchPhotosPresenter(new SketchPhotosModel(_model.EDPL.ED));
            PhotosPresenter.InsertAsUnderlay += InsertAsUnderlay;
            PhotosPresenter.ImageSelected += ImageSelected;
            PhotosPresenter.InsertAsReference += InsertAsReference;
            PhotosPresenter.PreImageDelete += PreImageDelete;
            PhotosPresenter.PostImageDelete += PostImageDelete;

            SysAction.RunAction(photosPresenterInitialized);
        }

        public void InitializeSymbolsPresenter(Action symbolsPresenterInitialized)
        {
            SymbolsPresenter = new SketchSymbolsPresenter(new SketchSymbolsModel(_model.EDPL.ED));
            SymbolsPresenter.InsertGraphic += InsertGrahpic;
            SymbolsPresenter.InsertIcon += InsertIcon;
            SymbolsPresenter.ImageSelected += ImageSelected;
            SymbolsPresenter.InsertAsReference += InsertAsReference;
            SysAction.RunAction(symbolsPresenterInitialized);
        }

        public void IntializeQuickEntryPresenter([NotNull] Action quickEntryPresenterInitialized)
        {
            QuickEntryPresenter = new QuickEntryPresenter(Dispatcher, _model.QuickEntryModel) { InSketchTab = true };
            QuickEntryPresenter.SaveLineItemsMacro += SaveLineItemMacro;
            QuickEntryPresenter.SelectedRowsChanged += UpdateSearchPad;
            QuickEntryPresenter.RetrieveMacro += RetrieveMacro;

            //Subscribe to event that is fired when we need a duplicate checker
            QuickEntryModel.LineItemData.ShowDuplicateChecker += OnShowDuplicateChecker;
            SysAction.RunAction(quickEntryPresenterInitialized);
        }

        /// <summary>
        /// Each duplicate check builds a new dialog. Only the most recent one is unhooked in
        /// CleanUp.
        /// </summary>
        private void OnShowDuplicateChecker(EDPL edpl, EDPL.DuplicateCheckObject duplicateObj, EDPL.DuplicateCheck duplicateCheck)
        {
            _duplicateItemDialog = new DuplicateItemDialog();
            _duplicateItemDialog.ShowPLAskUserView += ShowPlAskUserAction;
            _duplicateItemDialog.OpenPLAskUserView(edpl, duplicateObj, duplicateCheck);
        }

        private DuplicateItemDialog _duplicateItemDialog;

        [CanBeNull]
        public LinPadDlgPresenter GetLinPadDlgPresenter(bool modify, [CanBeNull] GroupingElementCollection grps, [CanBeNull] ISketchTransferItemDoc transferItem, [CanBeNull] List<ISketchTransferItemDoc> relatedItems, bool saveToEstimate)
        {
            _model.EDPL.ResetCategoryCollection(_model.CategoryCollection);//Clear the list
            var model = new LinPadDlgModel(modify, _model.EDPL, _model.CategoryCollection,saveToEstimate);
            if (grps != null && grps.Count > 0)
            {
                var grpMarks = new GroupMarks();
                // Only a non-empty grouping narrows the dialog to the marked rooms; otherwise the
                // model's default marks apply.
                _model.EDPL.ED.SketchHost.GetMarkedRooms(grps, ref grpMarks);
                model.LineItemPadModel.LineItemData.GroupMarks = grpMarks;
            }
            if (this.LinPadDialogPresenter != null)
                this.LinPadDialogPresenter.LineItemPadPresenter.LineItemSaved -= LineItemPadSavedItem;
            LinPadDialogPresenter = new LinPadDlgPresenter(model, Dispatcher, transferItem, relatedItems, true);
            LinPadDialogPresenter.LineItemPadPresenter.LineItemSaved += LineItemPadSavedItem;
            if (saveToEstimate)
            {
                if (modify)
                    LinPadDialogPresenter.LineItemPadPresenter.SetItemForModify(transferItem.RefItemID);
                else
                    LinPadDialogPresenter.LineItemPadPresenter.SetItemForInsert((TransferItemDoc)transferItem, QuickEntryModel.LineItemData.PreviousItemID);
            }
            else// We don't want to save this item to the estimate we just want to price it
                LinPadDialogPresenter.LineItemPadPresenter.SetItemForInsert((TransferItemDoc)transferItem, QuickEntryModel.LineItemData.PreviousItemID);

            return LinPadDialogPresenter;
        }

        /// <summary>
        /// QuickEntryPresenter is used without a check, so the quick-entry presenter must exist
        /// before a line item pad can save.
        /// </summary>
        private void LineItemPadSavedItem(object sender, LineItemSavedEventArgs e)
        {
            QuickEntryPresenter.ItemsUpdated(e.SavedIds, e.OldSummaryIds);
        }

        [NotNull]
        public ImageViewerControlPresenter GetImageViewerPresenterForSingleView(int imageID)
        {
            var viewerPresenter = new ImageViewerControlPresenter(
                new ImageViewerControlModel(EstData, EstData.Info.ProjCode));
            viewerPresenter.InitializeSingleViewMode(imageID);
            viewerPresenter.WindowClosedEvent += delegate //No need to hide, just to refresh the photos in sketch.
            {
                RefreshImages();
            };
            return viewerPresenter;
        }

        /// <summary>
        /// The presenter is handed over only after the model's asynchronous init completes, and it
        /// covers only lines in marked groups.
        /// </summary>
        public void InitializeGlobalChangePresenter(Action<GlobalChangesPresenter> onComplete)
        {
            var markedGroups = _model.EDPL.ED.EstItemsGroupMarks;
            var lineIds = _model.EDPL.ED.GetLINIdsForMarkedGroups(markedGroups);

            var gcwModel = new GlobalChanges.Model.GlobalChangesModel(
                _model.EDPL, new GlobalEstChangesReturn(), lineIds, markedGroups,
                false, true);

            gcwModel.InitAsync(() =>
            {
                onComplete(new GlobalChangesPresenter(gcwModel));
            });
        }

        #region Cleanup
        /// <summary>
        /// Unhooks everything this presenter subscribed to. Workspace is dereferenced
        /// unconditionally, so SketchHost must still exist here.
        /// </summary>
        public void CleanUp()
        {
            if (SearchPadViewModel != null)
            {
                SearchPadViewModel.AddItemFromSearch -= AddItemFromSearch;
                SearchPadViewModel.AddItemFromLANNERA -= AddItemFromLANNERA;
                SearchPadViewModel.AddMILItemsFromSearch -= AddMilItemsFromSearch;
                SearchPadViewModel.SearchPriceListControlViewModel.AddAutoSuggestItem -= ItemSelected;
                SearchPadViewModel.PriceListItemSelected -= ItemSelected;
                SearchPadViewModel.LanneraItemSelected -= LanneraItemSelected;
                SearchPadViewModel.CleanUpViewModel();
            }

            if (PhotosPresenter != null)
            {
                PhotosPresenter.InsertAsUnderlay -= InsertAsUnderlay;
                PhotosPresenter.ImageSelected -= ImageSelected;
                PhotosPresenter.InsertAsReference -= InsertAsReference;
                PhotosPresenter.PreImageDelete -= PreImageDelete;
                PhotosPresenter.PostImageDelete -= PostImageDelete;
                PhotosPresenter.LoadImageFromTable = null;
            }

            if (SymbolsPresenter != null)
            {
                SymbolsPresenter.InsertIcon -= InsertIcon;
                SymbolsPresenter.InsertGraphic -= InsertGrahpic;
                SymbolsPresenter.ImageSelected -= ImageSelected;
                SymbolsPresenter.InsertAsReference -= InsertAsReference;
                SymbolsPresenter.LoadImageFromTable = null;
            }

            if (MacroPresenter != null)
            {
                MacroPresenter.MacroSLPresenter.RunMacros -= RunMacros;
                MacroPresenter.ShowVariationSL -= ShowVariationSL;
                MacroPresenter.ShowLinDupView -= ShowLinDupView;
                MacroPresenter.MacrosFinished = null;
            }

            if (QuickEntryPresenter != null)
            {
                QuickEntryPresenter.SaveLineItemsMacro -= SaveLineItemMacro;
                QuickEntryPresenter.SelectedRowsChanged -= UpdateSearchPad;
                QuickEntryPresenter.RetrieveMacro -= RetrieveMacro;

                if (QuickEntryModel != null && QuickEntryModel.LineItemData != null)
                {
                    QuickEntryModel.LineItemData.ShowDuplicateChecker -= OnShowDuplicateChecker;
                }
            }

            if (QuickEntryModel != null)
            {
                QuickEntryModel.LineItemData.IsSummaryChanged -= OnIsSummaryChanged;
            }

            if (LinPadDialogPresenter != null && LinPadDialogPresenter.LineItemPadPresenter != null)
            {
                LinPadDialogPresenter.LineItemPadPresenter.LineItemSaved -= LineItemPadSavedItem;
            }

            if (_macroHelper != null)
                _macroHelper.RefreshMacroList -= RefreshMacroList;


            if (_duplicateItemDialog != null)
            {
                _duplicateItemDialog.ShowPLAskUserView -= ShowPlAskUserAction;
            }

            Workspace.ShowSketchWindowEvent -= ShowSketchWindow;
            Workspace.PrintToScaleEvent -= OnPrintToScale;
            Workspace.RefreshPhotos -= OnRefreshPhotos;

            if (_model != null
                && _model.EDPL != null
                && _model.EDPL.ED != null
                && _model.EDPL.ED.UIExchange != null)
            {
                _model.EDPL.ED.UIExchange.EstUICommunicate -= HandleUICommunicate;
            }
        }
        #endregion

        /// <summary>
        /// The read-only flag reaches the search pad only once it exists and EstData is set.
        /// </summary>
        public void EstimateStatusChanged()
        {
            if (EstimateStatusChangedEvent != null)
                EstimateStatusChangedEvent();

            // Sketch creates a model with a null EstData pointer, don't want to cause a nullref exception here.
            if (SearchPadViewModel != null && EstData != null)
            {
                SearchPadViewModel.IsReadOnly = EstData.IsReadOnlyStatus();
            }
        }

        #region --> Aerial Images

        /// <summary>
        /// An incomplete address stops the downloader from opening. Only one downloader presenter
        /// reference is kept, and it is cleared on window close.
        /// </summary>
        private void ShowAerialImageDownloader()
        {
            if (!ImageDownloaderPresenter.AerialImagesValidateAddress(EstData,
                    EstData.Xm8State.ProjDefaults.UseGeoCodeDownloadAerialImages))
            {
                SendWarning(RS.PROJ_UI_AERIAL_ADDRESS_INCOMPLETE);
                return;
            }
            var model = new ImageDownloaderModel(EstData);
            model.Initialize();
            _imageDownloaderPresenter = new ImageDownloaderPresenter(model);
            _imageDownloaderPresenter.WindowClosedEvent += ImageDownloaderWindowClosed;
            _imageDownloaderPresenter.AddImage += ImageDownloaderAddImage;
            _imageDownloaderPresenter.ImagePurchaseComplete = AddAerialTransaction;
            _imageDownloaderPresenter.ShowMoreInfo = GetMoreAerialDownloadDetails;
            SysAction.RunAction(ShowImageDownloader, _imageDownloaderPresenter);
        }

        public void GetMoreAerialDownloadDetails()
        {
            AerialImageDownloader.GetMoreDetailsURL(EstData, url =>
            {
                string launched;
                App.LaunchAppForFile(url, out launched);
            });
        }

        public void AddAerialTransaction(ImageDownloaderModel model)
        {
            if (model.IsAddress)
                TransactionalEstimateAdmin.AddAerialImageTransactionUsingAddress(EstData);
            else
                TransactionalEstimateAdmin.AddAerialImageTransactionUsingCoordinates(EstData, model.Latitude,
                    model.Longitude);
        }

        /// <summary>
        /// The aerial flag is set asynchronously, so ShowAerialImage warns until the callback has
        /// run. Access is granted by the override, or by ComparableSales availability together with
        /// a non-empty address that is not temporary.
        /// </summary>
        public void CheckIfAerialImageAllowed()
        {
            IniFileRecord.GetXactNetAddressAsync(EDPL.ED.Xm8State.CoreTables, (xnAddress, isTemporary) =>
                _allowAerialImage = AvailableOverrides.AerialImageryTools == true ||
                                          (EDPL.ED.Xm8State.IsAvailable(AvailableEnum.ComparableSales) &&
                                           !string.IsNullOrEmpty(xnAddress) && !isTemporary));
        }

        public void ShowAerialImage(MESSAGE_ID msg)
        {
            if (_allowAerialImage)
            {
                switch (msg)
                {
                    case MESSAGE_ID.MSG_EWDCMD_AERIALIMAGE_IMPORT:
                        ShowImportAerialImages();
                        break;
                    case MESSAGE_ID.MSG_EWDCMD_AERIALIMAGE_DOWNLOAD:
                        ShowAerialImageDownloader();
                        break;
                }
            }
            else
            {
                SendWarning(RS.PROJ_UI_AERIAL_DOWNLOAD_LORDEVEX_REG_REQ);
            }
        }

        private void ShowImportAerialImages()
        {
            string imageFilter;
            if (DoesAppExist.DWG2ImageX())
            {
                imageFilter =
                    @"Image files(*.dxf;*.dwg;*.jpg;*.bmp;*.png;*.gif;*.emf;*.tif;*.wmf)|*.dxf;*.dwg;*.jpg;*.bmp;*.png;*.gif;*.emf;*.tif;*.wmf|All files|*.*";
            }
            else
                imageFilter =
                    @"Image files(*.jpg;*.bmp;*.png;*.gif;*.emf;*.tif;*.wmf)|*.jpg;*.bmp;*.png;*.gif;*.emf;*.tif;*.wmf|All files|*.*";

            FileDialogArgs args = new FileDialogArgs
            {
                Filter = imageFilter,
                CheckPathExists = true,
            };

            if (ShowImportImages != null)
                ShowImportImages(args, ImportImages_Complete);
        }

        /// <summary>
        /// Local imports carry no scale, provider, address or geo position (all zero or empty), are
        /// not billable, and are stamped with the current local time to the second.
        /// </summary>
        public void ImportImagesAddImage([NotNull] byte[] imageBytes, [CanBeNull] string type, int grpID)
        {
            DateTime now = DateTime.Now;
            XWDateTime time = new XWDateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second, SaveFormat.NORMALSQLFORMAT);
            ImageDownloaderAddImage(imageBytes, type, RS.PROJ_UI_AERIAL_IMPORTED_IMAGES, String.Empty,
                0, 0, grpID, String.Empty, false, time, String.Empty, 0, 0, 0);
        }
        #endregion

        #region Sketch Workspace methods

        /// <summary>
        /// Set Sketch Worksapce inner delegates to handle Presenters' methods.
        /// </summary>
        /// <param name="workspace"></param>
        public void SetSketchHostWorskpace([NotNull] ISketchWorkspace workspace)
        {
            if (_model.EDPL.ED.SketchHost != null)
                _model.EDPL.ED.SketchHost.Workspace = workspace;

            Workspace.ShowSketchWindowEvent += ShowSketchWindow;
            Workspace.PrintToScaleEvent += OnPrintToScale;
            Workspace.RefreshPhotos += OnRefreshPhotos;

            SetUserUIState(workspace);
        }

        public void SetUserUIState([NotNull] ISketchWorkspace workspace)
        {
            // The cast assumes EstData is always an EstimateDoc.
            var ui = ((EstimateDoc)EstData).UI;
            workspace.NormalDockInfo = ui.SketchDockInfo;
            workspace.AerialDockInfo = ui.SketchAerialDockInfo;
            workspace.RecentTemplates = ui.GetSketchRecentTemplates();
            workspace.Speech = ui.SketchSpeech; // Set the speech command strings.
        }

        /// <summary>
        /// Maps a ribbon index to an action: indexes at or above NUM_RECENT_MACROS open the macro
        /// SmartList, -1 does nothing, and any other index runs the recent macro at that position
        /// in GetRecentMacroList. Example: with 10 recent slots, index 3 runs the fourth recent
        /// macro and index 10 opens the SmartList.
        /// </summary>
        public void MacroSmartList(int recentInx)
        {
            if (recentInx >= NUM_RECENT_MACROS) //Macro SmartList Picked, not one of the recent Macros
            {
                if (LoadMacroSmartList != null)
                {
                    // A fresh macro presenter is built on every SmartList pick, replacing any
                    // earlier one without unhooking its RunMacros, ShowVariationSL or
                    // ShowLinDupView handlers.
                    InitializeMacroPresenter();
                    LoadMacroSmartList(recentInx, MacroPresenter);
                }

            }
            else if (recentInx == -1)
            {
            }
            else
            {
                // The index is not checked against the returned length, so it relies on the ribbon
                // offering only as many recent entries as GetRecentMacroList returned.
                var recentMacroArray = GetRecentMacroList();
                var macroName = recentMacroArray[recentInx];
                var list = new List<string>() { macroName };

                RunMacros(list);
            }
        }

        /// <summary>
        /// Builds at most NUM_RECENT_MACROS display names: project-default macros come first,
        /// trimmed to the limit, then the estimate's own recent macros fill the remaining slots,
        /// skipping ones already listed. Example: 7 defaults plus an estimate list of A, B,
        /// default-1, C, D gives the 7 defaults followed by A, B, C.
        /// </summary>
        public string[] GetRecentMacroList()
        {
            var retVal = new List<string>();
            retVal.AddRange(EstData.Xm8State.ProjDefaults.GetRecentMacroList());
            // RemoveRange takes a start index and a count, so with 13 entries this drops the 3
            // from index 10 onward.
            if (retVal.Count > NUM_RECENT_MACROS)
                retVal.RemoveRange(NUM_RECENT_MACROS, retVal.Count - NUM_RECENT_MACROS);
            if (retVal.Count < NUM_RECENT_MACROS)
            {
                var recentMacroList = ((EstimateDoc)EstData).UI.GetRecentMacros();
                foreach (var recentMacro in recentMacroList)
                {
                    if (!retVal.Contains(recentMacro))
                    {
                        retVal.Add(recentMacro);
                        if (retVal.Count == NUM_RECENT_MACROS)
                            break;
                    }
                }
            }
            // The duplicate check runs on raw macro codes; translation to display names happens
            // only on the finished array.
            return MacrosToDisp(retVal.ToArray());
        }

        /// <summary>
        /// When no price list is set, it is not already confirmed as empty and the estimate is
        /// writable, the price-list picker opens instead of FinishRefresh. In that case
        /// FinishRefresh is expected to be called once a list is chosen.
        /// </summary>
        public void Refresh()
        {
            if (Workspace != null)
            {
                Workspace.RefreshCtrl(true, false, false);
            }
            //If our current pricelist is null or empty
            //and we have not already confirmed that we want empty pricelist and this estimate is not read only.
            if (string.IsNullOrEmpty(_model.EDPL.ED.Prm.PriceList)
                && !_model.EDPL.ED.UserConfirmedEmptyPL
                && !_model.EDPL.ED.IsReadOnly())
            {
                this.OpenPriceListSmartList();
            }
            else
            {
                ((IEstimateWriterTab)this).FinishRefresh();
            }

            // The item list refreshes regardless of which branch ran, but only when the item pane
            // is visible.
            RefreshItemList();
        }

        public void OnLeavbrimeRelTab()
        {
            if (Workspace != null)
            {
                Workspace.OnLeavbrimeRelTab();
            }
        }

        #endregion

        public void RefreshImages()
        {
            if (PhotosPresenter != null)
                PhotosPresenter.RefreshImages();
        }

        public delegate void UpdatbrimeRelWindows();
    }
}
