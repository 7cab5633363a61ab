/*
 * Holds one instance of a form group: its id and its fields, built in the template's control order
 * from that instance's stored responses. The instance reaches removal rights, duplication and
 * read-only state through its parent FormGroup, set when the group attaches it. Validation errors
 * are gathered from its fields, and ToDTO writes the responses back out keyed by field id.
 */
using Claims.Services.FormBuilder.Data;
using VALDANOR.Forms.Busi.Events;
using VALDANOR.Forms.Busi.Fields;
using VALDANOR.Forms.Busi.Utils;
using VALDANOR.Forms.Responses.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;


namespace VALDANOR.Forms.Busi
{
    public class FormGroupInstance : FormElement, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private readonly FormTemplateVersionGroupDTO groupTemplate;

        public FormGroupInstance(FormTemplateVersionGroupDTO groupTemplate, ResponseGroupInstanceDTO inst)
        {
            this.Fields = new List<FormField>();
            this.groupTemplate = groupTemplate;

            InitializeFromResponseDTO(inst);
        }

        public string Id { get; private set; }

        public List<FormField> Fields { get; private set; }

        public override FormElement Parent
        {
            get
            {
                return ParentGroup;
            }
        }

        public FormGroup ParentGroup { get; internal set; }

        public bool CanRemove
        {
            get
            {
                // A detached instance reports false for both this flag and IsDuplicatable.
                return ParentGroup?.CanRemoveInstances ?? false;
            }
        }

        public bool IsDuplicatable
        {
            get
            {
                return ParentGroup?.IsDuplicatable ?? false;
            }
        }

        public override List<ValidationError> ValidationErrors
        {
            get
            {
                // Unlike the group, the instance reports field errors regardless of visibility.
                return Validation.AggregateValidationErrors(Fields?.Select(formField => formField.ValidationErrors));
            }
        }

        // Just an alias for FormGroup.RemoveInstance(thisInstance);
        public void Remove()
        {
            this.ParentGroup?.RemoveInstance(this);
        }

        // When the form changes to be disabled, the event hooks
        // are lost so we need to explicitly trigger an event
        internal void AlertForReadOnlyChange()
        {
            this.RaisePropertyChanged(nameof(this.IsReadOnlyForm));
            this.Fields.ForEach(field => field.AlertForReadOnlyChange());
        }

        public ResponseGroupInstanceDTO ToDTO()
        {
            return new ResponseGroupInstanceDTO()
            {
                Id = this.Id,
                Responses = this.Fields.Where(x => x.Component != "Header" && x.Component != "TextBlock" && x.HasValue || !x.IsShown).ToDictionary(x => x.Id, x => x.ToDTO())
            };
        }

        internal void SetBoundFields()
        {
            this.Fields.ForEach(f => f.SetToBinding());
        }

        private void InitializeFromResponseDTO(ResponseGroupInstanceDTO instanceData)
        {
            if (instanceData == null)
            {
                throw new ArgumentException("FormGroupInstance.InitializeFromDTO called with a null instanceData parameter.");
            }
            this.Id = instanceData.Id;

            var fields = this.groupTemplate.ControlOrder?.Select(x =>
            {
                // The ?? binds before ?:, so a missing key, or no responses at all, passes null to
                // the field builder.
                ControlResponseUnionDTO controlData = instanceData.Responses?.ContainsKey(x) ?? false ? instanceData.Responses?[x] : null;
                // Every id in ControlOrder must exist in Controls. A null ControlOrder leaves the
                // instance with no fields.
                return FormField.BuildFieldFromDTO(this.groupTemplate.Controls[x], controlData);
            }).ToList() ?? new List<FormField>();

            foreach (var field in fields)
            {
                this.Fields.Add(field);
                field.ParentInstance = this;
            }
        }

        private void RemoveAllFields()
        {
            // Iterates over a copy because RemoveField changes Fields, which cannot be modified
            // while List.ForEach walks it.
            new List<FormField>(this.Fields).ForEach(field => RemoveField(field));
            this.RaisePropertyChanged(nameof(this.Fields));
        }

        private void RemoveField(FormField field)
        {
            // Each removal first asks the root whether changes are allowed, so a refusal can stop
            // the clearing part way.
            this.Root?.EnsureValuesCanBeAlteredByUserInput(nameof(FormGroupInstance), this.Id);
            if (field.Parent != this)
            {
                throw new Exception("Can only remove Field where this groupInstance is the parent");
            }
            this.Fields.Remove(field);
            field.ParentInstance = null;
        }

        private void RaisePropertyChanged(string memberName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(memberName));
        }

        protected override void NotifyFormElementChanged(FormChangeEvent @event)
        {
            if (@event.ShouldTriggerValidation)
            {
                this.RaisePropertyChanged(nameof(this.ValidationErrors));
            }
            base.NotifyFormElementChanged(@event);
        }
    }
}
