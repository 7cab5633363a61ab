/*
 * Holds the detail screen for one form section, keeping a layout from each question group id to
 * the ids of its visible questions. Setting ActiveFormSection rebuilds that layout from the
 * section. Adding or removing a group changes both the section and the layout, so the two stay
 * matched. The UI then converts between list positions and ids through the layout. SyncDetail
 * passes one group's visible question ids to the base sync routine.
 */
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Project.CustomForms;
using Ixrerio.Data.CustomForms;
using Ixrerio.Interface.ITables;

namespace CustomForms.Shared
{
    public class FormDetailViewModel : FormViewModel
    {
        /// <summary>
        /// Keyed by question group id in ascending order; each value lists the visible question ids
        /// of that group, also ascending.
        /// </summary>
        private SortedList<int, List<int>> _detailLayout;

        public override int ActiveFormSection
        {
            get { return _activeFormSection; }
            set
            {
                _activeFormSection = value;
                // The old layout is cleared before any early return, so -1 leaves no groups and
                // DetailQuestionGroupCount becomes 0.
                _detailLayout.Clear();

                if (_activeFormSection == -1)
                    return;

                foreach (var questionGroupKVP in CurrentForm.Sections[_activeFormSection].QuestionGroups)
                {
                    int questionGroupId = questionGroupKVP.Key;
                    _detailLayout.Add(questionGroupId, new List<int>());
                    SyncQuestionsForGroup(questionGroupId, _detailLayout[questionGroupId]);
                }
            }
        }

        public int DetailQuestionGroupCount
        {
            get { return _detailLayout.Count; }
        }

        public FormDetailViewModel(IForm form)
            : base(form)
        {
            _detailLayout = new SortedList<int, List<int>>();
        }

        public int NumberOfQuestionsInQuestionGroup(int groupId)
        {
            return _detailLayout[groupId].Count;
        }

        public IFormQuestion FormQuestionForDetail(int groupId, int questionId)
        {
            return CurrentForm.Sections[_activeFormSection].QuestionGroups[groupId].Questions[questionId];
        }

        public int AddDetailQuestionGroup()
        {
            lock (this)
            {
                // DuplicateQuestions creates the new group in the section and returns its id.
                // Adding that id to the layout next keeps the layout in step with the section.
                int id = ((FormSection) CurrentForm.Sections[_activeFormSection]).DuplicateQuestions();

                _detailLayout.Add(id, new List<int>());
                SyncQuestionsForGroup(id, _detailLayout[id]);

                // Returns the group's position in id order, not its id; with ids 1, 4 and 9 and a
                // new id 6, this returns 2.
                return _detailLayout.IndexOfKey(id); // Sorted list guarantees pure sorted ints
            }
        }

        public void RemoveDetailQuestionGroup(int questionGroupId)
        {
            ((FormSection) CurrentForm.Sections[_activeFormSection]).RemoveQuestions(questionGroupId);
            // Removing the group from the section first, then from the layout, leaves no layout
            // entry for a group that no longer exists.
            _detailLayout.Remove(questionGroupId);
        }

        public List<FormChange> SyncDetail(int questionGroupId)
        {
            // -1 means no group is selected, so nothing is synced and an empty change list is
            // returned.
            if (questionGroupId == -1)
                return new List<FormChange>();

            List<int> questions = _detailLayout[questionGroupId];

            return SyncXm8Form(_activeFormSection, questionGroupId, questions);
        }

        public int IndexForQuestionGroupId(int questionGroupId)
        {
            return _detailLayout.IndexOfKey(questionGroupId);
        }

        public int QuestionGroupIdForIndex(int index)
        {
            if (index >= _detailLayout.Count)
                return -1;

            // Positions follow ascending group ids, the same order that AddDetailQuestionGroup
            // reports.
            return _detailLayout.ElementAt(index).Key;
        }

        public int QuestionIdForIndex(int questionGroupId, int index)
        {
            if (questionGroupId == -1)
                return -1;

            var groupIndex = IndexForQuestionGroupId(questionGroupId);
            // The group id is turned into its position because Values is indexed by position, and
            // that position then selects the question id.
            return _detailLayout.Values[groupIndex][index];
        }

        public int IndexForQuestionId(int questionGroupId, int questionId)
        {
            if (questionGroupId == -1)
                return -1;

            var groupIndex = IndexForQuestionGroupId(questionGroupId);

            // Gives -1 when the question is hidden or absent, because only visible questions are
            // kept in the layout.
            return _detailLayout.Values[groupIndex].IndexOf(questionId);
        }

        public string GetDescriptionForQuestionGroup(int questionGroupId)
        {
            IFormSection section;
            IFormQuestionGroup questionGroup;

            // TryGetValue gives null for an unknown section or group, where the other lookups here
            // index directly.
            if (CurrentForm.Sections.TryGetValue(ActiveFormSection, out section) &&
                section.QuestionGroups.TryGetValue(questionGroupId, out questionGroup))
            {
                return questionGroup.Description;
            }

            return null;
        }

        private void SyncQuestionsForGroup(int questionGroupID, List<int> questions)
        {
            foreach (var question in CurrentForm.Sections[_activeFormSection].QuestionGroups[questionGroupID].Questions
                .Where(question => question.Value.Show))
            {
                questions.Add(question.Key);
            }

            // Sorting makes the question order independent of enumeration order; visible keys 3
            // and 1 with hidden 2 give [1, 3].
            questions.Sort();
        }
    }
}
