/*
 * Classifies item availability and replacement kinds, exposes an item's typed payload, finds the
 * summary reference an attached item belongs to, and deep-copies items. Each payload getter
 * returns its sub-document only when Type matches and gives null and false otherwise. CopyTo
 * assigns scalar fields, copies History and Statuses into the destination's own objects, and
 * copies only the payload that matches the source type.
 */
using System.Linq;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class ItemDocExtensions
    {
        /// <summary>
        /// True for the three upgrade availability values and false for any other value.
        /// </summary>
        public static bool IsUpgradeItem(ItemAvailabilityType availability)
        {
            return availability == ItemAvailabilityType.Upgrade
                || availability == ItemAvailabilityType.UpgradePwiWithAssociations
                || availability == ItemAvailabilityType.UpgradePwiNoAssociations;
        }

        /// <summary>
        /// True only for the two upgraded replacement kinds, whether or not they are used for
        /// settlement.
        /// </summary>
        public static bool IsUpgradedItem(ItemReplacedByType upgradeType)
        {
            return upgradeType == ItemReplacedByType.UpgradedDoNotUseForSettlement
                || upgradeType == ItemReplacedByType.UpgradedUseForSettlement;
        }

        /// <summary>
        /// Type is checked before the payload is read, so a mismatched type never exposes a
        /// payload; a matching type can still return true with a null payload.
        /// </summary>
        public static bool GetSummaryRef(this IItemDoc doc, out IItemSummaryRefDoc sumRefDoc)
        {
            sumRefDoc = null;

            if (doc.Type != ItemDocType.SummaryRef)
            {
                return false;
            }

            sumRefDoc = doc.ItemSummaryRefDoc;

            return true;
        }

        public static bool GetNote(this IItemDoc doc, out IItemNoteDoc noteDoc)
        {
            noteDoc = null;

            if (doc.Type != ItemDocType.Note)
            {
                return false;
            }

            noteDoc = doc.ItemNoteDoc;

            return true;
        }

        public static bool GetImage(this IItemDoc doc, out IItemImageDoc imageDoc)
        {
            imageDoc = null;

            if (doc.Type != ItemDocType.Image)
            {
                return false;
            }

            imageDoc = doc.ItemImageDoc;

            return true;
        }

        public static bool GetSound(this IItemDoc doc, out IItemSoundDoc soundDoc)
        {
            soundDoc = null;

            if (doc.Type != ItemDocType.Sound)
            {
                return false;
            }

            soundDoc = doc.ItemSoundDoc;

            return true;
        }

        
        /// <summary>
        /// Scans backwards from just before this item and returns the nearest preceding SummaryRef
        /// item; for example, in [SummaryRef A, Note, this] it returns A. A detached item, or one
        /// with no SummaryRef above it, gives null and false.
        /// </summary>
        public static bool GetItemAttachedTo(this IItemDoc doc, IGroupingDoc group, out IItemDoc attachedDoc)
        {
            if (!doc.Attached)
            {
                attachedDoc = null;

                return false;
            }

            // If doc is not in the list, IndexOf gives -1 and Take(-1) yields nothing, so the
            // result is false.
            var myIndex = group.Items.Items.IndexOf(doc);

            foreach (var current in group.Items.Items.Take(myIndex).Reverse())
            {
                if (current.Type == ItemDocType.SummaryRef)
                {
                    attachedDoc = current;
                    return true;
                }
            }

            attachedDoc = null;

            return false;
        }

        public static void CopyTo(this IItemDoc source, IItemDoc dest)
        {
            dest.ID = source.ID;
            dest.InspectionExclusionSetting = source.InspectionExclusionSetting;
            dest.Type = source.Type;
            source.History.CopyTo(dest.History);
            dest.DateTimeStamp = source.DateTimeStamp;
            dest.AddedByUser = source.AddedByUser;
            dest.AddedByXID = source.AddedByXID;
            dest.User = source.User;
            dest.XID = source.XID;
            dest.Bold = source.Bold;
            dest.Underline = source.Underline;
            dest.Availability = source.Availability;
            dest.FilterExcluded = source.FilterExcluded;
            dest.CanBeReplaced = source.CanBeReplaced;
            dest.MarkedForReplacement = source.MarkedForReplacement;
            dest.Attached = source.Attached;
            dest.ItemAutoCreated = source.ItemAutoCreated;
            dest.SketchAlgorithmType = source.SketchAlgorithmType;
            dest.ItemOptions = source.ItemOptions;
            dest.ItemSKU = source.ItemSKU;
            // Replaces gets a new ReadOnlySet instance built from the source's set rather than the
            // source's own instance.
            dest.Replaces = new Jalterel.Core.Collections.ReadOnlySet<int>(source.Replaces);
            dest.Scenario = source.Scenario;
            dest.TaskProjectGUID = source.TaskProjectGUID;
            dest.RecievedStamp = source.RecievedStamp;
            dest.LastPriceModifiedUser = source.LastPriceModifiedUser;
            dest.LastPriceModifiedXID = source.LastPriceModifiedXID;
            dest.LastModifiedSessionID = source.LastModifiedSessionID;
            dest.Owner = source.Owner;
            dest.Skipped = source.Skipped;
            dest.SkippedUser = source.SkippedUser;
            dest.ManagementInformationReviewed = source.ManagementInformationReviewed;
            dest.Distributed = source.Distributed;
            // Statuses, like History, is copied into the destination's existing object rather than
            // replaced.
            source.Statuses.CopyTo(dest.Statuses);

            // Only the payload that matches the source type is copied, and only when it is
            // present; it goes into the destination's existing payload object, and payloads for
            // other types are left untouched.
            if (source.Type == ItemDocType.SummaryRef && source.ItemSummaryRefDoc != null)
            {
                source.ItemSummaryRefDoc.CopyTo(dest.ItemSummaryRefDoc);
            }

            if (source.Type == ItemDocType.Note && source.ItemNoteDoc != null)
            {
                source.ItemNoteDoc.CopyTo(dest.ItemNoteDoc);
            }

            if (source.Type == ItemDocType.Image && source.ItemImageDoc != null)
            {
                source.ItemImageDoc.CopyTo(dest.ItemImageDoc);
            }

            if (source.Type == ItemDocType.Sound && source.ItemSoundDoc != null)
            {
                source.ItemSoundDoc.CopyTo(dest.ItemSoundDoc);
            }
        }
    }
}
