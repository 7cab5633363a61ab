/*
 * View model for an integer control: it passes the answer through to the model and exposes the
 * model's number type.
 */
using Core.Sys.NoRes;
using Jalterel.Core.Project.CustomForms.Json.Enums;
using Ixrerio.Busi.CustomForms.Models;
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.MP.EWD.ViewModel.CustomForms
{
    public class JsonControlIntViewModel : JsonControlBaseViewModel
    {
        private readonly JsonControlIntModel _intModel;

        public JsonControlIntViewModel([NotNull] JsonControlIntModel model, JsonGroupViewModel parentGroup, EstData estData)
            : base(model, parentGroup, estData)
        {
            _intModel = model;
        }

        public int Answer
        {
            get { return _intModel.Answer; }
            set
            {
                // An exact comparison skips writing a value equal to the stored one. No
                // notification is raised here; CallOnChangeForAnswer raises Answer.
                if (_intModel.Answer != value)
                {
                    _intModel.Answer = value;
                }
            }
        }

        /// <summary>
        /// Read through the base _model field.
        /// </summary>
        public NumberType? NumberType
        {
            get { return _model.NumberType; }
        }

        internal override void CallOnChangeForAnswer()
        {
            OnChange("Answer");
        }
    }
}
