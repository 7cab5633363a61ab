/*
 * Exposes a labor burden dialog's model to its view, passing each property read and write through
 * to the model and raising change notifications. Choosing a burden makes the model refill its tax
 * table before the view is told of the change.
 */
using System.Collections.Generic;

using Core.Data;
using Ixrerio.Busi;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.MP.EWD.Model.ParameterInfo;
using Core.Sys;
using System.Windows.Input;
using Ixrerio.MP.Proj.Model;

namespace Ixrerio.MP.EWD.Presenter.ParameterInfo
{
	public class LaborBurdensPresenter: PresenterDialog<LaborBurdensModel>
	{
		#region Public fields

		//Commands
		public ICommand CloseCommand { get; private set; }
		public ICommand ItemCountCommand { get; private set; }
		public ICommand PrintListCommand { get; private set; }
		public ICommand PrintPreviewCommand { get; private set; }
		public ICommand SendToExcelCommand { get; private set; }

		#endregion

		#region presenter logic
		public LaborBurdensPresenter(LaborBurdensModel model): base(model)
		{
			//commands
			CloseCommand = new RelayCommand(CloseWindow);
		}


		public bool HasBurdens
		{
			get
			{
				return _model.HasBurdens;
			}
		}

		public List<Burden> TradeSpecificBurdens
		{
			get
			{
				return _model.TradeSpecificBurdens;
			}
			set
			{
				_model.TradeSpecificBurdens = value;
				OnChange("TradeSpecificBurdens");
			}
		}

		public List<LBTax> TaxBurdens
		{
			get
			{
				return _model.TaxBurdens;
			}
			private set
			{
				_model.TaxBurdens = value;
				OnChange("TaxBurdens");
			}
		} 

		public Burden SelectedBurden
		{
			get
			{
				return _model.SelectedBurden;
			}
			set
			{
				_model.SelectedBurden = value;
				// The table is refilled before the change is announced, so listeners reacting to
				// SelectedBurden see model data for the new selection.
				_model.FillLBTaxTable();
				OnChange("SelectedBurden");
			}
		}


		public override void Initialized()
		{
			// An empty property name, under the usual change-notification convention, asks bound
			// views to re-read every property once the dialog is ready.
			OnChange(string.Empty);
		}
		#endregion


	}
}
