namespace Shared.Project.ItemEntry {
	using System.Collections.Generic;
	using Jalterel.Core.Project.Busi;
	using Ixrerio.Busi.Transfer;

	/// <summary>
	/// This class is meant to store all of the copied item's TransferItemDoc's. (Meaning, the 
	/// ones that the user just #copied). It will also keep track of the item(s) (and their RefItemID(s))
	/// that are pasted. One mental model is to think of this object as the "clipboard" that we have copied the
	/// items to until we decide we paste them. When we send the CopiedItems to the manager side,
	/// ItemEntryPasteTransferObject object has the body of items to paste which gets turned into TransferItemDoc's.
	/// It will also keep track of ALL the pasted (RefItemID) items. This is so that we know what to "paste"
	/// in the PropertyEntryCell event when the binding happens (PropertyEntryCell calls UpdateCell which
	/// first attempts to get the unpasted item from your request and then the new item from the "paste"
	/// token).
	/// 
	/// NOTE: This model's sole responsiblity is to store a copied item(s) and its pasted item(s).
	/// All of the logic on what to do if an item has already been copied but has not been pasted
	/// yet and you are copying a new item(s) is in the manager code in CommandManager.
	/// </summary>
	public class CopyPasteModel {
		/// <summary>
		/// Holds the TransferItemDoc copied item(s) for pasting.
		/// </summary>
		public List<TransferItemDoc> CopiedItems { get; } = new List<TransferItemDoc>();

		/// <summary>
		/// Holds a RefItemID for a pasted item.
		/// </summary>
		public List<int> PastedRefIds { get; } = new List<int>();
	}
}
