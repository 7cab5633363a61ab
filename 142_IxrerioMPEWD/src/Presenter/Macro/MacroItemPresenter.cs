/*
 * Connects a macro line-item editor view to its MacroItemModel. Almost every property, command and
 * event passes straight through to the model, so the view reads and writes model state through
 * this presenter. The constructor builds the smart-list, calc-box and RTF-editor presenters over
 * parts of the same model. The selector pick flow is the one piece of logic kept here.
 * SelSLClicked builds a multi-select selector list and raises ShowSelectorSL. When that window
 * closes, SelectorClosed turns each picked row into a TransferItemDoc and gives the list to the
 * model. CleanUpPresenter detaches from the model and should be the last call made.
 */
using System;
using System.Windows.Input;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Core.Data;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.MP.Presenter.UI.Extended;
using Core.MP.ViewModel;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.EWD.Model.Macro;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;

namespace Ixrerio.MP.EWD.Presenter.Macro
{
    public class MacroItemPresenter : Presenter<MacroItemModel>
    {
        /// <summary>
        /// The add and remove accessors attach handlers to the model's own event, so the model
        /// raises it and this presenter keeps no handler list. ShowSelectorSL below is the
        /// exception: the presenter declares and raises it itself.
        /// </summary>
        public event VoidDelegate ItemAdded { add { _model.ItemAdded += value; } remove { _model.ItemAdded -= value; } }
        public event MacroItemModel.ShowPriceNoteSLDelegate ShowPriceNoteSL { add { _model.ShowPriceNoteSL += value; } remove { _model.ShowPriceNoteSL -= value; } }
        public event MacroItemModel.ShowCategorySLDelegate ShowCategorySL { add { _model.ShowCategorySL += value; } remove { _model.ShowCategorySL -= value; } }
        public event Action<EstimateSelectorSmartListPresenter> ShowSelectorSL;
        public event MacroItemModel.ShowTagDialogDelegate ShowTagDialog { add { _model.ShowTagDialog += value; } remove { _model.ShowTagDialog -= value; } }
       
        public event Func<string> PlainText { add { _model.PlainText += value; } remove { _model.PlainText -= value; } }

        /// <summary>
        /// The delegate is stored on the model. CatReachedEnd calls it with Invoke and no null
        /// check, so it must be assigned before CatReachedEndCommand can fire.
        /// </summary>
        public Action SetSelectionFocus
        {
            get { return _model.SetSelectionFocus;}
            set { _model.SetSelectionFocus = value;}
        }

        public List<IMacroLineItem> Items
        {
            get { return _model.Items; }
        }

        /// <summary>
        /// Created in the constructor over the same model instance, so the smart list and this
        /// presenter share one state.
        /// </summary>
        public SmartListPresenter SLPresenter { get; private set; }

        public string RtfText
        {
            get { return _model.RtfText; }
            set { _model.RtfText = value; }
        }

        public bool IsReadOnly
        {
            get { return _model.IsReadOnly; }
        }

        public RtfEditorPresenter RtfEditorPresenter { get; private set;}
        public CalcBoxPresenter CalcBoxPresenter { get; private set;}

        public string SelectedActivity 
        { 
            get { return _model.SelectedActivity; }
            set{ _model.SelectedActivity = value; } 
        }

        public bool IsActivityEnabled 
        { 
            get { return _model.IsActivityEnabled; }
            set{ _model.IsActivityEnabled = value; } 
        }

        public bool IsTagsLinkEnabled 
        { 
            get { return _model.IsTagsLinkEnabled; }
            set{ _model.IsTagsLinkEnabled = value; } 
        }

        public string PriceNote
        {
            get { return _model.PriceNote; }
            set { _model.PriceNote = value; }
        }

        public bool IsPriceNoteEnabled 
        { 
            get { return _model.IsPriceNoteEnabled; }
            set{ _model.IsPriceNoteEnabled = value; } 
        }
        
        public ButtonListModel LineItemButtonListModel { get { return _model.LineItemButtonListModel;}}

        public List<LabelFilter> Filters { get { return _model.Filters;}}
        public List<CoverageItem> Coverages { get { return _model.Coverages;}}
        public List<string> RecovTypes { get { return _model.RecovTypes; }}
        public bool IsFilterVisible {get { return _model.IsFilterVisible;}}
        public bool IsRecovTypeVisible {get { return _model.IsRecovTypeVisible;}}

        public bool IsRecovTypeEnabled 
        { 
            get { return _model.IsRecovTypeEnabled; }
            set{ _model.IsRecovTypeEnabled = value; } 
        }
        public bool IsCoverageVisible {get { return _model.IsCoverageVisible;}}
        public bool IsCoverageEnabled 
        { 
            get { return _model.IsCoverageEnabled; }
            set{ _model.IsCoverageEnabled = value; } 
        }
        
