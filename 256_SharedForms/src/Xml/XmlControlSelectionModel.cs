/*
 * Builds one option model per answer of a question, ordered by answer key, and keeps a single
 * selection by clearing every answer before marking the chosen one. An answer flagged Other
 * carries free text, exposed through OtherText. Each change refreshes the form for the parent
 * group instance.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Forms.Interface;
using Jalterel.Core.Project.Forms;
using Jalterel.Core.Project.Forms.Old;

namespace Shared.Forms.Xml
{
    public class XmlControlSelectionModel : XmlBaseControlModel, IFormControlSelectionModel
    {
        /// <summary>
        /// This is recomputed on every access, and if several answers are flagged Other, the first
        /// one found wins.
        /// </summary>
        private IFormAnswer OtherAnswer => _question.Answers.Values.FirstOrDefault(answer => answer.Other);

        public XmlControlSelectionModel(IFormQuestion question, XmlGroupModel parentGroup, XmlFormModel model) : base(question, parentGroup, model)
        {
            // When the answers are null, Options stays null, so callers must handle a question
            // built without answers.
            if (_question.Answers != null)
            {
                Options = new List<IFormOptionModel>();
                InitOptions();
            }
        }

        private void InitOptions()
        {
            Options.AddRange(_question.Answers.OrderBy(answer => answer.Key).Select(answer => new XmlOptionModel(answer.Value, this)));
        }
        public override Xm8ComponentType Type => Xm8ComponentType.Selection;
        public List<IFormOptionModel> Options { get; }

        public virtual void OnOptionSelected(IFormOptionModel option, bool selected)
        {
            // Clearing all answers first leaves at most one selected; passing null or a non-XML
            // option leaves every answer unselected.
            foreach (var answer in _question.Answers)
            {
                answer.Value.Selected = false;
            }

            var xmlOption = option as XmlOptionModel;
            if (xmlOption != null)
            {
                IFormAnswer answer;
                if (_question.Answers.TryGetValue(xmlOption.AnswerKey, out answer))
                {
                    answer.Selected = true;
                }
            }

            Model.RefreshForm(_parentGroup.InstanceId, ModelId);
        }

        public string OtherText
        {
            get
            {
                return OtherAnswer?.Answer ?? string.Empty;
            }

            set
            {
                // Without an Other answer, the text is dropped and no refresh happens.
                if (OtherAnswer != null)
                {
                    OtherAnswer.Answer = value;
                    Model.RefreshForm(_parentGroup.InstanceId, ModelId);
                }
            }
        }
    }
}
