/*
 * View model for a numeric control with a double answer, which it passes straight through to its
 * model.
 */
using Core.Sys.NoRes;
using Jalterel.Core.Calculations;
using Jalterel.Core.Project.CustomForms.Json.Enums;
using Ixrerio.Busi.CustomForms.Models;
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.MP.EWD.ViewModel.CustomForms
{
    public class JsonControlDoubleViewModel : JsonControlBaseViewModel
    {
        private readonly JsonControlDoubleModel _doubleModel;

        public JsonControlDoubleViewModel([NotNull] JsonControlDoubleModel model, JsonGroupViewModel parentGroup, EstData estData)
            : base(model, parentGroup, estData)
        {
            _doubleModel = model;
        }
        
        /// <summary>
        /// Read through the base _model field rather than _doubleModel.
        /// </summary>
        public NumberType? NumberType
        {
            get { return _model.NumberType; }
        }

        public double Answer
        {
            get { return _doubleModel.Answer; }
            set
            {
                // CompareDoubles keeps a value equal to the stored one from being written to the
                // model again. The setter raises no notification; CallOnChangeForAnswer raises
                // Answer.
                if (SysMath.CompareDoubles(_doubleModel.Answer, value) != 0)
                {
                    _doubleModel.Answer = value;
                }
            }
        }

        internal override void CallOnChangeForAnswer()
        {
            OnChange("Answer");
        }
    }
}
