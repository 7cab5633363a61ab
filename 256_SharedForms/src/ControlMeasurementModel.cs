/*
 * Exposes a number field as a measurement answer of type double.
 */
using Core.Sys.NoRes;
using Claims.Services.FormBuilder.Data.Enums;
using Shared.Forms.Interface;
using VALDANOR.Forms.Busi.Fields;
using Ixrerio.Busi.EstimateData;

namespace Shared.Forms
{
    public class ControlMeasurementModel : ControlBaseModel, IFormControlMeasurementModel
    {
        private NumberField _numberControl;
        private readonly bool _isMetric;

        public ControlMeasurementModel([NotNull] NumberField control, GroupModel parentGroup, EstData estData) : base(control, parentGroup, estData)
        {
            _numberControl = control;
            // The metric flag comes from whether the estimate state is the global version.
            _isMetric = estData.Xm8State.IsGlobalVersion;
        }

        public double Answer
        {
            // An empty field reads as 0, which cannot be told apart from a stored zero.
            get { return _numberControl.HasValue ? _numberControl.Value.Value : 0; }
            set { _numberControl.Value = value;}
        }
    }
}
