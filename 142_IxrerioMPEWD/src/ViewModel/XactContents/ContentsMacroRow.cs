/*
 * Presents one line of a contents macro grid as a wrapper over a TransferItemDoc, so category,
 * selector, description, quantity and unit cost edits go straight into that document. A row wraps
 * either an existing document or, for the blank add row, a fresh miscellaneous item. Category and
 * selector codes pass through the estimate's Translator for display. The price list decides which
 * selectors are accepted and supplies taxable and life expectancy values. Notes sit in a numbered
 * collection that UpdateNotes rebuilds in one batch.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Core.Sys.Windows;
using Jalterel.Core.Calculations;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Busi.Transfer;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.EWD.ViewModel.XactContents
{
    public class ContentsMacroRow : NotifyPropertyChanged
    {
        private bool _isAddRow;
        private EDPL Edpl { get; set; }
        private Translator Translator { get; set; }

        public ContentsMacroRow(EDPL edpl, TransferItemDoc doc, int rowNum)
        {
            Init(edpl, doc, rowNum);
        }

        /// <summary>
        /// The new item is built first; setting IsAddRow afterwards changes it from false to true,
        /// so the notices fire and the editable columns redraw.
        /// </summary>
        public ContentsMacroRow(EDPL edpl, int rowNum)
        {
            Init(edpl, GetNewTransferItem(edpl.ED), rowNum);
            IsAddRow = true;
        }

        /// <summary>
        /// The Translator is read from edpl.ED.Xm8State, so both constructors need an EDPL with
        /// estimate data set.
        /// </summary>
        private void Init(EDPL edpl, TransferItemDoc doc, int rowNum)
        {
            this.TransferItem = doc;
            this.NotesCollection = new Core.Sys.BatchObservableCollection<ContentsMacroNote>();
            this.Translator = edpl.ED.Xm8State.Translator;
            this.Edpl = edpl;
            this.RowNumber = rowNum;
        }

        /// <summary>
        /// Built from the estimate's miscellaneous item and the first entry of EstItemsGroupMarks,
        /// which must exist. Description, category and selector are then blanked, and both stamps
        /// get the same current UTC time.
        /// </summary>
        private TransferItemDoc GetNewTransferItem(EstData estData)
        {
            var doc = TransferItemDoc.Create();
            doc.GetFromMiscMIL(estData.Xm8State, estData.EstimateDoc, estData.EstItemsGroupMarks[0]);
            doc.SetActList(doc.Container);
            estData.FillMiscTransferItem(doc, estData.EstItemsGroupMarks[0], false);
            doc.Desc = string.Empty;
            doc.LastPriceModifiedUser = doc.Owner;
            doc.DateTimeStamp = new Core.Sys.XWDateTime(DateTime.UtcNow);
            doc.RecievedStamp = doc.DateTimeStamp;
            doc.Cat = string.Empty;
            doc.Sel = string.Empty;
            return doc;
        }

        public int RowNumber { get; set; }

        public bool IsAddRow
        {
            get { return _isAddRow; }
            set
            {
                if (_isAddRow != value)
                {
                    _isAddRow = value;
                    OnChange(() => IsAddRow);
                    OnChange(() => NotesCollection); //need this so the notes template column will re-draw as a text box
                    OnChange(() => Qty); //need this so the quantity template column will re-draw as a numerical edit
                    OnChange(() => UnitCost); //need this so the unit cost template column will re-draw as a numerical edit
                }
            }
        }

        public TransferItemDoc TransferItem { get; private set; }
        public Core.Sys.BatchObservableCollection<ContentsMacroNote> NotesCollection { get; private set; } 

        /// <summary>
        /// An empty string stands for zero notes, so the column shows nothing instead of 0.
        /// Otherwise the count is given in invariant culture; for example, 3 notes give "3".
        /// </summary>
        public string NotesCount
        {
            get
            {
                if (NotesCollection.Any())
                {
                    return NotesCollection.Count.ToString(CultureInfo.InvariantCulture);
                }
                return string.Empty;
            }
        }

        public bool AddNotesHintVisible
        {
            get { return !NotesCollection.Any(); }
        }

        public string Category
        {
            get
            {
                return TransferItem.Cat;
            }
            set
            {
                // Null or empty values are ignored, so the category can't be cleared here. A real
                // change resets the selector to the miscellaneous one.
                if (!string.IsNullOrEmpty(value)&& value != TransferItem.Cat)
                {
                    TransferItem.Cat = value;
                    TransferItem.Sel = Core.Data.Item.MiscSelector;
                    OnChange(() => Category);
                    OnChange(() => DisplayCategory);
                    OnChange(() => DisplaySelector);
                }
            }
        }

        public string DisplayCategory

        {
            get { return Translator.CatCodeToDisplay(TransferItem.Cat); }
            set { Category = Translator.CatCodeFromDisplay(value); }
        }

        private SelectorInfo _selector;
        public SelectorInfo Selector
        {
            get { return _selector; }
            set
            {
                if (value != null && _selector != value)
                {
                    _selector = value;
                    // Setting Category first resets Sel to the miscellaneous selector. The
                    // DisplaySelector assignment then puts the chosen selector back only if the
                    // price list accepts it.
                    Category = _selector.Category;
                    DisplaySelector = _selector.DisplaySelector;

                    // The selector's price is copied in only while the unit cost is zero, so a
                    // cost already entered is kept. An activity of "&" is looked up as "+".
                    if (SysMath.CompareDoubles(UnitCost, 0) == 0)
                    {
                        var item = TransferItem.ItemActivities.GetByActivity(TransferItem.Act == "&" ? "+" : TransferItem.Act);
                        if (item != null)
                        {
                            item.MatNCS = _selector.UnitPriceAmount;
                        }
                    }

                    // This runs only when the selector was accepted. The description is filled
                    // only if it is empty, and taxable and life expectancy come from the price
                    // list item when one is found.
                    if (TransferItem.Sel != Core.Data.Item.MiscSelector)
                    {
                        if (string.IsNullOrEmpty(Description))
                        {
                            Description = _selector.Description;
                        }
                        Ixrerio.Data.PLDoc.ItemDoc itemDoc;
                        if (Edpl.PL.GetItem(TransferItem.Cat, TransferItem.Sel, out itemDoc))
                        {
                            TransferItem.Taxable = itemDoc.Taxable;
                            TransferItem.LifeExpectancy = itemDoc.LifeExpectancy;
                        }
                    }
                    OnChange(() => UnitCost);
                    OnChange(() => Category);
                    OnChange(() => DisplayCategory);
                    OnChange(() => DisplaySelector);
                }
            }
        }

        public string DisplaySelector
        {
            get { return Translator.SelCodeToDisplay(TransferItem.Cat, TransferItem.Sel); }
            set
            {
                // The code is upper-cased and kept only if it is the miscellaneous selector or the
                // category followed by the selector is in the price list's complete item list.
                // Otherwise Sel is left unchanged. This setter raises no notice itself.
                var newSelector = Translator.SelCodeFromDisplay(TransferItem.Cat, value).ToUpper();
                if (TransferItem.Sel != newSelector)
                {
                    if (newSelector == Core.Data.Item.MiscSelector || Edpl.PL.GetCompleteItemList().Contains(TransferItem.Cat + newSelector))
                    {
                        TransferItem.Sel = newSelector;
                    }
                }
            }
        }


        public double UnitCost
        {
            get
            {
                return TransferItem.GetUnitPrice(TransferItem.Act, 2);
            }
            set
            {
                var oldUnitPrice = TransferItem.GetUnitPrice(TransferItem.Act, 2);
                // The value is written only on a real change, as judged by SysMath.CompareDoubles.
                // It goes through the estimate's ChangeUnitCost rather than into the document
                // directly.
                if (SysMath.CompareDoubles(oldUnitPrice, value) != 0)
                {
                    Edpl.ED.ChangeUnitCost(TransferItem, value);
                    OnChange(() => UnitCost);
                }
            }
        }
        public string Description
        {
            get { return TransferItem.Desc; }
            set
            {
                TransferItem.Desc = value;
                // Any description edit on a row with no category gives it the miscellaneous item
                // category code.
                if (string.IsNullOrEmpty(Category))
                {
                    Category = Ixrerio.Data.MiscStrings.MILCategoryCode;
                }
                OnChange(() => Description);
            }
        }

        public double Qty
        {
            get { return TransferItem.Qty; }
            set
            {
                if (SysMath.CompareDoubles(value, TransferItem.Qty) != 0)
                {
                    TransferItem.Qty = value;
                    // Calc holds the same number as invariant-culture text; for example, 2.5 gives
                    // "2.5". No change notice is raised.
                    TransferItem.Calc = TransferItem.Qty.ToString(CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// The number is assigned after adding, so the third note added shows "3." followed by two
        /// spaces.
        /// </summary>
        public void AddNote(string text)
        {
            var note = new ContentsMacroNote {NoteRtfText = text};
            NotesCollection.Add(note);
            note.AssignNoteNumber(NotesCollection.Count);
        }

        public void AddNote(ContentsMacroNote note)
        {
            NotesCollection.Add(note);
            note.AssignNoteNumber(NotesCollection.Count);
        }

        public void UpdateNotes(IEnumerable<ContentsMacroNote> notes)
        {
            // Notifications are held during the rebuild. Notes flagged IsAddNote are skipped, and
            // the rest are renumbered from 1 in the given order.
            NotesCollection.SuppressNotifications();

            NotesCollection.Clear();
            foreach (var note in notes)
            {
                if (note.IsAddNote)
                {
                    continue;
                }
                
                AddNote(note);
            }

            NotesCollection.StopSuppressingNotifications();

            // NotesCount is derived from the collection, so its notice is raised by hand after the
            // rebuild.
            OnChange(() => NotesCount);
        }
    }
}
