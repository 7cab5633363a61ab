/*
 * Keeps a form with its section IDs in ascending order, tracks the active section, and brings a
 * caller's list of displayed question IDs for one question group into line with the questions the
 * form currently shows. SyncXm8Form runs three passes in a fixed order: additions, then removals,
 * then reloads. The caller's list is changed in place between passes, so each change index is a
 * position in the list as it stood at that pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Project.CustomForms;

namespace CustomForms.Shared
{
    public class FormViewModel
    {
        public const int InvalidFormId = -1;

        /// <summary>
        /// Filled once in the constructor and not rebuilt if CurrentForm is replaced later.
        /// </summary>
        protected readonly List<int> _formSectionIDs;

        protected int _activeFormSection;

        public bool CanDuplicateQuestions
        {
            get
            {
                IFormSection section;
                // Gives false instead of throwing when the active section ID is not a key of
                // Sections.
                return CurrentForm.Sections.TryGetValue(ActiveFormSection, out section) && section.CanDuplicateQuestions;
            }
        }

        public virtual int ActiveFormSection
        {
            get { return _activeFormSection; }
            set { _activeFormSection = value; }
        }

        public IForm CurrentForm { get; set; }


        public FormViewModel(IForm form)
        {
            CurrentForm = form;
            _formSectionIDs = CurrentForm.Sections.Keys.ToList();
            _formSectionIDs.Sort();
        }

        /// <summary>
        /// currentQuestions is updated in place to the shown question IDs and ends sorted.
        /// </summary>
        protected List<FormChange> SyncXm8Form(int sectionID, int questionGroupID, List<int> currentQuestions)
        {
            var changeSet = new List<FormChange>();

            var currentQuestionIDs = CurrentForm.Sections[sectionID].QuestionGroups[questionGroupID].Questions.Where(question => question.Value.Show)
                .Select(question => question.Key).ToList();

            FindNewQuestions(currentQuestions, changeSet, currentQuestionIDs, questionGroupID);

            FindDeadQuestions(currentQuestions, changeSet, currentQuestionIDs, questionGroupID);

            FindReloadQuestions(currentQuestions, changeSet, sectionID, questionGroupID);

            return changeSet;
        }

        private static void FindNewQuestions(List<int> currentQuestions, List<FormChange> changeSet, List<int> questionIDs, int questionGroupID)
        {
            var newQuestionIDs = questionIDs.Except(currentQuestions).ToList();

            // New IDs are merged and sorted before indexing, so each AddQuestion index is the
            // final slot; e.g. current [1,5] and shown [1,3,5] give [1,3,5] with index 1.
            foreach(var questionID in newQuestionIDs) currentQuestions.Add(questionID);
            currentQuestions.Sort();
            
            foreach (var questionID in newQuestionIDs)
            {
                changeSet.Add(new FormChange
                {
                    Type = ChangeType.AddQuestion,
                    QuestionGroupId = questionGroupID,
                    IndexOfQuestion = currentQuestions.IndexOf(questionID),
                });
            }
        }

        private static void FindDeadQuestions(List<int> currentQuestions, List<FormChange> changeSet, List<int> questionIDs, int questionGroupID)
        {
            var deadQuestionIDs = currentQuestions.Except(questionIDs).ToList();

            // Indices are taken before anything is removed, so each is a position in the list that
            // still holds every dead ID; e.g. [1,3,5] with 3 gone gives index 1.
            foreach (var questionID in deadQuestionIDs)
            {
                changeSet.Add(new FormChange
                {
                    Type = ChangeType.RemoveQuestion,
                    QuestionGroupId = questionGroupID,
                    IndexOfQuestion = currentQuestions.IndexOf(questionID)
                });
            }

            foreach (var questionID in deadQuestionIDs) currentQuestions.Remove(questionID);

            currentQuestions.Sort();
        }

        private void FindReloadQuestions(List<int> currentQuestions, List<FormChange> changeSet, int formSectionID, int questionGroupID)
        {
            // Reload applies to getExcelData questions, AllowOther questions, or questions whose
            // first answer has a non-empty Expression, whether shown or not.
            var questionsWithExpressions = CurrentForm.Sections[formSectionID].QuestionGroups[questionGroupID].Questions
                .Where(question => question.Value.Type == QuestionType.getExcelData || question.Value.AllowOther || question.Value.Answers.Any() && !string.IsNullOrEmpty(question.Value.Answers.First().Value.Expression))
                .Select(question => question.Key).ToList();
            // Only IDs still in the synced list are reported, indexed after the add and remove
            // passes.
            changeSet.AddRange(questionsWithExpressions.Where(currentQuestions.Contains).Select(expressionId => new FormChange
            {
                Type = ChangeType.ReloadQuestion,
                QuestionGroupId = questionGroupID,
                IndexOfQuestion = currentQuestions.IndexOf(expressionId)
            }));
        }

        public enum ChangeType
        {
            AddQuestion,
            RemoveQuestion,
            ReloadQuestion
        }

        public struct FormChange
        {
            public ChangeType Type;
            public int QuestionGroupId;
            public int IndexOfQuestion;
        }
    }
}
