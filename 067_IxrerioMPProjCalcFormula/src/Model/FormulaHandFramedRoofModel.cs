/*
 * Holds the hand-framed roof formula's editable values for a bound view and moves them to and from
 * a FormulaHFR calculator built over the given document. Rafter width and rafter center are picked
 * from combo lists, and the model keeps each list and its selected value as separate properties.
 * The constructor first fills the lists and preselects their first items, then loads the
 * calculator's stored values over those selections, scaling each length by 1524. CheckForZero
 * guards the name and the quantity. SaveOffVars divides the values back down, writes them with the
 * quantity into the calculator, and runs Calculate and then SetAllVars.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.MP;
using Core.Sys;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.Res;
using Core.MP.Model;

namespace Ixrerio.MP.ProjCalcFormula.Model {
	///<summary>This class is the model for the FormulaHFR UserControl. It contains properties for binding the twoway
	///communication between the UI and the business logic (the storage, the calculator) components. Properties are bound
	///to UI and to the Calculators properties.</summary>
	public class FormulaHandFramedRoofModel:BaseFormulaControlModel {
		#region **** Constructors ****
		///<summary>FormulaHandFramedRoofModel Constructor</summary>
		///<param name="storage">ABSymbolTree3Doc</param>
		///<param name="outFormulaData">action double, bool</param>
		public FormulaHandFramedRoofModel([CanBeNull] ABSymbolTree3Doc storage,[CanBeNull] Action<double, bool> outFormulaData) {
			Storage = storage;
			FormulaHFR = new FormulaHFR(storage);
			// The order matters. UpdateViewComboBoxValues preselects the first item of each list,
			// and InitStorage then overwrites those selections with the calculator's values, so
			// the stored values win over the defaults.
			UpdateViewComboBoxValues();
			InitStorage();
		}
		#endregion
		#region *** Properties ***
		private ABSymbolTree3Doc _storage;
		private FormulaHFR _calculator;
		///<summary> Storage Property</summary>
		protected ABSymbolTree3Doc Storage {
			[NotNull]
			get { return _storage; }
			[NotNull]
			set { _storage = value; }
		}
		///<summary> FormulaHFR Property</summary>
		protected FormulaHFR FormulaHFR {
			[NotNull]
			get { return _calculator; }
			[NotNull]
			set { _calculator = value; }
		}
		private double _roofLength;
		private double _rafterLength;
	    /// <summary>
	    /// The selected value, not an index, is what gets scaled and saved. The list only supplies
	    /// the choices shown.
	    /// </summary>
	    private List<XPertItemsSource> _rafterCenterCBSource;
	    private double _rafterCenterCBSelectedValue;
	    private List<XPertItemsSource> _rafterWidthCBSource;
	    private double _rafterWidthCBSelectedValue;
        ///<summary>RoofLength property</summary>
		public double RoofLength {
			[NotNull]
			get { return _roofLength; }
			[NotNull]
			set {
				_roofLength = value;
				OnChange("RoofLength");
			}
		}
		///<summary>RafterLength property</summary>
		public double RafterLength {
			[NotNull]
			get { return _rafterLength; }
			[NotNull]
			set {
				_rafterLength = value;
				OnChange("RafterLength");
			}
		}
	    ///<summary>CBRafterCenter property</summary>
		internal List<XPertItemsSource> RafterCenterCBSource {
			[NotNull]
			get { return _rafterCenterCBSource; }
			[NotNull]
			set {
				_rafterCenterCBSource = value;
				OnChange("RafterCenterCBSource");
			}
		}
	    ///<summary>CBRafterCenter property</summary>
		internal double RafterCenterCBSelectedValue {
			[NotNull]
			get { return _rafterCenterCBSelectedValue; }
			[NotNull]
			set {
				_rafterCenterCBSelectedValue = value;
				OnChange("RafterCenterCBSelectedValue");
			}
		}
	    ///<summary>CBRafterWidth property</summary>
		internal List<XPertItemsSource> RafterWidthCBSource {
			[NotNull]
			get { return _rafterWidthCBSource; }
			[NotNull]
			set {
				_rafterWidthCBSource = value;
				OnChange("RafterWidthCBSource");
			}
		}
	    ///<summary>CBRafterWidth property</summary>
		internal double RafterWidthCBSelectedValue {
			[NotNull]
			get { return _rafterWidthCBSelectedValue; }
			[NotNull]
			set {
				_rafterWidthCBSelectedValue = value;
				OnChange("RafterWidthCBSelectedValue");
			}
		}
		#endregion
		#region *** Methods ***
		///<summary>InitStorage method</summary>
		private void InitStorage() {
			Name = FormulaHFR.Alias;
			RoofLength = FormulaHFR.RoofLength * 1524d;
			// The combo selections go through the same 1524 scaling as the lengths, so a stored
			// 0.25 becomes 381 here and SaveOffVars turns 381 back into 0.25.
			RafterWidthCBSelectedValue = FormulaHFR.RafterWidth * 1524d;
			RafterLength = FormulaHFR.RafterLength * 1524d;
			RafterCenterCBSelectedValue = FormulaHFR.RafterCenter * 1524d;
			// Because the conversion is checked, a Count that does not fit in an int throws
			// OverflowException instead of silently becoming a wrong Quantity.
			Quantity = checked((int)FormulaHFR.Count);
		}

		///<summary>return GetInfoTitle</summary>
		///<returns></returns>
		public override string GetInfoTitle() {
			return RS.FRMLA_HFR_DESC;
		}
		///<summary>return GetInfoText</summary>
		///<returns></returns>
		public override string GetInfoText() {
			return RS.PROJCALCFORMULA_UI_HFR_INFO;
		}
        ///<summary>return the result of the formula as a double</summary>
        ///<returns></returns>
		public override double Answer() {
			return FormulaHFR.Answer;
		}

        ///<summary>ValidateValues method</summary>
        ///<param name="HandleValidate">Action bool</param>
		public override void ValidateValues([CanBeNull] Action<bool> HandleValidate) {
			// This formula has no rule that compares fields, so the method reports success
			// whenever a callback is given.
			if (HandleValidate != null) {
                HandleValidate.Invoke(true);
            }
		}
        ///<summary>CheckForZero method</summary>
        ///<param name="HandleZero">Action bool</param>
		public override void CheckForZero([CanBeNull] Action<bool> HandleZero) {
			string message = "";
			if (string.IsNullOrEmpty(Name)) {
				message += RS.PROJCALCFORMULA_UI_ERROR_NAME;
				Name = FormulaHFR.DfltName;
			}	
			// Quantity is compared with 0 as a double. If the name is empty and the quantity is 0,
			// the message is the name text, a line break, then the quantity text, and HandleZero
			// is not called.
			if (SysMath.CompareDoubles(Quantity,0) == 0) {
				message += "\n" + RS.PROJCALCFORMULA_UI_ERROR_ZERO_IN_QUANTITY;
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
			FormulaHFR.Alias = Name;
			FormulaHFR.RoofLength = RoofLength / 1524d;
			// Only the selected values are saved, never the lists. Dividing by 1524 undoes the
			// scaling applied in InitStorage.
			FormulaHFR.RafterWidth = RafterWidthCBSelectedValue / 1524d;
			FormulaHFR.RafterLength = RafterLength / 1524d;
			FormulaHFR.RafterCenter = RafterCenterCBSelectedValue / 1524d;
			FormulaHFR.Count = Quantity;
			FormulaHFR.Calculate();
			FormulaHFR.SetAllVars();
		}
	    ///<summary>UpdateViewComboBoxValues method</summary>
		private void UpdateViewComboBoxValues() {
			// Each list is rebuilt from the shared _rafterWidthList or _rafterCenterList. When a
			// list comes back empty, its selected value keeps what it held before, which is 0 on
			// first construction.
			RafterWidthCBSource = XPertItemsSource.NewXpertItemsSource(_rafterWidthList);
			if (RafterWidthCBSource.Count > 0) {
				RafterWidthCBSelectedValue = RafterWidthCBSource[0].Value;
			}
			RafterCenterCBSource = XPertItemsSource.NewXpertItemsSource(_rafterCenterList);
			if (RafterCenterCBSource.Count > 0) {
				RafterCenterCBSelectedValue = RafterCenterCBSource[0].Value;
			}
		}
		#endregion 
	}
}
