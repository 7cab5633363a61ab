/*
 * Holds the gambrel roof formula's editable values for a bound view and moves them to and from a
 * FormulaGAMB calculator built over the given document. The constructor loads the calculator's
 * values into the properties, scaling each width and length up by 1524, and every setter passes
 * its property name to OnChange. CheckForZero and ValidateValues report problems through
 * ShowMessage, and they invoke their callback with true only when the values pass. SaveOffVars
 * scales the lengths back down, copies every value into the calculator and then runs Calculate and
 * SetAllVars; Answer reads the calculator's result.
 */
using System;
using Core.MP;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.ProjCalcFormula.Model {
	///<summary>This class is the model for the FormulaGambrel UserControl. It contains properties for binding the twoway
	///communication between the UI and the business logic (the storage, the calculator) components. Properties are bound
	///to UI and to the Calculators properties.</summary>
	public class FormulaGambrelModel:BaseFormulaControlModel {
		#region **** Constructors ****
		///<summary>FormulaGambrelModel Constructor</summary>
		///<param name="storage">ABSymbolTree3Doc</param>
		///<param name="outFormulaData">Action double, bool</param>
		public FormulaGambrelModel([CanBeNull] ABSymbolTree3Doc storage,[CanBeNull] Action<double,bool> outFormulaData) {
			Storage = storage;
			// The calculator must exist before InitStorage runs, because InitStorage reads every
			// starting value from it.
			FormulaGAMB = new FormulaGAMB(storage);
			InitStorage();
		}
		#endregion
		#region *** Properties ***
		private ABSymbolTree3Doc _storage;
		private FormulaGAMB _calculator;
		///<summary>Storage Property</summary>
		protected ABSymbolTree3Doc Storage {
			[NotNull]
			get { return _storage; }
			[NotNull]
			set { _storage = value; }
		}
		///<summary>FormulaGAMB Property</summary>
		protected FormulaGAMB FormulaGAMB {
			[NotNull]
			get { return _calculator; }
			[NotNull]
			set { _calculator = value; }
		}

		///<summary>properties</summary>
		private double _roofLength;
		private double _lowerRoofWidth;
		private double _upperRoofWidth;
		private double _bundles;
		private double _waste;

		///<summary>properties</summary>
		public double RoofLength {
			[NotNull]
			get { return _roofLength; }
			[NotNull]
			set {
				// The string must equal the property's own name, so renaming the property means
				// changing this string too; each setter below follows the same rule.
				_roofLength = value;
				OnChange("RoofLength");
			}
		}

		///<summary>properties</summary>
		public double LowerRoofWidth {
			[NotNull]
			get { return _lowerRoofWidth; }
			[NotNull]
			set {
				_lowerRoofWidth = value;
				OnChange("LowerRoofWidth");
			}
		}

		///<summary>properties</summary>
		public double UpperRoofWidth {
			[NotNull]
			get { return _upperRoofWidth; }
			[NotNull]
			set {
				_upperRoofWidth = value;
				OnChange("UpperRoofWidth");
			}
		}

		///<summary>properties</summary>
		public double Bundles {
			[NotNull]
			get { return _bundles; }
			[NotNull]
			set {
				_bundles = value;
				OnChange("Bundles");
			}
		}

		///<summary>properties</summary>
		public double Waste {
			[NotNull]
			get { return _waste; }
			[NotNull]
			set {
				_waste = value;
				OnChange("Waste");
			}
		}
		#endregion
		#region *** Methods ***
		///<summary>InitStorage method</summary>
		private void InitStorage() {
			Name = FormulaGAMB.Alias;
			// Widths and lengths are held here multiplied by 1524, and SaveOffVars divides by the
			// same factor, so a stored 2.0 shows as 3048 and saves back as 2.0. Bundles and Waste
			// are copied unscaled.
			LowerRoofWidth = FormulaGAMB.LowerRoofWidth * 1524d;
			UpperRoofWidth = FormulaGAMB.UpperRoofWidth * 1524d;
			RoofLength = FormulaGAMB.RoofLength * 1524d;
			Bundles = FormulaGAMB.Bundle;
			Waste = FormulaGAMB.Waste;
		}

        ///<summary>return the result of the formula as a double</summary>
        ///<returns></returns>
		public override double Answer(){
			// Nothing is recomputed here, so the value reflects the calculator's current state;
			// SaveOffVars is the method that runs Calculate.
			return FormulaGAMB.Answer;
		}

        ///<summary>ValidateValues method</summary>
        ///<param name="HandleValidate">Action bool</param>
		public override void ValidateValues([CanBeNull] Action<bool> HandleValidate) {
			// With LowerRoofWidth 3048 and UpperRoofWidth 4572 the comparison is positive, so a
			// message is shown and HandleValidate is not called at all, with neither true nor
			// false. Equal widths pass.
			if (SysMath.CompareDoubles(UpperRoofWidth,LowerRoofWidth) > 0) {
				string message = "\n" + RS.PROJCALCFORMULA_UI_GAMB_ROOF_WIDTH;
				if (ShowMessage != null) {
					// When the message closes, the callback returns focus to the form through
					// SetFocus.
					ShowMessage.Invoke(false,message,(result,messageBoxModel) => SetFocus.Invoke());
				}
			} else {
				if (HandleValidate != null) {
					HandleValidate.Invoke(true);
				} 
			}
		}
        ///<summary>CheckForZero method</summary>
        ///<param name="HandleZero">Action bool</param>
		public override void CheckForZero([CanBeNull] Action<bool> HandleZero) {
			string message = "";
			// An empty name adds the name message and also resets Name to the calculator's
			// default, so the view shows the default even though HandleZero is withheld on this
			// call.
			if (string.IsNullOrEmpty(Name)) {
				message += RS.PROJCALCFORMULA_UI_ERROR_NAME;
				Name = FormulaGAMB.DfltName;
			}	
			if (message.Length > 0) {
				if (ShowMessage != null) {
					ShowMessage.Invoke(false,message,(result,messageBoxModel) => SetFocus.Invoke());
				}
			} else {
				if (HandleZero != null) {
					HandleZero.Invoke(true);
				} 
			}
		}
        ///<summary>SaveOffVars method</summary>
		public override void SaveOffVars() {
			// Every input is written before Calculate so that it works on the new values.
			// SetAllVars runs after Calculate.
			FormulaGAMB.Alias = Name;
			FormulaGAMB.LowerRoofWidth = LowerRoofWidth / 1524d;
			FormulaGAMB.UpperRoofWidth = UpperRoofWidth / 1524d;
			FormulaGAMB.RoofLength = RoofLength / 1524d;
			FormulaGAMB.Bundle = Bundles;
			FormulaGAMB.Waste = Waste;
			FormulaGAMB.Calculate();
			FormulaGAMB.SetAllVars();
		}
		#endregion 
	}
}
