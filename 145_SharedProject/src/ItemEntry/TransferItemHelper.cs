using System;
using System.Collections.Generic;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project;
using Xm8Operations;
using Ixrerio.Busi.Transfer;
using Shared.Util;
using Shared.Res;
using Ixrerio.Data.ProjDoc;
using Sketch.Busi;
using Shared.Cryptography;
using Shared.Networking;
using System.Linq;
using Shared.Managers;
using Core.Sys.XactDocs;
using Ixrerio.Data.SystemDoc;
using Sketch.CoreInterface;
using System.IO.Abstractions;
using Core.Sys;

namespace Shared.Project.ItemEntry
{

    /// <summary>
    /// Helper methods for dealing with transfer items and attached items
    /// </summary>
    public class TransferItemHelper
    {
        private readonly IXm8ItemEntryOperations _xm8ItemEntryOps;

        /// <summary>
        /// Creates a TransferItemHelper with the specified operations instance
        /// </summary>
        /// <param name="xm8ItemEntryOps">The operations to use to fetch data</param>
        public TransferItemHelper( IXm8ItemEntryOperations xm8ItemEntryOps)
        {
            _xm8ItemEntryOps = xm8ItemEntryOps;
        }

        /// <summary>
        /// <para>Looks for all attachedItems of type <paramref name="type"/> of the item with id <paramref name="refItemID"/></para>
        /// </summary>
        /// <param name="type">The type of attached item to find </param>
        /// <param name="refItemID">The item whos linked items are being searched </param>
        /// <returns>All TransferItems of type <paramref name="type"/> linked to an
        /// item with id <paramref name="refItemID"/></returns>
        public List<TransferItemDoc> FindAttachmentsOfType(TransferItemType type, int refItemID)
        {
            return FindAttachmentsOfType(_xm8ItemEntryOps, type, refItemID);
        }

        /// <summary>
        /// <para>Looks for all attachedItems of type <paramref name="type"/> of the item with id <paramref name="refItemID"/></para>
        /// </summary>
        /// <param name="itemEntryOps">The server ops corresponding to the item  we want to search attachments of </param>
        /// <param name="type">The type of attached item to find </param>
        /// <param name="refItemID">The item whos linked items are being searched </param>
        /// <returns>All TransferItems of type <paramref name="type"/> linked to an
        /// item with id <paramref name="refItemID"/></returns>
        public List<TransferItemDoc> FindAttachmentsOfType(IXm8ItemEntryOperations itemEntryOps, TransferItemType type, int refItemID)
        {
            // Null operations give null rather than an empty list; an unknown item gives an empty
            // list.
            if (itemEntryOps == null)
                return null;

            var allAttachedItems = GetAttachmentsOfItem(itemEntryOps, refItemID);
            if (allAttachedItems == null)
                return null;
            else
                return allAttachedItems.Where(attachedItem => attachedItem.Type == type).ToList();
        }

        /// <summary>
        /// <para>Looks for all attached items of the linObj with id=<paramref name="linID"/> in <paramref name="itemEntryOps"/></para>
        /// </summary>
        public static List<TransferItemDoc> GetAttachmentsOfItem(IXm8ItemEntryOperations itemEntryOps, int linID)
        {
            var attachments = new List<TransferItemDoc>();
            ItemDoc attachedItemDoc;
            if (!itemEntryOps.GetItemDoc(linID, out attachedItemDoc))
                return attachments;

            // Attached items follow their parent as siblings, so scanning stops at the first
            // sibling that is not attached.
            while (attachedItemDoc.GetNextSibling(out attachedItemDoc) &&
                   attachedItemDoc.Attached)
            {
                TransferItemDoc attachedTransferItem = itemEntryOps.CreateTransferItemFromLinObj(attachedItemDoc);
                if (attachedTransferItem != null)
                    attachments.Add(attachedTransferItem);
            }
            return attachments;
        }

        public TransferItemDoc GetMiscTransferItemDoc(string query, bool searchPriceList)
        {
            TransferItemDoc itemDoc = Shared.Util.ItemSearchHelper.CreateUsrMiscTransferItemDoc(query, _xm8ItemEntryOps);
            itemDoc.Desc = query;
            return itemDoc;
        }

#if false // Unbuildable against the built API (see Shared.Project.csproj); its callers stay out of the build.
        public bool IsMiscItem(string code)
        {
            if (_xm8ItemEntryOps.EDPL == null)
                return false;

            string miscSelector = _xm8ItemEntryOps.EDPL.Translator.GetMiscSelector(_xm8ItemEntryOps.EDPL.ED.EstimateDoc.EmbeddedPL.NonEnglishBased);
            int miscSelectorLength = miscSelector.Length;
            // A code matches only when it starts with the misc selector exactly; the comparison is
            // case-sensitive and culture-based.
            return !string.IsNullOrEmpty(code) && code.Length >= miscSelectorLength && string.Compare(code.Substring(0, miscSelectorLength), miscSelector) == 0;
        }
#endif

