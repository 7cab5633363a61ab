using System;
using System.Windows;
using System.Windows.Controls;

using Core.UI.Extended;
using Ixrerio.MP.Proj.Presenter.Dim;
using Core.Sys;
using Ixrerio.MP.Proj.ViewModel;
using Core.UI;
using Core.MP.Model;

namespace Ixrerio.UI.Dim
{
    /// <summary>
    ///     Interaction logic for SubroomCodeSLView.xaml
    /// </summary>
    public partial class SubroomCodeSLView : SubroomCodeSLViewWrapper
    {
        #region Constructor

        /// <summary>
        ///		Create a new instance
        /// </summary>
        public SubroomCodeSLView()
        {
            // InitializeComponent is declared in a generated file.
            InitializeComponent();

            // this must happen in the view whether window, control or smart list
            Core.UI.LanguageReplacer.Replace(this);
        }
        #endregion


        /// <summary>
        /// OnInitialize
        /// </summary>
        /// <param name="presenter"></param>
        protected override void OnInitialize([NotNull] SubroomCodeSLPresenter presenter)
        {
            // The base call must come first because it sets _presenter, which the subscription
            // below uses.
            base.OnInitialize(presenter);
            // The smart list gets its own child presenter from the window presenter.
            _smartList.Initialize(presenter.SmartListPresenter);
            _presenter.ShowAddEdit += ShowAddEdit;
        }

        /// <summary>
        /// OnClosedCleanUp
        /// </summary>
        protected override void OnClosedCleanUp()
        {
            // Unsubscribing before the base cleanup keeps the presenter from holding this closed
            // window and opening dialogs on it.
            _presenter.ShowAddEdit -= ShowAddEdit;
            base.OnClosedCleanUp();
        }

        /// <summary>
        /// Show the AddEdit dialog
        /// </summary>
        /// <param name="viewModel"></param>
        private void ShowAddEdit(AddEditSubroomCodesViewModel viewModel)
        {
            var dialog = new AddEditSubroomCodesDialog();
            dialog.Initialize(viewModel);
            // Setting the owner keeps the modal dialog above this window. ShowDialog blocks until
            // it closes, so the presenter continues only after the edit is finished.
            dialog.SetOwner(this);
            dialog.ShowDialog();
        }
        
    }
}
