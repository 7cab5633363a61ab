/*
 * Base view model for one form field, shared by every typed control model. It holds the field, its
 * parent group and the estimate data, and it derives visibility, editability, required state, a
 * localized label and a component type from the field.
 */
using System;
using System.Linq;
using Core.Sys.NoRes;
using Shared.Forms.Interface;
using Jalterel.Core.Project.Forms;
using VALDANOR.Forms.Busi;
using VALDANOR.Forms.Busi.Fields;
using Ixrerio.Busi.EstimateData;

namespace Shared.Forms
{
    public class ControlBaseModel : IFormBaseControlModel
    {
        protected readonly FormField _control;
        protected readonly GroupModel _parentGroup;
        protected readonly EstData _estData;

        public ControlBaseModel([NotNull] FormField control, GroupModel parentGroup, EstData estData)
        {
            _control = control;
            _parentGroup = parentGroup;
            _estData = estData;
        }

        /// <summary>
        /// A field shows only when both its group and the field itself are shown.
        /// </summary>
        public virtual bool ShowControl { get { return _control.Group.IsShown && _control.IsShown; } }

        /// <summary>
        /// Calculated fields and completed forms stay read-only even when the form itself is
        /// editable.
        /// </summary>
        public bool IsEditingAllowed { get { return !IsFormReadOnly && !_control.IsCalculatedField && !_control.IsCompletedForm; } }

        public bool RequiredAlertApplies
        {
            get
            {
                // Only Blank and Custom validation errors count, and the alert applies only while
                // the control is shown.
                bool validationShowsRequired = _control.ValidationErrors.Any(error => (error.Type == ValidationErrorType.Blank) || (error.Type == ValidationErrorType.Custom));

                return (validationShowsRequired && ShowControl);
            }
        }

        public bool HasExpression { get { return _control.HasCalculationXLang; } }

        public bool HasLookupAnswer { get { return _control.IsCalculatedField; } }

        public string Label { get { return _control.Label.Render(_estData.Xm8State.CultureCode); } }

        public Xm8ComponentType Type { get { return GetComponentType(_control.Component); } }

        public string ModelId { get { return _control.Id; } }

        public bool IsRequired { get { return _control.IsRequired; } }
        /// <summary>
        /// A required field that is hidden is not currently required.
        /// </summary>
        public bool IsCurrentlyRequired { get { return IsRequired && ShowControl; } }


		internal bool IsFormReadOnly { get; private set; } = false;

		/// <summary>
		/// Matching is exact and case-sensitive: "Checkbox" maps to MultiSelect, "Radio" to
		/// SingleSelect, and any unlisted name, such as "checkbox", falls back to TextBlock.
		/// </summary>
		private Xm8ComponentType GetComponentType(string component) {
            switch (component) {
                case "AttachImage":
                    return Xm8ComponentType.AttachImage;
                case "Checkbox":
                    return Xm8ComponentType.MultiSelect;
                case "Date":
                    return Xm8ComponentType.Date;
                case "Dropdown":
                    return Xm8ComponentType.Dropdown;
                case "Header":
                    return Xm8ComponentType.Header;
                case "Number":
                    return Xm8ComponentType.Number;
                case "Radio":
                    return Xm8ComponentType.SingleSelect;
                case "Signature":
                    return Xm8ComponentType.Signature;
                case "TextBlock":
                    return Xm8ComponentType.TextBlock;
                case "TextBox":
                    return Xm8ComponentType.TextBox;
                default:
                    return Xm8ComponentType.TextBlock;
            }
        }
    }
}
