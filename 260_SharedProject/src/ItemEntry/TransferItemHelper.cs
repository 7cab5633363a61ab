using Shared.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Extensions.PLDoc;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Busi.Search;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using Xm8Operations;
using System.IO.Abstractions;
using Shared.Caching;
using Ixrerio.Interface.ITables;
using Shared.Cryptography;
using Core.Sys.XactDocs;
using Sketch.Busi;
using System.IO;

namespace Shared.Project.ItemEntry
{
    /// <summary>
    /// Helpers for attached items, misc items, copying notes and evaluating quantity formulas on
    /// transfer items.
    /// </summary>
    public class TransferItemHelper
    {
        private readonly IXm8ItemEntryOperations _xm8ItemEntryOps;
        private readonly ISketchOperations _sketchOperations;

        public TransferItemHelper(IXm8ItemEntryOperations xm8ItemEntryOps, ISketchOperations sketchOperations)
        {
            _xm8ItemEntryOps = xm8ItemEntryOps;
            _sketchOperations = sketchOperations;
        }

        public List<TransferItemDoc> FindAttachmentsOfType(TransferItemType type, int refItemID)
        {
            return FindAttachmentsOfType(_xm8ItemEntryOps, type, refItemID);
        }

        public List<TransferItemDoc> FindAttachmentsOfType(IXm8ItemEntryOperations itemEntryOps, TransferItemType type, int refItemID)
        {
            if (itemEntryOps == null)
                return null;

            // Get the attachments the current itemDoc
            var attachments = GetAttachmentsOfItem(itemEntryOps, refItemID);
            if (attachments == null) return null;
            return attachments.Where(attachedItem => attachedItem.Type == type).ToList();
        }

        /// <summary>
        /// Attachments are the siblings directly after the item that have Attached set; the walk
        /// stops at the first unattached sibling. An unknown id gives an empty list.
        /// </summary>
        public static List<TransferItemDoc> GetAttachmentsOfItem(IXm8ItemEntryOperations itemEntryOps, int linID)
        {
            var attachments = new List<Ixrerio.Busi.Transfer.TransferItemDoc>();
            Ixrerio.Data.ProjDoc.ItemDoc itemDoc;
            if (!itemEntryOps.GetItemDoc(linID, out itemDoc)) return attachments;

            // GetNextSibling moves itemDoc on to the next sibling, so each pass moves the cursor on.
            while (itemDoc.GetNextSibling(out itemDoc) && itemDoc.Attached)
            {
                var transferItem = itemEntryOps.CreateTransferItemFromLinObj(itemDoc);
                if (transferItem != null) attachments.Add(transferItem);
            }

            return attachments;
        }

        public TransferItemDoc GetMiscTransferItemDoc(string query, bool searchPriceList)
        {
            var transferItem = ItemSearchHelper.CreateUsrMiscTransferItemDoc(query, _xm8ItemEntryOps);
            transferItem.Desc = query;

            return transferItem;
        }

        public bool IsMiscItem(string code)
        {
            if (_xm8ItemEntryOps.EDPL == null) return false;

            string miscSelector = ((Core.Interface.ITables.Translator)_xm8ItemEntryOps.EDPL.Translator).SelCodeToDisplay(null, "MISC", ((Ixrerio.Data.ProjDoc.ProjectDoc)_xm8ItemEntryOps.EDPL.ED.EstimateDoc).EmbeddedPL.NonEnglishBased);
            int miscSelectorLength = miscSelector.Length;

            // A code counts as misc when it starts with the misc selector and compares
            // case-sensitively; a null or empty code or one shorter than the selector never does.
            return !string.IsNullOrEmpty(code) && code.Length >= miscSelectorLength
                && string.Compare(code.Substring(0, miscSelectorLength), miscSelector) == 0;
        }

        public bool IsMiscItem(TransferItemDoc doc)
        {
            return IsMiscItem(doc.Sel);
        }

        public virtual string GetTransferItemDocUniqueKey(TransferItemDoc transferItem)
        {
            return transferItem.GetCode() ?? string.Empty;
        }

        public TransferItemDoc GetGroupItemDoc(TransferItemDoc transferItem, int groupId, bool shouldGetSketchCalc)
        {
            // Works on a clone, so the passed item is left unchanged.
            TransferItemDoc result = transferItem.Clone();
            result.RefGrpID = groupId;

#if false // EDPL.AddPriceListData (the item's price-list tags), which no version of EDPL holds.
            if (string.IsNullOrWhiteSpace(result.PLItemTags))
            {
                // Updates item with PLItemTags
                _xm8ItemEntryOps.EDPL?.AddPriceListData(result);
            }
#endif

            if (shouldGetSketchCalc)
            {
                VariableRefs variableRefs = _sketchOperations.GetGroupSelections(groupId);

                // Updates item with quantity, evalcalc, and evaluated formula equations.
                _sketchOperations.UpdateEvaluatedSketchCalc(result, variableRefs);
            }

            return result;
        }

