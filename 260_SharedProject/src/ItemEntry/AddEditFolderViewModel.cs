/*
 * Backs a dialog that adds or renames a folder. The parent-group constructor starts add mode with
 * a unique suggested name, and the folder constructor starts edit mode with that folder's current
 * name. AddOrUpdate either renames the edited folder or adds a non-dimensioned group under
 * ParentGroupId, then passes a description of the change to OnFolderAddOrUpdate.
 */
using Shared.Data;
using Shared.Project.SketchDimensioning;
using System;
using Jalterel.Core.Project;
using Ixrerio.Data.Res;

namespace Shared.Project.ItemEntry {
	public class AddEditFolderViewModel {
        private readonly AddGroupHelper _addGroupHelper;
        private readonly ItemsGroup _folderBeingEdited;


	    public string GroupNameOrSuggestedName
	    {
	        get
	        {
	            // A null or empty GroupName falls back to the suggestion. Only the add path uses
	            // this fallback; edit mode passes GroupName as it is.
	            if (!string.IsNullOrEmpty(GroupName))
	            {
	                return GroupName;
	            }
	            return SuggestedName;
	        }
	    }

	    public string GroupName { get; set; }
		public string SuggestedName { get; private set; }
	    
	    public bool IsEditMode
	    {
	        // True only when the folder-editing constructor was used.
	        get { return _folderBeingEdited != null; }
        }

		public Action<string> OnFolderAddOrUpdate { get; set; }
		public int ParentGroupId { get; }

		public AddEditFolderViewModel(AddGroupHelper addGroupHelper, int parentGroupId) {
			_addGroupHelper = addGroupHelper;
		    ParentGroupId = parentGroupId;
 			// The base name is the folder label with "1" appended, and the helper adjusts it to be
 			// unique within the parent group.
 			this.SuggestedName = addGroupHelper.GetUniqueGroupNameWithinParent(this.ParentGroupId, RS.FOLDER + 1.ToString());
		}

	    public AddEditFolderViewModel(AddGroupHelper addGroupHelper, ItemsGroup folderBeingEdited)
        {
            _addGroupHelper = addGroupHelper;
            _folderBeingEdited = folderBeingEdited;
            GroupName = folderBeingEdited.GroupName;
        }

	    public void AddOrUpdate()
	    {
	        if (IsEditMode)
	        {
	            _addGroupHelper.UpdateNonDimensionedGroup(_folderBeingEdited.GroupId, _folderBeingEdited.Code, GroupName);
                OnFolderAddOrUpdate?.Invoke(RS.PLD_DESC_MOD(RS.FOLDER, GroupName));
                return;
	        }
	        // Read once so that the name added and the name reported are the same.
	        var groupName = GroupNameOrSuggestedName;
	        _addGroupHelper.AddNonDimensionedGroup(ParentGroupId, groupName, Core.Data.Estimation.GroupingType.Unknown);
		    
            OnFolderAddOrUpdate?.Invoke(RS.PLD_DESC_ADD(RS.FOLDER, groupName));
		}
	}
}
