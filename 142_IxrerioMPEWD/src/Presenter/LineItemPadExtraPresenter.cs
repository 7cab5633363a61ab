/*
 * Drives the five-tab extra panel beside the line item pad: image, tags, unit price, amounts and
 * depreciation. The constructor builds the image, unit price and depreciation child presenters,
 * while the tag pane presenter is created later, once the model has built the tag pane
 * asynchronously. Tab selection remembers the last tab that is always shown, so hiding the tags or
 * depreciation tab falls back to it. Tag data flows through SetLineItemExtraPadData, which may
 * wait for the tag pane. FinishSetLineItemExtraPadData then applies project defaults, marks edits,
 * refreshes the model and raises LineItemPadExtraDataUpdated.
 */
using Core.Sys;
using System;
using Core.Data;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi.EstimateData;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.Proj.Presenter.Preferences;

using Ixrerio.Busi.EDPL;
using Ixrerio.Busi;
namespace Ixrerio.MP.EWD.Presenter
{   /// <summary>
    /// Presenter for the Line Item Pad Extra panel
    /// </summary>
    public class LineItemPadExtraPresenter : Presenter<LineItemPadExtraModel>
    {
        public event Action UnitPriceChanged;
        public event Action LineItemPadExtraDataUpdated;
        public event Action SetFocusOnReplacePrice;
        public event Action UpdateTagsInView;

        /// <summary>
        /// These values are the tab indexes stored in the model's SelectedTabIndex.
        /// </summary>
        public const int IMAGE_TAB = 0;
        public const int TAGS_TAB = 1;
        public const int UNIT_PRICE_TAB = 2;
        public const int AMOUNTS_TAB = 3;
        public const int DEPRECIATION_TAB = 4;
        public void OnLineItemPadExtraDataUpdated()
        {
            var handler = LineItemPadExtraDataUpdated;
            if (handler != null) handler();
        }

        public void OnSetFocusOnReplacePrice()
        {
            var handler = SetFocusOnReplacePrice;
            if (handler != null) handler();
        }

        public void OnEditModeChanged(EditMode editMode)
        {
            // The edit mode goes only to the unit price child.
            UnitPriceControlPresenter.OnItemEditModeChanged(editMode);
        }

        public void OnIsSummaryChanged(bool isSummary)
        {
            IsSummaryItem = isSummary;
        }
        public LineItemPadExtraPresenter(LineItemPadExtraModel model) : base(model)
        {
            // Routes every change the model raises into this presenter's OnChange.
            _model.PropertyChanged += OnChange;
            ItemImagePresenter = new ItemImagePresenter(_model.ItemImageModel);
            UnitPriceControlPresenter = new UnitPriceEditControlPresenter(_model.UnitPriceControlModel);
            DepreciationPresenter = new DepreciationBreakdownControlPresenter(_model.DepreciationModel);
        }

        public override void Initialized()
        {
            ItemImagePresenter.Refresh();
            // Adding an event to another copies its current handlers, so only handlers subscribed
            // to UnitPriceChanged before Initialized runs are called when the child refreshes.
            UnitPriceControlPresenter.RefreshOnItemChanged += UnitPriceChanged;
        }

        public ItemImagePresenter ItemImagePresenter { get; set; }

        public TagPanePresenter TagEditorPanePresenter { get; set; }

        public UnitPriceEditControlPresenter UnitPriceControlPresenter { get; set; }

        public DepreciationBreakdownControlPresenter DepreciationPresenter { get; set; }

        public ItemAmounts ItemAmountsData
        {
            get { return _model.ItemAmountsData; }
        }

        // remember the last always visible tab
        int _lastAlwaysVisibleUserSelectedTab = 0;

