/*
 * Dialog bound to NewProjectPresenter for entering a project value in a masked text box. The
 * constructor wires the box to take focus when it loads and to select all of its masked text when
 * focused. The presenter reads the current masked text through its GetFormattedText event. When
 * the window closes, a DialogResult that is still unset is treated as a cancel, every handler
 * added here is detached, and the presenter is cleaned up.
 */
using System;
using System.Windows;
using Core.Sys;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Presenter;

namespace Ixrerio.UI.Global
{
    public class NewProjectViewWrapper : Core.UI.WindowBase<NewProjectPresenter, NewProjectModel>
    {
    }

    public partial class NewProjectView : NewProjectViewWrapper
    {
        public NewProjectView()
        {
            InitializeComponent();

            _projectTextBox.Loaded += ProjectTextLoaded;
            _projectTextBox.GotFocus += ProjectTextGotFocus;
        }

        protected override void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);
            // This is set after the first render, so the window then resizes to its laid-out
            // content in both directions.
            SizeToContent = SizeToContent.WidthAndHeight;
        }

        protected override void OnInitialize(NewProjectPresenter presenter)
        {
            presenter.GetFormattedText += GetFormattedProjectText;

            base.OnInitialize(presenter);
        }

        private void ProjectTextLoaded(object sender, RoutedEventArgs e)
        {
            _projectTextBox.Focus();
        }

        private void ProjectTextGotFocus(object sender, RoutedEventArgs e)
        {
            _projectTextBox.SelectionStart = 0;
            _projectTextBox.SelectionLength = _projectTextBox.MaskedText.Length;
        }

        private string GetFormattedProjectText()
        {
            return _projectTextBox.MaskedText;
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Null means the window closed without any result being set.
            if(_presenter.DialogResult == null)
            {
                _presenter.Cancel();
            }

            _presenter.GetFormattedText -= GetFormattedProjectText;

            _projectTextBox.Loaded -= ProjectTextLoaded;
            _projectTextBox.GotFocus -= ProjectTextGotFocus;

            _presenter.CleanUp();
        }
    }
}
