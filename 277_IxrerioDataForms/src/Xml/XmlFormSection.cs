/*
 * Wraps a SECTION element as a set of question groups keyed by id and can add or remove groups
 * while the form is in use. DuplicateQuestions copies the first QUESTIONS element, clears its
 * answers and registers it under the next free id. RemoveQuestions deletes a group's element, or
 * turns the last one into a cleared placeholder with id -1 that the constructor later skips. Each
 * change calls the AddBindings or RemoveBindings callback with the section id and the group id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Forms.Old;
using Core.Sys.ScaledXML;
using Core.Sys;

namespace Ixrerio.Data.Forms.Xml
{
    public class XmlFormSection : XmlDataElement, IFormSection
    {
        /// <summary>
        /// Kept so that DuplicateQuestions can build new groups after construction.
        /// </summary>
        readonly IGeneralDataProvider _generalDataProvider;

        /// <summary>
        /// Both are called with this section's Id and the affected group id: AddBindings after a
        /// group is registered, and RemoveBindings before any removal takes place.
        /// </summary>
        public Action<int, int> AddBindings;
        public Action<int, int> RemoveBindings;
        
        #region Constructors

        public XmlFormSection(XElement element, Document estimateDocument, IGeneralDataProvider generalDataProvider, Func<TranslateEnum,string,string> translationHelper = null)
            : base(element, estimateDocument, translationHelper)
        {
            _generalDataProvider = generalDataProvider;
            _questionGroups = new Dictionary<int, IFormQuestionGroup>();
            foreach (var questionXElement in _xElement.Elements(XmlFormElements.QUESTIONS))
            {
                // Groups with an id of zero or below are placeholders left by RemoveQuestions.
                // They are skipped only when duplication is on.
                if (questionXElement.GetAttributeValue<int>(XmlFormAttributes.ID) <= 0 && CanDuplicateQuestions)
                    continue;

                var questionGroup = new XmlFormQuestionGroup(questionXElement, estimateDocument, generalDataProvider, translationHelper);
                QuestionGroups.Add(questionGroup.Id, questionGroup);
            }

            // Called only after QuestionGroups has been filled.
            InitializeBindings();
        }

        #endregion

        #region Properties

        bool IFormSection.Show { get { return Show; } }

        public string Description
        {
            get
            {
                return _xElement.GetAttributeValue(XmlFormAttributes.DESCRIPTION);
            }
        }
        public bool CanDuplicateQuestions
        {
            get { return _xElement.GetAttributeValue<bool>(XmlFormAttributes.CAN_DUPLICATE); }
        }

        readonly Dictionary<int, IFormQuestionGroup> _questionGroups;
        public Dictionary<int, IFormQuestionGroup> QuestionGroups { get { return _questionGroups; } }

        #endregion

        #region Methods
        /// <summary>
        /// Returns the new group id, for example 4 when the existing keys are 1 and 3.
        /// </summary>
        public int DuplicateQuestions()
        {
            var maxIndex = 0;
            XElement questionGroupXElement;
            // With no groups loaded, the first QUESTIONS element, such as the -1 placeholder, is
            // reused instead of being cloned.
            if (QuestionGroups.Count == 0)
            {
                maxIndex = 1;
                questionGroupXElement = _xElement.Element(XmlFormElements.QUESTIONS);
                questionGroupXElement.SetAttributeValue(XmlFormAttributes.ID, maxIndex);
            }
            else
            {
                maxIndex = QuestionGroups.Keys.Max() + 1;
                // The clone copies the first group's questions and answers, which is why
                // CleanQuestionGroup clears them before the group is registered.
                questionGroupXElement = new XElement(_xElement.Element(XmlFormElements.QUESTIONS));
                questionGroupXElement.SetAttributeValue(XmlFormAttributes.ID, maxIndex);
                questionGroupXElement.SetAttributeValue(XmlFormAttributes.DESCRIPTION, string.Empty);
                _xElement.Add(questionGroupXElement);
            }
            var newQuestionGroup = new XmlFormQuestionGroup(questionGroupXElement, _estimateDocument, _generalDataProvider, TranslationHelper);
            CleanQuestionGroup(newQuestionGroup);

            QuestionGroups.Add(maxIndex, newQuestionGroup);

            SysAction.RunAction(AddBindings, Id, maxIndex);

            return maxIndex;
        }

        public void RemoveQuestions(int groupId)
        {
            var questionsGroupXElement = _xElement
                .Elements(XmlFormElements.QUESTIONS)
                .Where(el => el.GetAttributeValue<int>(XmlFormAttributes.ID) == groupId)
                .SingleOrDefault();

            // Nothing changes unless the id is in the dictionary and exactly one element carries
            // it. SingleOrDefault throws if several elements share the id.
            if (!QuestionGroups.ContainsKey(groupId) || questionsGroupXElement == null)
                return;

            SysAction.RunAction(RemoveBindings, Id, groupId);
            // The last group's element is kept, marked -1 and cleared, so DuplicateQuestions still
            // has a template and the constructor skips it on reload.
            if (QuestionGroups.Count > 1)
            {
                questionsGroupXElement.Remove();
            }
            else
            {
                questionsGroupXElement.SetAttributeValue(XmlFormAttributes.ID, -1);
                CleanQuestionGroup(QuestionGroups[groupId]);
            }

            QuestionGroups.Remove(groupId);
        }

        /// <summary>
        /// Casts to the XML types, so groups from other implementations make it throw. Selection
        /// questions are deselected and only their "other" answers lose their text. Every other
        /// question type has its answer text cleared.
        /// </summary>
        public void CleanQuestionGroup(IFormQuestionGroup questionGroup)
        {
            foreach (XmlFormQuestion question in questionGroup.Questions.Values)
            {
                foreach (XmlFormAnswer answer in question.Answers.Values)
                {
                    if (question.Type == QuestionType.SingleSel || question.Type == QuestionType.MultipleSel ||
                        question.Type == QuestionType.FoundSel || question.Type == QuestionType.DropDownSel)
                    {
                        answer.Selected = false;
                        if (answer.Other)
                            answer.Answer = string.Empty;
                    }
                    else
                        answer.Answer = string.Empty;
                }
            }
        }
        #endregion
    }
}
