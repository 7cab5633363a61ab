/*
 * Drives the first screen of a form and owns a detail view model for the same form. A form with
 * exactly one section, counting hidden ones, shows that section's question groups directly through
 * the detail model. Any other form shows a list of its visible sections instead. Section titles
 * and section ids use the same visible, id-sorted order, so a row position maps to both.
 */
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Project.CustomForms;

namespace CustomForms.Shared
{
    public class FormMasterViewModel : FormViewModel
    {
        public FormDetailViewModel DetailViewModel { get; set; }

        public int MasterQuestionGroupCount
        {
            get
            {
                if (ShouldShowFullSectionOnFirstScreen) // For single section forms, we show the whole form!
                    return DetailViewModel.DetailQuestionGroupCount;

                return 1; // 1 QUESTION GROUP, 1 ['Detail'] SECTION
            }
        }

        public List<string> FormSectionTitles
        {
            get
            {
                return CurrentForm.Sections.Where(pair => pair.Value.Show)
                    .OrderBy(section => section.Key)
                    .Select(section => section.Value.Description)
                    .ToList();
            }
        }

        public bool ShouldShowFullSectionOnFirstScreen
        {
            get { return CurrentForm.Sections.Count == 1; } // Only one section
        }

        public FormMasterViewModel(IForm form) : base(form)
        {
            DetailViewModel = new FormDetailViewModel(form);

            if (ShouldShowFullSectionOnFirstScreen)
            {
                // Both models are pointed at the single section, so the detail layout is built
                // straight away.
                ActiveFormSection = _formSectionIDs[0];
                DetailViewModel.ActiveFormSection = ActiveFormSection;
            }
            else
            {
                // -1 leaves no active section, so the detail layout stays empty until a section is
                // chosen.
                ActiveFormSection = -1;
                DetailViewModel.ActiveFormSection = -1;
            }
        }

        public int MasterQuestionOrSectionCount(int questionGroupId)
        {
            if (ShouldShowFullSectionOnFirstScreen)
                return DetailViewModel.NumberOfQuestionsInQuestionGroup(questionGroupId);

            // Need to query from form
            return CurrentForm.Sections.Where(pair => pair.Value.Show).Count();
        }

        public int GetFormSectionIdAtIndex(int index)
        {
            // Uses the same filter and order as FormSectionTitles; shown sections 1 and 5 around a
            // hidden 2 make index 1 give 5.
            return CurrentForm.Sections.Where(pair => pair.Value.Show)
                .OrderBy(section => section.Key)
                .ToList()[index].Key;
        }

        public IFormQuestion FormQuestionForMaster(int groupId, int questionId)
        {
            if (ShouldShowFullSectionOnFirstScreen)
                return DetailViewModel.FormQuestionForDetail(groupId, questionId);

            // Multi-section forms show section rows on this screen rather than questions, so there
            // is no question to return.
            return null;
        }
    }
}
