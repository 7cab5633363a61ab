/*
 * Exposes a signature question as raw bytes kept in the first answer's Signature, refreshing the
 * form for the parent group instance whenever the bytes are replaced.
 */
using System.Linq;
using Shared.Forms.Interface;
using Jalterel.Core.Project.Forms;
using Jalterel.Core.Project.Forms.Old;

namespace Shared.Forms.Xml
{
    public class XmlControlSignatureModel : XmlBaseControlModel, IFormControlSignatureModel
    {
        public XmlControlSignatureModel(IFormQuestion question, XmlGroupModel parentGroup, XmlFormModel model) : base(question, parentGroup, model)
        {
        }

        public override Xm8ComponentType Type => Xm8ComponentType.Signature;

        public byte[] Answer
        {
            get
            {
                // First() throws if the question has no answers.
                return _question.Answers.First().Value.Signature;
            }
            set
            {
                _question.Answers.First().Value.Signature = value;
                Model.RefreshForm(_parentGroup.InstanceId, ModelId);
            }
        }
    }
}
