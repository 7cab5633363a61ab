/*
 * Converts between transfer items and stored macros in both directions. Saving copies each item or
 * note in a transfer container into a macro document, converts that to macro data and adds it
 * through the macro table asynchronously. Replaying loads macro bytes by code and turns the line
 * items back into transfer items one at a time. Each step continues from the callback of the
 * previous one, so MIL lookups and the variation dialog finish before the next item starts. The
 * host supplies the UI through the public Action fields and the ReplacementDialogRequested event.
 */
using System;
using System.Collections.Generic;
using Core.Busi;
using Core.Data;
using Core.Data.Estimation;
using Core.Interface.ITables;
using Core.MP.Model;
using static Core.MP.Model.SmartListModel;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.Proj.Presenter;

namespace Ixrerio.MP.EWD.Model.LinHelpers
{
   public class MacroManager
   {
      /// <summary>
      /// Supplies estimate data, price list lookups and the macro table; _grpID is the group passed
      /// to MIL and component variation lookups.
      /// </summary>
      private readonly EDPL _edpl;
      private readonly int _grpID;
      public Action<VariationSLPresenter> ShowVariationSL;
      public Action<ItemActivityPresenter> ShowItemActivityView;
      public Action<LinPadDlgPresenter> ShowLinPadDialog;
      public event EventHandler<ReplacementDialogRequestedEventArgs> ReplacementDialogRequested;
      public Action<string> ShowWarningModel;

      public MacroManager(EDPL ewd, int grpID)
      {
         _edpl = ewd;
         _grpID = grpID;
      }

      /// <summary>
      /// Stops at the first transfer item that MacroInsertObject rejects and reports false without
      /// saving anything. An empty container skips the loop, so the macro is stored with whatever
      /// objects macDoc already holds. The table callback's exists and whyNot values are not passed
      /// on; only success reaches onComplete.
      /// </summary>
      public void AddMacroAsync([NotNull] MacroDoc macDoc, [NotNull] TransferContainerDoc container, [NotNull] Action<bool> onComplete)
      {
         // copy all transfer items to the macro
         TransferItemsDoc trItems = container.Items;
         TransferItemDoc trItem;
         // Uses a do-while so the item returned by GetFirstItem is processed before GetNextItem
         // advances.
         if (trItems.GetFirstItem(out trItem))
         {
            do
            {
               if (!MacroInsertObject(macDoc, trItem))
               {
                  onComplete(false);
                  return;
               }
            }
            while (trItems.GetNextItem(ref trItem));
         }

         // copy the macro file to the Macro tables
         IMacro eventTable = GetMacroTbl();
         MacroDocData macData = new MacroDocData();
         if (!macData.FromDoc(macDoc))
         {
            onComplete(false);
            return;
         }

         eventTable.AddAsync(macData, (success, exists, whyNot) =>
         {
            RefreshMacros();
            onComplete(success);
         });
      }

