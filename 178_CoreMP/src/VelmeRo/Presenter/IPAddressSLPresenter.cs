/*
 * Presents an editable list of IP address and port rows through a SmartListPresenter built on the
 * same model, whose toolbar button events are routed to handlers here. Add and Edit do not change
 * the list themselves; they raise ShowIPAddressDialog with the model's ExistingIPs and an edit
 * flag so a subscriber can open the entry dialog. Delete removes the selected rows from ListData
 * directly. OK marks the model accepted and writes it to the INI file before closing, while Cancel
 * clears DialogAccepted and CloseCommand just closes, neither writing anything.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.MP.VelmeRo.Model;
using Core.Sys;
using Core.Data;

#endregion

namespace Core.MP.VelmeRo.Presenter
{
    public class IPAddressSLPresenter : PresenterDialog<IPAddressSLModel>
    {
        #region Delegate Fields
        public delegate void ShowIPAddressDialogDelegate(List<string> ExistingIPs, Boolean edit);

        #endregion

        #region Events        
        public event ShowIPAddressDialogDelegate ShowIPAddressDialog;        
        #endregion

        public IPAddressSLPresenter([NotNull] IPAddressSLModel model)
            : base(model)
        {            
            SLPresenter = new SmartListPresenter(model, false);
            SLPresenter.AddButtonClick += AddButtonClick;
            SLPresenter.EditButtonClick += EditButtonClick;
            SLPresenter.DeleteButtonClick += DeleteButtonClick;
            SLPresenter.CancelButtonClick += SLPresenterCancelButtonClick;
            SLPresenter.OkButtonClick += SLPresenterOKButtonClick;           
            CloseCommand = new RelayCommand(new Action(CloseWindow));
        }

        [NotNull]
        public ObservableCollection<SmartListRow> ListData
        {
            get { return _model.ListData;}
        }

        private ICommand _Close;

        [CanBeNull]
        public ICommand CloseCommand
        {
            get
            {
                return _Close;
            }
            [CanBeNull]
            private set
            {
                _Close = value;
            }
        }

        private SmartListPresenter _SLPresenter;

        [CanBeNull]
        public SmartListPresenter SLPresenter
        {
            get
            {
                return _SLPresenter;
            }
            [CanBeNull]
            private set
            {
                _SLPresenter = value;
            }
        }

       [NotNull]
       public List<Core.Data.SmartListRow> GetSelectedRows
       {
           get { return _model.GetSelectedRows(); }
       }

        public void SLPresenterCancelButtonClick([CanBeNull] object sender, [CanBeNull] EventArgs e)
        {
            _model.DialogAccepted = false;
            CloseWindow();
        }

        public void SLPresenterOKButtonClick([CanBeNull] object sender, [CanBeNull] EventArgs e)
        {
            _model.DialogAccepted = true;
            _model.WriteToINI(); 
            CloseWindow();
        }
        
        /// <summary>
        /// Like Edit, Add goes on only when GetIPAddressesEditItem finds exactly one selected row;
        /// with none or several it returns before raising the event.
        /// </summary>
        private void AddButtonClick([CanBeNull] object sender, [CanBeNull] EventArgs e)
        {
            IPAddressSLRow row = GetIPAddressesEditItem();
            if (row == null)
            {
                return;
            }

            if (ShowIPAddressDialog != null)
            {
                // edit is false here and true in EditButtonClick; both pass the same ExistingIPs
                // list, and with no subscriber nothing happens.
                ShowIPAddressDialog(_model.ExistingIPs, false);
            }
        }


        private void EditButtonClick([CanBeNull] object sender, [CanBeNull] EventArgs e)
        {
            IPAddressSLRow row = GetIPAddressesEditItem();
           
            if (row == null)
            {
                return;
            }

            if (ShowIPAddressDialog != null)
            {
                ShowIPAddressDialog(_model.ExistingIPs, true);
            }
        }

        private void DeleteButtonClick([CanBeNull] object sender, [CanBeNull] EventArgs e)
        {
            // Rows are removed one by one from ListData as they are read from the list
            // GetSelectedRows returns; null entries are passed over.
            List<SmartListRow> selectedRows = GetSelectedRows;
            for (int i = 0, n = selectedRows.Count; i < n; ++i)
            {
                SmartListRow row = selectedRows[i];
                if (row != null)
                {
                    _model.ListData.Remove(row);
                }
            }
        }

        [CanBeNull]
        public IPAddressSLRow GetIPAddressesEditItem()
        {
            // Returns null unless the selection holds exactly one row. The row is cast to
            // IPAddressSLRow, so a row of another type throws rather than returning null, and the
            // result is a new row copied from its Address and Port, so changes to it leave the
            // listed row as it was.
            List<SmartListRow> item = GetSelectedRows;

            if (item.Count != 1)
            {
                return null;
            }
                    
            var original = (IPAddressSLRow)item[0];
            if (original == null)
            {
                return null;
            }

            var dataToEdit = new IPAddressSLRow(original.Address, original.Port);
            return dataToEdit;            
        }

        public override void Initialized()
        {
        }
    }
}
