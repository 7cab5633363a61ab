/*
 * Presents one purchase order item in an editing dialog, exposing its quantity, unit, description,
 * SKU, price and comment for binding. Each setter writes straight into the model and raises a
 * change notice, so edits reach the model as they are typed. OK calls the model's Save and closes
 * with a true result. Cancel closes with a false result and never calls Save.
 */
using Core.Data;
using Core.Sys.Windows;
using System.Windows.Input;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.Print.Model;

namespace Ixrerio.MP.Print.Presenter
{
    public class SFPurchaseOrderItemEditPresenter : Core.Sys.PresenterDialog<SFPurchaseOrderItemEditModel>
    {
        /// <summary>
        /// The setter writes to _model before OnChange, so the model holds the value by the time
        /// listeners hear of it; Cancel does not roll these writes back.
        /// </summary>
        public double Quantity
        {
            get { return _model.Quantity; }
            set
            {
                _model.Quantity = value;
                OnChange(() => Quantity);
            }
        }

        public string Unit
        {
            get { return _model.Unit; }
            set
            {
                _model.Unit = value;
                OnChange(() => Unit);
            }
        }

        public string Description
        {
            get { return _model.Description; }
            set
            {
                _model.Description = value;
                OnChange(() => Description);
            }
        }

        public string SkuNumber
        {
            get { return _model.SkuNumber; }
            set
            {
                _model.SkuNumber = value;
                OnChange(() => SkuNumber);
            }
        }

        public double Price
        {
            get { return _model.Price; }
            set
            {
                _model.Price = value;
                OnChange(() => Price);
            }
        }

        public string Comment
        {
            get { return _model.Comment; }
            set
            {
                _model.Comment = value;
                OnChange(() => Comment);
            }
        }

        public ICommand OkCommand { get; private set; }

        public ICommand CancelCommand { get; private set; }

        public SFPurchaseOrderItemEditPresenter(SFPurchaseOrderItemEditModel model)
            : base(model)
        {
            // Both commands run their handler with no can-execute check, so they are always
            // enabled.
            OkCommand = new RelayCommand(OnOkCommand);
            CancelCommand = new RelayCommand(OnCancelCommand);
        }

        private void OnOkCommand()
        {
            Save();
        }

        private void OnCancelCommand()
        {
            Cancel();
        }

        public override void Initialized()
        {
        }

        /// <summary>
        /// The model is saved before the dialog closes with true, so a caller that acts on a true
        /// result sees the saved values.
        /// </summary>
        public void Save()
        {
            _model.Save();
            Close(true);
        }

        public void Cancel()
        {
            Close(false);
        }

        /// <summary>
        /// DialogResult is set before CloseWindow so the result is already in place when the window
        /// closes.
        /// </summary>
        void Close(bool? dialogResult)
        {
            DialogResult = dialogResult;
            CloseWindow();
        }
    }
}
