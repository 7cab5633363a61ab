using System;
using System.Linq;
using Xm8Operations;
using Ixrerio.Busi.Transfer;
using System.Collections.Generic;
using Ixrerio.Data.ProjDoc;
using Shared.Interfaces;
using Shared.Managers;
using Shared.Project.Macros;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project;
using Shared.Res;
using ItemAvailabilityType = Core.Data.Estimation.ItemAvailabilityType;

namespace Shared.Project.Macros
{
    /// <summary>
    /// Builds new user macros, or extends existing ones, from transfer items chosen in the project.
    /// </summary>
    public class CreateEditMacroModel
    {
        public IXm8ItemEntryOperations Xm8ItemEntryOps { get; private set; }
        public IXm8EstimateOperations Xm8EstOps { get; private set; }

        /// <summary>
        /// Contructor requiring item entry and estimate operations helper
        /// </summary>
        /// <param name="xm8ItemEntryOps"></param>
        /// <param name="xm8EstimateOps"></param>
        public CreateEditMacroModel(IXm8ItemEntryOperations xm8ItemEntryOps, IXm8EstimateOperations xm8EstimateOps)
        {
            Xm8ItemEntryOps = xm8ItemEntryOps;
            Xm8EstOps = xm8EstimateOps;
        }

        /// <summary>
        /// Adds the transfer list of items into a new macro with name and description options.
        /// </summary>
        /// <returns>The count of the number of top level items added to the macro</returns>
        /// <param name="itemsToAdd">Items to add.</param>
        /// <param name="macroName">Macro name.</param>
        /// <param name="errorMessage">Error message.</param>
        /// <param name="itemsNotAdded">Items not added.</param>
        /// <param name="macroDescription">Macro description.</param>
        public int AddItemsToNewUserMacro(List<TransferItemDoc> itemsToAdd,
                                          string macroName,
                                          ref string errorMessage,
                                          out List<string> itemsNotAdded,
                                          string macroDescription) 
        {
            return AddItemsToUserMacro(itemsToAdd, macroName, ref errorMessage, out itemsNotAdded, macroDescription, true);
        }

       /// <summary>
        /// Adds the transfer list of items to an existing macro.
        /// </summary>
        /// <returns>The count of the number of top level items added to the macro</returns>
        /// <param name="itemsToAdd">Items to add.</param>
        /// <param name="macroName">Macro name.</param>
        /// <param name="errorMessage">Error message.</param>
        /// <param name="itemsNotAdded">Items not added.</param>
        public int AddItemsToExistingUserMacro(List<TransferItemDoc> itemsToAdd,
                                               string macroName,
                                               ref string errorMessage,
                                               out List<string> itemsNotAdded) 
        {
            return AddItemsToUserMacro(itemsToAdd, macroName, ref errorMessage, out itemsNotAdded);
        }

        /// <summary>
        /// Returns -1 with errorMessage set when the macro name's existence does not match the
        /// mode: it must be absent when creating and present when extending.
        /// </summary>
        private int AddItemsToUserMacro(List<TransferItemDoc> itemsToAdd,
                                        string macroName,
                                        ref string errorMessage,
                                        out List<string> itemsNotAdded,
                                        string macroDescription = null,
                                        bool createNewMacro = false) 
        {
            int insertionCount;

            itemsNotAdded = new List<string>();
            bool doesMacroExist = IsUserMacroNameRetrievable(macroName);

            if (createNewMacro && doesMacroExist)
            {
                errorMessage = RS.NAMED_MACRO_ALREADY_EXISTS(macroName);
                return -1;
            }
            if (!createNewMacro && !doesMacroExist)
            {
                errorMessage = RS.UNABLE_TO_RETRIEVE_MACRO(macroName);
                return -1;
            }

            // Codes of items that cannot become macro lines are added to itemsNotAdded, which is
            // already non-null at this point.
            List<MacroLineItemDoc> macroLineItems = GetMacroLineItems(itemsToAdd, itemsNotAdded);

            insertionCount = InsertMacroLineItems(macroLineItems, macroName, macroDescription, ref errorMessage);

            return insertionCount; 
        }

        /// <summary>
        /// This method turns the transferItem list into a list of macroItems that will be added
        /// It returns this list and fills the given list with the code of any item not added
        /// </summary>
        public List<MacroLineItemDoc> GetMacroLineItems(List<TransferItemDoc> itemsToAdd, 
                                                        List<string> selectedItemsNotAdded)
        {
            List<MacroLineItemDoc> macroLineItems = new List<MacroLineItemDoc>();

            foreach (TransferItemDoc nextTransferItem in itemsToAdd)
            {
                MacroLineItemDoc addedMacroItemDoc = CreateMacroLineItemFromTransferItem(nextTransferItem);

                if (addedMacroItemDoc != null)
                {
                    macroLineItems.Add(addedMacroItemDoc);

                    // Get any/all attachments and insert the same attachment Id - these items are handled differently for macros
                    foreach (TransferItemDoc attachedNoteItem in GetAttachmentsOfItem(Xm8ItemEntryOps, nextTransferItem.RefItemID))
                    {
                        MacroLineItemDoc addedNoteMacroItemDoc = CreateMacroLineItemFromTransferItem(attachedNoteItem);
                        if (addedNoteMacroItemDoc != null)
                        {
                            macroLineItems.Add(addedNoteMacroItemDoc);
                        }
                    }
                }
                else
                {
                    // Only rejected top-level items are reported; attached notes that fail
                    // conversion are dropped silently.
                    selectedItemsNotAdded.Add(nextTransferItem.GetCode());
                }
            }

            return macroLineItems;
        }

