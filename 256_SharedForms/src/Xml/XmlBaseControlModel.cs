/*
 * Base for controls backed by a question. Label and visibility are read through from the question.
 * A question counts as having a lookup answer when it has an expression or a binding, and that
 * blocks editing. All required flags are fixed at false.
 */
using Shared.Forms.Interface;
using Jalterel.Core.Project.Forms;
using Jalterel.Core.Project.Forms.Old;

namespace Shared.Forms.Xml
{
    public abstract class XmlBaseControlModel : IFormBaseControlModel
    {
        public abstract Xm8ComponentType Type { get; }

        protected readonly IFormQuestion _question;
        protected readonly XmlGroupModel _parentGroup;

        public string ModelId { get; }
        public string Label => _question.QuestionText;
        public bool ShowControl => _question.Show;
        /// <summary>
        /// Editing is blocked by a read-only form or by any lookup answer.
        /// </summary>
        public bool IsEditingAllowed => !IsFormReadOnly && !HasLookupAnswer;

        public bool HasLookupAnswer => HasExpression || HasBinding;
        /// <summary>
        /// A segment-pattern question counts as an expression even when none of its answers has
        /// one.
        /// </summary>
        public bool HasExpression => _question.Type == QuestionType.segmentPattern
                                  || System.Linq.Enumerable.Any(_question.Answers, answer => !string.IsNullOrEmpty(answer.Value.Expression));
        /// <summary>
        /// The question's flag is nullable; only true counts.
        /// </summary>
        public bool HasBinding => _question.LoadEstPathIntoForm == true
                                  || System.Linq.Enumerable.Any(_question.Answers.Values, answer => answer.LoadEstPathIntoForm);
        public bool IsRequired => false;
        public bool IsCurrentlyRequired => false;
        public bool RequiredAlertApplies => false;
        private bool is_read_only;
        internal bool IsFormReadOnly => is_read_only;
        protected XmlFormModel Model { get; set; }

        public XmlBaseControlModel(IFormQuestion question, XmlGroupModel parentGroup, XmlFormModel model)
        {
            _question = question;
            _parentGroup = parentGroup;
            // A new GUID per construction, so the id identifies this model object, not the
            // question, and changes whenever the model is rebuilt.
            ModelId = System.Guid.NewGuid().ToString();
            Model = model;
        }
    }
}