      /// <summary>
      /// Only Item and Note transfer types are copied; any other type returns false, which makes
      /// AddMacroAsync abandon the whole save. Integer fields written here are read back by
      /// SetTrItemFromMacItem.
      /// </summary>
      public bool MacroInsertObject([NotNull] MacroDoc macDoc, [NotNull] TransferItemDoc trItem)
      {
         // if it is a line item or a note copy the values into the macro line item
         if ((trItem.Type == Jalterel.Core.Project.TransferItemType.Item) || (trItem.Type == Jalterel.Core.Project.TransferItemType.Note))
         {
            MacroLineItemDoc macItemDoc = new MacroLineItemDoc();
            macItemDoc.IsNote = (trItem.Type == Jalterel.Core.Project.TransferItemType.Note);
            // A non-empty Div marks a component, and replay then looks up a component variation
            // instead of a normal one.
            macItemDoc.IsComponent = !string.IsNullOrEmpty(trItem.Div);
            macItemDoc.Cat = trItem.Cat;
            macItemDoc.Sel = trItem.Sel;
            macItemDoc.Act = trItem.Act;
            macItemDoc.Calc = trItem.Calc;
            macItemDoc.PWI = trItem.PaidIfIncurred;
            macItemDoc.PriceNote = trItem.PriceNote;
            if (macItemDoc.IsComponent)
            {
               macItemDoc.CompCode = trItem.CmpCode;
            }

            if (macItemDoc.IsNote)
            {
               macItemDoc.Attached = trItem.Attached;
               macItemDoc.InternalNote = trItem.ItemNote.InternalNote;
               macItemDoc.NoteText = trItem.ItemNote.Text;
               macItemDoc.Cov = trItem.CoverageName;
               macItemDoc.CovType = trItem.CoverageBaseType;
            }
            else
            {
               // Stored as an int; SetTrItemFromMacItem applies it only when it is zero or
               // greater.
               macItemDoc.DeprecType = (int)trItem.DeprecType;
               // Written as 1 or 0; on replay only 1 means recoverable, and a negative value
               // leaves the item's own setting.
               macItemDoc.Recov = trItem.Recoverable ? 1 : 0;
               macItemDoc.Cov = trItem.CoverageName;
               macItemDoc.CovType = trItem.CoverageBaseType;
            }

            macItemDoc.Bold = trItem.Bold;
            macItemDoc.Underline = trItem.Underline;
            macItemDoc.Excluded = (trItem.Availability == ItemAvailabilityType.Excluded);

            // Save MIL item info if it's from MIL
            if (trItem.IsFromMIL)
            {
               macItemDoc.IsMILItem = true;
               macItemDoc.MILGroupID = trItem.SearchResultItem.GroupID;
               macItemDoc.MILDeptID = trItem.SearchResultItem.VendorID;
               macItemDoc.MILItemID = trItem.SearchResultItem.ItemID;
            }
            else
            {
               macItemDoc.IsMILItem = false;
            }

            macItemDoc.Div = trItem.Div;

            macDoc.Objects.AddLineItem(macItemDoc);
            return true;
         }
         return false;
      }

      public void AppendMacroToTransferItemAsync([NotNull] string macCode, [NotNull] TransferContainerDoc container, [CanBeNull] IntPtr parent, [NotNull] Action onComplete)
      {
         IMacro macTbl = GetMacroTbl();
         macTbl.GetAsync(macCode, bytes =>
         {
            // verify the macro was retrieved
            MacroDoc macDoc = bytes == null ? null : new MacroDoc();
            bool success = macDoc != null && macDoc.Load(bytes, true);
            // A missing or unreadable macro shows a warning and completes without changing the
            // container.
            if (!success)
            {
               ShowWarningModel(RS.EWD2_MACRO_NOT_FOUND(macCode));
               onComplete.RunAction();
               return;
            }

            // The overload below consumes this list by removing entries from its head.
            AppendMacroToTransferItemAsync(macDoc.Objects.Items, container, skipAttachedForMissingItem: false, onComplete: onComplete);
         });
      }

