/*
 * Drives a dialog for entering one IP address and port, checked against a list of addresses
 * already in use. The setters clean input before storing it on the model: spaces are removed from
 * the address, and non-digits are removed from the port. OK accepts and closes unless a changed
 * address is already in the model's ExistingIPs; Cancel closes with DialogResult false.
 */
#region

using Core.Data.Res;
using Core.MP.ViewModel;
using Core.MP.VelmeRo.Model;
using Core.Sys;
using System;
using System.Windows.Controls;
using Core.Sys.ButtonControllers;

#endregion

namespace Core.MP.VelmeRo.Presenter
{
    public class IPAddressPresenter : PresenterDialog<IPAddressModel>
    {
        #region Constructors

        public IPAddressPresenter([NotNull] IPAddressModel model)
            : base(model)
        {
            ButtonList.ButtonList.Add(new ButtonController(true, RS.OK, OKClick));
            ButtonList.ButtonList.Add(new ButtonController(true, RS.CANCEL, CancelClick));
            ButtonList.ListOrientation = Orientation.Horizontal;
        }

        #endregion

        #region Properties

        [NotNull]
        public string AddressLabel
        {
            get
            {
                return RS.ADDRESS + ":";
            }
        }

        [NotNull]
        public string PortLabel
        {
            get
            {
                return RS.PORT + ":";
            }
        }

        [NotNull]
        public string Address
        {
            get
            {
                return _model.Address;
            }
            [NotNull]
            set
            {
                // The first value ever assigned is kept as InitialIP, before spaces are stripped,
                // and OKClick compares against it to tell an untouched address from an edited one.
                if (_model.InitialIP == null)
                {
                    _model.InitialIP = value;
                }
                _model.Address = value.Replace(" ", String.Empty);
                OnChange("Address");
            }
        }

        [NotNull]
        public string Port
        {
            get
            {
                return _model.Port;
            }
            [NotNull]
            set
            {                
                // Each non-digit becomes a space in every place it occurs, and all spaces are then
                // removed, so "80a8 0" ends as "8080".
                for (int i = 0; i < value.Length; i++)
                {
                    if (!Char.IsDigit(value[i]))
                    {
                        value = value.Replace(value[i], ' ');
                    }
                }

                _model.Port = value.Replace(" ", String.Empty);
                OnChange("Port");
            }
        }

        [NotNull]
        public ButtonListModel ButtonList
        {
            get
            {
                return _model.ButtonList;
            }
            [NotNull]
            set
            {
                _model.ButtonList = value;
                OnChange("ButtonList");
            }
        }

        #endregion

        #region Methods

        public override void Initialized()
        {
        }

        public void OKClick()
        {
            // An address equal to InitialIP skips the duplicate check, so confirming an unchanged
            // address never raises the duplicate warning; a changed one found in ExistingIPs shows
            // a warning and leaves the dialog open.
            if (Address != _model.InitialIP)
            {
                if (_model.ExistingIPs != null && _model.ExistingIPs.Contains(Address))
                {
                    SendWarning(RS.IP_ALREADY_EXISTS);
                    return;
                }
            }
            DialogResult = true;
            CloseWindow();
        }

        public void CancelClick()
        {
            DialogResult = false;
            CloseWindow();
        }

         #endregion            
    }
}
