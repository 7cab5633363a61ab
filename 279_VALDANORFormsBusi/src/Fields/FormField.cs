/*
 * Serves as the base for every kind of form control: it builds common state from a ControlUnionDTO
 * template and an optional saved response, tracks visibility and validation errors, and raises
 * PropertyChanged for bound views. BuildFieldFromDTO picks the subclass by the template's
 * Component string. Subclasses supply HasValue, visitor dispatch and, where needed, value loading,
 * binding and extra rules. They call Validate, which runs DeriveValidationErrors and stores the
 * list only when it differs from the current one. Visibility changes arrive from hide/show results
 * through SetFromCalculationIsShown, which re-validates and notifies the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using VALDANOR.Forms.Busi.Calc;
using VALDANOR.Forms.Busi.Calc.Evaluation;
using VALDANOR.Forms.Busi.Calc.Programs;
using VALDANOR.Forms.Busi.Events;
using VALDANOR.Forms.Busi.Utils;
using VALDANOR.Forms.Responses.Data;
using Claims.Services.FormBuilder.Data;
using Claims.Services.FormBuilder.Data.Enums;

namespace VALDANOR.Forms.Busi.Fields
{
    public abstract class FormField : FormElement, INotifyPropertyChanged
    {
        internal FormField(ControlUnionDTO template, ControlResponseUnionDTO response)
        {
            _validationErrors = new List<ValidationError>();
            hideShowProgram = new HideShowProgram();
            logicAction = template.LogicAction.GetValueOrDefault();
            fieldTemplate = template;
            Id = template.Id;
            Component = template.Component;
            Label = new TranslatableText(template.Label);
            Description = new TranslatableText(template.Description);
            IsRequired = template.Required;
            // The saved response's IsShown wins. When the response is null or gives no value, the
            // field starts shown only if LogicAction is the enum's default, so any other action
            // starts hidden until a hide/show result arrives.
            _isShown = response?.IsShown ?? (logicAction == default(LogicAction));
            // CalculationXLang and BindingToken read fieldTemplate, so it must be assigned above
            // before these flags are computed.
            HasCalculationXLang = !string.IsNullOrWhiteSpace(CalculationXLang);
            HasBinding = !string.IsNullOrWhiteSpace(BindingToken);
            // A field counts as calculated when it has an expression, a binding token, or both.
            IsCalculatedField = HasCalculationXLang || HasBinding;
        }

        public string Id { get; set; }

        public string Component { get; set; }

        public TranslatableText Label { get; set; }

        public TranslatableText Description { get; set; }

        public bool IsRequired { get; set; }

        public abstract bool HasValue { get; }

        public override FormElement Parent => ParentInstance;

        public FormGroupInstance ParentInstance { get; internal set; }

        public FormGroup Group => ParentInstance?.ParentGroup;

        public bool IsInErrorState => _validationErrors.Count > 0;

        protected FormsLangResultStatus FormsLangResultStatus { get; set; }

        public string CalculationXLang => fieldTemplate.CalculationXLang;

        public string BindingToken => fieldTemplate.BindingToAnswer?.Token;

        public virtual bool IsCalculatedField { get; protected set; }

        public virtual bool HasCalculationXLang { get; protected set; }

        public bool HasBinding { get; private set; }

        public string HideShowXLang => fieldTemplate.HideShowXLang;

        public bool HasHideShowXLang => !string.IsNullOrEmpty(HideShowXLang);

        public bool IsShown
        {
            get
            {
                return _isShown;
            }
            private set
            {
                // Only a real change re-validates and notifies. Validating first means the stored
                // errors already match the new visibility when listeners handle the event.
                if (_isShown != value)
                {
                    _isShown = value;
                    Validate();
                    NotifyFormElementChanged(new FormFieldVisibilityChanged(this));
                }
            }
        }

        public override System.Collections.Generic.List<ValidationError> ValidationErrors
        {
            get
            {
                // Hidden fields report no errors. Because every base rule requires IsShown, hiding
                // a field also empties the stored list through Validate.
                if (!_isShown)
                {
                    return new List<ValidationError>();
                }
                return _validationErrors;
            }
        }

        public abstract T AcceptVisitor<T>(IFieldVisitor<T> visitor);

        /// <summary>
        /// Empty by default, so unbound field types do nothing here; types that can take external
        /// data override it to pull their value.
        /// </summary>
        internal virtual void SetToBinding()
        {

        }

        public virtual ControlResponseUnionDTO ToDTO()
        {
            return new ControlResponseUnionDTO()
            {
                IsShown = IsShown,
                ControlId = Id,
                Component = Component
            };
        }

        /// <summary>
        /// Raises PropertyChanged for IsReadOnlyForm, which is not declared in this class, so bound
        /// views re-read it.
        /// </summary>
        internal void AlertForReadOnlyChange()
        {
            RaisePropertyChanged("IsReadOnlyForm");
        }

        /// <summary>
        /// Matches Component exactly and case-sensitively against FieldTypes; for example,
        /// "Attachment" is not matched because the constant is "AttachImage", and any unmatched
        /// value throws.
        /// </summary>
        public static FormField BuildFieldFromDTO(ControlUnionDTO dto, ControlResponseUnionDTO response)
        {
            if (dto.Component == Busi.Fields.FieldTypes.TextBlock)
            {
                return new TextBlockField(dto, response);
            }
            if (dto.Component == Busi.Fields.FieldTypes.TextBox)
            {
                return new TextBoxField(dto, response);
            }
            if (dto.Component == Busi.Fields.FieldTypes.Signature)
            {
                return new SignatureField(dto, response);
            }
            if (dto.Component == Busi.Fields.FieldTypes.Attachment)
            {
                return new AttachmentField(dto, response);
            }
            if (dto.Component == Busi.Fields.FieldTypes.Header)
            {
                return new HeaderField(dto, response);
            }
            if (dto.Component == Busi.Fields.FieldTypes.Number)
            {
                return new NumberField(dto, response);
            }
            if (dto.Component == Busi.Fields.FieldTypes.Date)
            {
                return new DateField(dto, response);
            }
            if (dto.Component == Busi.Fields.FieldTypes.Dropdown)
            {
                return new DropdownField(dto, response);
            }
            if (dto.Component == Busi.Fields.FieldTypes.Radio)
            {
                return new RadioField(dto, response);
            }
            if (dto.Component == Busi.Fields.FieldTypes.Checkbox)
            {
                return new CheckboxField(dto, response);
            }
            throw new Exception("Unknown field type " + dto.Component);

        }

        internal void RaisePropertyChanged(string memberName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(memberName));
        }

        public void SetFromCalculationIsShown(FormsLangResult result)
        {
            // A field is shown only if its group is shown and the hide/show program accepts the
            // result for this field's LogicAction. Group is read without a null check, so
            // ParentInstance must be set first.
            IsShown = Group.IsShown && hideShowProgram.EvaluateCalculationResult(result, logicAction);
        }

        protected void SetValidationErrors(System.Collections.Generic.List<ValidationError> errors)
        {
            // A null list is ignored. An equal list is dropped so that no PropertyChanged fires
            // when the errors have not changed.
            if (errors != null && IsDifferentThanCurrentValidationErrors(errors))
            {
                _validationErrors = errors;
                RaisePropertyChanged("ValidationErrors");
            }
        }

        private bool IsDifferentThanCurrentValidationErrors(System.Collections.Generic.List<ValidationError> newErrors)
        {
            // Lists compare by count and by error Type only, not by order or source, so freshly
            // built errors of the same types count as unchanged. With duplicates, a new [A, A]
            // matches a current [A, B], because each new Type is only checked for presence.
            if (newErrors.Count != _validationErrors.Count)
            {
                return true;
            }
            foreach (ValidationError error in newErrors)
            {
                if (!_validationErrors.Any((ValidationError s) => s.Type == error.Type))
                {
                    return true;
                }
            }
            return false;
        }

        protected void Validate()
        {
            SetValidationErrors(DeriveValidationErrors());
        }

        /// <summary>
        /// Base rules add one error for a shown required field without a value, and one for a shown
        /// field whose last calculation status is a number or a token error. Subclasses set
        /// FormsLangResultStatus.
        /// </summary>
        protected virtual System.Collections.Generic.List<ValidationError> DeriveValidationErrors()
        {
            System.Collections.Generic.List<ValidationError> list = new System.Collections.Generic.List<ValidationError>();
            if (IsRequired && IsShown && !HasValue)
            {
                ValidationError item = new ValidationError(ValidationErrorType.UnansweredRequired, this);
                list.Add(item);
            }
            if (IsShown && FormsLangResultStatus == FormsLangResultStatus.NUMBER_ERROR)
            {
                ValidationError item2 = new ValidationError(ValidationErrorType.NumberCalculationError, this);
                list.Add(item2);
            }
            if (IsShown && FormsLangResultStatus == FormsLangResultStatus.TOKEN_ERROR)
            {
                ValidationError item3 = new ValidationError(ValidationErrorType.MissingTokenError, this);
                list.Add(item3);
            }
            return list;
        }

        protected virtual void SetValueFromDTO(ControlResponseUnionDTO newData)
        {

        }

        public event PropertyChangedEventHandler PropertyChanged;

        private readonly ControlUnionDTO fieldTemplate;

        private readonly IHideShowProgram hideShowProgram;

        private readonly LogicAction logicAction;

        private bool _isShown;

        private List<ValidationError> _validationErrors;
    }
}
