/*
 * Saves transfer items as a stored macro and replays a stored macro into a transfer container.
 * Add_Mac converts each item through MAC_InsertObject, then writes the macro to the table from
 * GetMacroTbl and refreshes the macro lists. AppendMacroToTransferItem rebuilds one item per macro
 * line. Notes are rebuilt directly; MIL items are fetched by their IDs, falling back to a
 * variation match; components use the default component variation. Other lines go through
 * AddCorrectVariation, which may ask the user to pick a variation. A line that could not be placed
 * sets a flag that drops the attached lines that follow it.
 */
using System;
using Core.Data;
using Core.Data.Estimation;
using Core.MP.Model;
using Core.Rpt;
using Core.Sys;
using Core.UI;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.EWD.Model;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.EWD.Presenter;
using ItemType = Jalterel.Core.Project.TransferItemType;

namespace Ixrerio.UI.EWD
{
    public class MacroManager
    {
        /// <summary>
        /// Gives access to estimate data, the macro table and variation lookups.
        /// </summary>
        private readonly EDPL _edpl;
        /// <summary>
        /// Group ID passed to MIL and component variation lookups.
        /// </summary>
        private readonly int _grpID;

        public MacroManager(EDPL edpl, int grpID)
        {
            this._edpl = edpl;
            this._grpID = grpID;
        }
        /// <summary>
        /// Stops at the first item that is neither an item nor a note. Lines already added stay in
        /// macDoc.Objects, and nothing is saved.
        /// </summary>
        public bool Add_Mac(MacroDoc macDoc, TransferContainerDoc container)
        {
            TransferItemsDoc trItems = container.Items;
            TransferItemDoc trItem;
            if (trItems.GetFirstItem(out trItem))
            {
                do
                {
                    if (!MAC_InsertObject(macDoc, trItem))
                    {
                        return false;
                    }
                } while (trItems.GetNextItem(ref trItem));
            }
            IMacro tbl = GetMacroTbl();
            bool bLocked = false;
            string lockedUser = "";
            // The lock flag and user name are filled in by Add but not used here; only the success
            // result matters.
            bool ok = tbl.Add(macDoc, ref bLocked, ref lockedUser);
            if (ok)
            {
                _edpl.ED.UIExchange.EDCommRefreshMacros();
            }
            return ok;
        }
        /// <summary>
        /// Only item and note types are converted. Any other type returns false and adds nothing.
        /// </summary>
        public bool MAC_InsertObject(MacroDoc macDoc, TransferItemDoc trItem)
        {
            MacroLineItemDoc macLI = new MacroLineItemDoc();
            if (trItem.Type == ItemType.Item || trItem.Type == ItemType.Note)
            {
                macLI.IsNote = (trItem.Type == ItemType.Note);
                // A line counts as a component when the item has a division.
                macLI.IsComponent = !String.IsNullOrEmpty(trItem.Div);
                macLI.Cat = trItem.Cat;
                macLI.Sel = trItem.Sel;
                macLI.Act = trItem.Act;
                macLI.Calc = trItem.Calc;
                macLI.PWI = trItem.PaidIfIncurred;
                macLI.PriceNote = trItem.PriceNote;
                if (macLI.IsComponent) macLI.CompCode = trItem.CmpCode;

                // Notes keep attachment and note text; other items keep depreciation type and
                // recoverable as 1 or 0. Both keep coverage.
                if (macLI.IsNote)
                {
                    macLI.Attached = trItem.Attached;
                    macLI.InternalNote = trItem.ItemNote.InternalNote;
                    macLI.NoteText = trItem.ItemNote.Text;
                    macLI.Cov = trItem.CoverageName;
                    macLI.CovType = trItem.CoverageBaseType;
                }
                else
                {
                    // Stored as an int. SetTrItemFromMacItem applies it back only when it is 0 or
                    // more.
                    macLI.DeprecType = (int)(trItem.DeprecType);
                    macLI.Recov = trItem.Recoverable ? 1 : 0;
                    macLI.Cov = trItem.CoverageName;
                    macLI.CovType = trItem.CoverageBaseType;
                }

                macLI.Bold = trItem.Bold;
                macLI.Underline = trItem.Underline;
                macLI.Excluded = trItem.Availability == ItemAvailabilityType.Excluded;

                // The MIL vendor ID is stored in the department field and read back from it on
                // replay.
                if (trItem.IsFromMIL)
                {
                    macLI.IsMILItem = true;
                    macLI.MILGroupID = trItem.SearchResultItem.GroupID;
                    macLI.MILDeptID = trItem.SearchResultItem.VendorID;
                    macLI.MILItemID = trItem.SearchResultItem.ItemID;
                }
                else
                    macLI.IsMILItem = false;

                macLI.Div = trItem.Div;

                macDoc.Objects.AddLineItem(macLI);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Looks up the macro by code; when none is found it shows a warning and appends nothing.
        /// </summary>
        public void AppendMacroToTransferItem(string macCode, TransferContainerDoc container, WrapperIWin32Window parent)
        {
            // Append the macro.
            IMacro tbl = GetMacroTbl();
            MacroDoc macDoc;
            if (!tbl.Get(macCode, out macDoc))
            {
                MessageBoxOld.Warning(null, Ixrerio.Data.Res.RS.EWD2_MACRO_NOT_FOUND(macCode));
                return;
            }
            AppendMacroToTransferItem(macDoc, container, parent);
        }
        public void AppendMacroToTransferItem(MacroDoc macDoc, TransferContainerDoc container, WrapperIWin32Window parent)
        {// Append the macro.
            // Set when a non-note line could not be placed. It makes the loop skip attached lines
            // until the next unattached one.
            bool macroObjectsSkipped = false;

            foreach (MacroLineItemDoc macObject in macDoc.Objects.Items)
            {
                // For example, with lines A (not placed), B attached, C attached and D unattached,
                // B and C are skipped, and D clears the flag and is processed.
                if (macroObjectsSkipped)
                {
                    if (macObject.Attached) continue;
                    macroObjectsSkipped = false;
                }
                // A new container for each line provides a blank item. The item is then copied
                // into the target container.
                TransferContainerDoc container2 = new TransferContainerDoc();

                TransferItemDoc trItem = container2.Item;
                trItem.Bold = macObject.Bold;
                trItem.Underline = macObject.Underline;

                trItem.Availability = macObject.Excluded ? ItemAvailabilityType.Excluded : ItemAvailabilityType.Standard;
                if (!macObject.IsNote)
                {
                    if (macObject.IsMILItem)
                    {
                        // Search the MIL for the item
                        SearchResultItem ri = new SearchResultItem();
                        ri.GroupID = macObject.MILGroupID;
                        ri.VendorID = macObject.MILDeptID;
                        ri.ItemID = macObject.MILItemID;
                        // On success only the macro's activity is applied, besides the formatting
                        // set above; SetTrItemFromMacItem is not called on this path.
                        if (trItem.GetFromMIL(_edpl.ED.Xm8State, _edpl.ED, _grpID, ri) == ErrorStatus.Success)
                        {
                            trItem.Act = macObject.Act;

                            // MIL items did not handle deprec type, tax cat, etc. until now.
                            if (trItem.Cat != MiscStrings.MILCategoryCode)
                                _edpl.ED.SetMILDeprecProperties(trItem);

                            container.Items.AddFromOtherContainer(trItem);
                            continue;
                        }
                        else
                        {
                            // When the MIL lookup fails, the line is matched by category and
                            // selection like an ordinary item.
                            macroObjectsSkipped = (!AddCorrectVariation(macObject, container, parent, container2, trItem));
                            continue;
                        }
                    }
                    else if (macObject.IsComponent)
                    {
                        // is component. Get matching component value from linear. Skip item if not there.
                        if (GetEDPL().GetDefaultCmpVariation(trItem, _grpID, macObject.Div, macObject.CompCode))
                        {
                            SetTrItemFromMacItem(trItem, macObject);
                            container.Items.AddFromOtherContainer(trItem);
                        }
                        continue; // Skip items not in linear
                    }
                    else
                    {
                        macroObjectsSkipped = (!AddCorrectVariation(macObject, container, parent, container2, trItem));
                        continue;
                    }
                }
                else
                {   // Note
                    // Notes are always added and never set the skip flag.
                    trItem.Type = ItemType.Note;
                    ItemNoteDoc note = new ItemNoteDoc();
                    note.Text = macObject.NoteText;
                    note.InternalNote = macObject.InternalNote;
                    trItem.ItemNote = note;
                    trItem.Attached = macObject.Attached;

                    trItem.CoverageName = macObject.Cov;
                    trItem.CoverageBaseType = macObject.CovType;

                    container.Items.AddFromOtherContainer(trItem);
                }
            }
        }
        /// <summary>
        /// Uses the default activity or the stored one, then branches on the variation count: 2
        /// shows a picker, 1 takes the default variation, and 0 asks a question and adds nothing.
        /// </summary>
        private bool AddCorrectVariation(MacroLineItemDoc macItemDoc, TransferContainerDoc container, WrapperIWin32Window parent, TransferContainerDoc container2, TransferItemDoc trItem)
        {
            string actToUse;
            if (macItemDoc.UseDefaultAct)
                actToUse = _edpl.GetDefaultActivity(macItemDoc.Cat, macItemDoc.Sel);
            else
                actToUse = macItemDoc.Act;

            int logicalMatchCount = GetEDPL().CountVariations(macItemDoc.Cat, macItemDoc.Sel,
                actToUse, macItemDoc.MILItemID, 2);

            // we need to pop up the variation selection window
            if (logicalMatchCount == 2)
            {
                VariationSLParams slParams = new VariationSLParams();
                slParams.Cat = macItemDoc.Cat;
                slParams.Sel = macItemDoc.Sel;
                slParams.Act = actToUse;
                slParams.TrItem = container2.Item;
                slParams.EdPL = _edpl;
                slParams.PlName = _edpl.GetPLCode();
                slParams.MilItemID = macItemDoc.MILItemID;
                VariationSLModel model = new VariationSLModel(slParams, (SmartListModel.SLFlags)520);
                VariationSLPresenter presenter = new VariationSLPresenter(model);
                presenter.WindowClosedEvent += usedModel =>
                {
                    SetTrItemFromMacItem(trItem, macItemDoc);
                    container.Items.AddFromOtherContainer(trItem);
                };
                VariationSLView view = new VariationSLView();
                view.Initialize(presenter);
                view.ShowDialog();
            }
            else if (logicalMatchCount == 1)
            {
                // Fills the item from the single matching variation before the macro settings are
                // laid over it.
                GetEDPL().GetDefaultVariation(trItem, -1, macItemDoc.Cat, macItemDoc.Sel,
                    actToUse, 0);
                SetTrItemFromMacItem(trItem, macItemDoc);
                container.Items.AddFromOtherContainer(trItem);
            }
            else if (logicalMatchCount == 0)
            {
                // The reply handler does nothing, so this only informs the user and no item is
                // added.
                MessageBox.YesNoQuestion(parent,
                    Ixrerio.Data.Res.RS.EWD2_MISSING_LIN_ITEM_REPLACE(macItemDoc.Cat, macItemDoc.Sel),
                    new MessageBoxClosed((result, msgDialog) => { }));
            }
            // Only a count of 0 returns false, which makes the caller drop the following attached
            // lines.
            return (logicalMatchCount != 0);
        }
        /// <summary>
        /// Lays macro settings over a filled item. Negative depreciation or recoverable values
        /// leave the item's own values, and an empty coverage name leaves its coverage.
        /// </summary>
        private static void SetTrItemFromMacItem(TransferItemDoc trItem, MacroLineItemDoc macItemDoc)
        {
            trItem.Bold = macItemDoc.Bold;
            trItem.Underline = macItemDoc.Underline;
            trItem.Availability = macItemDoc.Excluded ? ItemAvailabilityType.Excluded : ItemAvailabilityType.Standard;
            trItem.Calc = macItemDoc.Calc;
            trItem.PaidIfIncurred = macItemDoc.PWI;
            if (macItemDoc.DeprecType >= 0) trItem.DeprecType = (DeprecType)macItemDoc.DeprecType;
            if (macItemDoc.Recov >= 0) trItem.Recoverable = (macItemDoc.Recov == 1);
            if (macItemDoc.Cov.Length > 0)
            {
                // A named coverage clears the known coverage ID, so the name and base type are
                // used instead.
                trItem.KnownCoverageID = 0;
                trItem.CoverageName = macItemDoc.Cov;
                trItem.CoverageBaseType = macItemDoc.CovType;
            }
            trItem.PriceNote = macItemDoc.PriceNote;

            trItem.Tags = macItemDoc.Tags;
            trItem.TagsEdited = macItemDoc.TagsEdited;

            TagCollection currTags = trItem.Tags;
            // if the current item has a tag type thet
            // macItemDoc current does not, add it to
            // macItemDoc's tags.
            currTags.MergeCollection(macItemDoc.Tags);

            trItem.Tags = currTags;
        }
        /// <summary>
        /// Returns false without touching the table when the code does not exist; the lists refresh
        /// only after a successful delete.
        /// </summary>
        public bool DeleteMacro(string macCode)
        {
            IMacro tbl = GetMacroTbl();

            if (tbl.Exists(macCode))
            {
                bool ok = tbl.Delete(macCode);
                if (ok)
                    RefreshMacros();
                return ok;
            }
            return false;
        }
        public void RefreshMacros()
        {
            _edpl.ED.UIExchange.EDCommRefreshMacros();
        }
        public EDPL GetEDPL()
        {
            return _edpl;
        }
        /// <summary>
        /// Fetches the macro table from the estimate data's tables on every call.
        /// </summary>
        public IMacro GetMacroTbl()
        {
            return _edpl.ED.Xm8Tables.Macro;
        }
    }
}
