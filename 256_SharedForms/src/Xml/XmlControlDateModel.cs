/*
 * Adapts a date question to a nullable DateTime editor. The value is kept in the first answer's
 * DateAnswer, and the display format is picked from the question type.
 */
using System;
using System.Linq;
using Claims.Services.FormBuilder.Data.Enums;
using Shared.Forms.Interface;
using Jalterel.Core.Project.Forms;
using Jalterel.Core.Project.Forms.Old;

namespace Shared.Forms.Xml
{
    public class XmlControlDateModel : XmlBaseControlModel, IFormControlDateModel
    {
        public XmlControlDateModel(IFormQuestion question, XmlGroupModel parentGroup, XmlFormModel model) : base(question, parentGroup, model)
        {
        }

        public override Xm8ComponentType Type => Xm8ComponentType.Date;

        public FormatType FormatType
        {
            get
            {
                // TimeOnly and DateAndTime map directly; every other question type, plain dates
                // included, falls back to DateOnly.
                switch (_question.Type)
                {
                    case QuestionType.TimeOnly:
                        return FormatType.TimeOnly;
                    case QuestionType.DateAndTime:
                        return FormatType.DateAndTime;
                    default:
                        return FormatType.DateOnly;
                }
            }
        }

        public DateTime? Answer
        {
            get
            {
                // First() throws if the question has no answers, so a date question must carry at
                // least one answer.
                return _question.Answers.First().Value.DateAnswer;
            }
            set
            {
                _question.Answers.First().Value.DateAnswer = value;
            }
        }

        /// <summary>
        /// When isDateNull is true the answer is cleared; otherwise the date is stored as a value.
        /// </summary>
        public void SetAnswer_DateTime(DateTime dateTime, bool isDateNull)
        {
            Answer = isDateNull ? (DateTime?)null : dateTime;
            // Unlike the Answer setter, this path also refreshes the form for the parent group
            // instance after storing, so dependent controls see the change.
            Model.RefreshForm(_parentGroup.InstanceId, ModelId);
        }
    }
}
