/*
 * Measurement control view model: a double answer plus the spinner unit and spinner step, all read
 * through from the model on each get.
 */
using Core.Sys.NoRes;
using Jalterel.Core.Calculations;
using Jalterel.Core.Project;
using Jalterel.Core.Project.CustomForms.Json.Enums;
using Ixrerio.Busi.CustomForms.Models;
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.MP.EWD.ViewModel.CustomForms
{
    public class JsonControlMeasurementViewModel : JsonControlBaseViewModel
    {
        private readonly JsonControlMeasurementModel _measurementModel;

        public JsonControlMeasurementViewModel([NotNull] JsonControlMeasurementModel model, JsonGroupViewModel parentGroup, EstData estData)
            : base(model, parentGroup, estData)
        {
            _measurementModel = model;
        }

        public NumberType? NumberType
        {
            get { return _model.NumberType; }
        }

        public SketchDimensionUnit SpinnerUnit
        {
            get { return _measurementModel.SpinnerUnit; }
        }

        /// <summary>
        /// Spinner step size, read from the model on every get.
        /// </summary>
        public double SpinnerIncrement
        {
            get { return _measurementModel.SpinnerIncrement; }
        }

        public double Answer
        {
            get { return _measurementModel.Answer; }
            set
            {
                // A value equal to the stored answer under CompareDoubles is not written, so
                // binding the same number again leaves the model untouched. The change
                // notification comes only from CallOnChangeForAnswer.
                if (SysMath.CompareDoubles(_measurementModel.Answer, value) != 0)
                {
                    _measurementModel.Answer = value;
                }
            }
        }

        internal override void CallOnChangeForAnswer()
        {
            OnChange("Answer");
        }
    }
}
