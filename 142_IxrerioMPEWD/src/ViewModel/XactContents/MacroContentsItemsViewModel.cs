using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using Core.MP.Model;
using Core.Sys.Windows;
using Core.Sys.Windows.MVVM;
using Core.Sys.XactDocs;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Project.Busi.Transfer;
using Ixrerio.Busi.Search;
using Ixrerio.Busi.Search.Interfaces;
using Ixrerio.Busi.Search.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using CategoryInfo = Ixrerio.Data.ProjPLShared.CategoryInfo;

namespace Ixrerio.MP.EWD.ViewModel.XactContents
{
    public class MacroContentsItemsViewModel : ViewModelBase<ViewModelBaseEventArgs>
    {
        readonly Busi.EDPL.EDPL _edpl;
        int _nextAvailableRowNumber;

        public MacroContentsItemsViewModel(Busi.EDPL.EDPL edpl, MacroDoc macroDoc, bool isReadOnly)
        {
            _nextAvailableRowNumber = 1;
            this._edpl = edpl;
            LineItems = new Core.Sys.BatchObservableCollection<ContentsMacroRow>();
            // Notifications are held while rows load so the grid builds once.
            LineItems.SuppressNotifications();
            if ((edpl != null) && (macroDoc != null))
            {
                CategoryCollection = new Core.Sys.BatchObservableCollection<CategoryInfo>(edpl.GetValidContentsCategoriesList());
                PlSuggest = new PlAutoSuggest(edpl, true);
#if false // a macro's stored contents items (MacroDoc.CatContents, MacroObjectsDoc.ContentsItems) are in no part of this tree
                if (macroDoc.CatContents)
                {
                    TransferContainerDoc contents = new TransferContainerDoc();
                    if (contents.Load(macroDoc.Objects.ContentsItems, true))
                    {
                        TransferItemDoc doc;
                        if (contents.Items.GetFirstItem(out doc))
                        {
                            do
                            {
                                // Note records belong to the item before them; a note before any
                                // item has no row and is dropped.
                                if (doc.Type == Jalterel.Core.Project.TransferItemType.Item)
                                {
                                    this.CreateModifyRow(doc);
                                }
                                else if (doc.Type == Jalterel.Core.Project.TransferItemType.Note && LineItems.Any())
                                {
                                    ContentsMacroRow lastItem = LineItems[LineItems.Count - 1];
                                    lastItem.AddNote(doc.ItemNote.Text);
                                }
                            } while (contents.Items.GetNextItem(ref doc));
                        }
                        // The blank add row is always last, and only appears when the macro loads
                        // or is not a contents macro; a failed load leaves no add row.
                        this.CreateAddRow();
                    }
                }
                else
#endif
                {
                    this.CreateAddRow();
                }
            }
            LineItems.StopSuppressingNotifications();
            this.IsReadOnly = isReadOnly;
        }

        public Core.Sys.BatchObservableCollection<ContentsMacroRow> LineItems { get; private set; }

        public Core.Sys.BatchObservableCollection<CategoryInfo> CategoryCollection { get; internal set; }

        public IPlAutoSuggest PlSuggest { get; private set; }

        public byte[] GetMacroData()
        {
            byte[] macroItemsData;
            TransferContainerDoc macroItemsDoc = new TransferContainerDoc();
            foreach (ContentsMacroRow row in LineItems)
            {
                // The add row is never saved. Each item's notes follow it as attached note
                // records, the same layout the loader reads back.
                if (!row.IsAddRow)
                {
                    macroItemsDoc.AddItem(row.TransferItem.ToContainer());
                    foreach (ContentsMacroNote note in row.NotesCollection)
                    {
                        TransferItemDoc noteDoc = TransferItemDoc.Create();
                        noteDoc.Attached = true;
                        noteDoc.ItemNote = new ItemNoteDoc { Text = note.NoteRtfText };
                        macroItemsDoc.AddItem(noteDoc.ToContainer());
                    }
                }
            }
            XactDoc.Save(macroItemsDoc, out macroItemsData);
            return macroItemsData;
        }

        public void EndAdd(ContentsMacroRow row)
        {
            // The row just finished becomes a normal row and a fresh add row takes the last place.
            row.IsAddRow = false;
            this.CreateAddRow();

        }

        public MacroNotesEditorViewModel GetMacroNotesEditorViewModel(ContentsMacroRow row)
        {
            return new MacroNotesEditorViewModel(_edpl.ED.Xm8State, row);
        }

        public void Sort(string propertyName, SmartListColumn.SortingState state)
        {
            // Sorts by reflection on a property name; an unknown name leaves the list as it is.
            var property = typeof (ContentsMacroRow).GetProperty (propertyName);
            if (property == null)
            {
                return;
            }
            // The add row is taken off before sorting and added back after, so it stays last
            // whatever the order. This needs it to be the last row.
            RemoveAddRow();
            IEnumerable<ContentsMacroRow> sortedList;
            switch (state)
            {
                case SmartListColumn.SortingState.Ascending:
                    sortedList = LineItems.OrderBy (
                        row => property.GetValue (row, null)).ToList();
                    break;
                case SmartListColumn.SortingState.Descending:
                    sortedList = LineItems.OrderByDescending (
                        row => property.GetValue (row, null)).ToList();
                    break;
                case SmartListColumn.SortingState.None:
                    // Reset restores load order, since row numbers are handed out in creation
                    // order.
                    sortedList = LineItems.OrderBy (
                        row => row.RowNumber).ToList();
                    break;

                default:
                    // The add row was already removed, so unknown states put a new one back before
                    // returning.
                    this.CreateAddRow();
                    return;
            }

            LineItems.SuppressNotifications();
            LineItems.Clear();
            LineItems.AddRange(sortedList);
            CreateAddRow();
            LineItems.StopSuppressingNotifications();
        }

        private int GetNextAvavilableRowNumber()
        {
            // Numbers start at 1 and only grow; each new add row, including those made after a
            // sort, takes a new number.
            return _nextAvailableRowNumber++;
        }

        private void CreateModifyRow(TransferItemDoc doc)
        {
            var row = new ContentsMacroRow(_edpl, doc, GetNextAvavilableRowNumber());
            LineItems.Add(row);
        }

        private void CreateAddRow()
        {
            LineItems.Add(new ContentsMacroRow(_edpl, GetNextAvavilableRowNumber()));
        }

        private void RemoveAddRow()
        {
            LineItems.RemoveAt(LineItems.Count-1);
        }

        public bool IsReadOnly { get; private set; }
    }
}
