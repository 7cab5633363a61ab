using Core.Sys;
using Core.MP.Presenter;
using Ixrerio.MP.Proj.Model;

namespace Ixrerio.MP.Proj.Presenter
{
    /// <summary>
    /// Dialog presenter for the price note list. It wraps the model in a SmartListPresenter, maps
    /// that list's insert key to the model's add action, and closes when the model raises
    /// EventCloseForm. Subscriptions to the add/edit dialog event are passed straight through to
    /// the model.
    /// </summary>
    public class PriceNoteListPresenter : PresenterDialog<PriceNoteListModel>
    {
        #region Accessor Methods

        public SmartListPresenter SlPresenter { get; private set; }

        #endregion

        #region Waypoint Methods

        public PriceNoteListPresenter([Core.Sys.NotNull] PriceNoteListModel model) : base(model) {

            SlPresenter = new SmartListPresenter(_model); // allowsSearch: false - 196's presenter has no such option
            _model.EventCloseForm += CloseWindow;

            SlPresenter.InsertKeyEvent += InsertKeyPressed;
        }

        public override void Initialized()
        {
        }

        internal void InsertKeyPressed(object sender, System.EventArgs eventArgs)
        {
            _model.AddButtonClicked();
        }


        #region Exposed Properties

        /// <summary>
        /// Add and remove forward to the model's event, so the presenter keeps no subscribers of
        /// its own and the view reacts to the model's add/edit requests directly.
        /// </summary>
        public event PriceNoteListModel.DelegateAddEditNoteShowDialog EventShowAddEdit
        {
            add { _model.EventShowAddEdit += value; } 
            remove { _model.EventShowAddEdit -= value; }
        }

        #endregion

        #endregion
    }
}
