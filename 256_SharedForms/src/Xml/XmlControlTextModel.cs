/*
 * Adapts a text or memo question to a string editor, using the answer with the lowest key as
 * storage. Yes/no questions report a single-selection component instead.
 */
using System.Linq;
using Shared.Forms.Interface;
using Jalterel.Core.Project.Forms;
using Jalterel.Core.Project.Forms.Old;

namespace Shared.Forms.Xml
{
    public class XmlControlTextModel : XmlBaseControlModel, IFormControlTextModel
    {
        public XmlControlTextModel(IFormQuestion question, XmlGroupModel parentGroup, XmlFormModel model) : base(question, parentGroup, model)
        {
        }

        public override Xm8ComponentType Type => _question.Type == QuestionType.YesNo ?
                                                 Xm8ComponentType.SingleSelection :
                                                 Xm8ComponentType.Text;

        public string Answer
        {
            get
            {
                // Answers are ordered by key, so reads and writes reach the same answer whatever
                // the dictionary's enumeration order.
                return _question.Answers.OrderBy(answer => answer.Key).First().Value.Answer;
            }
            set
            {
                // Writes are ignored for yes/no questions, because their component type is
                // SingleSelection.
                if (Type == Xm8ComponentType.Text)
                {
                    _question.Answers.OrderBy(answer => answer.Key).First().Value.Answer = value;
                    Model.RefreshForm(_parentGroup.InstanceId, ModelId);
                }
            }
        }

        public bool IsMultiLine
        {
            get
            {
                return _question.Type == QuestionType.Memo;
            }
        }
    }
}
