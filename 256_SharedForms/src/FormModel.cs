/*
 * Wraps one form from an estimate record as the screen's model: it builds a group container per
 * form group, flattens their group instances into Groups, and listens to the form's change events.
 * Between refreshes it remembers the first field that changed, then passes that field's ids to
 * RefreshForm when a calculation finishes and clears them. Dispose detaches the event handler that
 * the constructor attaches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Sys.NoRes;
using Shared.Forms.Interface;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Forms;
using VALDANOR.Forms.Busi;
using VALDANOR.Forms.Busi.Events;
using VALDANOR.Forms.Busi.Fields;

namespace Shared.Forms {
    public class FormModel : IFormModel, IDisposable {
        private readonly EstData _estData;
        private readonly Form _form;
        private readonly FormOnEstimateRecord _formRecord;
        private readonly FormSettings _formSettings;

        private string _instanceIdOfControlTriggeringChange;
        private string _controlIdOfControlTriggeringChange;
        
        public Action<string, string> RefreshForm { get; set; }

        public List<IFormGroupContainerModel> GroupContainers { get; } = new List<IFormGroupContainerModel>();
        public List<IFormGroupModel> Groups { get; } = new List<IFormGroupModel>();

        public FormModel([NotNull] FormOnEstimateRecord formRecord, EstData estData, string cultureCode, FormsPhotoResponseHelper photoResponseHelper) {
            _estData = estData;
            _formRecord = formRecord;
            // A record whose Form is null makes the event subscription below throw
            // NullReferenceException.
            _form = formRecord.Form;
            _formSettings = (FormSettings)formRecord.Settings;

            _form.OnChange += Form_OnChange;

            InitGroupContainers(photoResponseHelper);

            if (!_form.IsCompleted) {
                _form.SetBoundFields();
            }
        }

        private void InitGroupContainers(FormsPhotoResponseHelper photoResponseHelper) {
            foreach (var group in _form.Groups) {
                // Each container gets UpdateGroups as its callback, which rebuilds the flat Groups
                // list from every container's GroupInstances.
                var container = new GroupContainerModel(group, _estData, UpdateGroups, photoResponseHelper);
                GroupContainers.Add(container);
            }
            // Runs once after all containers exist so Groups is filled before the constructor
            // returns.
            UpdateGroups();
        }

        private void UpdateGroups() {
            Groups.Clear();
            Groups.AddRange(GroupContainers.SelectMany(container => container.GroupInstances));
        }

        void Form_OnChange(Form sender, FormChangeEvent @event) {
            // Read-only forms record no trigger and never invoke RefreshForm.
            if(IsReadOnly) {
                return;
            }

            // Store the first thing that triggered a change, so we know what to scroll back to when we refresh the form.
            if(@event != null) {
                var fieldEvent = @event.Sender as FormField;
                // Only the first field is kept until the next refresh; if fields A then B change
                // before a calculation completes, the refresh gets A's ids.
                if(fieldEvent != null && string.IsNullOrEmpty(_controlIdOfControlTriggeringChange)) {
                    _controlIdOfControlTriggeringChange = fieldEvent.Id;
                    _instanceIdOfControlTriggeringChange = fieldEvent.ParentInstance.Id;
                }
            }

            // Refresh the form once calculations are done.
            if(@event is FormCalculationCompleted) {
                RefreshForm?.Invoke(_instanceIdOfControlTriggeringChange, _controlIdOfControlTriggeringChange);
                // Clearing both ids lets the next change cycle record its own trigger.
                _controlIdOfControlTriggeringChange = null;
                _instanceIdOfControlTriggeringChange = null;
            }
        }

        public string Title => _form.Name;
        public string Description => _form.Description.Render(_estData.Xm8State.CultureCode);
        public bool IsReadOnly => _form.IsReadOnly;

        public bool IsCompleted {
            get => _form.IsCompleted;
            set => _form.IsCompleted = value;
        }
        public bool HasCompleteFormFunctionality => true;
        public bool HasControlWithRequiredAlert => Groups.Any(g => g.HasControlWithRequiredAlert);

        public void Dispose() {
            // Detaching the handler stops the form from calling into this model after it is
            // disposed.
            _form.OnChange -= Form_OnChange;
        }
    }
}
