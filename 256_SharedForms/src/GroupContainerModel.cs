/*
 * Wraps one form group and its group instance models, which are built once from the group's
 * instances at construction. Adding creates a new instance on the underlying group and inserts its
 * model directly after a chosen model. Removing deletes an instance from both the model list and
 * the group. Each successful add or remove invokes the onGroupsChanged callback, if one was given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Interface.ITables;
using Core.Sys.NoRes;
using VALDANOR.Forms.Busi;
using Shared.Forms.Interface;
using Ixrerio.Busi.EstimateData;

namespace Shared.Forms
{
    public class GroupContainerModel : IFormGroupContainerModel
    {
        private readonly FormGroup _group;
        private readonly EstData _estData;
        private readonly Action _onGroupsChanged;

        public List<IFormGroupModel> GroupInstances { get; } = new();
        internal FormsPhotoResponseHelper PhotoResponseHelper { get; }
        /// <summary>
        /// Rendered on each access in the culture code read from the estimate data's state.
        /// </summary>
        public string Name => _group.Name.Render(((ICoreState)_estData.Xm8State).CultureCode);
        public string GroupContainerId => _group.Id;
        private bool _isReadOnly;
        public bool IsReadOnly => _isReadOnly;

        /// <summary>
        /// Shown while at least one instance is shown; a container with no instances is hidden.
        /// </summary>
        public bool ShowGroupContainer => GroupInstances.Any(instance => instance.ShowGroup);
        public bool Duplicatable => _group.CanAddInstances;
        /// <summary>
        /// Needs at least two instances, so the last instance can never be removed.
        /// </summary>
        public bool ShowRemoveGroupInstance => !IsReadOnly && Duplicatable && GroupInstances.Count > 1;

        public bool HasControlWithRequiredAlert => GroupInstances.Any(g => g.HasControlWithRequiredAlert);

        public GroupContainerModel([NotNull] FormGroup group, EstData estData, Action onGroupsChanged, FormsPhotoResponseHelper photoResponseHelper)
        {
            _group             = group;
            _estData           = estData;
            _onGroupsChanged   = onGroupsChanged;
            PhotoResponseHelper = photoResponseHelper;

            InitGroups();
        }

        private void InitGroups()
        {
            foreach (var instance in _group.Instances)
            {
                GroupInstances.Add(new GroupModel(instance, this, _estData));
            }
        }

        public IFormGroupModel? AddNewGroup()
        {
            // Places a new instance after the last one; returns null when there are no instances.
            return DuplicateGroup(GroupInstances.LastOrDefault());
        }

        public IFormGroupModel? DuplicateGroup(IFormGroupModel? groupToDuplicate)
        {
            // Only the position comes from groupToDuplicate; the new model wraps whatever
            // CreateInstance returns. A model not in the list gives IndexOf -1, which inserts at
            // the front.
            if (groupToDuplicate is null || !Duplicatable) { return null; }

            // The form group adds the new instance at its end (VALDANOR's CreateInstance has no
            // addToCollection); here GroupInstances gets it right after its source.
            var duplicateGroup = new GroupModel(_group.CreateInstance(), this, _estData);
            int existingGroupIndex = GroupInstances.IndexOf(groupToDuplicate);
            GroupInstances.Insert(existingGroupIndex + 1, duplicateGroup);

            _onGroupsChanged?.Invoke();
            return duplicateGroup;
        }

        public bool RemoveGroup(int groupIndex)
        {
            // groupIndex must be within the list; the indexer throws otherwise. The removal is
            // refused when the group is not duplicatable, the model belongs to another container,
            // or it is the only instance.
            if (!Duplicatable || GroupInstances[groupIndex].ParentContainer != this || GroupInstances.Count == 1) { return false; }

            var groupToRemove = (GroupModel)GroupInstances[groupIndex];
            string instanceIdOfGroupToRemove = groupToRemove.InstanceId;

            // Matched by id so that the underlying instance corresponds to the removed model.
            FormGroupInstance? formGroupInstanceToRemove = _group.Instances.FirstOrDefault(instance => instance.Id == instanceIdOfGroupToRemove);

            GroupInstances.Remove(groupToRemove);
            _group.RemoveInstance(formGroupInstanceToRemove);

            _onGroupsChanged?.Invoke();
            return true;
        }
    }
}
