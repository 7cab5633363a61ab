/*
 * Hosts the type-of-loss smart list. A SmartListPresenter wraps the model, and its button and
 * Insert key events are routed to the model's handlers. The model's request to show the add/edit
 * dialog is relayed through AddEditTypeOfLoss. The model's CloseForm event unhooks the smart list
 * handlers before closing the window.
 */
using System.Windows.Threading;
using Core.MP.Presenter;
using Core.Sys;
using Ixrerio.MP.CovLoss.Model;

namespace Ixrerio.MP.CovLoss.Presenter
{
    public class TypeOfLossSLPresenter : PresenterDialog<TypeOfLossSLModel>
    {
        public TypeOfLossSLModel.DelegateAddEditTypeOfLossShowDialog AddEditTypeOfLoss;

        public SmartListPresenter SmartListPresenter { get; private set; }

        public string Title
        {
            get { return _model.Title; }
            set { _model.Title = value; }
        }

        public TypeOfLossSLPresenter([NotNull] TypeOfLossSLModel model)
            : base(model)
        {
            SmartListPresenter = new SmartListPresenter(_model, false);

            _model.CloseForm += CloseForm;

            // The field is read each time the model raises the event, so AddEditTypeOfLoss can be
            // assigned after construction; while it is null the request is dropped.
            _model.EventShowAddEdit += addEditModel =>
            {
                TypeOfLossSLModel.DelegateAddEditTypeOfLossShowDialog action = AddEditTypeOfLoss;
                if (action != null)
                    action(addEditModel);
            };

            InitList();
        }

        public override void Initialized()
        {
            
        }
        
        private void InitList()
        {
            // The Insert key and the Add button share AddButtonClicked.
            SmartListPresenter.InsertKeyEvent += _model.AddButtonClicked;
            SmartListPresenter.AddButtonClick += _model.AddButtonClicked;
            SmartListPresenter.OkButtonClick += _model.OkButtonPressed;
            SmartListPresenter.EditButtonClick += _model.EditButtonClicked;
            SmartListPresenter.CancelButtonClick += _model.CancelClicked;
            SmartListPresenter.DeleteButtonClick += _model.DeleteSelectedTypeOfLoss;
        }

        /// <summary>
        /// Removing the handlers first releases the smart list's references to the model before the
        /// window closes.
        /// </summary>
        private void CloseForm()
        {
            SmartListPresenter.InsertKeyEvent -= _model.AddButtonClicked;
            SmartListPresenter.AddButtonClick -= _model.AddButtonClicked;
            SmartListPresenter.OkButtonClick -= _model.OkButtonPressed;
            SmartListPresenter.EditButtonClick -= _model.EditButtonClicked;
            SmartListPresenter.CancelButtonClick -= _model.CancelClicked;
            SmartListPresenter.DeleteButtonClick -= _model.DeleteSelectedTypeOfLoss;

            CloseWindow();
        }

        /// <summary>
        /// Its signature fits an EventHandler, so it can be attached to the add/edit window's
        /// closing event; the model does the work.
        /// </summary>
        public void AddEditClosing(object obj, System.EventArgs e)
        {
            _model.AddEditClosing();
        }
    }
}
