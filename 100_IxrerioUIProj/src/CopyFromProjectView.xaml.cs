/*
 * Runs the copy-from-project window. On initialization it connects presenter events to dialogs and
 * message boxes, sets the scope label, then lets the base class finish. When the presenter raises
 * ShowFormSmartList, EventShowWarning or AskYesNoQuestionEvent, the view opens a modal smart-list
 * dialog, shows a warning box, or asks a yes/no question and returns the answer. OnClosedCleanUp
 * detaches the first two handlers.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Core.MP.Model;
using Core.UI;
using Core.UI.Extended;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Proj.Presenter.Project;
using Ixrerio.UI.Global;

namespace Ixrerio.UI.Proj
{
    public partial class CopyFromProjectView : CopyFromProjectViewWrapper
    {
        #region Constructor

        public CopyFromProjectView()
        {
            InitializeComponent();
        }

        #endregion

        #region Override Methods

        protected override void OnInitialize(CopyFromProjectPresenter presenter)
        {
            // InitEvents subscribes through _presenter, not the parameter, so _presenter must
            // already be set when OnInitialize runs.
            InitEvents();
            // The scope label's text depends on whether the presenter reports
            // IsXactContentsOnline.
            _scope.Content = presenter.IsXactContentsOnline ? Data.Res.RS.COPY_FROM_PROJECT_SCOPE_CONTENTS : Data.Res.RS.COPY_FROM_PROJECT_SCOPE;
            base.OnInitialize(presenter);
        }
        #endregion

        #region Events

        private void InitEvents()
        {
            _presenter.ShowFormSmartList += new Action<ProjectSmartListDialogPresenter>(ShowFormSmartList);
            _presenter.EventShowWarning += new CopyFromProjectPresenter.DelegateShowWarning(ShowWarning);
            // The value returned from the question box becomes the result of the presenter's event
            // call.
            _presenter.AskYesNoQuestionEvent += delegate(string question)
            {
                return MessageBoxNew.YesNoQuestion(this, question);
            };
        }

        private void ShowFormSmartList(ProjectSmartListDialogPresenter presenter)
        {
            ProjectSmartListDialogView view = new ProjectSmartListDialogView();
            view.Initialize(presenter);
            // Caps the dialog's height at 500 units.
            view.MaxHeight = 500;
            view.SetOwner(this);
            view.ShowDialog();
        }

        protected override void OnClosedCleanUp()
        {
            if (_presenter != null)
            {
                // A new delegate instance still removes the handler, because delegate equality
                // compares target and method.
                _presenter.ShowFormSmartList -= new Action<ProjectSmartListDialogPresenter>(ShowFormSmartList);
                _presenter.EventShowWarning -= new CopyFromProjectPresenter.DelegateShowWarning(ShowWarning);
            }
            base.OnClosedCleanUp();
        }

        #endregion

        #region Methods

        private void ShowWarning(string msg)
        {
            MessageBoxNew.Warning(this, msg, null);
        }

        #endregion
    }
}
