/*
 * Tracks which shown group container of a form is active and keeps a snapshot of its visible
 * controls, keyed by group instance id. Activating by index or id sets the active id and rebuilds
 * the snapshot. Any miss falls back to deactivation, which clears both. SyncXm8Form builds a fresh
 * snapshot and compares it with the stored one for a single instance to produce add, remove and
 * reload changes. Only after that does it replace the stored snapshot, so nothing else may refresh
 * ActiveControls between the model change and the call. RemoveGroup turns a displayed index into
 * an instance index and refreshes the snapshot when the removal succeeds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Forms.Interface;

namespace Shared.Forms
{
    public class FormViewModel : IDisposable
    {
        /// <summary>
        /// False when no container is active; otherwise the active container's own rule decides.
        /// </summary>
        public bool CanRemoveGroups => ActiveGroupContainer?.ShowRemoveGroupInstance ?? false;
        public bool ShouldHandleUnansweredRequiredControls { get; set; }
        /// <summary>
        /// Same condition as the single-container case: the first screen's list then carries one
        /// header row ahead of the groups, which GetGroupInstanceIndex deducts.
        /// </summary>
        public bool HasTableHeaderInFirstGroupContainer => ShouldShowFullSectionOnFirstScreen;
        /// <summary>
        /// Looked up afresh on each access and only among shown containers. It turns null when the
        /// active container stops being shown, even though _activeGroupContainerID still holds its
        /// id.
        /// </summary>
        public IFormGroupContainerModel ActiveGroupContainer => ShowableGroupContainers.FirstOrDefault(container => container.GroupContainerId == _activeGroupContainerID);
        /// <summary>
        /// Maps instance id to that instance's controls with ShowControl true, in the instance's
        /// order. SyncXm8Form treats it as the previous state.
        /// </summary>
        public Dictionary<string, List<IFormBaseControlModel>> ActiveControls { get; set; }
        public IFormModel CurrentForm { get; set; }
        /// <summary>
        /// Null means no container is active; SyncXm8Form then returns an empty change set.
        /// </summary>
        protected string _activeGroupContainerID;

        public FormViewModel(IFormModel form)
        {
            CurrentForm = form;

            // Must exist before DeactivateGroupContainer runs, because that method calls Clear on
            // it.
            ActiveControls = new Dictionary<string, List<IFormBaseControlModel>>();

            // With exactly one container it is activated at once, unless that container is hidden,
            // in which case index 0 is out of range and deactivation follows. With zero or several
            // containers, nothing is active until a caller picks one.
            if (ShouldShowFullSectionOnFirstScreen)
            {
                ActivateGroupContainerIndex(0);
            }
            else
            {
                DeactivateGroupContainer();
            }
        }

        public void ActivateGroupContainerIndex(int groupContainerIndex)
        {
            // The index counts shown containers only. For example, with A hidden and B and C
            // shown, index 1 selects C. Out-of-range values deactivate instead of throwing.
            if (groupContainerIndex >= 0 && groupContainerIndex < ShowableGroupContainers.Count())
            {
                _activeGroupContainerID = ShowableGroupContainers.ElementAt(groupContainerIndex).GroupContainerId;
                ActiveControls = GetUpdatedActiveControls();
            }
            else
            {
                DeactivateGroupContainer();
            }
        }

        public void ActivateGroupContainerID(string containerID)
        {
            // An unknown id, or the id of a hidden container, deactivates.
            if (ShowableGroupContainers.Any(container => container.GroupContainerId == containerID))
            {
                _activeGroupContainerID = containerID;
                ActiveControls = GetUpdatedActiveControls();
            }
            else
            {
                DeactivateGroupContainer();
            }
        }

        public void DeactivateGroupContainer()
        {
            _activeGroupContainerID = null;
            // Clears in place, so anyone holding this dictionary instance sees it emptied.
            ActiveControls.Clear();
        }

        public void UpdateActiveControls()
        {
            ActiveControls = GetUpdatedActiveControls();
        }

        private Dictionary<string, List<IFormBaseControlModel>> GetUpdatedActiveControls()
        {
            // Returns an empty dictionary if no container is active or the active one is no longer
            // showable. A duplicate InstanceId would make ToDictionary throw.
            return ActiveGroupContainer?.GroupInstances.ToDictionary(group => group.InstanceId,
                                                                    group => group.Controls
                                                                                  .Where(control => control.ShowControl)
                                                                                  .ToList())
                   ?? new Dictionary<string, List<IFormBaseControlModel>>();
        }

        /// <summary>
        /// One change to one control. IndexOfControl is the control's position in the new list for
        /// adds and reloads, and in the previous list for removals. IndexOfControl and InstanceId
        /// can be set from outside but read only inside the struct.
        /// </summary>
        public struct FormChange
        {
            public ChangeType Type { get; set; }
            public IFormBaseControlModel Control { readonly get; set; }
            public int IndexOfControl { set; private get; }
            internal string InstanceId { set; private get; }
            /// <summary>
            /// Requires Control to be set, since it reads the id from it.
            /// </summary>
            public string ControlId => Control.ModelId;
        }

        public enum ChangeType
        {
            AddControl,
            RemoveControl,
            ReloadControl,
        }

        /// <summary>
        /// Call after the control controlId in instance instanceId has changed. Adds are found
        /// first, then removals, then reloads, and reloads skip controls already listed, so each
        /// control appears once. Example: old [A,B], new [A,C,D], with D having a lookup answer and
        /// A changed. The result is Add C (1), Add D (2), Remove B (1), Reload A (0); D is not
        /// reloaded because it was already added.
        /// </summary>
        public List<FormChange> SyncXm8Form(string instanceId, string controlId)
        {
            var changeSet = new List<FormChange>();

            if (_activeGroupContainerID == null) { return changeSet; }

            // Read before the diff; only its type matters, to decide whether attachment controls
            // get reloaded.
            IFormBaseControlModel? changedControl = FindControl(instanceId, controlId);

            Dictionary<string, List<IFormBaseControlModel>> updatedActiveControls = GetUpdatedActiveControls();
            // An instance id missing from the new snapshot produces no per-instance changes.
            if (updatedActiveControls.TryGetValue(instanceId, out List<IFormBaseControlModel>? updatedActiveControlsForInstanceId))
            {
                FindNewControls(changeSet, instanceId, updatedActiveControlsForInstanceId);
                FindDeadControls(changeSet, instanceId, updatedActiveControlsForInstanceId);
                FindReloadControls(changeSet, instanceId, controlId, updatedActiveControlsForInstanceId);
            }

            if (changedControl is IFormControlAttachmentsModel)
            {
                // Reloads every attachment control in all instances of the active container that
                // is not already in the change set.
                FindReloadImageControls(changeSet, updatedActiveControls);
            }

            // Replaced last so that the diff above compared against the state from before the
            // change.
            UpdateActiveControls();
            return changeSet;
        }

        private IFormBaseControlModel? FindControl(string instanceId, string controlId)
        {
            // Null when no container is active, the instance is not found, or no control has that
            // id.
            return ActiveGroupContainer?.GroupInstances
                                        .FirstOrDefault(group => group.InstanceId == instanceId)
                                        ?.Controls
                                        .FirstOrDefault(control => control.ModelId == controlId);
        }

        private void FindNewControls(List<FormChange> changeSet, string instanceId, List<IFormBaseControlModel> updatedActiveControls)
        {
            IEnumerable<IFormBaseControlModel> newControls = updatedActiveControls.AsEnumerable();
            // An instance with no previous entry counts all of its visible controls as new.
            if (ActiveControls.TryGetValue(instanceId, out List<IFormBaseControlModel>? activeControlsForInstanceId))
            {
                newControls = newControls.Except(activeControlsForInstanceId);
            }

            changeSet.AddRange(newControls.Select(control => new FormChange { Type = ChangeType.AddControl, Control = control, InstanceId = instanceId, IndexOfControl = updatedActiveControls.IndexOf(control) }));
        }

        private void FindDeadControls(List<FormChange> changeSet, string instanceId, List<IFormBaseControlModel> updatedActiveControls)
        {
            // An instance with no previous entry can have lost nothing.
            if (!ActiveControls.TryGetValue(instanceId, out _))
            {
                return;
            }

            IEnumerable<IFormBaseControlModel> deadControls = ActiveControls[instanceId].Except(updatedActiveControls);
            // Index is taken from the previous list, where the control still sits.
            changeSet.AddRange(deadControls.Select(control => new FormChange { Type = ChangeType.RemoveControl, Control = control, InstanceId = instanceId, IndexOfControl = ActiveControls[instanceId].IndexOf(control) }));
        }

        private void FindReloadControls(List<FormChange> changeSet, string instanceId, string controlId, List<IFormBaseControlModel> updatedActiveControls)
        {
            // Candidates are controls with a lookup answer, whose values may be recomputed, plus
            // the changed control. Attachment controls are left to FindReloadImageControls.
            IEnumerable<IFormBaseControlModel> updatedControls = updatedActiveControls.Where(control => control.HasLookupAnswer || control.ModelId == controlId)
                                                                                      .Where(control => !ChangeSetAlreadyIncludesControl(changeSet, control))
                                                                                      .Where(control => control is not IFormControlAttachmentsModel);
            changeSet.AddRange(updatedControls.Select(control => new FormChange { Type = ChangeType.ReloadControl, Control = control, InstanceId = instanceId, IndexOfControl = updatedActiveControls.IndexOf(control) }));
        }

        private void FindReloadImageControls(List<FormChange> changeSet, Dictionary<string, List<IFormBaseControlModel>> activeControlsByInstanceId)
        {
            // Iterates the new snapshot, so indexes refer to the new lists.
            foreach (KeyValuePair<string, List<IFormBaseControlModel>> activeControlsByInstanceIdEntry in activeControlsByInstanceId)
            {
                string instanceId = activeControlsByInstanceIdEntry.Key;
                List<IFormBaseControlModel> controls = activeControlsByInstanceIdEntry.Value;
                IEnumerable<IFormControlAttachmentsModel> imageUploadControls = controls.OfType<IFormControlAttachmentsModel>()
                                                                                        .Where(control => !ChangeSetAlreadyIncludesControl(changeSet, control));
                changeSet.AddRange(imageUploadControls.Select(control => new FormChange { Type = ChangeType.ReloadControl, Control = control, InstanceId = instanceId, IndexOfControl = controls.IndexOf(control) }));
            }
        }

        private bool ChangeSetAlreadyIncludesControl(List<FormChange> changeSet, IFormBaseControlModel control)
        {
            // Matches by control instance, so a control id shared across instances does not
            // suppress the reload in another instance.
            return changeSet.Any(change => ReferenceEquals(change.Control, control));
        }

        /// <summary>
        /// Counts all containers, shown or hidden.
        /// </summary>
        public bool ShouldShowFullSectionOnFirstScreen => CurrentForm.GroupContainers.Count == 1;

        public IEnumerable<IFormGroupContainerModel> ShowableGroupContainers => CurrentForm.GroupContainers.Where(gc => gc.ShowGroupContainer);

        public bool RemoveGroup(int index)
        {
            int groupInstanceIndex = GetGroupInstanceIndex(index);
            // False when no container is active or the container refuses the removal; the snapshot
            // is refreshed only on success.
            if (ActiveGroupContainer?.RemoveGroup(groupInstanceIndex) is true)
            {
                UpdateActiveControls();
                return true;
            }

            return false;
        }

        private int GetGroupInstanceIndex(int index)
        {
            if (!HasTableHeaderInFirstGroupContainer) { return index; }

            // If the first Group Container is already activated, it may include a table header. If it does, deduct it from the index
            var headerCount = 1;
            // For example, with one container, displayed index 3 becomes instance index 2.
            return index - headerCount;
        }

        public void Dispose()
        {
            // The form passed to the constructor is disposed with this view model.
            CurrentForm.Dispose();
        }
    }
}
