/*
 * Adapts a whole-number question to an int editor, storing the value as text in the first answer
 * and refreshing the form after each write.
 */
using System;
using System.Linq;
using Shared.Forms.Interface;
using Jalterel.Core.Project.Forms;
using Jalterel.Core.Project.Forms.Old;

namespace Shared.Forms.Xml
{
    public class XmlControlIntModel : XmlBaseControlModel, IFormControlIntModel
    {
        public XmlControlIntModel(IFormQuestion question, XmlGroupModel parentGroup, XmlFormModel model) : base(question, parentGroup, model)
        {
        }

        public override Xm8ComponentType Type => Xm8ComponentType.Double;

        public int Answer
        {
            get
            {
                var answer = _question.Answers.First().Value.Answer;
                // Empty text reads as 0, while non-empty text goes through Convert.ToInt32, which
                // throws on text such as "1.5" or "abc".
                return string.IsNullOrEmpty(answer) ? 0 : Convert.ToInt32(answer);
            }
            set
            {
                _question.Answers.First().Value.Answer = value.ToString();
                Model.RefreshForm(_parentGroup.InstanceId, ModelId);
            }
        }
    }
}
