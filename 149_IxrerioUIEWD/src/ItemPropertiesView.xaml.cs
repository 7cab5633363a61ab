/*
 * Hosts an item properties window. It passes the presenter's option editor presenter to the
 * embedded option editor, and on close it cancels the presenter when no dialog result was set.
 */
using System;
using System.Windows;
using Core.UI;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;

namespace Ixrerio.UI.EWD
{
    public class ItemPropertiesViewWrapper : WindowBase<ItemPropertiesPresenter, ItemPropertiesModel>
    {
        public ItemPropertiesViewWrapper()
        {
        }
    }

    /// <summary>
    /// Interaction logic for ItemPropertiesView.xaml
    /// </summary>
    public partial class ItemPropertiesView : ItemPropertiesViewWrapper
    {
        #region :: Constructors

        public ItemPropertiesView()
        {
            InitializeComponent();
        }

        #endregion

        #region :: Protected Methods

        protected override void OnInitialize(ItemPropertiesPresenter presenter)
        {
            base.OnInitialize(presenter);

            _optionEditor.Initialize(presenter.OptionEditorPresenter);
        }

        #endregion

        #region Event Handlers

        private void Window_Closed(object sender, EventArgs e)
        {
            // If the window closes while DialogResult is still null, the presenter is cancelled.
            // Without a presenter, closing does nothing.
            if(_presenter!=null)
                if (_presenter.DialogResult == null)
                    _presenter.Cancel();
        }

        #endregion
    }
}
