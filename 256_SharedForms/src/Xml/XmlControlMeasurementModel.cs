/*
 * Adapts a measurement question to a double editor through an explicit interface implementation.
 * Answer is therefore reachable only through IFormControlMeasurementModel, and the value lives as
 * text in the first answer.
 */
using System;
using System.Linq;
using Claims.Services.FormBuilder.Data.Enums;
using Shared.Forms.Interface;
using Jalterel.Core.Project.Forms;
using Jalterel.Core.Project.Forms.Old;

namespace Shared.Forms.Xml
{
    public class XmlControlMeasurementModel : XmlBaseControlModel, IFormControlMeasurementModel
    {
        private readonly bool _isMetric;

        public XmlControlMeasurementModel(IFormQuestion question, XmlGroupModel parentGroup, bool isMetric, XmlFormModel model) : base(question, parentGroup, model)
        {
            _isMetric = isMetric;
        }

        public override Xm8ComponentType Type => Xm8ComponentType.Double;

        double IFormControlMeasurementModel.Answer
        {
            get
            {
                var answerString = _question.Answers.First().Value.Answer;
                double doubleValue;
                // Empty or unparsable text reads as 0.0 instead of throwing.
                if (string.IsNullOrEmpty(answerString) || 
                    !double.TryParse(answerString, out doubleValue))
                {
                    return 0.0;
                }

                return doubleValue;
            }
            set
            {
                // Writing stores the number's string form and then refreshes the form for the
                // parent group instance.
                _question.Answers.First().Value.Answer = value.ToString();
                Model.RefreshForm(_parentGroup.InstanceId, ModelId);
            }
        }
    }
}
