namespace Ixrerio.UI.PLControls
{
	/// <summary>
	/// Determines the appropriate price list tree nodes to reset, refresh or delete
	/// after executing an action on a node.
	/// </summary>
	public enum RefNodes
	{
		/// <summary>
		/// All nodes in the tree.
		/// </summary>
		All,
		/// <summary>
		/// Only Item nodes, esp. for Watermark changes.
		/// </summary>
		AllItems,
		/// <summary>
		/// Only the current node.
		/// </summary>
		Current,
		/// <summary>
		/// Only siblings of the current node.
		/// </summary>
		CurrentSub,
		/// <summary>
		/// Only the parent of the current node.
		/// </summary>
		Parent,
		/// <summary>
		/// Only siblings of the parent node.
		/// </summary>
		ParentSub
	}
}
