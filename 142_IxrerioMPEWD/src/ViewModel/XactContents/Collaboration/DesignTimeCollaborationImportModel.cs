/*
 * Supplies fixed sample data for the collaboration import view at design time, implementing
 * ICollaborationImportModel with no real import behind it. Every getter returns either a constant
 * or a newly built object. ImportType is fixed to AdditionalInfo, so Items builds the five
 * AdditionalInfo rows, and the receipt rows wait behind the same check. The text properties return
 * labels beginning with "Design -", ImportInfo reports ProjectNotFound, HasItemsNotImported is
 * false and Xm8State is null. A view bound to this model therefore shows sample rows together with
 * a project-not-found message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Ixrerio.Busi.Collaboration;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.EWD.Model.XactContents.Collaboration;

namespace Ixrerio.MP.EWD.ViewModel.XactContents.Collaboration
{
    class DesignTimeCollaborationImportModel : ICollaborationImportModel
    {
        /// <summary>
        /// A new list is built on every read, so two reads return different instances. In the
        /// receipt branch, each read also gives every row a new ReceiptGuid.
        /// </summary>
        public IEnumerable<CollabItem> Items
        {
            get
            {
                // Only the Receipts import type yields ReceiptItem rows. Any other ImportType
                // value falls through to the AdditionalInfo rows in the else branch.
                if(ImportType == CollaborationImportType.Receipts)
                {
                    // Each of the five receipts carries a different CollabImportStatus: Imported,
                    // ReceiptAlreadyExists, ProjectDoesNotExist, CarrierDoesNotExist and
                    // ActivityDoesNotExist. This gives one sample row per status.
                    List<ReceiptItem> items = new List<ReceiptItem>();
                    // C# has no octal literals, so 001 is plain decimal and sets LineNumber to 1.
                    // The same holds for 002 to 005.
                    items.Add(new ReceiptItem()
                    {
                        ID = 1,
                        LineNumber = 001,
                        Amount = 10.20,
                        Description = "This was the first item",
                        Quantity = 1,
                        Note = "A note",
                        PTItemAct = new PTItemActDoc(),
                        ReceiptGuid = Guid.NewGuid().ToString(),
                        Status = CollabImportStatus.Imported
                    });
                    items.Add(new ReceiptItem()
                    {
                        ID = 2,
                        LineNumber = 002,
                        Amount = 234.23,
                        Description = "This was the second item",
                        Quantity = 1,
                        Note = "Another note",
                        PTItemAct = new PTItemActDoc(),
                        ReceiptGuid = Guid.NewGuid().ToString(),
                        Status = CollabImportStatus.ReceiptAlreadyExists
                    });
                    // This is the only receipt whose Quantity is above 1, here 10 units at an
                    // Amount of 2.56.
                    items.Add(new ReceiptItem()
                    {
                        ID = 3,
                        LineNumber = 003,
                        Amount = 2.56,
                        Description = "This was the 3rd item",
                        Quantity = 10,
                        Note = "A third note",
                        PTItemAct = new PTItemActDoc(),
                        ReceiptGuid = Guid.NewGuid().ToString(),
                        Status = CollabImportStatus.ProjectDoesNotExist
                    });
                    items.Add(new ReceiptItem()
                    {
                        ID = 4,
                        LineNumber = 004,
                        Amount = 1734.23,
                        Description = "This was the fourth item",
                        Quantity = 1,
                        Note = "A note about the 4th item",
                        PTItemAct = new PTItemActDoc(),
                        ReceiptGuid = Guid.NewGuid().ToString(),
                        Status = CollabImportStatus.CarrierDoesNotExist
                    });
                    items.Add(new ReceiptItem()
                    {
                        ID = 5,
                        LineNumber = 005,
                        Amount = 434.87,
                        Description = "Last Item",
                        Quantity = 1,
                        Note = "Yay last item",
                        PTItemAct = new PTItemActDoc(),
                        ReceiptGuid = Guid.NewGuid().ToString(),
                        Status = CollabImportStatus.ActivityDoesNotExist
                    });
                    // IEnumerable<T> is covariant, so the List<ReceiptItem> is returned as
                    // IEnumerable<CollabItem> without copying.
                    return items;
                }
                else
                {
                    // All five rows share the Imported status, and rows 1, 3, 4 and 5
                    // carry identical old and new values. Only row 2 differs, with a lower new
                    // cost of 234.43 against 234.34 and an equal quantity of 2.
                    List<CollabItem> items = new List<CollabItem>();
                    // Each row pairs old values with new ones. Every age appears in both months
                    // and years, and the two agree: 24 months with 2 years, and 12 months with 1
                    // year.
                    items.Add(new AddInfoItem()
                    {
                        ID = 1,
                        LineNumber = 001,
                        Status = CollabImportStatus.Imported,
                        NewAgeMonths = 24,
                        NewAgeYears = 2,
                        NewCost = 456,
                        NewDescription = "New Description",
                        NewImages = new List<ImageData>(),
                        NewQuantity = 2,
                        Note = "A note",
                        OldAgeMonths = 12,
                        OldAgeYears = 1,
                        OldCost = 654,
                        OldDescription = "Old Description",
                        OldQuantity = 1
                    });
                    // Row 2 is the only row with an age of 36 months (3 years). It is also the
                    // only row whose quantity stays the same from old to new.
                    items.Add(new AddInfoItem()
                    {
                        ID = 2,
                        LineNumber = 002,
                        Status = CollabImportStatus.Imported,
                        NewAgeMonths = 36,
                        NewAgeYears = 3,
                        NewCost = 234.43,
                        NewDescription = "New Description",
                        NewImages = new List<ImageData>(),
                        NewQuantity = 2,
                        Note = "A note",
                        OldAgeMonths = 12,
                        OldAgeYears = 1,
                        OldCost = 234.34,
                        OldDescription = "Old Description",
                        OldQuantity = 2
                    });
                    // Every row gets its own empty NewImages list, so adding an image to one row
                    // leaves the other rows unchanged.
                    items.Add(new AddInfoItem()
                    {
                        ID = 3,
                        LineNumber = 003,
                        Status = CollabImportStatus.Imported,
                        NewAgeMonths = 24,
                        NewAgeYears = 2,
                        NewCost = 456,
                        NewDescription = "New Description",
                        NewImages = new List<ImageData>(),
                        NewQuantity = 2,
                        Note = "A note",
                        OldAgeMonths = 12,
                        OldAgeYears = 1,
                        OldCost = 654,
                        OldDescription = "Old Description",
                        OldQuantity = 1
                    });
                    items.Add(new AddInfoItem()
                    {
                        ID = 4,
                        LineNumber = 004,
                        Status = CollabImportStatus.Imported,
                        NewAgeMonths = 24,
                        NewAgeYears = 2,
                        NewCost = 456,
                        NewDescription = "New Description",
                        NewImages = new List<ImageData>(),
                        NewQuantity = 2,
                        Note = "A note",
                        OldAgeMonths = 12,
                        OldAgeYears = 1,
                        OldCost = 654,
                        OldDescription = "Old Description",
                        OldQuantity = 1
                    });
                    items.Add(new AddInfoItem()
                    {
                        ID = 5,
                        LineNumber = 005,
                        Status = CollabImportStatus.Imported,
                        NewAgeMonths = 24,
                        NewAgeYears = 2,
                        NewCost = 456,
                        NewDescription = "New Description",
                        NewImages = new List<ImageData>(),
                        NewQuantity = 2,
                        Note = "A note",
                        OldAgeMonths = 12,
                        OldAgeYears = 1,
                        OldCost = 654,
                        OldDescription = "Old Description",
                        OldQuantity = 1
                    });
                    // Returned lists are never cached, so edits made by a caller are gone on the
                    // next read of Items.
                    return items;
                }
            }
        }

        public CollaborationImportType ImportType
        {
            get
            {
                // Because this value is fixed at AdditionalInfo, Items always takes its else
                // branch.
                return CollaborationImportType.AdditionalInfo;
            }
        }

        public ImportData ImportData
        {
            get
            {
                // A new default ImportData is built on every read, so a change a caller makes to
                // it is not seen on the next read.
                return new ImportData();
            }
        }

        public IXm8State Xm8State
        {
            get
            {
                // Anything that reads Xm8State from this model gets null.
                return null;
            }
        }

        public CollabImportInfo ImportInfo
        {
            get
            {
                // Stays at ProjectNotFound whatever rows Items returns.
                return CollabImportInfo.ProjectNotFound;
            }
        }

        public string DialogTitle
        {
            get
            {
                return "Design - Dialog Title";
            }
        }

        public string InformationTitle
        {
            get
            {
                return "Design - Information Title";
            }
        }

        public string ImportErrorString
        {
            get
            {
                return "Design - Unable to import";
            }
        }

        public string ImportReportString
        {
            get
            {
                // Placeholder text where the report string would go.
                return "Design - A string that represents all of the import data that can be fed to the reports";
            }
        }

        public bool HasItemsNotImported
        {
            get
            {
                // Fixed at false, which matches the AdditionalInfo rows, all of which have
                // Imported status.
                return false;
            }
        }
    }
}
