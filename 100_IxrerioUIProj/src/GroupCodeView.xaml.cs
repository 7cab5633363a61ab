/*
 * Dialog window for a group code. OnInitialize replaces texts through LanguageReplacer, subscribes
 * to the presenter's focus and warning events, and then hands on to the base. The wrapper class
 * gives the XAML a base with its presenter and model types fixed. The name input takes focus when
 * the window loads and again whenever the presenter asks for it.
 */
using System;
using System.Windows;
using Ixrerio.MP.Proj.Presenter;
using Core.UI;
using Core.MP.Model;

namespace Ixrerio.UI.Proj
{
    public partial class GroupCodeView : GroupCodeViewWrapper
    {
        public GroupCodeView()
        {
            InitializeComponent();
        }

        protected override void OnInitialize(GroupCodeViewPresenter presenter)
        {
            LanguageReplacer.Replace(this);

            _presenter.NameFocus += new Action(NameFocus);
            _presenter.ShowWarningMessage += new Action<string>(Alert);

            base.OnInitialize(presenter);
        }

        private void NameFocus()
        {
            this._inputName.Focus();
        }

        private void Alert(string message)
        {
            // The empty callback ignores the user's answer, so the box only informs.
            MessageBoxNew.Warning(this, message, delegate(Result result, MessageBoxModel model) { });
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (_inputName != null)
            {
                _inputName.Focus();
            }
        }
    }

    public class GroupCodeViewWrapper : WindowBase<GroupCodeViewPresenter, MP.Proj.Model.GroupCodeViewModel>
    {
        public GroupCodeViewWrapper()
        {
        }
    }
}