        // collects the attached notes that directly follow the item
        private static List<TransferItemDoc> GetAttachmentsOfItem(IXm8ItemEntryOperations itemEntryOps, int linID)
        {
            List<TransferItemDoc> notes = new List<TransferItemDoc>();
            ItemDoc lin;
            if (itemEntryOps.GetItemDoc(linID, out lin))
            {
                // GetNextSibling advances lin in place, so the walk stops at the first sibling
                // that is not attached or when no sibling remains.
                while (lin.GetNextSibling(out lin) && lin.Attached)
                {
                    TransferItemDoc attachedNote = itemEntryOps.CreateTransferItemFromLinObj(lin);
                    if (attachedNote != null)
                    {
                        notes.Add(attachedNote);
                    }
                }
            }
            return notes;
        }

        /// <summary>
        /// This method will convert the data from a transfer item into a macro line item
        /// This will hold only the relevant data for pulling up the details and adding items
        /// back again. Price is not added to the doc as we will do a full setup if adding the
        /// item.
        /// </summary>
        /// <returns>The macro line item or null if transfer item isn't one that we can copy.</returns>
        /// <param name="trItem">The transfer item to create the MacroLineItemDoc from.</param>
        private static MacroLineItemDoc CreateMacroLineItemFromTransferItem(TransferItemDoc trItem)
        {
            MacroLineItemDoc returnedMacroLineItem = null;
            // Items from the MIL are never copied, so the MIL branch in UpdateMacroLineItem is
            // never reached from here.
            if (trItem != null && !trItem.IsFromMIL)
            {
                // Only line items and notes become macro lines; every other type yields null.
                if (trItem.Type == TransferItemType.Item || trItem.Type == TransferItemType.Note)
                {
                    returnedMacroLineItem = new MacroLineItemDoc();
                    UpdateMacroLineItem(trItem, returnedMacroLineItem);
                }
            }
            return returnedMacroLineItem;
        }

        /// <summary>
        /// This is the actual call to add the transfer list of items to the new user macro.
        /// The as a non-zero count indicates the creation went fine. 
        /// If an error occurs it returns zero and fills in the errorMesasge param.
        /// </summary>
        private int InsertMacroLineItems(List<MacroLineItemDoc> macroLineItems,
                                         string macroName,
                                         string macroDescription,
                                         ref string errorMessage)
        {
            int insertionCount = 0;

            // An empty list writes nothing and returns 0 with an error message.
            if (macroLineItems != null && macroLineItems.Any())
            {
                // A description is passed only when creating a macro, so its presence selects
                // creating a new macro doc rather than appending to an existing one.
                if (!string.IsNullOrWhiteSpace(macroDescription))
                {
                    Xm8ItemEntryOps.AddUserMacroDoc(macroName, macroDescription, macroLineItems, ref errorMessage);
                }
                else
                {
                    Xm8ItemEntryOps.InsertUserMacroItems(macroName, macroLineItems);
                }

                // Get an idea of how many items and notes the macro has
                insertionCount = macroLineItems.Count(item => item.MacroType == MacroObjectType.Item && !item.Attached);
            }
            else
            {
                errorMessage = RS.CANNOT_ADD_CONTENTS_ITEMS_TO_MACROS;
            }

            return insertionCount;
        }

        private bool IsUserMacroNameRetrievable(string macroName)
        {
            return Xm8ItemEntryOps.UserMacroExists(macroName);
        }

        private static void UpdateMacroLineItem(TransferItemDoc trItem, MacroLineItemDoc macroLineItemDoc)
        {
            macroLineItemDoc.IsNote = (trItem.Type == TransferItemType.Note);
            // A line counts as a component when the item's container gives a non-empty division.
            macroLineItemDoc.IsComponent = !string.IsNullOrEmpty(trItem.GetDiv(trItem.Container));
            macroLineItemDoc.Cat = trItem.Cat;
            macroLineItemDoc.Sel = trItem.Sel;
            macroLineItemDoc.Act = trItem.Act;
            macroLineItemDoc.Calc = trItem.Calc;
            macroLineItemDoc.PWI = trItem.PaidIfIncurred;
            macroLineItemDoc.PriceNote = trItem.PriceNote;
            if (macroLineItemDoc.IsComponent)
            {
                macroLineItemDoc.CompCode = trItem.GetCmpCode(trItem.Container);
            }
            if (macroLineItemDoc.IsNote)
            {
                macroLineItemDoc.Attached = trItem.Attached; // only notes can be attached
                macroLineItemDoc.InternalNote = trItem.ItemNote.InternalNote;
                macroLineItemDoc.NoteText = trItem.ItemNote.Text;
                macroLineItemDoc.Cov = trItem.CoverageName;
                macroLineItemDoc.CovType = trItem.CoverageBaseType ;
            }
            else
            {
                macroLineItemDoc.DeprecType = (int)trItem.DeprecType;
                macroLineItemDoc.Recov = (trItem.Recoverable ? 1 : 0);
                macroLineItemDoc.Cov = trItem.CoverageName;
                macroLineItemDoc.CovType = trItem.CoverageBaseType;
            }
            macroLineItemDoc.Bold = trItem.Bold;
            macroLineItemDoc.Underline = trItem.Underline;
            macroLineItemDoc.Excluded = (trItem.Availability == ItemAvailabilityType.Excluded);

            if (trItem.IsFromMIL)
            {
                macroLineItemDoc.IsMILItem = true;
                macroLineItemDoc.MILGroupID = trItem.SearchResultItem.GroupID;
                macroLineItemDoc.MILDeptID = trItem.SearchResultItem.VendorID;
                macroLineItemDoc.MILItemID = trItem.SearchResultItem.ItemID;
            }
            else
            {
                macroLineItemDoc.IsMILItem = false;
            }

            macroLineItemDoc.Div = trItem.GetDiv(trItem.Container);

            return;
        }
    }
}