        public bool IsTagsLinkVisible { get { return _model.IsTagsLinkVisible;} }
        public string CurrentCategory {get { return _model.CurrentCategory; } set { _model.CurrentCategory = value; } }
        public string CurrentSelector {get { return _model.CurrentSelector; } set { _model.CurrentSelector = value; } }
        public List<string> PriceNoteItems { get { return _model.PriceNoteItems; } }
        public ObservableCollection<Activity> ActivityList { get { return _model.ActivityList; } }
        public List<string> CatList { get { return _model.CatList; } }
        public ObservableCollection<string> SelList { get { return _model.SelList; } }
        public int SelectedRecovIndex 
        { 
            get { return _model.SelectedRecovIndex; }
            set { _model.SelectedRecovIndex = value; }
        }
        public CoverageItem SelectedCoverage 
        { 
            get { return _model.SelectedCoverage; }
            set { _model.SelectedCoverage = value; }
        }
        public bool IsAttached 
        { 
            get { return _model.IsAttached; }
            set { _model.IsAttached = value; }
        }
        public bool IsInternalNote 
        { 
            get { return _model.IsInternalNote; }
            set { _model.IsInternalNote = value; }
        }
        public bool IsBold 
        { 
            get { return _model.IsBold; }
            set { _model.IsBold = value; }
        }
        public bool IsUnderlined 
        { 
            get { return _model.IsUnderlined; }
            set { _model.IsUnderlined = value; }
        }
        public string Description 
        { 
            get { return _model.Description; }
            set { _model.Description = value; }
        }
        public LabelFilters SelectedFilter 
        { 
            get { return _model.SelectedFilter; }
            set { _model.SelectedFilter = value; }
        }
        public bool IsNoteChecked 
        { 
            get { return _model.IsNoteChecked; }
            set { _model.IsNoteChecked = value; }
        }
        public bool IsLineItemChecked 
        { 
            get { return _model.IsLineItemChecked; }
            set { _model.IsLineItemChecked = value; }
        }
        public bool UseDefaultActivity 
        { 
            get { return _model.UseDefaultActivity; }
            set { _model.UseDefaultActivity = value; }
        } 
        
        public bool IsSelEnabled
        {
            get { return _model.IsSelEnabled; }
            set { _model.IsSelEnabled = value; }
        }
        public bool IsDefaultActivityEnabled
        {
            get { return _model.IsDefaultActivityEnabled; }
            set { _model.IsDefaultActivityEnabled = value; }
        }
        public bool IsCalculationEnabled
        {
            get { return _model.IsCalculationEnabled; }
            set { _model.IsCalculationEnabled = value; }
        }
          #region Commands

        //CatSLClickedCommand
        public ICommand CatSLClickedCommand
        {
            get { return _model.CatSLClickedCommand; }
            set { _model.CatSLClickedCommand = value; }
        }

        //CatTextChangedCommand
        public ICommand CatTextChangedCommand
        {
            get { return _model.CatTextChangedCommand; }
            set { _model.CatTextChangedCommand = value; }
        }

        //SelSLClickedCommand - created here
        public ICommand SelSLClickedCommand { get; private set;}

        //SelTextChangedCommand
        public ICommand SelTextChangedCommand
        {
            get { return _model.SelTextChangedCommand; }
            set { _model.SelTextChangedCommand = value; }
        }

        //PriceNoteSEClickedCommand
        public ICommand PriceNoteSEClickedCommand
        {
            get { return _model.PriceNoteSEClickedCommand; }
            set { _model.PriceNoteSEClickedCommand = value; }
        }

        //EditTagsLinkClickedCommand
        public ICommand EditTagsLinkClickedCommand
        {
            get { return _model.EditTagsLinkClickedCommand; }
            set { _model.EditTagsLinkClickedCommand = value; }
        }
        //CatReachedEndCommand
        public RelayCommand CatReachedEndCommand { get; private set; }
        #endregion Commands

        #region Methods
        /// <summary>
        /// Runs when CatReachedEndCommand executes and moves focus through SetSelectionFocus. A
        /// null delegate makes this throw.
        /// </summary>
        private void CatReachedEnd() { SetSelectionFocus.Invoke(); }

        public MacroItemPresenter(MacroItemModel model)
            : base(model)
        {
            // This handler is removed in CleanUpPresenter. Without that call the model keeps a
            // reference to this presenter.
            _model.PropertyChanged += OnChange;
            SLPresenter = new SmartListPresenter(_model, false);
            CalcBoxPresenter = new CalcBoxPresenter(_model.CalcBoxModel);
            RtfEditorPresenter = new RtfEditorPresenter(_model.RtfEditor);
            // Unlike the other commands, this one is built here and not on the model, because the
            // selector flow raises this presenter's ShowSelectorSL event.
            SelSLClickedCommand = new RelayCommand(SelSLClicked);
            CatReachedEndCommand = new RelayCommand(CatReachedEnd);
        }
        
        public override void Initialized()
        {
        }
        
        public bool NeedToAskSaveData()
        {
            return _model.NeedToAskSaveData();
        }