        public int SelectedTabIndex
        {
            get { return _model.SelectedTabIndex; }
            set
            {
                _model.SelectedTabIndex = value;

                // remember this tab (in case we change the visibility rules)
                switch (value)
                {
                    // For example, picking Amounts (3) and then Tags (1) keeps 3 as the remembered
                    // tab, so hiding tags later returns the panel to Amounts.
                    case TAGS_TAB:
                    case DEPRECIATION_TAB:
                        break; // not always visisble, so don't save it
                    default:
                        _lastAlwaysVisibleUserSelectedTab = value;
                        break;
                }
                OnChange(nameof(SelectedTabIndex));
            }
        }

        public bool Visible
        {
            get { return _model.Visible; }
            set
            {
                // A change is raised only when the value really differs.
                if (_model.Visible != value)
                {
                    _model.Visible = value;
                    OnChange(nameof(Visible));
                }
            }
        }
        public string ItemImageTabText
        {
            get { return RS.EWD2_ITEM_IMAGE; ; }
        }
        public string UnitPriceTabText
        {
            get { return RS.EWD2_UNIT_PRICE; }
        }
        public string TagsTabText
        {
            get { return RS.TAGS_OPTION; }
        }
        public string AmountsTabText
        {
            get { return RS.EWD2_AMOUNTS; }
        }
        public string DepreciationTabText
        {
            get { return RS.EWD2_DEPRECIATION; }
        }
        public bool DepreciationVisible
        {
            get { return _model.DepreciationVisible; }
            set
            {
                // The fallback writes the model directly instead of going through
                // SelectedTabIndex. It happens before the visibility flag changes, so the
                // selection never points at a hidden tab.
                if (value == false && SelectedTabIndex == DEPRECIATION_TAB)
                {
                    _model.SelectedTabIndex = _lastAlwaysVisibleUserSelectedTab;
                    OnChange(nameof(SelectedTabIndex));
                }

                if (_model.DepreciationVisible != value)
                {
                    _model.DepreciationVisible = value;
                    // nameof keeps only the last identifier, so the change is raised as
                    // "DepreciationVisible", the same as this property's name.
                    OnChange(nameof(_model.DepreciationVisible));
                }

                // The amounts link follows the value on every set, even when visibility did not
                // change.
                ItemAmountsData.DepreciationLinkEnabled = value;
            }
        }

        public bool IsSummaryItem
        {
            get { return _model.IsSummary; }
            set { _model.IsSummary = value; }
        }

        public bool TagsVisible
        {
            get { return _model.TagsVisible; }
            set
            {
                // Unlike Visible and DepreciationVisible, this raises a change on every set, even
                // when the value is the same.
                _model.TagsVisible = value;
                if (value == false && SelectedTabIndex == TAGS_TAB)
                {
                    _model.SelectedTabIndex = _lastAlwaysVisibleUserSelectedTab;
                    OnChange(nameof(SelectedTabIndex));
                }

                OnChange(nameof(TagsVisible));
            }
        }

        public void RefreshContentIfChanged(TransferItemDoc transferItemDoc)
        {
            _model.RefreshContentChanged(transferItemDoc, EventArgs.Empty);
        }

        public void RefreshContent(TransferItemDoc transferItemDoc)
        {
            _model.RefreshContent(transferItemDoc);
        }

        public void RefreshLaborMinimumVisibility()
        {
            UnitPriceControlPresenter.OnChange(() => UnitPriceControlPresenter.IsLaborMinimumsVisible);
        }

        public void UpdateUnitPriceControlUI()
        {
            UnitPriceControlPresenter.RefreshUI();
        }

        public void SetLineItemExtraPadData(bool useTags, [NotNull] TransferItemDoc transferItem, [NotNull] EstData estData)
        {
            // Without tags nothing waits on the tag pane, and LineItemPadExtraDataUpdated is not
            // raised on this path.
            if (!useTags)
            {
                // if we don't use the tags, we might still need to refresh the content
                RefreshContentIfChanged(transferItem);
                return;
            }

            if (_model.TagsInitialized == false)
            {
                // When the tag pane is not built yet, the rest of the work runs in the callback
                // after the model finishes building it.
                _model.UpdateTagPaneAsync(() => FinishSetLineItemExtraPadData(transferItem, estData));
            }
            else
            {
                // The tags UI has already been built, so the tags can be updated right away
                FinishSetLineItemExtraPadData(transferItem, estData);
            }
        }

