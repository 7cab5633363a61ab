/*
 * Extends an aerial image collection with copying, lookup by group ID or by provider and import
 * time, and allocation of the next group ID. Lookups scan Items in order, so callers get the first
 * match.
 */
namespace Jalterel.Core.Project.Extensions.AerialImageDoc {
	using System;
	using AerialImageDoc = IAerialImageDoc;
	using AerialImagesDoc = IAerialImagesDoc;

	public static class AerialImagesDocExtensions {
		public static void CopyTo(this AerialImagesDoc source, AerialImagesDoc dest) {
			// Clearing first makes dest end with exactly one clone per source item instead of
			// appending to the items it already had.
			dest.Items.Clear();
			foreach (AerialImageDoc child in source.Items) {
				AerialImageDoc clone = dest.CreateItem();
				child.CopyTo(clone);
				dest.Items.Add(clone);
			}
		}

		public static AerialImageDoc GetByGroupID(this AerialImagesDoc doc, int groupId) {
			foreach (AerialImageDoc item in doc.Items) {
				if (item.GroupID == groupId) {
					return item;
				}
			}
			return null;
		}

		public static bool HasGroupID(this AerialImagesDoc doc, int id) {
			return doc.GetByGroupID(id) != null;
		}

		public static bool ProviderIDExists(this AerialImagesDoc doc, string providerId, DateTime imported) {
			foreach (AerialImageDoc item in doc.Items) {
				if (providerId == item.ProviderID && imported == item.DateImported) {
					return true;
				}
			}
			return false;
		}

		public static int NextAvailGroupID(this AerialImagesDoc doc) {
			int current = 0;
			foreach (AerialImageDoc item in doc.Items) {
				int groupId = item.GroupID;
				if (groupId > current) {
					current = groupId;
				}
			}
			// An empty collection gives 1, and group IDs 2 and 5 give 6, so gaps below the highest
			// ID are not reused.
			return current + 1;
		}
	}
}