        public virtual string GetTransferItemDocUniqueKey(TransferItemDoc transferItem)
        {
            // A null code becomes an empty string, so all codeless items share one key.
            return transferItem.GetCode() ?? string.Empty;
        }

#if false // Unbuildable against the built API (see Shared.Project.csproj); its callers stay out of the build.
        public TransferItemDoc GetGroupItemDoc(TransferItemDoc transferItem, int groupId, bool shouldGetSketchCalc)
        {
            // Get group selections
            VariableRefs groupSelections = _xm8ItemEntryOps.GetGroupSelectionsFromSketch(groupId);

            // Set the group
            TransferItemDoc newItem = transferItem.Clone();
            newItem.RefGrpID = groupId;

            // Add the PL Item Tags if they're not present
            if (string.IsNullOrWhiteSpace(newItem.PLItemTags))
                _xm8ItemEntryOps.EDPL?.AddPLItemTags(newItem);

            // Some actions, e.g., Sketch H & W dialog, won't require the calc of the item to be changed, so won't necessarily evaluate
            if (shouldGetSketchCalc)
            {
                string sketchCalc = ScopePrim.GetEvaluatedSketchCalc(newItem, groupSelections);
                // An empty evaluated calc keeps the item's existing calc.
                if (!string.IsNullOrEmpty(sketchCalc))
                    newItem.Calc = sketchCalc;
            }

            return newItem;
        }
#endif

        public int GetItemGroupId(int itemId)
        {
            ItemDoc itemDoc;
            if (!_xm8ItemEntryOps.GetItemDoc(itemId, out itemDoc))
                return -1;

            return itemDoc.GrpID;
        }

#if false // Unbuildable against the built API (see Shared.Project.csproj); its callers stay out of the build.
        public TransferItemDoc CopyVoiceNoteDoc(TransferItemDoc voiceNoteDoc)
        {
            if (voiceNoteDoc == null)
                return null;

            // Create a new transfer item and copy over the info we need
            TransferItemDoc copiedTransferItem = TransferItemDoc.Create();
            // The copy is built new instead of cloned, so only the type, attached flag, stamp and
            // sound info are carried over.
            copiedTransferItem.Type = TransferItemType.Sound;
            copiedTransferItem.Attached = true;
            copiedTransferItem.ItemAutoCreated = Ixrerio.Data.ProjDoc.ItemAutoCreatedType.User;
            copiedTransferItem.DateTimeStamp = voiceNoteDoc.DateTimeStamp;

            // Copy over the sound info
            ItemSoundDoc oldSoundInfo = voiceNoteDoc.ItemSound;
            if (oldSoundInfo != null)
            {
                ItemSoundDoc copiedSoundInfo = new ItemSoundDoc();
                copiedSoundInfo.DateTaken = oldSoundInfo.DateTaken;
                copiedSoundInfo.Desc = oldSoundInfo.Desc;

                // Copy over the actual sound file
                CopySoundFile(oldSoundInfo, copiedSoundInfo);

                copiedTransferItem.ItemSound = copiedSoundInfo;
            }

            return copiedTransferItem;
        }

        private void CopySoundFile(ItemSoundDoc oldDoc, ItemSoundDoc newDoc)
        {
            // EDPL must be set here; IsMiscItem allows for it being null, but this path does not.
            string estimateGuid = _xm8ItemEntryOps.EDPL.ED.EstimateDoc.Info.ProjectGUID;
            CryptoFileSystem cryptoFileSystem = new CryptoFileSystem();
            string fullVoiceNotePath = ProjectModel.GetFullVoiceNotesPath(estimateGuid);
            string fullVoiceNoteCachePath = ProjectModel.GetFullVoiceNoteCachePath(estimateGuid);
            Shared.Caching.AttachmentCache cache = new Shared.Caching.AttachmentCache(cryptoFileSystem, fullVoiceNotePath, fullVoiceNoteCachePath);

            string newSoundFileName = newDoc.GetSoundFile(new CreateAttachmentOptions(estimateGuid), null);
            string fullNewSoundFilePath = cryptoFileSystem.Path.Combine(fullVoiceNotePath, newSoundFileName);

            ItemNotesModel.WriteSoundToDisk(oldDoc, fullNewSoundFilePath, cache, cryptoFileSystem);
            ItemNotesModel.QueueVoiceNoteUpload(newSoundFileName, estimateGuid);
        }
#endif

        public TransferItemDoc CopyTextNote(TransferItemDoc textNoteDoc)
        {
            if (textNoteDoc == null)
                return null;

            TransferItemDoc copiedTransferItem = TransferItemDoc.Create();
            copiedTransferItem.Type = TransferItemType.Note;
            copiedTransferItem.Attached = true;
            copiedTransferItem.ItemAutoCreated = Ixrerio.Data.ProjDoc.ItemAutoCreatedType.User;

            ItemNoteDoc itemNoteDoc = textNoteDoc.ItemNote;

            if (itemNoteDoc != null)
            {
                // Only the note text is copied; this relies on a new item already having an
                // ItemNote.
                copiedTransferItem.ItemNote.Text = itemNoteDoc.Text;
            }

            return copiedTransferItem;
        }

        public string EvaluateCalc(TransferItemDoc transferItem, List<int> selectedGroups, bool manuallyAdjusted = false)
        {
            int itemId = transferItem.RefItemID;

            // The group id will be the first selected group if we're selecting more than one
            // When no groups are selected (root sketch level), the first element of selectedGroups will be the only element in selectedGroups
            int selectedGroupId = selectedGroups.Count == 1 ? selectedGroups[0] : transferItem.RefGrpID;


            // Evaluate the calc
            string errorMessage;
            // Returns null on success, otherwise an error string, using the specific message when
            // there is one.
            return _xm8ItemEntryOps.EvaluateCalculationAndFormula(transferItem, selectedGroupId, itemId, manuallyAdjusted, out errorMessage)
                ? null
                : !string.IsNullOrEmpty(errorMessage)
                ? RS.ERROR_PLUS_PARAM(errorMessage)
                : RS.ERROR_PROCESSING_DATA;
        }
    }
}
