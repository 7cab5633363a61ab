/*
 * Tab view model for one XML-based custom form. It wraps a Form object, builds a SectionViewModel
 * for each section, and forwards the sections' save and expression-update requests. Title changes
 * first pass through the owner's CheckTitleOnChange for deduplication, then trigger a save through
 * SaveXml. Read-only refreshes and image count updates are pushed down through the sections to the
 * questions.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Core.Sys.Windows.MVVM;
using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Project.CustomForms;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.CustomForms;

namespace Ixrerio.MP.EWD.ViewModel.CustomForms
{
    public class FormViewModel : CustomFormTabViewModel
    {
        public List<SectionViewModel> Sections { get; private set; }

        private readonly Form _form;
        public Action SaveXml;
        public Action<string, Action<string>> CheckTitleOnChange;

        public FormViewModel([NotNull] Form form, EstData estData, bool isReadOnlyStatus) : base(CustomFormTabType.Xml, isReadOnlyStatus)
        {
            _form = form;
            Sections = new List<SectionViewModel>();

            InitSections(estData);
        }

        private void InitSections(EstData estData)
        {
            foreach (var sectionObj in _form.Sections.Values)
            {
                // Each section reports answer changes through UpdateFormExpressionResults and asks
                // for saving through SaveXml, so every save goes through this form's SaveXml
                // callback.
                var section = new SectionViewModel((FormSection)sectionObj, estData)
                              {
                                  UpdateFormExpressionResults = UpdateExpressionResults,
                                  SaveXml = OnSaveXml
                              };
                Sections.Add(section);
            }
        }

        public override string Title
        {
            get
            {
                return _form.Title;
            }
            set
            {
                // The owner may return a suffixed title, and that is what gets stored. Title is
                // then raised and the XML saved even if the owner left the stored title unchanged.
                if (_form.Title != value)
                {
                    SysAction.RunAction(CheckTitleOnChange, value, (titleVal) => { _form.Title = titleVal; });
                    OnChange(nameof(Title));
                    OnSaveXml();
                }
            }
        }

        public string Description => _form.Description;
        public int? MaxAllowed => _form.MaxAllowed;
        public string DbCode => _form.DbCode;
        public int Id => _form.Id;

        /// <summary>
        /// Re-colors every question group and re-raises ExpressionResult and IsVisible on every
        /// question and section, so bindings across the whole form re-read the computed values.
        /// </summary>
        private void UpdateExpressionResults()
        {
            foreach (var sectionVM in Sections)
            {
                foreach (var groupVm in sectionVM.QuestionGroups)
                {
                    groupVm.SetQuestionsBackGroundColor();
                    foreach(var qVM in groupVm.Questions)
                    {
                        qVM.OnChange(nameof(QuestionViewModel.ExpressionResult));
                        qVM.OnChange(nameof(QuestionViewModel.IsVisible));
                    }
                }
                sectionVM.OnChange(nameof(SectionViewModel.IsVisible));
            }
        }

        private void OnSaveXml()
        {
            SysAction.RunAction(SaveXml);
        }

        internal override void RefreshReadOnlyStatus(bool isReadOnlyStatus)
        {
            base.RefreshReadOnlyStatus(isReadOnlyStatus);
            Sections.ForEach((section) => section.RefreshReadOnlyStatus(isReadOnlyStatus));
        }

        /// <summary>
        /// Only attach-image questions have their ImageCount re-raised.
        /// </summary>
        internal void RefreshImageCounts()
        {
            Sections.ForEach((s) =>
                s.QuestionGroups.ForEach((qg) =>
                    qg.Questions.Where((q) => q.IsAttachImageType).ForEach((qa) =>
                        qa.OnChange(nameof(QuestionViewModel.ImageCount)))));
        }

        /// <summary>
        /// Cleans up each section and detaches this form's handlers from it.
        /// </summary>
        public void CleanUp()
        {
            foreach (SectionViewModel svm in Sections)
            {
                svm.CleanUp();
                svm.UpdateFormExpressionResults -= UpdateExpressionResults;
                svm.SaveXml -= OnSaveXml;
            }
        }
    }
}
