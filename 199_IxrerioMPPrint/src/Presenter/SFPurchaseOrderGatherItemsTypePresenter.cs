/*
 * Runs a small dialog where the user picks a component type for gathering purchase order items.
 * The change command receives the type's name as a string and parses it into the model's enum. OK
 * and Cancel close the window with a dialog result of true or false for the caller to read.
 */
namespace Ixrerio.MP.Print.Presenter
{
	using System;
	using System.Windows.Input;
	using Core.Sys.Windows;
	using Ixrerio.MP.Print.Model;


	public class SFPurchaseOrderGatherItemsTypePresenter : Core.Sys.PresenterDialog<SFPurchaseOrderGatherItemsTypeModel>
	{
		public SFPurchaseOrderGatherItemsTypeModel.ComponentType SelectedComponentType
		{
			get { return _model.SelectedComponentType; }
			set { _model.SelectedComponentType = value; }
		}

		public ICommand ChangeComponentTypeCommand { get; private set; }
		public ICommand OkCommand { get; private set; }
		public ICommand CancelCommand { get; private set; }

		public SFPurchaseOrderGatherItemsTypePresenter(SFPurchaseOrderGatherItemsTypeModel model) : base(model)
		{
			ChangeComponentTypeCommand = new RelayCommand<string>(OnChangeComponentTypeCommand);
			OkCommand = new RelayCommand(OnOkCommand);
			CancelCommand = new RelayCommand(OnCancelCommand);
		}

		private void OnChangeComponentTypeCommand(string componentType)
		{
			SFPurchaseOrderGatherItemsTypeModel.ComponentType changeToType;
			// A name that doesn't parse leaves the current selection unchanged.
			if (Enum.TryParse(componentType, out changeToType))
			{
				SelectedComponentType = changeToType;
			}
		}

		private void OnOkCommand()
		{
			this.Save();
		}

		private void OnCancelCommand()
		{
			this.Cancel();
		}


		public override void Initialized()
		{
		}

		public void Save()
		{
			this.Close(true);
		}

		public void Cancel()
		{
			this.Close(false);
		}

		private void Close(bool? dialogResult)
		{
			// The result is set before the window closes so it is already in place when the close
			// is handled.
			this.DialogResult = dialogResult;
			CloseWindow();
		}
	}
}
