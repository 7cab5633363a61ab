/*
 * Accepts any field as a text control, but only a TextBoxField holds a text answer.
 */
using Core.Sys.NoRes;
using Shared.Forms.Interface;
using Jalterel.Core.Project.Forms;
using VALDANOR.Forms.Busi.Fields;
using Ixrerio.Busi.EstimateData;

namespace Shared.Forms
{
    public class ControlTextModel : ControlBaseModel, IFormControlTextModel
    {
        public ControlTextModel([NotNull] FormField control, GroupModel parentGroup, EstData estData) : base(control, parentGroup, estData) { }

        public string Answer
        {
            get
            {
                TextBoxField textBoxControl = _control as TextBoxField;
                // Non-text-box fields read as an empty string instead of null.
                return textBoxControl != null ? textBoxControl.Value : string.Empty;
            }
            set
            {
                TextBoxField textBoxControl = _control as TextBoxField;
                // Writes to any other field type are silently dropped.
                if (textBoxControl != null)
                {
                    textBoxControl.Value = value;
                }
            }
        }

        public bool IsMultiLine
        {
            get
            {
                TextBoxField control = _control as TextBoxField;
                // Non-text-box fields always report single-line.
                return control != null && control.IsMultiLine;
            }
        }
    }
}
