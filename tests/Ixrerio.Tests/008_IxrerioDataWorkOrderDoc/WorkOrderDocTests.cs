/*
 * Tests work-order documents. A project document filled with setup, category, room-note, print and
 * page-state values is saved plain, loaded back and compared equal, and a later change makes
 * Equals false. Category helpers add sum items keyed by SumRefID; the tests check that iteration
 * runs in ascending ID order, that a repeated ID replaces the older item and that ChangeSumItemID
 * rekeys an item. ResetCategories is checked to clear sum items, the lump-sum flag and the total
 * while keeping the category and its note.
 */
using System.Linq;
using Ixrerio.Data.WorkOrderDoc;
using Xunit;

namespace Ixrerio.Tests
{
    public class WorkOrderDocTests
    {
        /// <summary>
        /// Builds a category with the default percentage and one sum item per ID, added in the
        /// order given, so callers can pass the IDs unsorted.
        /// </summary>
        private static WorkOrderCatDoc Category(string code, params int[] sumRefIDs)
        {
            var cat = new WorkOrderCatDoc { Code = code, Desc = code + " work", Percent = WorkOrderCatDoc.DEFAULT_PERCENTAGE };
            foreach (int id in sumRefIDs)
                cat.Add(new WorkOrderSumItemDoc { SumRefID = id, PriceNote = "item " + id });
            return cat;
        }

        [Fact]
        public void WorkOrderSavedAsTheProgramDoesLoadsBackEqual()
        {
            // As WorkOrderData.Save and CompareToSaved do: Save, Load and Equals. They save compressed, which goes
            // through the Xceed compression whose licence check refuses here (see the README), so this saves plain.
            var wo = new WorkOrderProjDoc();
            WorkOrderInfoDoc info = wo.WorkOrderInfo;
            info.Name = "Kitchen crew";
            info.SetupInfo.Addon1 = 10;
            info.SetupInfo.CumulativeOP = true;
            info.SetupInfo.JobName = "Lee kitchen";
            info.SetupInfo.Contractor.PrimaryContact = "Ann Lee";
            info.SetupInfo.JobAddress.City = "Springfield";
            info.EstAttributes.SelectedDivisions.Material = true;
            info.EstAttributes.Categories.Add(Category("CAB", 3, 1));
            info.RoomNotes.Add(new RoomNoteDoc { GroupID = 7, Note = "Move the fridge first" });
            info.PrintOptions.NoPrices = true;
            info.PrintOptions.ReportName = "WO";
            info.PageStates.Items = 2;

            byte[] bytes;
            Assert.True(wo.Save(out bytes, false));
            var saved = new WorkOrderProjDoc();
            Assert.True(saved.Load(bytes, false));

            // Equals compares the whole tree; flipping NoPrices at the end makes it false, which
            // shows the comparison reaches the print options.
            Assert.True(wo.Equals(saved));
            WorkOrderInfoDoc read = saved.WorkOrderInfo;
            Assert.Equal("Kitchen crew", read.Name);
            Assert.Equal(10, read.SetupInfo.Addon1);
            Assert.True(read.SetupInfo.CumulativeOP);
            Assert.Equal("Ann Lee", read.SetupInfo.Contractor.PrimaryContact);
            Assert.Equal("Springfield", read.SetupInfo.JobAddress.City);
            Assert.True(read.EstAttributes.SelectedDivisions.Material);
            WorkOrderSumItemDoc item;
            // This Get overload takes a category code and a SumRefID and reaches the item inside
            // that category.
            Assert.True(read.EstAttributes.Categories.Get("CAB", 3, out item));
            Assert.Equal("item 3", item.PriceNote);
            RoomNoteDoc note;
            Assert.True(read.RoomNotes.Get(7, out note));
            Assert.Equal("Move the fridge first", note.Note);
            Assert.True(read.PrintOptions.NoPrices);
            Assert.Equal("WO", read.PrintOptions.ReportName);
            Assert.Equal(2, read.PageStates.Items);

            info.PrintOptions.NoPrices = false;
            Assert.False(wo.Equals(saved));
        }

        [Fact]
        public void SumItemsStaySortedAndASameIDReplacesTheOldItem()
        {
            // The items start as 5, 1, 3; then item 3 is replaced and item 1 is rekeyed to 9, so
            // iteration yields 3, 5, 9.
            WorkOrderCatDoc cat = Category("DRY", 5, 1, 3);
            cat.Add(new WorkOrderSumItemDoc { SumRefID = 3, PriceNote = "new 3" });
            Assert.True(cat.ChangeSumItemID(1, 9));

            var ids = new System.Collections.Generic.List<int>();
            WorkOrderSumItemDoc item;
            // GetFirst starts the walk, and GetNext takes the current item by ref, moves it to the
            // next one and returns false when none is left.
            for (bool found = cat.GetFirst(out item); found; found = cat.GetNext(ref item))
                ids.Add(item.SumRefID);
            Assert.Equal(new[] { 3, 5, 9 }, ids);
            Assert.True(cat.Get(3, out item));
            Assert.Equal("new 3", item.PriceNote);
            // A missing ID returns false here but leaves a non-null out value, whereas the same
            // kind of lookup after ResetCategories below gives null.
            Assert.False(cat.Get(1, out item));
            Assert.NotNull(item);
        }

        [Fact]
        public void ResetCategoriesDropsSumItemsAndTotalsButKeepsTheCategory()
        {
            var cats = new WorkOrderCatsDoc();
            WorkOrderCatDoc cat = Category("PNT", 2);
            cat.IsLumpSum = true;
            cat.Total = 150;
            cat.Note = "two coats";
            cats.Add(cat);

            // Per the assertions, this clears IsLumpSum, sets Total to 0 and removes the sum
            // items, while the category and its Note stay.
            cats.ResetCategories();

            WorkOrderCatDoc read;
            Assert.True(cats.Get("PNT", out read));
            Assert.False(read.IsLumpSum);
            Assert.Equal(0, read.Total);
            Assert.Equal("two coats", read.Note);
            WorkOrderSumItemDoc item;
            Assert.False(cats.Get("PNT", 2, out item));
            Assert.Null(item);
        }
    }
}
