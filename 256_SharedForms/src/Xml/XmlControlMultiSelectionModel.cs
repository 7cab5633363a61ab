/*
 * Lets several options of a question be selected at once. Only the chosen option's answer is
 * toggled, whereas the base selection model clears all other answers first.
 */
using Shared.Forms.Interface;
using Jalterel.Core.Project.Forms;
using Jalterel.Core.Project.Forms.Old;

namespace Shared.Forms.Xml
{
    public class XmlControlMultiSelectionModel : XmlControlSelectionModel, IFormControlMultiSelectionModel
    {
        public XmlControlMultiSelectionModel(IFormQuestion question, XmlGroupModel parentGroup, XmlFormModel model) : base(question, parentGroup, model)
        {
        }

        public override Xm8ComponentType Type => Xm8ComponentType.MultiSelection;

        public override void OnOptionSelected(IFormOptionModel option, bool selected)
        {
            IFormAnswer answer;
            // An option whose key has no matching answer changes nothing, but the form is still
            // refreshed.
            if (_question.Answers.TryGetValue(((XmlOptionModel)option).AnswerKey, out answer))
            {
                answer.Selected = selected;
            }

            Model.RefreshForm(_parentGroup.InstanceId, ModelId);
        }
    }
}
