/*
 * Backs the extra panes beside a line item editor: item image, tags, unit price, depreciation and
 * item amounts, all built around one transfer item. When the item or its quantity changes, the
 * refresh methods swap in the new item, refresh only the model for the selected tab, and rebuild
 * ItemAmountsData. Tag work needs UpdateTagPaneAsync to have finished first. That method loads
 * stored tag data asynchronously, builds TagEditorPaneModel and caches each tag's document by
 * name, and Tags, SetTags and SaveTagCacheAsync all rely on that pane and cache. Property changes
 * are reported by name through the PropertyChanged delegate.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Proj.Model.Preferences;

namespace Ixrerio.MP.EWD.Model
{
    public class LineItemPadExtraModel : IModel
    {
        private IXm8State _xm8State;
        private EstData _estData;
        private TransferItemDoc _trItem;
        private EDPL _edpl;
        /// <summary>
        /// Tag documents keyed by tag name, filled by UpdateTagPaneAsync; if a name appears twice
        /// the first document is kept, and SaveTagCacheAsync writes back only tags found here.
        /// </summary>
        private Dictionary<string, TagDoc> _tagDocs;

        /// <summary>
        /// Set from the remove flag in TagsChangedEvent; the next read of Tags saves the tag cache
        /// when it is true, then clears it.
        /// </summary>
        private bool _removeOrMouseLeft;
        /// <summary>
        /// The quantity saved with the current item, so a refresh can notice a quantity change even
        /// when Equals says the item is the same.
        /// </summary>
        private double _prevQty;

        private bool _tagsVisible;
        /// <summary>
        /// Callbacks waiting on the tag load; more than one caller can queue here while a load
        /// runs, and all of them are run and dropped together when it finishes.
        /// </summary>
        private Action _onUpdateEnd;

        private ItemAmounts _itemAmounts;

        private bool _depreciationVisible;

        private int _selectedTabIndex;

        internal OnPropertyChangedDelegate PropertyChanged { get; set; }

        public Action NotifyTagsChanged = () => { };

        public LineItemPadExtraModel(IXm8State xm8State, [NotNull] EstData estData, [NotNull] TransferItemDoc trItem, [NotNull] EDPL edpl, bool readOnly, EditMode mode)
        {
            _xm8State = xm8State;
            _estData = estData;
            _trItem = trItem;
            _prevQty = trItem.Qty;
            _edpl = edpl;
            _removeOrMouseLeft = false;
            // ReadOnly also takes the estimate's status into account, but UnitPriceControlModel
            // below gets only the readOnly argument.
            ReadOnly = readOnly || estData.IsReadOnlyStatus();          

            ItemImageModel = new ItemImageModel(_xm8State, _estData, _trItem, _edpl);
            UnitPriceControlModel = new UnitPriceControlModel(_edpl, _trItem, readOnly, false, mode);
            UpdateInProgress = false;
            // IsSummary cannot have been set by a caller yet, so these first amounts are built
            // with false until the next refresh; PropertyChanged is still null here, so the
            // setters raise nothing.
            ItemAmountsData = new ItemAmounts(_estData, _trItem, IsSummary);
            DepreciationModel = new DepreciationBreakdownControlModel(_estData, _trItem);
            DepreciationVisible = _estData.Xm8State.IsAvailable(AvailableEnum.Depreciation);           
        }

        public Translator Translator
        {
            get { return _xm8State.Translator; }
        }

        internal ItemImageModel ItemImageModel { get; set; }
        internal TagPaneModel TagEditorPaneModel { get; set; }
        internal UnitPriceControlModel UnitPriceControlModel { get; set; }

        public bool TagsVisible
        {
            get { return _tagsVisible; }
            set { _tagsVisible = value; OnChange("TagsVisible"); }
        }

        public bool Visible { get; set; }
        public bool TagsInitialized { get; private set; }
        public bool UpdateInProgress { get; private set; }

        public event Action OnUpdateEnd
        {
            add
            {
                _onUpdateEnd += value;
            }
            remove
            {
                _onUpdateEnd -= value;
            }
        }

        internal ItemAmounts ItemAmountsData
        {
            get
            {
                return _itemAmounts;
            }
            set
            {
                _itemAmounts = value;
                OnChange("ItemAmountsData");
            }
        }

        internal DepreciationBreakdownControlModel DepreciationModel { get; set; }

        internal bool DepreciationVisible
        {
            get { return _depreciationVisible; }
            set
            {
                _depreciationVisible = value;
                OnChange("DepreciationVisible");
            }
        }

        /// <summary>
        /// The model for the newly selected tab is refreshed with the current item before the
        /// change is raised.
        /// </summary>
        internal int SelectedTabIndex
        {
            get { return _selectedTabIndex; }
            set
            {
                _selectedTabIndex = value;
                SelectedIndexChanged();
                OnChange("SelectedTabIndex");
            }
        }

        /// <summary>
        /// Builds a new collection on every read and may start a cache save as a side effect; it
        /// reads TagEditorPaneModel, so the tag pane must have been loaded.
        /// </summary>
        public TagCollection Tags
        {
            get { return ConvertTags(); }
        }

        /// <summary>
        /// Current Status of the Estimate determines read/write access
        ///
        /// If true, the user is limited to read only mode
        /// If false, the user can edit some or all of the controls
        /// </summary>
        public bool ReadOnly { get; internal set; }

        public bool IsSummary { get; set; }

        public bool UseTagsProvided { get; set; }

        /// <summary>
        /// Senders that are not a TransferItemDoc are ignored. A refresh happens when the item
        /// differs, or when the quantity differs by SysMath.CompareDoubles; for example, the same
        /// item going from Qty 2 to Qty 3 still refreshes.
        /// </summary>
        public void RefreshContentChanged(object obj, EventArgs e)
        {
            TransferItemDoc trItemDoc = obj as TransferItemDoc;
            if (trItemDoc != null)
            {
                if (!(this._trItem.Equals(trItemDoc)) || SysMath.CompareDoubles(this._prevQty, trItemDoc.Qty) != 0)
                {
                    this._trItem = trItemDoc;
                    this._prevQty = this._trItem.Qty;
                    SelectedIndexChanged();
                    OnSelectedTransferItemChanged();
                }                
            }
        }

        /// <summary>
        /// Unlike RefreshContentChanged, this always replaces the item and refreshes, with no
        /// equality or quantity check.
        /// </summary>
        public void RefreshContent(TransferItemDoc transferItemDoc)
        {
            this._trItem = transferItemDoc;
            this._prevQty = this._trItem.Qty;
            SelectedIndexChanged();
            OnSelectedTransferItemChanged();
        }

        private void OnSelectedTransferItemChanged()
        {
            // A new ItemAmounts goes through the setter so that ItemAmountsData is raised; its
            // depreciation link follows DepreciationVisible.
            ItemAmountsData = new ItemAmounts(_estData, _trItem, IsSummary) { DepreciationLinkEnabled = DepreciationVisible };
        }      

        public void Cleanup()
        {
            // Image docs being used
            ItemImageModel.DisposeImage();
        }

        /// <summary>
        /// The callback runs after the stored data is updated, and the success value is ignored; if
        /// nothing matches, the callback runs at once.
        /// </summary>
        public void SaveTagCacheAsync([CanBeNull] Action onTagCacheSaved)
        {
            // Create an item selection list containing the tags in the current editor pane
            ObservableCollection<InstanceDataSelectionItem> items = new ObservableCollection<InstanceDataSelectionItem>();
            
            foreach (TagEditorModel tem in TagEditorPaneModel.Tags)
            {
                // Look through the cached documents for each tag name in the editor pane
                TagDoc doc;
                // Tags with no selection, or with no cached document, are skipped, so only tags
                // that came from the cache or the Date tag are written back.
                if (tem.SelectedTag != null && _tagDocs.TryGetValue(tem.SelectedTag.Name, out doc))
                {
                    items.Add(new InstanceDataSelectionItem { Code = tem.SelectedTag.Name, Desc = string.Empty, Doc = doc });
                }
            }

            // Save the selections
            if (items.Count > 0)
            {
                _xm8State.CoreTables.InstanceData.UpdateAllAsync(InstanceDataType.TagData, items, success => SysAction.RunAction(onTagCacheSaved));
            }
            else
            {
                SysAction.RunAction(onTagCacheSaved);
            }
        }

        public void SetTags(TagCollection tags)
        {
            TagEditorPaneModel.UpdateTagCollection(tags, UseTagsProvided);
        }

        /// <summary>
        /// The callback is added before the in-progress check, so a second call made during a load
        /// is answered when that same load finishes.
        /// </summary>
        internal void UpdateTagPaneAsync(Action onTagDataUpdated)
        {
            OnUpdateEnd += onTagDataUpdated;
            if (UpdateInProgress)
                return;

            UpdateInProgress = true;

            _tagDocs = new Dictionary<string, TagDoc>();

            // Starts from the item's own tags and then adds every stored tag and a Date tag, so
            // the list can hold the same name twice while _tagDocs keeps one entry per name.
            var temp = new ObservableCollection<Tag>(_trItem.Tags);

            this._xm8State.CoreTables.InstanceData.GetSelectionItemsAsync(InstanceDataType.TagData, true, (items) =>
            {
                if (items == null)
                    return;

                foreach (InstanceDataSelectionItem item in items)
                {
                    if (null != item.Doc)
                    {
                        TagDoc doc = new TagDoc();
                        doc.CloneReferenceFrom(item.Doc);
                        var tag = doc.Tag;
                        temp.Add(tag);

                        if (!_tagDocs.ContainsKey(tag.Name))
                        {
                            _tagDocs.Add(tag.Name, doc);
                        }
                    }
                }

                // Add the date tag manually
                var dateTag = new Tag { Name = "Date", Type = TagTypeEnum.DateTime, Choices = new List<string>(0) };
                // The Date tag is built here, marked System and added on every load, and is never
                // read from stored data.
                var dateDoc = new TagDoc { Tag = dateTag, System = true };
                temp.Add(dateTag);
                if (!_tagDocs.ContainsKey(dateTag.Name))
                {
                    _tagDocs.Add(dateTag.Name, dateDoc);
                }

                var tis = new TagItemSync(temp);
                tis.TagsUpdated += TagsUpdated;
                TagEditorPaneModel = new TagPaneModel(tis, new ObservableCollection<Tag>(), _xm8State);
                // Tag editing is enabled only when the model is not read only.
                TagEditorPaneModel.Enabled = ReadOnly == false;
                TagEditorPaneModel.TagsChanged += TagsChangedEvent;

                TagsInitialized = true;
                UpdateInProgress = false;

                // Runs every queued callback, then empties the queue so the next load starts with
                // none.
                SysAction.RunAction(_onUpdateEnd);
                OnUpdateEnd -= onTagDataUpdated;

                // Free up the reference
                _onUpdateEnd = null;
            });
        }

        public void TagsUpdated(List<Tag> tags)
        {
            _estData.UIExchange.EDCommTagsUpdated(tags);
        }

        private void OnChange(string prop)
        {
            OnPropertyChangedDelegate handle = PropertyChanged;
            if (handle != null)
            {
                handle(prop);
            }
        }    

        /// <summary>
        /// Only the selected tab's model is given the current item: 0 is the image, 2 the unit
        /// price and 4 depreciation. Tab 1 and any other index do nothing, so the other models keep
        /// the older item until their tab is selected.
        /// </summary>
        private void SelectedIndexChanged()
        {
            switch (_selectedTabIndex)
            {
                // Item Image
                case 0:
                    if (this.ItemImageModel != null)
                        ItemImageModel.RefreshAndResetTransferItemDoc(_trItem);
                    break;
                // Tags
                case 1:
                    break;
                // Unit Price
                case 2:
                    if (this.UnitPriceControlModel != null)
                        UnitPriceControlModel.ResetTrItem(_trItem);
                    break;
                // Depreciation
                case 4:
                    // Even if effectively "disabled", always set the breakdown for read purposes.                          
                    if (this.DepreciationModel != null)
                    {
                        DepreciationModel.RefreshContent(_trItem);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Tags with no selection or an empty name are left out.
        /// </summary>
        private TagCollection ConvertTags()
        {
            TagCollection tags = new TagCollection();

            foreach (TagEditorModel m in TagEditorPaneModel.Tags)
            {
                if (m.SelectedTag != null && m.SelectedTag.Name.Length != 0)
                    tags.Add(m.SelectedTag);
            }

            if (_removeOrMouseLeft)
            {
                SaveTagCacheAsync(null);
            }

            _removeOrMouseLeft = false;

            return tags;
        }

        /// <summary>
        /// The flag is set before anything reads Tags, so after a removal the first read of Tags,
        /// here or in NotifyTagsChanged, saves the cache; the item then gets the pane's current
        /// tags.
        /// </summary>
        private void TagsChangedEvent(bool remove)
        {
            _removeOrMouseLeft = remove;
            SysAction.RunAction(NotifyTagsChanged);
            _trItem.Tags = Tags;
        }

        internal delegate void OnPropertyChangedDelegate(string propertyName);
    }
}
