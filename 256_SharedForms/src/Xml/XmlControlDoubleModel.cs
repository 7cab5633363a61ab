/*
 * Adapts a numeric question to a double editor. The value is kept as text in the first answer, and
 * percentage, currency or plain numeric formatting is chosen from the question type.
 */
using System;
using System.Linq;
using Claims.Services.FormBuilder.Data.Enums;
using Shared.Forms.Interface;
using Jalterel.Core.Project.Forms;
using Jalterel.Core.Project.Forms.Old;

namespace Shared.Forms.Xml
{
    public class XmlControlDoubleModel : XmlBaseControlModel, IFormControlDoubleModel
    {
        public XmlControlDoubleModel(IFormQuestion question, XmlGroupModel parentGroup, XmlFormModel model) : base(question, parentGroup, model)
        {
        }

        public override Xm8ComponentType Type => Xm8ComponentType.Double;

        public FormatType FormatType
        {
            get
            {
                switch (_question.Type)
                {
                    case QuestionType.Percentage:
                        return FormatType.Percentage;
                    case QuestionType.Currency:
                        return FormatType.Currency;
                    default:
                        return FormatType.Numeric;
                }
            }
        }

        public double Answer
        {
            get
            {
                var answerString = _question.Answers.First().Value.Answer;
                double doubleValue;
                // Empty or unparsable text reads as 0.0 rather than throwing; for example, stored
                // text "abc" yields 0.0.
                if (string.IsNullOrEmpty(answerString) || 
                    !double.TryParse(answerString, out doubleValue))
                {
                    return 0.0;
                }

                return doubleValue;
            }
            set
            {
                // The number is stored through ToString, so it takes the current culture's format,
                // and the form is then refreshed for this control's group instance.
                _question.Answers.First().Value.Answer = value.ToString();
                Model.RefreshForm(_parentGroup.InstanceId, ModelId);
            }
        }

        /// <summary>
        /// Fixed at two decimal places for every format type.
        /// </summary>
        public int DecimalPlaces => 2;
    }
}