      /// <summary>
      /// Takes the head of lineItems, removes it and recurses on the rest. Branches that wait on
      /// async work return early and continue from their callback, so items are appended in macro
      /// order and onComplete runs when the list is empty. While skipAttachedForMissingItem is
      /// true, leading attached notes are dropped. Example: [A cancelled, N1 attached, N2 attached,
      /// B] appends only B, and the flag is cleared at B.
      /// </summary>
      public void AppendMacroToTransferItemAsync([NotNull] List<IMacroLineItem> lineItems, [NotNull] TransferContainerDoc container,
         bool skipAttachedForMissingItem, [NotNull] Action onComplete)
      {
         if (lineItems.Count > 0)
         {
            // Entries that are not MacroLineItemDoc are removed and ignored, and processing falls
            // through to the next entry.
            MacroLineItemDoc macItemDoc = lineItems[0] as MacroLineItemDoc;
            lineItems.RemoveAt(0);

            if (macItemDoc != null)
            {
               if (skipAttachedForMissingItem)
               {
                  if (macItemDoc.Attached)
                  {
                     AppendMacroToTransferItemAsync(lineItems, container, skipAttachedForMissingItem, onComplete);
                     return;
                  }
                  skipAttachedForMissingItem = false; // finished skipping attachments
               }

               // A fresh container gives a default transfer item to fill for this line; it is then
               // copied into the target container.
               TransferContainerDoc defaultContainer = new TransferContainerDoc();
               TransferItemDoc defaultTrItem = defaultContainer.Item;
               defaultTrItem.Bold = macItemDoc.Bold;
               defaultTrItem.Underline = macItemDoc.Underline;
               defaultTrItem.Availability = macItemDoc.Excluded ? ItemAvailabilityType.Excluded : ItemAvailabilityType.Available;

               // lineitem type
               if (!macItemDoc.IsNote)
               {
                  // MIL
                  if (macItemDoc.IsMILItem)
                  {
                     GlobalXCMILSearch.MILSearch.GetItemByStoreIDAsync(
                        macItemDoc.MILItemID,
                        macItemDoc.MILDeptID,
                        "*",
                     item =>
                     {
                        // If the MIL item is not found or GetFromMIL fails, the line is dropped
                        // and processing continues. The skip flag passes on unchanged, so its
                        // attached notes are still appended.
                        if (item != null)
                        {
                           if (defaultTrItem.GetFromMIL(_edpl.ED.Xm8State, (ProjectDoc)_edpl.ED, _grpID, item, null, GlobalXCMILSearch.MILSearch) == ErrorStatus.Success)
                           {
                              // Only the activity comes from the macro here; depreciation
                              // properties are set only for items outside the MIL category code.
                              defaultTrItem.Act = macItemDoc.Act;
                              if (defaultTrItem.Cat != MiscStrings.MILCategoryCode)
                              {
                                 _edpl.ED.SetMILDeprecProperties(defaultTrItem);
                              }
                              container.Items.AddFromOtherContainer(defaultTrItem);
                           }
                        }
                        AppendMacroToTransferItemAsync(lineItems, container, skipAttachedForMissingItem, onComplete);
                     },
                     false);
                     return;
                  }
                  // component
                  else if (macItemDoc.IsComponent)
                  {
                     // Without a default variation for the division and component code, the line
                     // is dropped and the next entry is processed synchronously.
                     if (_edpl.GetDefaultCmpVariation(defaultTrItem, _grpID, macItemDoc.Div, macItemDoc.CompCode))
                     {
                        SetTrItemFromMacItem(defaultTrItem, macItemDoc);
                        container.Items.AddFromOtherContainer(defaultTrItem);
                     }
                  }
                  // normal
                  else
                  {
                     // The callback's flag becomes the new skip state, so a cancelled variation
                     // choice also drops the attached notes that follow.
                     AddCorrectVariationAsync(macItemDoc, container, defaultContainer, defaultTrItem, skipAttached =>
                     {
                        AppendMacroToTransferItemAsync(lineItems, container, skipAttached, onComplete);
                     });
                     return;
                  }
               }
               // note type
               else
               {
                  // A note carries its coverage by name and base type; ResolveUnknownCoverageIDs
                  // turns these into IDs for the current project before SetCoverageInfo applies
                  // them.
                  defaultTrItem.Type = Jalterel.Core.Project.TransferItemType.Note;
                  ItemNoteDoc itemNoteDoc = new ItemNoteDoc();
                  itemNoteDoc.Text = macItemDoc.NoteText;
                  itemNoteDoc.InternalNote = macItemDoc.InternalNote;
                  defaultTrItem.ItemNote = itemNoteDoc;

                  defaultTrItem.Attached = macItemDoc.Attached;
                  defaultTrItem.CoverageName = macItemDoc.Cov;
                  defaultTrItem.CoverageBaseType = macItemDoc.CovType;

                  int covId, subLimCovId;
                  ((ProjectDoc)_edpl.ED).ResolveUnknownCoverageIDs(defaultTrItem.KnownCoverageID, defaultTrItem.CoverageName, defaultTrItem.CoverageBaseType, defaultTrItem.KnownSubLimitCoverageID,
                     defaultTrItem.SubLimitCoverageName, false, out covId, out subLimCovId);
                  defaultTrItem.SetCoverageInfo((ProjectDoc)_edpl.ED, covId, subLimCovId, ItemFlags.FillFromCoverageResolution);
                  container.Items.AddFromOtherContainer(defaultTrItem);
               }
            }
            // Reached after the synchronous cases: components, notes and entries that are not
            // macro line items.
            AppendMacroToTransferItemAsync(lineItems, container, skipAttachedForMissingItem, onComplete);
         }
         else
         {
            onComplete.RunAction();
         }
      }

