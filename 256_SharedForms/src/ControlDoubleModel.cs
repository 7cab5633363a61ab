/*
 * Exposes a number field as a double with its format and a decimal-place count.
 */
using Core.Sys.NoRes;
using Claims.Services.FormBuilder.Data.Enums;
using Shared.Forms.Interface;
using VALDANOR.Forms.Busi.Fields;
using Ixrerio.Busi.EstimateData;

namespace Shared.Forms
{
    public class ControlDoubleModel : ControlBaseModel, IFormControlDoubleModel
    {
        private NumberField _numberControl;

        public ControlDoubleModel([NotNull] NumberField control, GroupModel parentGroup, EstData estData) : base(control, parentGroup, estData)
        {
            _numberControl = control;
        }

        /// <summary>
        /// A missing format yields the enum's default value.
        /// </summary>
        public FormatType FormatType => _numberControl.Format.GetValueOrDefault();

        /// <summary>
        /// If the field sets no decimal places, two are used.
        /// </summary>
        public int DecimalPlaces => _numberControl.DecimalPlaces ?? 2;

        public double Answer
        {
            // An empty field reads as 0, the same as a stored zero.
            get { return _numberControl.HasValue ? _numberControl.Value.Value : 0; }
            set { _numberControl.Value = value;}
        }
    }
}