        public void TagDialogClosed(TagCollection tagCollection)
        {
            _model.TagDialogClosed(tagCollection);
        }

        public void Reset()
        {
            _model.Reset();
        }

        public void SaveCurrentObject()
        {
            // Forwards to the model method as it is spelled there, SaveCurentObject.
            _model.SaveCurentObject();
        }

        public void OnEnterKeyPressed()
        {
            _model.OnEnterKeyPressed();
        }

        public void AddMacroItem()
        {
            _model.AddMacroItem();
        }

        private void SelSLClicked()
        {
            EDPL edpl = _model.EDPL;
            // The category shown in the view is translated to a code before the selector model is
            // built.
            string catCode = _model.Translator.CatCodeFromDisplay( CurrentCategory );
            string selCode = "";

            // The event is copied to a local before the null check. If nothing is subscribed, no
            // selector model or presenter is created at all.
            Action<EstimateSelectorSmartListPresenter> showSwift = ShowSelectorSL;
            if( showSwift != null )
            {
                EstimateSelectorSmartListModel model =
                    new EstimateSelectorSmartListModel( edpl, catCode, selCode, SelectedFilter,
                                                        SmartListModel.SLFlags.ShowFilterEditor ) { AllowMultipleSelection = true };
                var presenter = new EstimateSelectorSmartListPresenter( model );
                // This subscription is the only route by which the picked rows come back to this
                // presenter.
                presenter.WindowClosedEvent += SelectorClosed;
                showSwift( presenter );
            }
        }

        private void SelectorClosed( [CanBeNull]EstimateSelectorSmartListModel model )
        {
            // A null model makes the close a no-op, and a null row list from RunFunc does too. In
            // both cases the model's SelectorSLClosed is not called.
            if (model != null)
            {
                var selectedRows = SysFunc.RunFunc(model.GetSelectedRows, null);
                if (selectedRows != null)
                {                    
                    // The state is read when the window closes and is handed to the caching call
                    // together with the conversion action.
                    var xmState = _model.XState;
                    Action action = () =>
                                    {
                                        // One TransferItemDoc is built per selected row, in row
                                        // order, and the whole list goes to the model in one call.
                                        List<TransferItemDoc> transferItemDocs = new List<TransferItemDoc>();

                                        foreach (SmartListRow row in selectedRows)
                                        {
                                            EstimateSelectorSLRow selectorSLRow = row as EstimateSelectorSLRow;
                                            String selectedSelector = selectorSLRow.Selector;
                                            Translator translator = _model.Translator;
                                            // CurrentCategory is read when the action runs, not
                                            // when the window closed. A category change in between
                                            // would affect every item.
                                            String selectedCatCode = translator.CatCodeFromDisplay(CurrentCategory);
                                            TransferItemDoc item;

                                            // A row whose selector is MISC gets the literal
                                            // activity "+". Every other row translates its
                                            // displayed Activity to an activity code. For example,
                                            // selector MISC with any activity yields
                                            // AddToTransferItem(cat, "MISC", "+").
                                            if (selectedSelector == "MISC")
                                            {
                                                item = AddToTransferItem(selectedCatCode, selectedSelector, "+");
                                            }
                                            else
                                            {
                                                item = AddToTransferItem(selectedCatCode, selectedSelector, translator.ActCodeFromDisplay(selectorSLRow.Activity));
                                            }

                                            transferItemDocs.Add(item);
                                        }

                                        _model.SelectorSLClosed(transferItemDocs);
                                    };

                    // The conversion runs as the callback of this caching call, so the items reach
                    // the model only when that call invokes the action.
                    CorrosionMitigationMapping.CacheMappingAsync(xmState, action);
                }
            }
        }

        /// <summary>
        /// Builds a new TransferItemDoc for one category, selector and activity. It fills the item
        /// from the model's price list and estimate data as they are used in the estimate, passing
        /// 0 and ItemFlags.FromPL.
        /// </summary>
        [NotNull]
        private TransferItemDoc AddToTransferItem([CanBeNull]String cat, [CanBeNull]String sel, [CanBeNull]String realAct)
        {
            EstData estData = _model.EDPL.ED;
            TransferItemDoc transferItem = TransferItemDoc.Create();
            // Both the estimate's Xm8State and the estimate data come from the model's EDPL, so
            // the item matches the price list currently in use.
            transferItem.GetFromPLAsUsedInEstimate(estData.Xm8State, estData, _model.EDPL.PL, 0, cat, sel, realAct,
                ItemFlags.FromPL);
            return transferItem;
        }

        /// <summary>
        /// Clears the presenter-owned command, unsubscribes from model changes and asks the model
        /// to clean up. The null check lets this run even when no model is attached.
        /// </summary>
        public void CleanUpPresenter()
        {
            SelSLClickedCommand = null;
            if (_model != null)
            {
                _model.PropertyChanged -= OnChange;
                _model.CleanUpModel();
            }
        }
        #endregion Methods
    }
}