      /// <summary>
      /// Inserts the proper variation for the given macItemDoc by inspecting curent item variations
      /// </summary>
      /// <param name="macItemDoc"></param>
      /// <param name="container"></param>
      /// <param name="container2"></param>
      /// <param name="trItem"></param>
      /// <param name="onComplete"></param>
      private void AddCorrectVariationAsync([NotNull] MacroLineItemDoc macItemDoc, [NotNull] TransferContainerDoc container, [NotNull] TransferContainerDoc container2,
                                            [NotNull] TransferItemDoc trItem, [NotNull] Action<bool> onComplete)
      {
         // With UseDefaultAct set, the price list's default activity for the category and selector
         // replaces the stored one.
         string act = macItemDoc.UseDefaultAct ? _edpl.GetDefaultActivity(macItemDoc.Cat, macItemDoc.Sel) : macItemDoc.Act;

         // if item does not exist and is not MISC ask the user if they want to replace it
         if (!_edpl.ItemExistsInPl(macItemDoc.Cat, macItemDoc.Sel) && !macItemDoc.Sel.Equals("MISC") && !macItemDoc.Sel.Equals(((Translator)_edpl.ED.Xm8State.Translator).SelCodeToDisplay(macItemDoc.Cat, "MISC")))
         {
            var handler = ReplacementDialogRequested;
            if (handler != null)
            {
               handler(this, new ReplacementDialogRequestedEventArgs(macItemDoc, trItem));
            }

            onComplete.RunAction(false);
            return;
         }

         // Only three outcomes are used below: more than one variation, exactly one, or none.
         int varCt = _edpl.CountVariations(macItemDoc.Cat, macItemDoc.Sel, act, macItemDoc.MILItemID, 2);

         // if 2 or more variations exist then call the vairation sl
         if (varCt > 1)
         {
            VariationSLParams vsp = new VariationSLParams();
            vsp.Cat = macItemDoc.Cat;
            vsp.Sel = macItemDoc.Sel;
            vsp.Act = act;
            // At the call site trItem is container2's Item, so the dialog works on the same
            // transfer item that is added afterwards.
            vsp.TrItem = container2.Item;
            vsp.EdPL = _edpl;
            vsp.PlName = ((ProjectDoc)_edpl.ED).PLCode;
            vsp.MilItemID = macItemDoc.MILItemID;
            VariationSLModel varSlModel = new VariationSLModel(vsp, SLFlags.SL_NONE);
            // When the model will not proceed, the item is dropped and true is returned so its
            // attached notes are skipped as well.
            if (varSlModel.Proceed)
            {
               VariationSLPresenter varSLPres = new VariationSLPresenter(varSlModel);
               // onComplete is called when the dialog closes. If the dialog is cancelled, the
               // item is not added and its attached notes are skipped.
               varSLPres.EventCloseWindow += () =>
               {
                  if (varSlModel.DialogResult == Result.OK)
                  {
                     // The macro's formatting, coverage and tags are applied after the dialog
                     // closes with OK, then the item is copied into the target container.
                     SetTrItemFromMacItem(trItem, macItemDoc);
                     container.Items.AddFromOtherContainer(trItem);
                     onComplete.RunAction(false);
                  }
                  else
                  {
                     onComplete.RunAction(true);
                  }
               };
               // Processing of the remaining line items resumes only from EventCloseWindow above.
               ShowVariationSL.RunAction(varSLPres);
               return;
            }
            onComplete.RunAction(true);
            return;
         }

         // if 1 variation exists then use that variation
         if (varCt > 0)
         {
            _edpl.GetDefaultVariation(trItem, -1, macItemDoc.Cat, macItemDoc.Sel, act, 0);
         }
         else // if there are no variations then make MISC
         {
            EstData estData = _edpl.ED;
            // With no variation, trItem becomes a MISC item for the macro's category, filled from
            // estimate data for the item's reference group.
            TransferItemDoc.MiscItem(trItem.User, trItem.Owner, trItem, doc => estData.FillMiscTransferItem(doc, trItem.RefGrpID, false), _edpl.PL, macItemDoc.Cat, "MISC");
         }
         SetTrItemFromMacItem(trItem, macItemDoc);
         container.Items.AddFromOtherContainer(trItem);
         onComplete.RunAction(false);
      }

