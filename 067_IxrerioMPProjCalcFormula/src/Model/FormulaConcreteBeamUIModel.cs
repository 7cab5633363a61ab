/*
 * Loads a FormulaCB record into bindable view properties and writes it back. The constructor
 * creates the CalcBoxModel with its limits, wraps the storage in a FormulaCB, and then calls
 * InitStorage. InitStorage copies the name, the length calc box, Width, Height and Quantity,
 * multiplying the lengths by VarSpace. SaveOffVars divides by VarSpace, stores the values and
 * recalculates, and Answer reads the result of that calculation.
 */
namespace Ixrerio.MP.ProjCalcFormula.Model { 
	using System;
	using Ixrerio.Data.ProjCalcFormula;
	using Ixrerio.Data.Res;
	using Core.MP.Model;
	using Core.Sys; 

	#region FormulaConcreteBeamUIModel
	public class FormulaConcreteBeamUIModel : BaseFormulaControlModel {				
		#region private, internal field
		/// <summary>
		/// Scale between stored and shown values: InitStorage multiplies by it and SaveOffVars
		/// divides by it, so a stored Length of 2 shows as 3048 and is saved back as 2.
		/// </summary>
		private const double VarSpace = 1524d;

		private double _height;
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
		
		
		protected FormulaCB FormulaCB {
			[NotNull] get;
			[NotNull] set;
		}
				
		public double Height{
			[NotNull] get { return _height; }
			[NotNull] set { 
				_height = value; 
				OnChange("Height"); 
			}
		}
		
		#endregion
		
		#region ctor
		public FormulaConcreteBeamUIModel(
			[CanBeNull] ABSymbolTree3Doc storage,
			[CanBeNull] Action<double, bool> outFormulaData
		) {
			// Created before InitStorage, which writes DoubleVal and Text into it; the limits are
			// scaled by VarSpace so they are in the same units as DoubleVal.
			CalcBoxModel = new CalcBoxModel {
				Format = CalcBoxFormat.F0104,
				MinValue = FormulaCB.MIN_LEN * VarSpace,
				MaxValue = FormulaCB.MAX_LEN * VarSpace
			};
			Storage = storage;
			FormulaCB= new FormulaCB(storage);
			InitStorage();
		}
		#endregion // ctor
		
		#region InitStorage
		private void InitStorage() {
			Name = FormulaCB.Alias;
			
			CalcBoxModel.DoubleVal = FormulaCB.Length * VarSpace;
			CalcBoxModel.Text = FormulaCB.LengthCalc;
			Width = FormulaCB.Width * VarSpace;
			Height = FormulaCB.Height * VarSpace;
			// checked makes a stored count outside the int range throw OverflowException instead
			// of wrapping.
			Quantity = checked((int)FormulaCB.Count);
		}
		#endregion // InitStorage

		#region update temp aka view
		#region Methods
		public override double Answer() {
			return FormulaCB.Answer;
		}
		
		public override void ValidateValues([CanBeNull] Action<bool> HandleValidate) {
			if (HandleValidate != null) {
				HandleValidate(true);
			}	
		}
		
		public override void CheckForZero([CanBeNull] Action<bool> HandleZero) {
			string msg = "";
			// An empty name is reported but is also replaced by the default name, so the next call
			// passes the name check.
			if (string.IsNullOrEmpty(Name)) {
				msg += RS.PROJCALCFORMULA_UI_ERROR_NAME;
				Name = FormulaCB.DfltName;
			}
			if (SysMath.CompareDoubles(Quantity, 0) == 0) {
				msg += "\n" + RS.PROJCALCFORMULA_UI_ERROR_ZERO_IN_QUANTITY;
			}
			// Any message blocks HandleZero; the dialog's callback only returns focus to the view.
			if (msg.Length > 0) {
				if (ShowMessage != null) {
					ShowMessage(false, msg, (result, messageBoxModel) => SetFocus());
				}								
			} else {
				if(HandleZero!= null) {
					HandleZero(true);
				}
			}
		}
		
		public override void SaveOffVars() {
			FormulaCB.Alias = Name;
			FormulaCB.Length = CalcBoxModel.DoubleVal / VarSpace;
			FormulaCB.LengthCalc = CalcBoxModel.Text;
			FormulaCB.Width = Width / VarSpace;
			FormulaCB.Height= Height / VarSpace;
			FormulaCB.Count = Quantity;
			// Runs only after every input has been written, so Answer reflects the values just
			// saved.
			FormulaCB.Calculate(); // считаем значения
			FormulaCB.SetAllVars();
		}
		#endregion
		#endregion // update temp aka view

		#region Nested
		#endregion // Nested
	} // class
	#endregion // FormulaConcreteBeamUIModel

} // namespace
