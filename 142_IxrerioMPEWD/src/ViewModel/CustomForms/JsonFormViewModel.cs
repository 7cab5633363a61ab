/*
 * Form-level view model: it builds one group view model for each group model and hands its own
 * methods to the model's FormHelper. Through these the model can request group navigation,
 * duplication, removal, a refresh with save, and an update after the image browser closes. CleanUp
 * takes those methods off again. Each answer change runs a fixed refresh sequence over all groups
 * and controls, then saves through the supplied action. _groups holds every group, hidden ones
 * included. VisibleGroups is a filtered copy that navigation and selection index into.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.Windows.MVVM;
using Ixrerio.Busi.CustomForms.Models;
using Ixrerio.Busi.EstimateData;
using Jalterel.Core.Project.CustomForms.Json;

namespace Ixrerio.MP.EWD.ViewModel.CustomForms
{
    public class JsonFormViewModel : CustomFormTabViewModel
    {
        #region Member Variables

        private readonly EstData _estData;
        private readonly JsonFormModel _model;
        private readonly Action _saveToEstData;
        /// <summary>
        /// Holds every group in display order, hidden ones included. A duplicate is inserted right
        /// after the group it was copied from.
        /// </summary>
        private readonly List<JsonGroupViewModel> _groups = new List<JsonGroupViewModel>();
        /// <summary>
        /// Backing field for GroupSelectedItem. InitGroups and the setter write it; only the setter
        /// validates and notifies.
        /// </summary>
        private JsonGroupViewModel _groupSelectedItem;

        #endregion

        #region Actions From UI

        public Action SaveXml;
        /// <summary>
        /// Supplied by the UI. It receives the proposed title and a callback that commits the
        /// title, possibly altered, to the model.
        /// </summary>
        public Action<string, Action<string>> CheckTitleOnChange;
        #endregion

        #region Constructors

        /// <summary>
        /// Wires the helper callbacks first, then builds the groups. InitGroups ends with a full
        /// refresh and a save.
        /// </summary>
        public JsonFormViewModel([NotNull] JsonFormModel model, EstData estData, Action saveToEstData, bool isReadOnlyStatus) : base(CustomFormTabType.Json, isReadOnlyStatus)
        {
            _model = model;
            _estData = estData;
            _saveToEstData = saveToEstData;

            SetActions();
            InitGroups();
        }

        private void SetActions()
        {
            // Plain assignment replaces any delegates the helper already held for these slots.
            _model.FormHelper.ChangeSelectedGroup = ChangeSelectedGroup;
            _model.FormHelper.DuplicateGroup = DuplicateGroup;
            _model.FormHelper.RemoveGroup = RemoveGroup;
            _model.FormHelper.RefreshFormAndSaveAfterAnswerChange = RefreshFormAndSaveAfterAnswerChange;
            _model.FormHelper.UpdateFormOnImageBrowserClose = UpdateOnImageBrowserClose;
        }

        /// <summary>
        /// The model reloads its data first, then each attachments control raises ImageCount so its
        /// count reads the new value.
        /// </summary>
        internal void UpdateOnImageBrowserClose()
        {
            _model.UpdateDataOnImageBrowserClose();
            _groups.ForEach(g => g.Controls
                .Where(c => c is JsonControlAttachmentsViewModel)
                .ForEach(ca => ca.OnChange("ImageCount")));
        }

        /// <summary>
        /// Builds the group view models in model order. For a duplicatable group, the instances
        /// with the same ID that were already added get their duplicate bindings and alternating
        /// rows refreshed, and prev/next is recomputed.
        /// </summary>
        private void InitGroups()
        {
            foreach (var groupModel in _model.Groups)
            {
                var viewMode = new JsonGroupViewModel(groupModel, _estData);

                if (groupModel.Duplicatable)
                {
                    AdjustDuplicateGroupsForChanges(groupModel.GroupId);
                }

                _groups.Add(viewMode);
            }

            // The first group in the list is selected through the field, so no validation or
            // notification runs. An empty form leaves the selection null.
            if (_groups.Count > 0)
            {
                _groupSelectedItem = _groups[0];
            }

            // Null IDs mean the refresh is not tied to one calling control. The full refresh and a
            // save still run.
            RefreshFormAndSaveAfterAnswerChange(null, null, null);
        }

        /// <summary>
        /// Saving after the refresh means the values that UpdateCalculatedResponses recalculated
        /// are already in place when _saveToEstData runs.
        /// </summary>
        private void RefreshFormAndSaveAfterAnswerChange(string groupId, string instanceId, string controlId)
        {
            RefreshAfterAnswerChange(groupId, instanceId, controlId);
            _saveToEstData.RunAction();
        }

        /// <summary>
        /// The order matters. Calculated responses are updated before any notification, so bindings
        /// read the new values. Visibility is raised before SetPrevNext and RefreshVisibleGroups,
        /// which filter on ShowGroup. Required alerts come last.
        /// </summary>
        private void RefreshAfterAnswerChange(string groupId, string instanceId, string controlId)
        {
            _model.UpdateCalculatedResponses();
            RefreshVisibleControls();
            RefreshAnswerForCallingControl(groupId, instanceId, controlId);
            RefreshAnswersForLookupControls();
            SetControlAltRows();
            SetPrevNext();
            RefreshVisibleGroups();
            RefreshRequiredControlAlerts();
        }

        private void RefreshAnswerForCallingControl(string groupId, string instanceId, string controlId)
        {
            // Both IDs are matched because duplicates of a group share a GroupId and differ only
            // by InstanceId.
            var group = _groups.FirstOrDefault(g => g.GroupId == groupId && g.InstanceId == instanceId);
            if (group == null)
            {
                return;
            }
            
            // An unknown control ID is ignored.
            group.Controls.FirstOrDefault(c => c.Id == controlId)?.OnAnswerChanged();
        }

        /// <summary>
        /// Raises the alert on every control, then on each group, then on the form, so each level's
        /// summary follows the levels below it.
        /// </summary>
        private void RefreshRequiredControlAlerts()
        {
            _groups.ForEach(g =>
            {
                g.Controls.ForEach(c => c.OnChange("RequiredAlertApplies"));
                g.OnChange("RequiredAlertApplies");
            });
            OnChange("RequiredAlertApplies");
        }

        /// <summary>
        /// InternalGroupNavViewModel entries are filtered out before HasLookupAnswer is read. Each
        /// remaining lookup control raises its answer properties.
        /// </summary>
        private void RefreshAnswersForLookupControls()
        {
            _groups.ForEach(g => g.Controls
                .Where(c => !(c is InternalGroupNavViewModel) && c.HasLookupAnswer)
                .ForEach(control => control.CallOnChangeForAnswer()));
        }

        /// <summary>
        /// Does nothing when the instance is not found or its group is not duplicatable.
        /// </summary>
        private void DuplicateGroup(string groupId, string instanceId)
        {
            var index = _groups.FindIndex(g => g.GroupId == groupId && g.InstanceId == instanceId);
            if (index == -1)
            {
                return;
            }

            var origGroup = _groups[index];
            if (!origGroup.Duplicatable)
            {
                return;
            }

            var currGroupModel = origGroup.GetModel();
            var duplicateModel = _model.DuplicateGroupModel(currGroupModel);
            var duplicateGroup = new JsonGroupViewModel(duplicateModel, _estData);

            // The copy goes directly after the original. For example, [A, B] with A at index 0
            // becomes [A, A copy, B].
            _groups.Insert(index + 1, duplicateGroup);

            RefreshFormAndSaveAfterAnswerChange(null, null, null);

            // Runs after the insert, so the new instance also gets its remove, subtitle and order
            // notifications.
            AdjustDuplicateGroupsForChanges(origGroup.GroupId);
        }

        /// <summary>
        /// Every instance of the group ID raises the bindings that depend on how many instances
        /// exist, and gets its alternating rows reset.
        /// </summary>
        private void AdjustDuplicateGroupsForChanges(string groupId)
        {
            _groups.Where(g => g.Duplicatable && g.GroupId == groupId).ForEach(grp =>
            {
                grp.OnChange("ShowRemoveGroupInstance");
                grp.OnChange("ShowSubTitle");
                grp.OnChange("DuplicateOrder");
                grp.SetChildControlAltRows();
            });
            // Adding or removing an instance can change which group is first or last, so prev/next
            // is recomputed.
            SetPrevNext();
        }

        private void RefreshVisibleControls()
        {
            _groups.ForEach(g => g.Controls.ForEach(c => c.OnChange("ShowControl")));
        }

        private void RefreshVisibleGroups()
        {
            OnChange("VisibleGroups");
        }

        private void SetControlAltRows()
        {
            _groups.ForEach(g => g.SetChildControlAltRows());
        }

        /// <summary>
        /// Turns on both arrows for every group, then turns off "next" on the last visible group
        /// and "prev" on the first. For example, with [A hidden, B, C, D hidden], B loses prev and
        /// C loses next. A single visible group loses both. With no visible group, every arrow
        /// stays on.
        /// </summary>
        private void SetPrevNext()
        {
            _groups.ForEach(g =>
            {
                g.ShowNextNav = true;
                g.ShowPrevNav = true;
            });

            var lastVisibleGroup = _groups.LastOrDefault(g => g.ShowGroup);
            if (lastVisibleGroup == null)
            {
                return;
            }

            var indexOfLastVisible = _groups.IndexOf(lastVisibleGroup);
            // This cannot be null here, because a last visible group exists.
            var indexOfFirstVisible = _groups.IndexOf(_groups.FirstOrDefault(g => g.ShowGroup));

            _groups[indexOfLastVisible].ShowNextNav = false;
            _groups[indexOfFirstVisible].ShowPrevNav = false;
        }

        /// <summary>
        /// Ignores unknown instances and groups that are not duplicatable.
        /// </summary>
        private void RemoveGroup(string groupId, string instanceId)
        {
            var index = _groups.FindIndex(g => g.GroupId == groupId && g.InstanceId == instanceId);
            if (index == -1)
            {
                return;
            }

            var origGroup = _groups[index];
            if (!origGroup.Duplicatable)
            {
                return;
            }

            // Counting by group ID keeps at least one instance of a duplicatable group.
            if (_groups.Count(g => g.Duplicatable && g.GroupId == groupId) == 1)
            {
                // Never remove the last one by clicking the X
                return;
            }

            // The selection is moved while the group is still in VisibleGroups, so its index is
            // still valid. The model copy is removed before the view model.
            AdjustSelectedGroupBeforeRemoval(VisibleGroups.IndexOf(origGroup));
            _model.RemoveGroupModel(origGroup.GetModel());
            _groups.Remove(origGroup);

            AdjustDuplicateGroupsForChanges(groupId);
            RefreshFormAndSaveAfterAnswerChange(null, null, null);
            OnChange("VisibleGroups");
        }

        /// <summary>
        /// Acts only when the selected group is the one being removed. It picks the next visible
        /// group, or the previous one when the removed group is last. For example, with 3 visible
        /// groups, removing index 2 selects index 1 and removing index 0 selects index 1.
        /// </summary>
        private void AdjustSelectedGroupBeforeRemoval(int indexOfGroupToRemove)
        {
            if (VisibleGroups.IndexOf(GroupSelectedItem) != indexOfGroupToRemove)
            {
                return;
            }

            int newSelectedIndex = (indexOfGroupToRemove < VisibleGroups.Count - 1) ?
                indexOfGroupToRemove + 1 : indexOfGroupToRemove - 1;

            GroupSelectedItem = VisibleGroups[newSelectedIndex];
        }

        /// <summary>
        /// Moves one step within VisibleGroups and stays put at either end. If the selected group
        /// is not visible, IndexOf gives -1, so a forward move lands on the first visible group and
        /// a backward move does nothing.
        /// </summary>
        private void ChangeSelectedGroup(bool isForward)
        {
            var indexOfCurrentGroup = VisibleGroups.IndexOf(GroupSelectedItem);

            if (isForward && indexOfCurrentGroup < VisibleGroups.Count - 1)
            {
                GroupSelectedItem = VisibleGroups[indexOfCurrentGroup + 1];
            }
            else if (!isForward && indexOfCurrentGroup > 0)
            {
                GroupSelectedItem = VisibleGroups[indexOfCurrentGroup - 1];
            }
        }

        #endregion

        #region Public Properties

        public JsonGroupViewModel GroupSelectedItem
        {
            get { return _groupSelectedItem; }
            set
            {
                if (_groupSelectedItem != value)
                {
                    // Only on a real change: the group being left validates its required controls
                    // and the alerts are refreshed before the new group is stored and announced.
                    _groupSelectedItem?.ValidateRequiredControls();
                    RefreshRequiredControlAlerts();
                    _groupSelectedItem = value;
                    OnChange("GroupSelectedItem");
                }
            }
        }

        /// <summary>
        /// Builds a new filtered list on every get. Callers index into it by reference with
        /// IndexOf, so each read reflects current visibility.
        /// </summary>
        public List<JsonGroupViewModel> VisibleGroups
        {
            get
            {
                return new List<JsonGroupViewModel>(_groups.Where(g => g.ShowGroup));
            }
        }

        public Guid IdInEst
        {
            get { return _model.IdInEst; }
        }

        public string Id
        {
            get { return _model.Id; }
        }

        public int MaxAllowed
        {
            get { return _model.MaxAllowed; }
        }

        public override string Title
        {
            get
            {
                return _model.Title;
            }
            set
            {
                if (_model.Title != value)
                {
                    // The model, the notification and the save all happen inside the callback,
                    // using the title it passes back rather than value.
                    CheckTitleOnChange.RunAction(value, titleVal =>
                    {
                        _model.Title = titleVal;
                        OnChange("Title");
                        _saveToEstData.RunAction();
                    });
                }
            }
        }

        public string Description
        {
            get
            {
                return _model.Description;
            }
        }

        /// <summary>
        /// InternalGroupNavViewModel entries are excluded from the required check.
        /// </summary>
        public bool HasRequiredControls
        {
            get { return _groups.Any(g => g.Controls.Any(c => !(c is InternalGroupNavViewModel) && c.IsRequired)); }
        }

        public bool RequiredAlertApplies
        {
            get { return _model.HasControlWithRequiredAlert; }
        }

        #endregion

        #region Refresh Functions

        /// <summary>
        /// The model takes the new status before the groups refresh, so the controls read the
        /// updated editability and alerts.
        /// </summary>
        internal override void RefreshReadOnlyStatus(bool isReadOnlyStatus)
        {
            base.RefreshReadOnlyStatus(isReadOnlyStatus);
            _model.UpdateForReadOnlyStatusChange(isReadOnlyStatus);

            _groups.ForEach(
                group =>
                {
                    group.RefreshForReadOnlyStatusChange();
                });
            
            OnChange("RequiredAlertApplies");
        }
        #endregion
        #region Cleanup

        /// <summary>
        /// Takes the delegates SetActions assigned off the helper, so it no longer calls into this
        /// view model.
        /// </summary>
        internal void CleanUp()
        {
            _model.FormHelper.ChangeSelectedGroup -= ChangeSelectedGroup;
            _model.FormHelper.DuplicateGroup -= DuplicateGroup;
            _model.FormHelper.RemoveGroup -= RemoveGroup;
            _model.FormHelper.RefreshFormAndSaveAfterAnswerChange -= RefreshFormAndSaveAfterAnswerChange;
            _model.FormHelper.UpdateFormOnImageBrowserClose -= UpdateOnImageBrowserClose;
        }

        #endregion
    }
}
