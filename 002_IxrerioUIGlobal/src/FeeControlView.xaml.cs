/*
 * Fee entry control that forwards its description, items, tag and remove-button events to a
 * presenter and filters repeated description changes. Initialize binds the presenter, runs its
 * initialization, listens for its FocusOnItems request and reports the remove button's width to
 * it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Core.Sys;
using Core.UI;
using Core.UI.Extended;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Presenter;
using Telerik.Windows.Controls;
using Core.Data;

namespace Ixrerio.UI.Global
{
    public partial class FeeControlView : ControlBase, IViewControl<FeeControlPresenter, FeeControlModel>
    {
        #region Class Fields

        private FeeControlPresenter _presenter;
        /// <summary>
        /// Last description text passed to the presenter; it starts null, so the first change is
        /// always forwarded, even for empty text.
        /// </summary>
        private string _previousDesc;

        #endregion Class Fields

        #region Constructor

        #region Public Constructor

        public FeeControlView()
        {
            InitializeComponent();
        }

        #endregion Public Constructor

        #endregion Constructor

        #region Initialization and control of the dialog

        public void Initialize(FeeControlPresenter presenter)
        {
            if (presenter != null)
            {
                _presenter = presenter;
                DataContext = _presenter;
                _presenter.Initialized();
                _presenter.FocusOnItems += new EventHandler(FocusOnItemsHandler);              
            }
            // The width is truncated to an int, e.g. 24.7 becomes 24.
            _presenter.RemoveWidth = (int)_llbRemove.Width;
        }

        private void FocusOnItemsHandler(object sender, EventArgs e)
        {
            _tbItems.Focus();
        }

        #endregion Initialization and control of the dialog

        #region Event Handlers

        internal void DescTextChanged(object sender, EventArgs e)
        {
            string type = _tbDesc.Text;
            // Repeated events with unchanged text are dropped: "Labor" then "Labor" forwards only
            // the first.
            if (_previousDesc != type)
            {
                _presenter.DescTextChanged(type, e);
                _previousDesc = type;
            }
        }

        internal void ItemsLeave(object sender, EventArgs e)
        {
            _presenter.ItemsLeave(sender, e);
        }

        internal void RemoveButtonClicked(object sender, EventArgs e)
        {
            // Passes this control rather than the button as the sender.
            _presenter.RemoveButtonClicked(this, e);
        }

        internal void TagLeave(object sender, EventArgs e)
        {
            _presenter.TagLeave(sender, e);
           
        }
        #endregion
    }
}