        /// <summary>
        /// The defaults flow from the project to the estimate to the item. For example, if neither
        /// the item nor the estimate has edited tags and both have zero tags, the estimate takes
        /// the project default tags and the item takes the estimate's tags. An item that already
        /// has tags keeps them, and the model is told to use them.
        /// </summary>
        public void FinishSetLineItemExtraPadData(TransferItemDoc transferItem, EstData estData)
        {
            // if the user hasn't yet edited the tags in Preferences...
            if (!transferItem.TagsEdited)
            {
                // ...we're following project defaults for new line items ....
                if (!estData.Prm.TagsEdited && estData.Prm.Tags.NumTags == 0)
                    estData.Prm.Tags = estData.Xm8State.ProjDefaults.Tags;
                
                if (transferItem.Tags.NumTags == 0)
                    transferItem.Tags = estData.Prm.Tags;
                else
                {
                    _model.UseTagsProvided = true;
                }
            }

            // This runs after the defaults are applied, so the item is marked edited only when the
            // model holds tags that differ from what the item ended up with. An empty model never
            // marks it.
            if (_model.Tags.NumTags > 0 && !transferItem.Tags.Equals(_model.Tags))
            {
                transferItem.TagsEdited = true;
            }

            RefreshContentIfChanged(transferItem);
            OnLineItemPadExtraDataUpdated();
        }

        internal void SetReadOnly(bool isReadOnly)
        {
            _model.ReadOnly = isReadOnly;
            // The tag pane presenter only exists once UpdateTagPaneAsync has completed, so it may
            // still be null here.
            if (TagEditorPanePresenter != null)
                TagEditorPanePresenter.Enabled = !isReadOnly;

            if (UnitPriceControlPresenter != null)
                UnitPriceControlPresenter.IsReadOnly = isReadOnly;
        }

        public void Cleanup()
        {
            _model.Cleanup();
        }

        public void ChangeTab(int index)
        {
            SelectedTabIndex = index;
        }

        public void SetTags(TagCollection tags)
        {
            _model.SetTags(tags);
        }

        public void UpdateTagPaneAsync()
        {
            _model.UpdateTagPaneAsync(() =>
            {
                // The new pane takes the read-only state that holds when the callback runs. A
                // later SetReadOnly updates it through the null-checked branch above.
                TagEditorPanePresenter = new TagPanePresenter(_model.TagEditorPaneModel);
                TagEditorPanePresenter.Enabled = !_model.ReadOnly;
                // The view is told about the new pane presenter only after it has been assigned.
                SysAction.RunAction(UpdateTagsInView);
            });
        }

        public void ResetTagPaneData()
        {
            // An empty property name is passed instead of a specific one, so the refresh is not
            // tied to a single property.
            OnChange("");
        }

        /// <summary>
        /// Selects the "Depreciation" tab.
        /// </summary>
        public void ShowDepreciation()
        {
            ChangeTab(DEPRECIATION_TAB);
        }

        public void SaveTagCacheAsync([NotNull] TransferItemDoc transferItem, [NotNull] Action onComplete)
        {
            var translator = _model.Translator;
            var tagsTranslated = new TagCollection(_model.Tags);
            // make sure the tags in the cache get saved with their untranslated names
            tagsTranslated.ForEach(tag => tag.Name = translator.TagTypeDescFromDisplay(tag.Name));

            transferItem.Tags = tagsTranslated;
            transferItem.TagsEdited = true;

            // onComplete runs after the translated tags are stored and the item is marked edited.
            SysAction.RunAction(onComplete);
        }
    }
}
