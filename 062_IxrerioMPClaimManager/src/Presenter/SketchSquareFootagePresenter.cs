/*
 * Backs a dialog that lists each sketch level's name and square footage from the estimate data,
 * lets the user tick levels, and shows the rounded total of the ticked ones. Each row's
 * CheckChanged event triggers a full recount, Reset unticks every row, and OK or Cancel set the
 * dialog result and close.
 */
namespace Ixrerio.MP.ClaimManager.Presenter
{
	using Core.Sys;
	using Ixrerio.MP.ClaimManager.Model;
	using System.Collections.Generic;
	using Ixrerio.Busi.ProjAccum;
	using System.Collections.ObjectModel;
	using RN = Core.Sys;

	public class SketchSquareFootagePresenter : PresenterDialog<SketchSquareFootageModel>
	{
		public SketchSquareFootagePresenter([RN.NotNull]SketchSquareFootageModel model)
			: base(model)
		{
			// Every row starts unticked, and the total is not computed here; it is first set when
			// a row raises CheckChanged.
			List<KeyValuePair<string, double>> keys = FloodFormUtils.GetSketchLevelInfo(this._model.EstimateData);
			foreach(KeyValuePair<string, double> pair in keys)
			{
				AddRow(pair.Key, pair.Value);
			}

			this.OkButtonCommand = new RelayCommand(OkButtonMethod);
			this.CancelBtnCommand = new RelayCommand(CancelBtnMethod);
			this.ResetCommand = new RelayCommand(ResetBtnMethod);
		}

		public override void Initialized()
		{
		}

		[RN.NotNull]
		public RelayCommandBase OkButtonCommand
		{
			get;
			private set;
		}

		[RN.NotNull]
		public RelayCommandBase CancelBtnCommand
		{
			get;
			private set;
		}

		[RN.NotNull]
		public RelayCommandBase ResetCommand
		{
			get;
			private set;
		}

		private void AddRow([RN.CanBeNull]string name, [RN.CanBeNull]double squareFeet)
		{
			SketchSquareFootageItem squareFootageRow = new SketchSquareFootageItem()
			{
				AddBoolean = false,
				Name = name,
				SquareFeet = squareFeet,
			};

			squareFootageRow.CheckChanged += ReCalculateTotal;

			this.SquareFootageItems.Add(squareFootageRow);
		}

		/// <summary>
		/// Sums the footage of ticked rows and rounds it to an int; with rows of 120.4 and 80.3
		/// ticked the sum before rounding is 200.7, and with none ticked the total is 0.
		/// </summary>
		private void ReCalculateTotal()
		{
			double totalSquareFeet = 0.0;
			foreach(SketchSquareFootageItem item in this.SquareFootageItems)
			{
				if(item.AddBoolean)
				{
					totalSquareFeet += item.SquareFeet;
				}
			}

			this.TotalSquareFeet = SysMath.RoundDoubleToInt(totalSquareFeet);
		}

		private void OkButtonMethod()
		{
			this._model.DialogResult = true;
			this.CloseWindow();
		}

		private void CancelBtnMethod()
		{
			this._model.DialogResult = false;
			this.CloseWindow();
		}

		private void ResetBtnMethod()
		{
			// Only the flags are cleared here; the total changes only if clearing a flag makes the
			// item raise CheckChanged.
			foreach(SketchSquareFootageItem item in this.SquareFootageItems)
			{
				item.AddBoolean = false;
			}
		}

		/// <summary>
		/// Sets The data context for the local properies on the  Pr_SketchSquareFootage UI
		/// </summary>
		[RN.NotNull]
		public ObservableCollection<SketchSquareFootageItem> SquareFootageItems
		{
			get
			{
				return this._model.SquareFootageItem;
			}
			set
			{
				this._model.SquareFootageItem = value;
				this.OnChange("SquareFootageItems");
			}
		}

		public int TotalSquareFeet
		{
			get
			{
				return this._model.TotalSquareFeet;
			}
			set
			{
				this._model.TotalSquareFeet = value;
				this.OnChange("TotalSquareFeet");
			}
		}
	}
}
