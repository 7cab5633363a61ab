/*
 * Holds a section's question groups, one FormQuestionGroup for each QUESTIONS child, keyed by
 * group id, and lets callers duplicate, remove and clear groups. A lone group with id -1 serves as
 * a hidden template when the section can duplicate questions. That means the constructor skips it,
 * DuplicateQuestions reuses or copies it, and RemoveQuestions makes one when the last group goes.
 * Binding setup for added and removed groups is delegated to the AddBindings and RemoveBindings
 * callbacks, each given the section id and the group id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.ScaledXML;

namespace Ixrerio.Data.CustomForms
{
    public partial class FormSection : XmlDataElement
    {
        /// <summary>
        /// Passed to groups created by DuplicateQuestions.
        /// </summary>
        private ICoreState _iCoreState;

        public readonly Dictionary<int, FormQuestionGroup> QuestionGroups;
        /// <summary>
        /// Called with (section id, new group id) after a group is added.
        /// </summary>
        public Action<int, int> AddBindings;

        public FormSection(XElement element, Document estimateDocument, ICoreState coreState, Func<TranslateEnum, string, string> translationHelper = null)
            : base(element, estimateDocument, translationHelper)
        {
            _iCoreState = coreState;
            QuestionGroups = new Dictionary<int, FormQuestionGroup>();
            foreach (var questionGroupElement in _xElement.Elements("QUESTIONS"))
            {
                // In duplicable sections, groups with id 0 or below are templates and get no
                // FormQuestionGroup; in other sections every group loads.
                if (questionGroupElement.GetAttributeValue<int>("id") > 0 || !CanDuplicateQuestions)
                {
                    var questionGroup = new FormQuestionGroup(questionGroupElement, estimateDocument, coreState, translationHelper);
                    QuestionGroups.Add(questionGroup.Id, questionGroup);
                }
            }

            InitializeBindings();
        }

        public string Description
        {
            get
            {
                return _xElement.GetAttributeValue("desc");
            }
        }

        public bool CanDuplicateQuestions
        {
            get
            {
                return _xElement.GetAttributeValue<bool>("canDuplicateQuestions");
            }
        }

        /// <summary>
        /// Returns the id of the new group; requires the section to hold at least one QUESTIONS
        /// element to reuse or copy.
        /// </summary>
        public int DuplicateQuestions()
        {
            int newKey;
            XElement newNode;
            
            if (QuestionGroups.Count == 0)
            {
                // With no live groups, the template left by RemoveQuestions is revived as group 1
                // instead of being copied.
                newKey = 1;
                newNode = _xElement.Element("QUESTIONS");
                newNode.SetAttributeValue("id", newKey);
            }
            else
            {
                // Otherwise the first QUESTIONS element is deep-copied with its answers, given key
                // max + 1 (groups 1 and 3 give 4) and an empty description, then appended.
                newKey = QuestionGroups.Keys.Max() + 1;
                newNode = new XElement(_xElement.Element("QUESTIONS"));
                newNode.SetAttributeValue("id", newKey);
                newNode.SetAttributeValue("desc", string.Empty);
                _xElement.Add(newNode);
            }

            var questions = new FormQuestionGroup(newNode, _estimateDocument, _iCoreState, TranslationHelper);
            // Clears answers copied from the template so the new group starts blank.
            CleanQuestionGroup(questions);
            QuestionGroups.Add(newKey, questions);

            SysAction.RunAction(AddBindings, Id, newKey);
            
            return newKey;
        }

        /// <summary>
        /// Called with (section id, group id) before a group is removed.
        /// </summary>
        public Action<int, int> RemoveBindings;
        public void RemoveQuestions(int groupId)
        {
            var newNode = _xElement.Elements("QUESTIONS").Where(el => el.GetAttributeValue<int>("id") == groupId).SingleOrDefault();

            // Unknown ids, or ids with no matching element, are ignored.
            if (!QuestionGroups.ContainsKey(groupId) || newNode == null)
            {
                return;
            }

            SysAction.RunAction(RemoveBindings, Id, groupId);

            // The last group is kept in the XML as a cleared template with id -1, so
            // DuplicateQuestions still has an element to copy and the constructor skips it on
            // reload.
            if (QuestionGroups.Count > 1) 
            {
                newNode.Remove();
            }
            else
            {
                newNode.SetAttributeValue("id", -1);
                CleanQuestionGroup(QuestionGroups[groupId]);
            }

            QuestionGroups.Remove(groupId);
        }

        public void CleanQuestionGroup(FormQuestionGroup questionGroup)
        {
            foreach (var question in questionGroup.Questions.Values)
            {
                foreach (var answer in question.Answers.Values)
                {
                    // Choice types are reset by deselecting, keeping the option text except for
                    // free-text Other entries; every other type loses its answer text.
                    if (question.Type == QuestionType.MultipleSelect || question.Type == QuestionType.Select || question.Type == QuestionType.Bool || question.Type == QuestionType.RadioButtonSingleSelect)
                    {
                        answer.Selected = false;
                        
                        if (answer.Other)
                        {
                            answer.Answer = string.Empty;
                        }
                    }
                    else
                    {
                        answer.Answer = string.Empty;
                    }
                }
            }
        }
    }
}
