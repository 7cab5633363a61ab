/*
 * Wraps a question group and builds one QuestionViewModel per question, in the order of the
 * group's Questions.Values. Each question's save request is routed through this group's SaveXml
 * callback. Visible questions get alternating background brushes, which
 * SetQuestionsBackGroundColor assigns; that method also raises change notices for each question's
 * value, expression result and visibility. Removing the group is left to whatever handler the
 * owner puts in RemoveQuestionGroup, and that handler receives this instance.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Core.Sys;
using Core.Sys.Windows;
using Core.Sys.Windows.MVVM;
using Jalterel.Core.Project;
using Jalterel.Core.Project.CustomForms;
using Ixrerio.Busi.EstimateData;
using RelayCommand = Core.Sys.Windows.RelayCommand;
using RelayCommandBase = Core.Sys.Windows.RelayCommandBase;

namespace Ixrerio.MP.EWD.ViewModel.CustomForms
{
    /// <summary> Wrapper for <see cref="IFormQuestionGroup"/> </summary>
    public class QuestionGroupViewModel : ViewModelBase<ViewModelBaseEventArgs>
    {
        public readonly IFormQuestionGroup QuestionGroup;
        public Action SaveXml;
        private bool _isReadOnlyStatus;
        public List<QuestionViewModel> Questions { get; private set; }

        /// <summary>
        /// Static, so every group shares the same two brush instances.
        /// </summary>
        private static readonly Brush StandardBgColor = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
        private static readonly Brush AlternateBgColor = new SolidColorBrush(Color.FromArgb(255, 248, 248, 248));
        public Action<QuestionGroupViewModel> RemoveQuestionGroup;
        public RelayCommandBase RemoveQuestionsCommand { get; private set; }

        public QuestionGroupViewModel(IFormQuestionGroup questionGroup, EstData estData)
        {
            QuestionGroup = questionGroup;
            Questions = new List<QuestionViewModel>();

            foreach (var question in questionGroup.Questions.Values)
            {
                // Questions call OnSaveXml, which reads SaveXml only when it runs, so the owner
                // may assign SaveXml after construction.
                var viewModel = new QuestionViewModel(question, estData)
                {
                    SaveXml = OnSaveXml
                };

                Questions.Add(viewModel);
            }

            // Freezing makes the shared brushes read-only, so they can be used across threads.
            // Calling Freeze again on an already frozen brush has no effect.
            AlternateBgColor.Freeze();
            StandardBgColor.Freeze();

            SetQuestionsBackGroundColor();

            RemoveQuestionsCommand = new RelayCommand(RemoveQuestions);
        }

        private void OnSaveXml()
        {
            SysAction.RunAction(SaveXml);
        }

        public bool IsEditingAllowed
        {
            get { return !_isReadOnlyStatus; }
            set
            {
                if (_isReadOnlyStatus != value)
                {
                    _isReadOnlyStatus = value;
                    OnChange("IsEditingAllowed");
                }
            }
        }

        public void RefreshReadOnlyStatus(bool isReadOnlyStatus)
        {
            IsEditingAllowed = isReadOnlyStatus;
            Questions.ForEach(quest => quest.RefreshReadOnlyStatus(isReadOnlyStatus));
        }

        public void SetQuestionsBackGroundColor()
        {
            var startWithAlt = false;

            // Hidden questions keep their previous brush and do not flip the alternation. For
            // example, visible, hidden, visible get standard, unchanged, alternate.
            foreach (var question in Questions)
            {
                if (question.IsVisible == Visibility.Visible)
                {
                    question.BackgroundColor = startWithAlt ? AlternateBgColor : StandardBgColor;
                    startWithAlt = !startWithAlt;
                }

                // These notices are raised for every question, hidden ones included.
                question.OnChange("CurrencyQuestionValue");
                question.OnChange("ExpressionResult");
                question.OnChange("IsVisible");
            }
        }

        public int Id => QuestionGroup.Id;

        public string Label => QuestionGroup.Description;
        public bool HasLabel => QuestionGroup.Description != null;

        public bool CanRemove
        {
            get
            {
                // Removal is offered only while editing is allowed and a removal handler is
                // attached.
                if (!IsEditingAllowed)
                {
                    return IsEditingAllowed;
                }

                return RemoveQuestionGroup != null;
            }
        }

        private void RemoveQuestions()
        {
            // Passes this group so the handler knows which group to remove.
            SysAction.RunAction(RemoveQuestionGroup, this);
        }
    }
}
