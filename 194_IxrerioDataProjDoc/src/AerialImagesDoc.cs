using Core.Sys;

namespace Ixrerio.Data.ProjDoc {
	/// <summary>
	/// Aerial images of a project, grouped by a numeric group ID.
	/// </summary>
	public partial class AerialImagesDoc : XactDocContainer<AerialImageDoc> {

		private static readonly XMLTag TAG_NAME											= XMLTagStrings.GetTag("AERIALS");

		public AerialImagesDoc() : base(TAG_NAME) {}

		public AerialImagesDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) {}

		public AerialImagesDoc(AerialImagesDoc peer) : base(peer) {}

		/////////////////////////////////////////////////////////////////////////
		// CUSTOM BEHAVIORS
		/////////////////////////////////////////////////////////////////////////

		/// <summary>
		/// Gets the first suitable was that the xml could be used as 
		/// the id of a new aerial image
		/// </summary>
		public int NextAvailGroupID {
			[SchemaMethod(ExcludeFromSchema=true)]
			get {
				// One past the largest group ID, so an empty collection yields 1 and removed IDs
				// are not reused.
				int maxGroupId = 0;
				AerialImageDoc curImgDoc = new AerialImageDoc();
				if (GetFirstChild(curImgDoc)) {
					do {
						int descID = curImgDoc.GroupID;
						if (descID > maxGroupId) {
							maxGroupId = descID;
						}
					} while (GetNextChild(curImgDoc, curImgDoc));
				}
				// note, we don't check overlap 
				return maxGroupId + 1;
			}
		}

		/// <summary>
		/// Determines if the a unique providerID exists with the given 
		/// importTime; considered unique if has does not have the same
		/// providerID and the same importTime that is passed in
		/// </summary>
		public bool ProviderIDExists(string providerID, XWDateTime imported) {
			AerialImageDoc curImgDoc = new AerialImageDoc();
			if (GetFirstChild(curImgDoc))
			{
				do {
					// A match needs both the provider ID and the import time to be equal, so the
					// same provider ID imported at another time is not counted.
					if (providerID == curImgDoc.ProviderID && imported == curImgDoc.DateImported) {
						return true;
					}
				} while (GetNextChild(curImgDoc, curImgDoc));
			}
			return false;
		}

		public bool HasGroupID(int id) {
			foreach (AerialImageDoc imgDoc in this) {
				if (imgDoc.GroupID == id) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns the AerialImageDoc that corresponds to the group id passed
		/// Returns null on failure
		/// </summary>
		public AerialImageDoc GetByGroupID(int groupID) {
			// Returns the first image with the group ID if several share it.
			foreach (AerialImageDoc imgDoc in this) {
				if (imgDoc.GroupID == groupID) {
					return imgDoc;
				}
			}
			return null;
		}

	}

}
