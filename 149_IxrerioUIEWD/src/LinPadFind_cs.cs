/*
 * Code-behind for a find pad. On initialization it runs the language replacer over itself and
 * subscribes to the presenter's warning event, then lets the base class finish initializing; each
 * warning is shown as a message box owned by this control.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Ixrerio.MP.EWD.Presenter;
using Core.UI;
using static Core.MP.Model.MessageBoxModel;

namespace Ixrerio.UI.EWD
{
    /// <summary>
    /// Interaction logic for LinPadFind.xaml
    /// </summary>
    public partial class LinPadFind : LinPadFindWrapper
    {
        public LinPadFind()
        {
            InitializeComponent();
        }
        protected override void OnInitialize(LinPadFindPresenter presenter)
        {
            LanguageReplacer.Replace(this);
            _presenter.ShowWarningMessage += new Action<string>(Message);
            base.OnInitialize(presenter);
        }
        /// <summary>
        /// Passes null as the warning box's third argument.
        /// </summary>
        public void Message(string mes)
        {
            MessageBoxNew.Warning(this, mes, null);
        }
    }
}
