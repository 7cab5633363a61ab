/*
 * Helpers for line-item docs in a grouping. Static predicates sort availability, replacement and
 * auto-created types into kinds. The Get methods return a typed sub-document only when Type
 * matches. GetItemAttachedTo finds an attached item's summary item by scanning back through its
 * group. GetLastModifiedUser falls back through several user fields. CopyTo copies an item with
 * its history and statuses, plus only the sub-document that matches its type.
 */
using System.Linq;
using Jalterel.Core.Collections;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class ItemDocExtensions
    {
		/// <summary>
		/// True for the plain upgrade and both PWI upgrade variants; any other availability returns
		/// false.
		/// </summary>
		public static bool IsUpgradeItem (ItemAvailabilityType availability)
		{
			return availability == ItemAvailabilityType.Upgrade || 
				availability == ItemAvailabilityType.UpgradePwiWithAssociations ||
				availability == ItemAvailabilityType.UpgradePwiNoAssociations;
		}

		/// <summary>
		/// True for both upgraded values, whether or not the item is used for settlement.
		/// </summary>
		public static bool IsUpgradedItem (ItemReplacedByType upgradeType)
		{
			return upgradeType == ItemReplacedByType.UpgradedDoNotUseForSettlement || 
				upgradeType == ItemReplacedByType.UpgradedUseForSettlement;
		}

		/// <summary>
		/// Only the listed auto-created note kinds count as read-only and unmovable; any other
		/// value returns false.
		/// </summary>
		public static bool IsReadOnlyAndUnmovable(ItemAutoCreatedType autoCreatedType)
		{
		    return autoCreatedType == ItemAutoCreatedType.MILItemNote ||
                    autoCreatedType == ItemAutoCreatedType.MILRetiredItemNote ||
                    autoCreatedType == ItemAutoCreatedType.CustomItemNote ||
                    autoCreatedType == ItemAutoCreatedType.AvailabilityNote ||
                    autoCreatedType == ItemAutoCreatedType.ExcelMILItemNote ||
                    autoCreatedType == ItemAutoCreatedType.DislinkedItemNote || 
                    autoCreatedType == ItemAutoCreatedType.PriceVerifiedNote || 
                    autoCreatedType == ItemAutoCreatedType.WebItemSourceNote ||
                    autoCreatedType == ItemAutoCreatedType.AvailabilityUpgradeNote ||
                    autoCreatedType == ItemAutoCreatedType.SollaTroMILItemNote;
		}

		/// <summary>
		/// Gives false and a null sub-doc unless Type is SummaryRef. When Type matches, the stored
		/// sub-doc is returned as it is.
		/// </summary>
		public static bool GetSummaryRef(this IItemDoc doc, out IItemSummaryRefDoc sumRefDoc)
		{
			sumRefDoc = null;

			if (doc.Type != ItemDocType.SummaryRef)
				return false;

			sumRefDoc = doc.ItemSummaryRefDoc;
			return true;
		}

		/// <summary>
		/// Follows the same pattern as GetSummaryRef, for Note items.
		/// </summary>
		public static bool GetNote(this IItemDoc doc, out IItemNoteDoc noteDoc)
		{
			noteDoc = null;

			if (doc.Type != ItemDocType.Note)
				return false;

			noteDoc = doc.ItemNoteDoc;
			return true;
		}

		public static bool GetImage(this IItemDoc doc, out IItemImageDoc imageDoc)
		{
			imageDoc = null;

			if (doc.Type != ItemDocType.Image)
				return false;

			imageDoc = doc.ItemImageDoc;
			return true;
		}

		public static bool GetSound(this IItemDoc doc, out IItemSoundDoc soundDoc)
		{
			soundDoc = null;

			if (doc.Type != ItemDocType.Sound)
				return false;

			soundDoc = doc.ItemSoundDoc;
			return true;
		}

		public static bool GetItemAttachedTo(this IItemDoc doc, IGroupingDoc group, out IItemDoc attachedDoc)
		{
			// Items that are not attached never have a summary item.
			if (!doc.Attached)
			{
                        attachedDoc = null;
				return false;
			}

			// Only items before doc are searched. If doc is not in the group, IndexOf gives -1,
			// Take(-1) yields nothing, and the method returns false.
			int docIndex = group.Items.Items.IndexOf (doc);
			
			// Get the nearest summary item "above" "doc" as the attachedDoc.
			// Scenario #1, image of stain on wall *AND* the "Wall" line item to which it is connected.
						foreach (IItemDoc item in group.Items.Items.Take(docIndex).Reverse())
			{
				// Walking backward returns the closest SummaryRef above doc. For example, in
				// [SummaryRef A, Note, SummaryRef B, attached Image], the image returns B.
				if (item.Type == ItemDocType.SummaryRef)
				{
					attachedDoc = item;
					return true;
				}
			}
            attachedDoc = null;
			return false;
		}

		/// <summary>
		/// Returns the first non-empty value from User, the last history entry's User,
		/// LastPriceModifiedUser, Owner and AddedByUser, in that order, or an empty string if all
		/// are empty.
		/// </summary>
		public static string GetLastModifiedUser(this IItemDoc doc)
		{
			if (!string.IsNullOrEmpty(doc.User))
				return doc.User;
			int historyCount = doc.History.Items.Count;
			if (historyCount > 0)
			{
				string user;
				user = doc.History.Items[historyCount - 1].User;
				if (!string.IsNullOrEmpty(user))
					return user;
			}
			if (!string.IsNullOrEmpty(doc.LastPriceModifiedUser))
				return doc.LastPriceModifiedUser;
			if (!string.IsNullOrEmpty(doc.Owner))
			    return doc.Owner;
			if (!string.IsNullOrEmpty(doc.AddedByUser))
				return doc.AddedByUser;
			else
				return string.Empty;
		}

		/// <summary>
		/// Copies every shared field, then copies only the sub-document that matches source.Type.
		/// Dest's other sub-docs are left as they were.
		/// </summary>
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
            // Dest gets its own ReadOnlySet object built from source.Replaces, not the same
            // reference.
            dest.Replaces = new ReadOnlySet<int>(source.Replaces);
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
            source.Statuses.CopyTo(dest.Statuses);

			// A null source sub-doc is skipped, so dest keeps whatever it had. Otherwise dest's
			// matching sub-doc is filled in place.
			if (source.Type == ItemDocType.SummaryRef && source.ItemSummaryRefDoc != null)
				source.ItemSummaryRefDoc.CopyTo (dest.ItemSummaryRefDoc);
			if (source.Type == ItemDocType.Note && source.ItemNoteDoc != null)
				source.ItemNoteDoc.CopyTo (dest.ItemNoteDoc);
			if (source.Type == ItemDocType.Image && source.ItemImageDoc != null)
				source.ItemImageDoc.CopyTo (dest.ItemImageDoc);
			if (source.Type == ItemDocType.Sound && source.ItemSoundDoc != null)
				source.ItemSoundDoc.CopyTo (dest.ItemSoundDoc);
		}
    }
}
