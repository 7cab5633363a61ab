/*
 * Provides the quick entry grid's view of note, image and sound items. QuickEntryNote wraps an
 * ItemDoc as a bindable note. It derives a plain-text description of at most MAX_DESC_LENGTH
 * characters plus "..." and loads a thumbnail from the EstData attachments the first time it is
 * read. Every property change is raised through the dispatcher, so handlers run on its thread.
 * QuickEntryNoteRow presents a note, image or sound transfer item as a read-only IQuickEntryRow:
 * most columns return fixed zero, empty or null values, while its description, bold, underline and
 * selection state come from the TransferItemDoc and EstData.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Threading;
using Core.Sys;
using Core.Data.Estimation;
using Ixrerio.Data;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi.Transfer;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjPLShared;

namespace Ixrerio.Busi.EDPL
{
    /// <summary>
    /// Built from an EstData, descriptions are expanded and thumbnails are loaded through it; built
    /// from a plain description, only NoteDescription is set and ItemDoc stays null until assigned.
    /// </summary>
    public class QuickEntryNote : INotifyPropertyChanged
    {
        /// <summary>
        /// Example: a 60-character note shows its first 45 characters followed by "...", 48
        /// characters in all; a 45-character note is shown whole.
        /// </summary>
        internal const int MAX_DESC_LENGTH = 45;
        /// <summary>
        /// Null when built from a description, in which case the ItemDoc setter skips note
        /// expansion.
        /// </summary>
        readonly EstData _estData;
        ItemDoc _itemDoc;
        /// <summary>
        /// Null means no load has finished; the attachment callback stores bytes or an empty array,
        /// so later reads do not fetch again.
        /// </summary>
        byte[] _thumbnailImage;
        string _noteDescription;
        string _noteNumberForDisplay;
        bool _isImageNote;

        public QuickEntryNote(EstData estData)
        {
            _estData = estData;
        }

        public QuickEntryNote(string desc)
        {
            NoteDescription = desc;
        }

        /// <summary>
        /// Gets/sets the underlying ItemDoc
        /// </summary>
        public ItemDoc ItemDoc
        {
            get { return _itemDoc; }
            // The description is derived synchronously here; only the change notifications are
            // queued through the dispatcher.
            set
            {
                _itemDoc = value;

                // if we don't have an ItemDoc, return
                if (_itemDoc == null)
                {
                    // Returns before the ItemDoc and NoteName notifications, so only
                    // NoteDescription reports the change.
                    NoteDescription = "Unable to load note description";
                    return;
                }

                // Stays empty when the matching GetNote/GetImage/GetSound call returns false,
                // which yields an empty description.
                string noteDescription = string.Empty;

                switch (_itemDoc.Type)
                {
                    case Ixrerio.Data.ProjDoc.ItemType.Note:
                        ItemNoteDoc itemNote;

                        if (_itemDoc.GetNote(out itemNote))
                        {
                            noteDescription = itemNote.Text;
                        }
                        break;

                    case Ixrerio.Data.ProjDoc.ItemType.Image:
                        ItemImageDoc itemImageDoc;

                        if (_itemDoc.GetImage(out itemImageDoc))
                        {
                            noteDescription = itemImageDoc.Desc;
                            // An image with a blank description falls back to its Type text.
                            if (string.IsNullOrEmpty(noteDescription) ||
                                string.IsNullOrWhiteSpace(noteDescription))
                            {
                                noteDescription = itemImageDoc.Type;
                            }
                            // Only this branch sets the flag; note and sound items leave it
                            // unchanged.
                            IsImageNote = true;
                        }
                        break;

                    case Ixrerio.Data.ProjDoc.ItemType.Sound:
                        ItemSoundDoc itemSoundDoc;

                        if (_itemDoc.GetSound(out itemSoundDoc))
                        {
                            noteDescription = itemSoundDoc.Desc;
                        }
                        break;

                    default:
                        // _itemDoc has already been replaced when this is thrown.
                        throw new System.Exception("Item expected to be either a note, image, or sound!");
                }

                // Cleared first so an empty processed text leaves an empty description rather than
                // the previous one.
                NoteDescription = string.Empty;

                // RTF can just be entered as text, take out the format header to have it displayed in the grid properly.
                string rtf = Core.Sys.RtfParser.PlainTextFromRtf(noteDescription);
                // Trailing line breaks are dropped so the text fits a single grid cell.
                rtf = rtf.TrimEnd(new[] { '\r', '\n' });

                if (_estData != null)
                {
                    // Expansion runs after RTF stripping and before truncation, so the length
                    // limit applies to the expanded text.
                    rtf = _estData.ExpandNote(rtf, _itemDoc);
                }

                // Limit the length of the note description/comment.
                if (rtf.Length > 0)
                {
                    // Min keeps Substring in range for texts shorter than the limit.
                    int length = System.Math.Min(rtf.Length, MAX_DESC_LENGTH);
                    NoteDescription = rtf.Substring(0, length);

                    if (rtf.Length > MAX_DESC_LENGTH)
                    {
                        NoteDescription += "...";
                    }
                }

                // NoteName is read from ItemDoc.ID, so both are announced together.
                BeginInvokeOnChange("ItemDoc");
                BeginInvokeOnChange("NoteName");
            }
        }

        /// <summary>
        /// Just using the ItemID of the ItemDoc that corresponds to the note. This will not be shown in the UI. Serves as the
        /// key for the notes collection.
        /// </summary>
        public string NoteName
        {
            get
            {
                // Reads through ItemDoc, so it depends on an ItemDoc having been assigned.
                return ItemDoc.ID.ToString();
            }
        }

        public bool IsImageNote
        {
            get
            {
                return _isImageNote;
            }
            private set
            {
                _isImageNote = value;
                BeginInvokeOnChange("IsImageNote");
            }
        }

        /// <summary>
        /// The first read starts an asynchronous attachment load and returns null; the callback
        /// caches the bytes and raises ThumbnailImage and ThumbnailImageIsEmpty, so bindings read
        /// again and get the cached value. A missing thumbnail file falls back to the full image
        /// file; if neither exists the field stays null and each read repeats the lookup.
        /// </summary>
        public byte[] ThumbnailImage
        {
            get
            {
                ItemImageDoc itemImageDoc;

                // if we don't have an ItemDoc or if the ItemDoc is not an Image ItemDoc, return null
                if (_thumbnailImage == null && _itemDoc != null && _itemDoc.GetImage(out itemImageDoc))
                {
                    // Get the thumbnail
                    string imageFile = itemImageDoc.GetThumbnailImageFile(false);

                    // if we don't have a thumbnail, simply get the image itself
                    if (string.IsNullOrEmpty(imageFile))
                    {
                        imageFile = itemImageDoc.GetImageFile(false);
                    }

                    if (!string.IsNullOrEmpty(imageFile))
                    {
                        _estData.GetAttachment(
                            imageFile,
                            bytes =>
                            {
                                // Null from the loader becomes an empty array, so a finished load
                                // with no data is not retried.
                                _thumbnailImage = bytes ?? new byte[] { };
                                BeginInvokeOnChange("ThumbnailImage");
                                BeginInvokeOnChange("ThumbnailImageIsEmpty");
                            });
                    }
                }

                return _thumbnailImage;
            }
        }

        public bool ThumbnailImageIsEmpty
        {
            get
            {
                // True until a load completes; reading it also starts the load through
                // ThumbnailImage.
                return ThumbnailImage == null;
            }
        }

        public string NoteDescription
        {
            get
            {
                return _noteDescription;
            }
            private set
            {
                _noteDescription = value;

                BeginInvokeOnChange("NoteDescription");
            }
        }

        public string NoteNumberForDisplay
        {
            get
            {
                return _noteNumberForDisplay;
            }
            set
            {
                _noteNumberForDisplay = value;
                BeginInvokeOnChange("NoteNumberForDisplay");
            }
        }

        #region Notification of Property Change
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnChange(string propertyName)
        {
            // Copying the delegate lets a handler unsubscribe between the null check and the call
            // without the call failing.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        void BeginInvokeOnChange(string propertyName)
        {
            // All notifications of this class pass through here, so handlers run on the dispatcher
            // thread even when raised from the attachment callback.
            BeginInvoke(new System.Action(() => OnChange(propertyName)));
        }
        #endregion Notification of Property Change

        void BeginInvoke(System.Action action)
        {
            if (action == null)
            {
                return;
            }

            // With no dispatcher, or when already on its thread, the action runs at once through
            // SysAction.RunAction; otherwise it is queued with BeginInvoke and runs later.
            Dispatcher dispatcher = DispatcherManager.Dispatcher;

            if (dispatcher == null || dispatcher.CheckAccess())
            {
                SysAction.RunAction(action);
            }
            else
            {
                dispatcher.BeginInvoke(action);
            }
        }
    }

    /// <summary>
    /// A grid row for a note, image or sound transfer item; nearly every estimate column returns a
    /// fixed zero, empty or null value.
    /// </summary>
    public class QuickEntryNoteRow : QuickEntryRowBase, IQuickEntryRow
    {
        public QuickEntryNoteRow(LineItemData lineItemData, TransferItemDoc transferItem, Dispatcher dispatcher) : 
            base(lineItemData, transferItem, dispatcher)
        {
        }

        #region IQuickEntryRow methods
        /// <summary>
        /// The row is itself a note, so it is never a summary and carries no notes collection.
        /// </summary>
        public bool IsSummary { get { return false; } }

        public System.Collections.ObjectModel.ObservableCollection<QuickEntryNote> NotesCollection { get { return null; } }
        #endregion IQuickEntryRow methods

        /// <summary>
        /// Always read-only; GetRowForegroundColor therefore shows it gray unless its ID is -1.
        /// </summary>
        public bool IsReadOnly { get { return true; } }
        /// <summary>
        /// Both setters write straight to the TransferItemDoc and then raise their change
        /// notification.
        /// </summary>
        public bool IsBold { get { return TransferItemDoc.Bold; } set { TransferItemDoc.Bold = value; OnChange(PROPERTY_IS_BOLD); } }
        public bool IsUnderline { get { return TransferItemDoc.Underline; } set { TransferItemDoc.Underline = value; OnChange(PROPERTY_IS_UNDERLINE); } }
        /// <summary>
        /// Selection is held in EstData.SelectedEstimateItems, keyed by the referenced item ID; the
        /// setter does nothing when there is no TransferItemDoc.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return EstData.SelectedEstimateItems.Contains(TransferItemDoc.RefItemID);
            }

            set
            {
                if (TransferItemDoc != null)
                {
                    if (value)
                    {
                        EstData.SelectedEstimateItems.Add(TransferItemDoc.RefItemID);
                    }
                    else
                    {
                        EstData.SelectedEstimateItems.Remove(TransferItemDoc.RefItemID);
                    }

                    OnChange("IsSelected");
                }
            }
        }

        /// <summary>
        /// ID is the referenced estimate item's ID; DisplayID is the line number shown in the grid.
        /// </summary>
        public int ID { get { return TransferItemDoc.RefItemID; } }
        public int DisplayID { get { return TransferItemDoc.LineNumber; } }
        public int NoteCount { get { return 0; } }
        public DateTime? Date { get { return null; } }
        public bool UseDummy { get; set; }
        public CategoryInfo Category { get { return null; } }
        public SelectorInfo Selector { get { return null; } }
        public LegalActivity SelectedActivity { get { return null; } }
        public ObservableCollection<LegalActivity> ActivityCollection { get { return null; } }

        public string Description
        {
            get
            {
                // Each type reads the text from its own document; any other type falls back to the
                // transfer item's Desc.
                switch (TransferItemDoc.Type)
                {
                    case Jalterel.Core.Project.TransferItemType.Note:
                        string desc = TransferItemDoc.ItemNote.Text;
                        if (TransferItemDoc.ItemNote.IsUsedAsLineBreak)
                        {
                            // Notes used as line breaks have their line-break formatting removed
                            // before display.
                            string strippedDesc = ItemNoteDoc.RemoveLineBreakFormattingFromText(desc);
                            return strippedDesc;
                        }
                        return desc;
                    case Jalterel.Core.Project.TransferItemType.Image:
                        return TransferItemDoc.ItemImage.Desc;
                    case Jalterel.Core.Project.TransferItemType.Sound:
                        return TransferItemDoc.ItemSound.Desc;
                    default:
                        return TransferItemDoc.Desc;
                }
            }
        }

        public bool IsDescriptionModified { get { return false; } }
        public string RefreshImageSource { get { return null; } }
        public double Age { get { return 0.0; } }
        public string Use { get { return string.Empty; } }
        public ObservableCollection<CoverageDataRow> CoverageCollection { get { return null; } }
        public CoverageDataRow Coverage { get { return null; } }
        public bool IsCoverageEnabled { get { return false; } }
        public ObservableCollection<LaborMinimumOptionRow> LaborMinimumOptions { get { return null; } }
        public LaborMinimumOptionRow LaborMinimum { get { return null; } }
        public bool IsLaborMinimumEnabled { get { return false; } }
        public string Associations { get { return null; } }

        public void SetAssociationReplacesIDs(IDRefList replacesIDs)
        {
        }

        public string Unit { get { return string.Empty; } }

        public double UnitPrice { get { return 0.0; } }

        public bool IsUnitPriceModified { get { return false; } }

        public string Calc { get { return String.Empty; } }


        public bool IsStrikeOut { get { return false; } }
        public double ItemTotal { get { return 0.0; } }
        public double RealItemTotal { get { return 0.0; } }
        /// <summary>
        /// Values written to this setter are discarded, so the cost always reads 0.0.
        /// </summary>
        public double ReportedCost { get { return 0.0; } set { }}


        public double LifeExpectancy { get { return 0.0; } }

        public double SalesTax { get { return 0.0; } }
        /// <summary>
        /// Unlike the numeric columns, RCV is returned as the string "0.0".
        /// </summary>
        public string RCV { get { return "0.0"; } }

        public double ACV { get { return 0.0; } }

        public bool CanSalvage { get { return false; } }

        public double Salvage
        {
            get { return 0.0; }
            // Accepting the QE grid value is not supported at this time.
        }

        public bool PWI { get { return false; } }

        public bool IsPWIEnabled { get { return false; } }

        public double Tax { get { return 0.0; } }

        public double Quantity { get { return 0.0; } }

        public bool IsMarkedForReplacement { get { return false; } }

        public string Depreciation { get { return string.Empty; } }

        public bool IsDepreciationEnabled { get { return false; } }

        public bool IsGreen { get { return false; } }

        public bool IsCreditItem { get { return false; } }

        public bool IsTaxIncluded { get { return false; } }

        public string Owner { get { return null; } }

        [CanBeNull]
        public string User { get { return null; } }

        public bool IsHighlighted { get { return false; } }

        public bool IsUpgrade { get { return false; } }

        public bool DoesItemAccumulateInInitialSettlement { get { return false; } }

        /// <summary>
        /// Returns null when the referenced item is not found in EstData.
        /// </summary>
        public object GetNotesEditorPresenter()
        {
            // Get up to the component level so we can set the ImageID.
            object notesEditorPresenter = null;

            ItemDoc itemDoc;

            if (EstData.Get(this.TransferItemDoc.RefItemID, out itemDoc))
            {
                ItemDoc parentItemDoc = itemDoc;
                // Each pass replaces parentItemDoc with its previous sibling and stops at the
                // first SummaryRef or when there is none. Example: for siblings SummaryRef A, Note
                // B, Note C, starting at C the loop visits B, then A, and breaks with A.
                while (parentItemDoc.GetPrevSibling(out parentItemDoc))
                {
                    // We are trying to find a component/ setting the ImageID throws an exception.
                    if (parentItemDoc.Type == Ixrerio.Data.ProjDoc.ItemType.SummaryRef)
                    {
                        break;
                    }
                }

                // A new TransferItemDoc carries the component's ID, so the row's own
                // TransferItemDoc is left unchanged.
                TransferItemDoc imageTransferItemDoc = TransferItemDoc.Create();

                // A null result from the sibling walk is passed on as ID 0.
                imageTransferItemDoc.RefItemID = parentItemDoc == null ? 0 : parentItemDoc.ID;

                // The presenter receives the row's LineItemData and dispatcher along with the
                // note's own ID, which is separate from the component ID set on
                // imageTransferItemDoc.
                notesEditorPresenter = LinGet.GetPresenter(
                    LinPresenters.NotesEditorUnattached,
                    LineItemData,
                    imageTransferItemDoc,
                    _dispatcher,
                    itemDoc.ID,
                    null /* default theater */);
            }

            return notesEditorPresenter;
        }
    }
}
