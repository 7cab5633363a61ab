/*
 * Holds the values of the hand-framed roof tie-in formula for a bound view: a first roof and a
 * second roof, each with its own lengths, its own rafter width and rafter center combos, and its
 * own count. The model exchanges these values with a FormulaHFRT calculator built over the given
 * document. The constructor fills all four combo lists and preselects their first items, then
 * loads the calculator's values over those selections. Widths and lengths are multiplied by 1524
 * on load and divided by 1524 on save. ValidateValues keeps the second roof's fascia length within
 * that roof's length, and CheckForZero guards the name and the first quantity. SaveOffVars writes
 * everything back and then runs Calculate and SetAllVars.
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
	///<summary>This class is the model for the FormulaHFRT UserControl. It contains properties for binding the twoway
	///communication between the UI and the business logic (the storage, the calculator) components. Properties are bound
	///to UI and to the Calculators properties.</summary>
	public class FormulaHandFramedRoofTieInUIModel:BaseFormulaControlModel {
		#region **** Constructors ****
		///<summary>FormulaHandFramedRoofTieInUIModel Constructor</summary>
		///<param name="storage">ABSymbolTree3Doc</param>
		///<param name="outFormulaData">action double, bool</param>
		public FormulaHandFramedRoofTieInUIModel([CanBeNull] ABSymbolTree3Doc storage,[CanBeNull] Action<double, bool> outFormulaData) {
			Storage = storage;
			FormulaHFRT = new FormulaHFRT(storage);
			// The combos must be built and preselected first, so that InitStorage's stored
			// selections replace the first-item defaults rather than being replaced by them.
			UpdateViewComboBoxValues();
			InitStorage();
		}
		#endregion
		#region *** Properties ***
		private ABSymbolTree3Doc _storage;
		private FormulaHFRT _calculator;
		///<summary> Storage Property</summary>
		protected ABSymbolTree3Doc Storage {
			[NotNull]
			get { return _storage; }
			[NotNull]
			set { _storage = value; }
		}
		///<summary> FormulaHFRT Property</summary>
		protected FormulaHFRT FormulaHFRT {
			[NotNull]
			get { return _calculator; }
			[NotNull]
			set { _calculator = value; }
		}
		private double _roofLength;
		private double _rafterLength;
        /// <summary>
        /// This field backs Roof2FasciaLength, which ValidateValues requires to be no greater than
        /// Roof2Length.
        /// </summary>
        private double _roof2Roof2FasciaLength;
		private double _roof2RafterLength;
		private double _roof2Length;
        /// <summary>
        /// This count is saved to the calculator's Count2 in the same way that the base model's
        /// Quantity is saved to Count.
        /// </summary>
        private int _quantity2;
	    private List<XPertItemsSource> _rafterCenterCBSource;
	    private double _rafterCenterCBSelectedValue;
	    private List<XPertItemsSource> _rafterWidthCBSource;
	    private double _rafterWidthCBSelectedValue;
	    /// <summary>
	    /// The second roof keeps its own lists and selected values. They start from the same source
	    /// lists as the first roof, but they are held separately, so the two roofs can select
	    /// different widths and centers.
	    /// </summary>
	    private List<XPertItemsSource> _roof2RafterCentersCBSource;
	    private double _roof2RafterCentersCBSelectedValue;
	    private List<XPertItemsSource> _roof2RafterWidthCBSource;
	    private double _roof2RafterWidthCBSelectedValue;
        ///<summary> RoofLength property</summary>
		public double RoofLength {
			[NotNull]
			get { return _roofLength; }
			[NotNull]
			set {
				_roofLength = value;
				OnChange("RoofLength");
			}
		}
		///<summary> RafterLength property</summary>
		public double RafterLength {
			[NotNull]
			get { return _rafterLength; }
			[NotNull]
			set {
				_rafterLength = value;
				OnChange("RafterLength");
			}
		}
        ///<summary> Roof2FasciaLength property</summary>
		public double Roof2FasciaLength {
			[NotNull]
			get { return _roof2Roof2FasciaLength; }
			[NotNull]
			set {
				_roof2Roof2FasciaLength = value;
				// The notified name is "Roof2FasciaLength", which matches the property, not the
				// backing field's name.
				OnChange("Roof2FasciaLength");
			}
		}
        ///<summary> Roof2RafterLength property</summary>
		public double Roof2RafterLength {
			[NotNull]
			get { return _roof2RafterLength; }
			[NotNull]
			set {
				_roof2RafterLength = value;
				OnChange("Roof2RafterLength");
			}
		}
        ///<summary> Roof2Length property</summary>
		public double Roof2Length {
			[NotNull]
			get { return _roof2Length; }
			[NotNull]
			set {
				_roof2Length = value;
				OnChange("Roof2Length");
			}
		}
        ///<summary> Quantity2 property</summary>
        public int Quantity2 {
			[NotNull]
			get { return _quantity2; }
			[NotNull]
			set {
				_quantity2 = value;
				OnChange("Quantity2");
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
	    ///<summary>Roof2CBRafterWidth property</summary>
		internal List<XPertItemsSource> Roof2RafterWidthCBSource {
			[NotNull]
			get { return _roof2RafterWidthCBSource; }
			[NotNull]
			set {
				_roof2RafterWidthCBSource = value;
				OnChange("Roof2RafterWidthCBSource");
			}
		}
	    ///<summary>Roof2CBRafterWidth property</summary>
		internal double Roof2RafterWidthCBSelectedValue {
			[NotNull]
			get { return _roof2RafterWidthCBSelectedValue; }
			[NotNull]
			set {
				_roof2RafterWidthCBSelectedValue = value;
				OnChange("Roof2RafterWidthCBSelectedValue");
			}
		}
	    ///<summary>Roof2CBRafterCenter property</summary>
		internal List<XPertItemsSource> Roof2RafterCentersCBSource {
			[NotNull]
			get { return _roof2RafterCentersCBSource; }
			[NotNull]
			set {
				_roof2RafterCentersCBSource = value;
				OnChange("Roof2RafterCentersCBSource");
			}
		}
	    ///<summary>Roof2CBRafterCenter property</summary>
		internal double Roof2RafterCentersCBSelectedValue {
			[NotNull]
			get { return _roof2RafterCentersCBSelectedValue; }
			[NotNull]
			set {
				_roof2RafterCentersCBSelectedValue = value;
				OnChange("Roof2RafterCentersCBSelectedValue");
			}
		}
		#endregion
		#region *** Methods ***
		///<summary>InitStorage method</summary>
		private void InitStorage() {
			Name = FormulaHFRT.Alias;
			// Each length and each combo selection is scaled the same way. A stored Roof2Length of
			// 3.0 shows as 4572, and SaveOffVars turns it back into 3.0.
			RoofLength = FormulaHFRT.RoofLength * 1524d;
			Roof2FasciaLength = FormulaHFRT.Roof2FasciaLength * 1524d;
			RafterWidthCBSelectedValue = FormulaHFRT.RafterWidth * 1524d;
			RafterLength = FormulaHFRT.RafterLength * 1524d;
			RafterCenterCBSelectedValue = FormulaHFRT.RafterCenter * 1524d;
			Roof2Length = FormulaHFRT.Roof2Length * 1524d;
			Roof2RafterWidthCBSelectedValue = FormulaHFRT.Roof2RafterWidth * 1524d;
			// Roof2RafterCenter is loaded into Roof2RafterCentersCBSelectedValue, whose name is
			// plural. SaveOffVars reads it back from the same plural-named property.
			Roof2RafterCentersCBSelectedValue = FormulaHFRT.Roof2RafterCenter * 1524d;
			Roof2RafterLength = FormulaHFRT.Roof2RafterLength * 1524d;
			// Both conversions are checked, so a Count or Count2 outside the int range throws
			// OverflowException instead of loading a wrong quantity.
			Quantity = checked((int)FormulaHFRT.Count);
			Quantity2 = checked((int)FormulaHFRT.Count2);
		}

		///<summary>return GetInfoTitle</summary>
		///<returns></returns>
		public override string GetInfoTitle() {
			return RS.FRMLA_HFRT_DESC;
		}
		///<summary>return GetInfoText</summary>
		///<returns></returns>
		public override string GetInfoText() {
			return RS.PROJCALCFORMULA_UI_HFRT_INFO;
		}
        ///<summary>return the result of the formula as a double</summary>
        ///<returns></returns>
		public override double Answer() {
			return FormulaHFRT.Answer;
		}

        ///<summary>ValidateValues method</summary>
        ///<param name="HandleValidate">Action bool</param>
		public override void ValidateValues([CanBeNull] Action<bool> HandleValidate) {
			// With Roof2FasciaLength 6096 and Roof2Length 4572 the comparison is positive, so the
			// message is shown and HandleValidate is never called. When the two lengths are equal,
			// the check passes and the callback gets true.
			if (SysMath.CompareDoubles(Roof2FasciaLength,Roof2Length) > 0) {
				string message = "\n" + RS.PROJCALCFORMULA_UI_HFRT_LENGTH_ERROR;
				if (ShowMessage != null) {
					// When the message closes, its callback returns focus to the form through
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
			// An empty name is replaced with the calculator's default right away, and the name
			// message is still shown and HandleZero is withheld on this pass.
			if (string.IsNullOrEmpty(Name)) {
				message += RS.PROJCALCFORMULA_UI_ERROR_NAME;
				Name = FormulaHFRT.DfltName;
			}	
			// Only Quantity takes part in this check, and it is compared with 0 as a double. The
			// quantity text is added after a line break, so it follows the name message when both
			// apply.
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
			// All ten measurements and both counts are assigned before Calculate, so the
			// calculation sees the full new set of inputs. SetAllVars runs last.
			FormulaHFRT.Alias = Name;
			FormulaHFRT.RoofLength = RoofLength / 1524d;
			FormulaHFRT.RafterWidth = RafterWidthCBSelectedValue / 1524d;
			FormulaHFRT.RafterLength = RafterLength / 1524d;
			FormulaHFRT.RafterCenter = RafterCenterCBSelectedValue / 1524d;
			FormulaHFRT.Roof2Length = Roof2Length / 1524d;
			FormulaHFRT.Roof2FasciaLength = Roof2FasciaLength / 1524d;
			// The second roof's combo selections are divided by 1524 in the same way as the first
			// roof's, which undoes the scaling from InitStorage.
			FormulaHFRT.Roof2RafterWidth = Roof2RafterWidthCBSelectedValue / 1524d;
			FormulaHFRT.Roof2RafterCenter = Roof2RafterCentersCBSelectedValue / 1524d;
			FormulaHFRT.Roof2RafterLength = Roof2RafterLength / 1524d;
			// Quantity feeds Count and Quantity2 feeds Count2. Both are ints here, even though
			// they were loaded through checked conversions.
			FormulaHFRT.Count = Quantity;
			FormulaHFRT.Count2 = Quantity2;
			FormulaHFRT.Calculate();
			FormulaHFRT.SetAllVars();
		}
	    ///<summary>UpdateViewComboBoxValues method</summary>
		private void UpdateViewComboBoxValues() {
			// When a source list is empty, the matching selected value is left as it was, which is
			// 0 on first construction.
			RafterWidthCBSource = XPertItemsSource.NewXpertItemsSource(_rafterWidthList);
			if (RafterWidthCBSource.Count > 0) {
				RafterWidthCBSelectedValue = RafterWidthCBSource[0].Value;
			}
			RafterCenterCBSource = XPertItemsSource.NewXpertItemsSource(_rafterCenterList);
			if (RafterCenterCBSource.Count > 0) {
				RafterCenterCBSelectedValue = RafterCenterCBSource[0].Value;
			}
			// The second roof's lists are made by separate calls on the same width and center
			// lists. Their selections are stored in their own fields, so changing one roof's
			// choice does not change the other's.
			Roof2RafterWidthCBSource = XPertItemsSource.NewXpertItemsSource(_rafterWidthList);
			if (Roof2RafterWidthCBSource.Count > 0) {
				Roof2RafterWidthCBSelectedValue = Roof2RafterWidthCBSource[0].Value;
			}
			Roof2RafterCentersCBSource = XPertItemsSource.NewXpertItemsSource(_rafterCenterList);
			if (Roof2RafterCentersCBSource.Count > 0) {
				Roof2RafterCentersCBSelectedValue = Roof2RafterCentersCBSource[0].Value;
			}
		}
		#endregion 
	}
}
