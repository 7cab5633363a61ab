/*
 * Builds one section object per SECTION child, then subscribes each bound question and answer to
 * the answers its binding paths select. The bindings are wired only after every section exists,
 * because the answer lookup goes through Sections. Sections that allow duplicating questions are
 * given AddBindingsToQuestionGroup and RemoveBindingsFromQuestionGroup as callbacks, so question
 * groups they add or remove later are wired the same way. CleanUp undoes the subscriptions group
 * by group. An answer's section, group and question are found from its XML ancestors, so a
 * selected ANSWER must sit three levels below a SECTION.
 */
using System;
using System.Collections.Generic;
using Core.Sys;
using Core.Sys.ScaledXML;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Forms.Old;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Ixrerio.Data.Forms.Xml
{
    /// <summary>
    /// Root of a form: owns its sections keyed by their "id" attribute and wires each bound
    /// question or answer to the answers its binding paths select.
    /// </summary>
    public class XmlForm : XmlDataElement, IForm
    {
        /// <summary>
        /// IsUnderwritingChecklist compares this value to the "type" attribute without regard to
        /// case, so "uc" also matches.
        /// </summary>
        public const string UNDERWRITING_CHECKLIST_TYPE = "UC";

        private readonly Dictionary<int, IFormSection> _sections;
        public XmlForm(XElement element, Document document, IGeneralDataProvider generalDataProvider, Func<TranslateEnum, string, string> translationHelper = null)
            : base(element, document, translationHelper)
        {
            // Section keys are the sections' own ids;
            // ChangeBindingConnection looks sections up by their "id" attribute, so the two must
            // agree.
            _sections = new Dictionary<int, IFormSection>();

            // Sections are created in document order. A repeated section id makes Dictionary.Add
            // throw, which aborts construction.
            foreach (var sectionEl in _xElement.Elements("SECTION"))
            {
                var section = new XmlFormSection(sectionEl, document, generalDataProvider, translationHelper);

                // Only sections that can duplicate questions get these callbacks. Groups they add
                // or remove afterwards are then connected or disconnected by the same routines
                // that InitializeBindings and CleanUp use.
                if (section.CanDuplicateQuestions)
                {
                    section.AddBindings = AddBindingsToQuestionGroup;
                    section.RemoveBindings = RemoveBindingsFromQuestionGroup;
                }

                Sections.Add(section.Id, section);
            }

            // This runs after the loop because ChangeBindingConnection resolves each selected
            // answer through Sections, so every section a path can reach must already be
            // registered.
            InitializeBindings();
        }

        int IForm.Id { get { return Id; } set { Id = value; } }

        public string Description { get { return _xElement.GetAttributeValue("desc"); } }

        public bool? CanPrint { get { return _xElement.GetNullableAttributeValue<bool>("canPrint"); } }

        public bool PrintMe { get; set; }

        public bool? CanUpload { get { return _xElement.GetNullableAttributeValue<bool>("canUpload"); } }

        public int? MaxAllowed { get { return _xElement.GetNullableAttributeValue<int>("maxAllowed"); } }

        public string Title
        {
            get { return _xElement.GetAttributeValue("title"); }
            set { _xElement.SetAttributeValue("title", value); }
        }

        public string DbCode
        {
            get { return _xElement.GetAttributeValue("dbCode"); }
            set { _xElement.SetAttributeValue("dbCode", value); }
        }

        public string Type { get { return _xElement.GetAttributeValue("type"); } }

        public bool IsUnderwritingChecklist { get { return string.Equals(Type, UNDERWRITING_CHECKLIST_TYPE, StringComparison.InvariantCultureIgnoreCase); } }

        public Dictionary<int, IFormSection> Sections { get { return _sections; } }

        /// <summary>
        /// Connecting and disconnecting differ only in the action passed. Both therefore select
        /// exactly the same answers from the same context element.
        /// </summary>
        private void ConnectBindings(IFormAnswerObserver observer, XElement bindingContext)
        {
            ChangeBindingConnection(observer, bindingContext, SubscribeToChanges);
        }

        private void DisconnectBindings(IFormAnswerObserver observer, XElement bindingContext)
        {
            ChangeBindingConnection(observer, bindingContext, UnsubscribeToChanges);
        }

        /// <summary>
        /// Every group in every section is wired, including groups in sections that cannot
        /// duplicate questions and so got no callbacks.
        /// </summary>
        private void InitializeBindings()
        {
            foreach (XmlFormSection section in Sections.Values)
            {
                foreach (XmlFormQuestionGroup questionGroup in section.QuestionGroups.Values)
                {
                    AddBindingsToQuestionGroup(section.Id, questionGroup.Id);
                }
            }
        }

        /// <summary>
        /// Each section is cleaned before its groups are unsubscribed and cleaned.
        /// </summary>
        public override void CleanUp()
        {
            base.CleanUp();

            foreach (XmlFormSection section in Sections.Values)
            {
                section.CleanUp();

                foreach (XmlFormQuestionGroup questionGroup in section.QuestionGroups.Values)
                {
                    RemoveBindingsFromQuestionGroup(section.Id, questionGroup.Id);
                    questionGroup.CleanUp();
                }
            }
        }

        private void ChangeBindingConnection(IFormAnswerObserver observer, XElement bindingContext, Action<IFormAnswerObserver, IFormAnswer> connectionAction)
        {
            foreach (var binding in observer.Bindings.Values)
            {
                var xpathExpression = binding;

                var answerIndex = binding.IndexOf("ANSWER");
                if (answerIndex > 0)
                {
                    xpathExpression = binding.Substring(0, answerIndex + "ANSWER".Length);
                }

                var answerElements = bindingContext.XPathSelectElements(xpathExpression);
                if (answerElements == null) continue;

                foreach (var answerEl in answerElements)
                {
                    // Elements with any other name are skipped, so a path whose match is not an
                    // ANSWER connects nothing.
                    if (answerEl.Name != "ANSWER") continue;

                    // These ids come from the answer and its three ancestors. They must match the
                    // keys of the section, group, question and answer dictionaries, or the lookup
                    // below throws KeyNotFoundException.
                    var answerId = answerEl.GetAttributeValue<int>("id");
                    var questionId = answerEl.Parent.GetAttributeValue<int>("id");
                    var questionGroupId = answerEl.Parent.Parent.GetAttributeValue<int>("id");
                    var sectionId = answerEl.Parent.Parent.Parent.GetAttributeValue<int>("id");

                    var answer = Sections[sectionId].QuestionGroups[questionGroupId].Questions[questionId].Answers[answerId];
                    connectionAction.RunAction(observer, answer);
                }
            }
        }

        /// <summary>
        /// Each call adds one more handler. Connecting the same observer and answer twice makes
        /// BindingChanged run twice per change, and each unsubscribe removes only one copy.
        /// </summary>
        private void SubscribeToChanges(IFormAnswerObserver observer, IFormAnswer boundAnswer)
        {
            ((XmlFormAnswer)boundAnswer).AnswerChanged += observer.BindingChanged;
        }

        private void UnsubscribeToChanges(IFormAnswerObserver observer, IFormAnswer boundAnswer)
        {
            ((XmlFormAnswer)boundAnswer).AnswerChanged -= observer.BindingChanged;
        }

        /// <summary>
        /// Questions and answers are both observers. Each is wired only when its Bindings is not
        /// null, and its paths are evaluated relative to the group's element.
        /// </summary>
        private void AddBindingsToQuestionGroup(int sectionId, int questionGroupId)
        {
            var questionGroup = (XmlFormQuestionGroup)Sections[sectionId].QuestionGroups[questionGroupId];
            foreach (XmlFormQuestion question in questionGroup.Questions.Values)
            {
                if (question.Bindings != null)
                {
                    ConnectBindings(question, questionGroup.Element);
                }

                foreach (XmlFormAnswer answer in question.Answers.Values)
                {
                    if (answer.Bindings != null)
                    {
                        ConnectBindings(answer, questionGroup.Element);
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors AddBindingsToQuestionGroup step for step, so the same answers it subscribed are
        /// the ones unsubscribed.
        /// </summary>
        private void RemoveBindingsFromQuestionGroup(int sectionId, int questionGroupId)
        {
            var questionGroup = (XmlFormQuestionGroup)Sections[sectionId].QuestionGroups[questionGroupId];
            foreach (XmlFormQuestion question in questionGroup.Questions.Values)
            {
                if (question.Bindings != null)
                {
                    DisconnectBindings(question, questionGroup.Element);
                }

                foreach (XmlFormAnswer answer in question.Answers.Values)
                {
                    if (answer.Bindings != null)
                    {
                        DisconnectBindings(answer, questionGroup.Element);
                    }
                }
            }
        }
    }
}
