/*
 * Loads a FormulaDK record into a view and writes it back. The constructor sets up the
 * CalcBoxModel before InitStorage fills it, along with Name, Thick and Waste. The area in the calc
 * box passes through unscaled, while Thick and Waste are multiplied by VarSpace on load and
 * divided by it on save. SaveOffVars stores the edited values and recalculates, and Answer returns
 * the result of that calculation.
 */
namespace Ixrerio.MP.ProjCalcFormula.Model { 
	using System;
	using Ixrerio.Data.ProjCalcFormula;
	using Ixrerio.Data.Res;
	using Core.MP.Model;
	using Core.Sys; 

	#region FormulaDeckUIModel
	public class FormulaDeckUIModel : BaseFormulaControlModel {				
		#region private, internal field
		private const double VarSpace = 1524d;

		private double _thick;
		private double _waste;
		#endregion
			
		#region parameter		
		internal CalcBoxModel CalcBoxModel {
			[NotNull] get;
			[NotNull] set;
		}
		
		protected ABSymbolTree3Doc Storage {
			[NotNull] get;
			[NotNull] set;
		}
		
		
		protected FormulaDK FormulaDK {
			[NotNull] get;
			[NotNull] set;
		}
		
		public double Thick{
			[NotNull] get { return _thick; }
			[NotNull] set { 
				_thick = value; 
				OnChange("Thick"); 
			}
		}
		
		public double Waste{
			[NotNull] get { return _waste; }
			[NotNull] set { 
				_waste = value; 
				OnChange("Waste"); 
			}
		}
		#endregion
		
		#region ctor
		public FormulaDeckUIModel(
			[CanBeNull] ABSymbolTree3Doc storage,
			[CanBeNull] Action<double, bool> outFormulaData
		) {
			// Limits are left unscaled to match SQFeet, which is copied into DoubleVal without
			// VarSpace.
			CalcBoxModel = new CalcBoxModel {
				Format = CalcBoxFormat.F0104,
				MinValue = FormulaDK.MIN_SQFT,
				MaxValue = FormulaDK.MAX_SQFT
			};
			Storage = storage;
			FormulaDK= new FormulaDK(storage);
			InitStorage();
		}

		#region InitStorage
		private void InitStorage() {
			Name = FormulaDK.Alias;
			
			CalcBoxModel.DoubleVal = FormulaDK.SQFeet;
			CalcBoxModel.Text = FormulaDK.SQFeetCalc;
			// A stored Thick of 0.5 shows here as 762, and SaveOffVars turns it back into 0.5.
			Thick = FormulaDK.Thick * VarSpace;
			Waste = FormulaDK.Waste * VarSpace;
		}
		#endregion // InitStorage
		#endregion // ctor

		#region update temp aka view
		#region Methods
		public override double Answer() {
			return FormulaDK.Answer;
		}
		
		/// <summary>
		/// No field is checked here; when a callback is given, it always receives true.
		/// </summary>
		public override void ValidateValues([CanBeNull] Action<bool> HandleValidate) {
			if (HandleValidate != null) {
				HandleValidate(true);
			}	
		}
		
		/// <summary>
		/// Only the name is checked. An empty name is replaced by DfltName and reported, and in
		/// that case HandleZero is not called.
		/// </summary>
		public override void CheckForZero([CanBeNull] Action<bool> HandleZero) {
			string msg = "";
			if (string.IsNullOrEmpty(Name)) {
				msg += RS.PROJCALCFORMULA_UI_ERROR_NAME;
				Name = FormulaDK.DfltName;
			}
			if (msg.Length > 0) {
				if (ShowMessage != null) {
					ShowMessage(false, msg, (result, messageBoxModel) => SetFocus());
				}								
			} else {
				if(HandleZero != null) {
					HandleZero(true);
				}
			}
		}
		
		public override void SaveOffVars() {
			FormulaDK.Alias = Name;
			FormulaDK.SQFeet = CalcBoxModel.DoubleVal;
			FormulaDK.SQFeetCalc = CalcBoxModel.Text;
			FormulaDK.Thick = Thick / VarSpace;
			FormulaDK.Waste = Waste / VarSpace;
			FormulaDK.Calculate(); // считаем значения
			FormulaDK.SetAllVars();
		}
		#endregion
		#endregion // update temp aka view
		
		#region Nested
		#endregion // Nested
	} // class
	#endregion // FormulaDeckUIModel
} // namespace
