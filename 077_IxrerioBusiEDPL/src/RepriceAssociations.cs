using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.ProjDoc;
using Core.Sys.ScaledXML;
using Core.Sys;
using System.Collections.Generic;

namespace Ixrerio.Busi.EDPL
{
	/// <summary>
	/// Holds the data for a line item whose associations need to be fixed after it gets modified
	/// </summary>
	public class RepriceAssociationsDataHandler
	{
		/// <summary>
		/// The ITransferContainerWithItem that we are transfering from
		/// </summary>
		public ITransferContainerWithItem TrItemContainer
		{
			set { _trItemContainer = value; }
		}
		private ITransferContainerWithItem _trItemContainer;

		/// <summary>
		/// The list of IDRef objects that we are supposed to replace
		/// </summary>
		public IDRefList ReplacesIDs
		{
			set { _replacesIDs = value; }
		}
		private IDRefList _replacesIDs;

		/// <summary>
		/// The new line item document
		/// </summary>
		public IItemDoc Item
		{
			set { _item = value; }
		}
		private IItemDoc _item;

		/// <summary>
		/// The group ID which we are moving the item to
		/// </summary>
		public int GroupID
		{
			set { _groupID = value; }
		}
		private int _groupID;

		/// <summary>
		/// True if calling this from ModifyItem, otherwise : False
		/// Done so we don't break cut/paste
		/// </summary>
		public bool FromModification
		{
			// This flag separates the ModifyItem path from cut/paste, which must not be treated as
			// a modification.
			set { _fromModification = value; }
		}
		private bool _fromModification;

		public bool UpdateUI
		{
			set { _updateUI = value; }
		}
		private bool _updateUI;

		public bool LaborMinChanged
		{
			set { _laborMinChanged = value; }
		}
		private bool _laborMinChanged;
		/// <summary>
		/// The old item's item id if ModifyItem was called
		/// </summary>
		public int PrevItemID
		{
			// This is only meaningful when ModifyItem was called. Otherwise it keeps its default
			// of 0.
			set { _prevItemID = value; }
		}
		private int _prevItemID;

		/// <summary>
		/// The line Item's item (usually never changes)
		/// </summary>
		public int ItemID
		{
			set { _itemID = value; }
		}
		private int _itemID;

		/// <summary>
		/// For setting the userID when Modify is called
		/// </summary>
		public int CreatedBy
		{
			set { _createdBy = value; }
		}
		private int _createdBy;

		/// <summary>
		/// For setting the LineInsert Source when we are user might be inserting from Platinum when in Preview
		/// </summary>
		public LinInsertSource InsertSource
		{
			set { _insertSource = value; }
		}
		private LinInsertSource _insertSource;

		/// <summary>
		/// Set if the old item Replaces none for logic that we can't check for in ModifyItem TI or RefListItem Null and we need to track it
		/// </summary>
		public bool OldItemReplacesNone
		{
			// This records the old item's "replaces none" state, which cannot be recovered later
			// from a null transfer item or reference list.
			set { _oldItemReplacesNone = value; }
		}
		private bool _oldItemReplacesNone;
	}

	/// <summary>
	/// Class for Fixing all the items after an item modification to fix all the associative data
	/// </summary>
	public class RepriceAssociationsHelper
	{
		/// <summary>
		/// Object to hold all itemID relationships
		/// </summary>
		readonly Dictionary<int, IDRefList> _itemIDRelationships;

		/// <summary>
		/// List of items which need to re-associate out like a recursive while loop
		/// </summary>
		readonly List<RepriceAssociationsDataHandler> _itemsNeedingReplacesAgain;
		/// <summary>
		/// Both collections start empty, so until they are filled the lookups below report no
		/// relationship and return an empty list.
		/// </summary>
		public RepriceAssociationsHelper()
		{
			_itemIDRelationships = new Dictionary<int, IDRefList>();
			_itemsNeedingReplacesAgain = new List<RepriceAssociationsDataHandler>();
		}
		/// <summary>
		/// Check the old Replace relationship exist?
		/// </summary>
		public bool ItemIDRelationshipExists(int itemID)
		{
			// This reports only whether a key is present. A key mapped to an empty or null list
			// still counts as existing.
			return _itemIDRelationships.ContainsKey(itemID);
		}

		/// <summary>
		/// To get the itemID's Replace List
		/// </summary>
		public IDRefList GetItemReplacesList(int itemID)
		{
			// The key is checked before indexing so that an unknown item ID returns an empty list
			// instead of throwing KeyNotFoundException. Callers therefore cannot tell "no entry"
			// from "entry with no references" by the result alone.
			if (_itemIDRelationships.ContainsKey(itemID))
			{
				return _itemIDRelationships[itemID];
			}
			//Don't make this user facing as we would  not be providing the whole context
			return new IDRefList();
		}
		/// <summary>
		/// Adds the data to the list of items which need to re-associate again
		/// </summary>
		/// <param name="tempData">The data of the item to add</param>
		public void AddData(RepriceAssociationsDataHandler tempData)
		{
			// Entries are appended in call order with no duplicate or null check. The same handler
			// added twice is kept twice.
			_itemsNeedingReplacesAgain.Add(tempData);
		}
	}
}