        public int GetItemGroupId(int itemId)
        {
            // Returns -1 when the item cannot be found.
            if (!_xm8ItemEntryOps.GetItemDoc(itemId, out ItemDoc itemDoc)) return -1;

            return itemDoc.GrpID;
        }

        /// <summary>
        /// The copy gets a new sound file on disk, queued for upload, rather than sharing the
        /// original's file.
        /// </summary>
        public TransferItemDoc CopyVoiceNoteDoc(TransferItemDoc voiceNoteDoc)
        {
            // Create new noteItem and add it to the item
            if (voiceNoteDoc == null) return null;
            var noteItem = TransferItemDoc.Create();
            noteItem.Type = TransferItemType.Sound;
            noteItem.Attached = true;
            noteItem.ItemAutoCreated = Ixrerio.Data.ProjDoc.ItemAutoCreatedType.User;
            noteItem.DateTimeStamp = voiceNoteDoc.DateTimeStamp;

            ItemSoundDoc oldItemSound = voiceNoteDoc.ItemSound;
            if (oldItemSound != null)
            {
                ItemSoundDoc newItemSound = new ItemSoundDoc();
                newItemSound.DateTaken = oldItemSound.DateTaken;
                newItemSound.Desc = oldItemSound.Desc;

                CopySoundFile(oldItemSound, newItemSound);

                noteItem.ItemSound = newItemSound;
            }

            return noteItem;
        }

        private void CopySoundFile(Ixrerio.Data.ProjDoc.ItemSoundDoc oldDoc, Ixrerio.Data.ProjDoc.ItemSoundDoc newDoc)
        {
            var keyPlus = _xm8ItemEntryOps.EDPL.ED.ToKeyPlus();
            var cryptoFileSystem = new CryptoFileSystem();
            var voiceNotesPath = ProjectModel.GetFullVoiceNotesPath(keyPlus?.ProjectID);
            var cachedVoiceNotePath = ProjectModel.GetFullVoiceNoteCachePath(keyPlus?.ProjectID);
            AttachmentCache primaryAttachmentDrive = new AttachmentCache(cryptoFileSystem, voiceNotesPath, cachedVoiceNotePath);

            // The file name comes from the new sound doc, so the copy is written under its own
            // name in the voice notes folder.
            var originalSoundFileName = newDoc.GetSoundFile(true);

            var newSoundFilePath = cryptoFileSystem.Path.Combine(voiceNotesPath, originalSoundFileName);

            ItemNotesModel.WriteSoundToDisk(oldDoc, newSoundFilePath, primaryAttachmentDrive, cryptoFileSystem);
            ItemNotesModel.QueueVoiceNoteUpload(originalSoundFileName, keyPlus);
        }

        public TransferItemDoc CopyTextNote(TransferItemDoc textNoteDoc)
        {
            // Create new noteItem and add it to the item
            if (textNoteDoc == null) return null;
            var noteItem = TransferItemDoc.Create();
            noteItem.Type = TransferItemType.Note;
            noteItem.Attached = true;
            noteItem.ItemAutoCreated = Ixrerio.Data.ProjDoc.ItemAutoCreatedType.User;

            if (textNoteDoc.ItemNote != null)
                noteItem.ItemNote.Text = textNoteDoc.ItemNote.Text;

            return noteItem;
        }

        public string EvaluateCalc(TransferItemDoc transferItem, List<int> selectedGroups, bool manuallyAdjusted = false)
        {
            var transferID = transferItem.RefItemID;
            // A single selected group overrides the item's own group; with none or several, the
            // item's RefGrpID is used.
            int refGrpID =  selectedGroups.Count == 1 ? selectedGroups[0] : transferItem.RefGrpID;
            if (!_xm8ItemEntryOps.EvaluateCalculationAndFormula(transferItem, refGrpID, transferID, manuallyAdjusted, out string errorMessage))
            {
                if (!string.IsNullOrEmpty(errorMessage))
                    return Res.RS.ERROR_PLUS_PARAM(errorMessage);
                else
                    return Res.RS.ERROR_PROCESSING_DATA;
            }
            // Null means success; any failure returns a message for display.
            return null;
        }
    }
}