      /// <summary>
      /// Applies the per-line settings the macro stored to a transfer item whose variation is
      /// already chosen. A non-empty Cov clears KnownCoverageID so the coverage is identified by
      /// name and base type instead of a stale ID.
      /// </summary>
      private static void SetTrItemFromMacItem(TransferItemDoc trItem, [NotNull] MacroLineItemDoc macItemDoc)
      {
         trItem.Bold = macItemDoc.Bold;
         trItem.Underline = macItemDoc.Underline;
         trItem.Availability = macItemDoc.Excluded ? ItemAvailabilityType.Excluded : ItemAvailabilityType.Available;
         trItem.Calc = macItemDoc.Calc;
         trItem.PaidIfIncurred = macItemDoc.PWI;
         if (macItemDoc.DeprecType >= 0)
         {
            trItem.DeprecType = (DeprecType)macItemDoc.DeprecType;
         }
         if (macItemDoc.Recov >= 0)
         {
            trItem.Recoverable = macItemDoc.Recov == 1;
         }
         if (macItemDoc.Cov.Length > 0)
         {
            trItem.KnownCoverageID = 0;
            trItem.CoverageName = macItemDoc.Cov;
            trItem.CoverageBaseType = macItemDoc.CovType;
         }

         trItem.PriceNote = macItemDoc.PriceNote;

         // tags
         trItem.Tags = macItemDoc.Tags;
         trItem.TagsEdited = macItemDoc.TagsEdited;
         TagCollection tagCollection = trItem.Tags;
         tagCollection.MergeCollection(macItemDoc.Tags);
         trItem.Tags = tagCollection;
      }

      public void DeleteMacroAsync([NotNull] string macCode, [NotNull] Action<bool> OnComplete)
      {
         IMacro macTbl = GetMacroTbl();
         // DeleteAsync runs inside the existence callback whatever it reports, so the delete
         // starts only after the check returns; RefreshMacros runs only on a successful delete.
         macTbl.ExistsAsync(macCode, exists =>
         {
           macTbl.DeleteAsync(macCode, deleted =>
                                       {
                                           if (deleted)
                                           {
                                               RefreshMacros();
                                           }
                                           OnComplete(deleted);
                                       });
         });
      }

      public void RefreshMacros()
      {

      }

      public EDPL GetEWD()
      {
         return _edpl;
      }

      /// <summary>
      /// The table is read through the estimate data on each call rather than being cached.
      /// </summary>
      public IMacro GetMacroTbl()
      {
         return _edpl.ED.Xm8Tables.Macro;
      }
   }

   /// <summary>
   /// Gives subscribers the macro line item that was not found in the price list and the transfer
   /// item prepared for it, so a replacement can be offered.
   /// </summary>
   public class ReplacementDialogRequestedEventArgs : EventArgs
   {
      public ReplacementDialogRequestedEventArgs(MacroLineItemDoc itemToReplace, TransferItemDoc transferItemDoc)
      {
         ItemToReplace = itemToReplace;
         TransferItemDoc = transferItemDoc;
      }

      public MacroLineItemDoc ItemToReplace { get; private set; }
      public TransferItemDoc TransferItemDoc { get; private set; }
   }
}
