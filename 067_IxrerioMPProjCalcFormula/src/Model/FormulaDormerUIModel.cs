/*
 * Edits a FormulaDRM record through bindable lengths and five combo boxes of preset sizes. The
 * constructor first fills each combo from a preset array and selects its first entry. InitStorage
 * then overwrites every selection and length with the stored values, scaled by VarSpace.
 * ValidateValues enforces the relations between the header, fascia, ridge, rafter and wall values,
 * and CheckForZero requires a name and a non-zero quantity. SaveOffVars divides everything by
 * VarSpace, stores it in FormulaDRM and recalculates the result that Answer returns.
 */
namespace Ixrerio.MP.ProjCalcFormula.Model { 
	using System;
	using System.Collections.Generic;
	using Ixrerio.Data.ProjCalcFormula;
	using Ixrerio.Data.Res;
	using Core.MP.Model;
	using Core.Sys;
	
	public class FormulaDormerUIModel : BaseFormulaControlModel {				
		#region private, internal field
		/// <summary>
		/// Scale between stored and shown values; ValidateValues also uses it as the margin the
		/// header must leave inside the wall width.
		/// </summary>
		private const double VarSpace = 1524d;

		private double _ridgeLength;
		private double _rafterLength;
		private double _fasciaLength;
		private double _headerWidth;
		private double _wallWidth;
		private double _wallHeight;

		/// <summary>
		/// Each combo pairs an item list with a numeric selected Value; InitStorage sets that value
		/// without checking that the list contains it.
		/// </summary>
		private List<XPertItemsSource> _rafterCenterCbSource;
		private double _rafterCenterCbSelectedValue;

		private List<XPertItemsSource> _rafterWidthCBSource;
		private double _rafterWidthCBSelectedValue;

		private List<XPertItemsSource> _headerWidthCBSource;
		private double _headerWidthCBSelectedValue;
		
		private List<XPertItemsSource> _studWidthCBSource;
		private double _studWidthCBSelectedValue;
		
		private List<XPertItemsSource> _studCentersCBSource;
		private double _studCentersCBSelectedValue;

		#endregion
		
		#region parameter
		protected ABSymbolTree3Doc Storage {
			[NotNull] get;
			[NotNull] set;
		}		
		
		protected FormulaDRM FormulaDRM {
			[NotNull] get;
			[NotNull] set;
		}
		
		public double RidgeLength {
			[NotNull] get { return _ridgeLength; }
			[NotNull] set { 
				_ridgeLength = value; 
				OnChange("RidgeLength"); 
			}
		}
		
		public double RafterLength {
			[NotNull] get { return _rafterLength; }
			[NotNull] set { 
				_rafterLength = value; 
				OnChange("RafterLength"); 
			}
		}
		
		public double FasciaLength {
			[NotNull] get { return _fasciaLength; }
			[NotNull] set { 
				_fasciaLength = value; 
				OnChange("FasciaLength"); 
			}
		}
		
		/// <summary>
		/// Saved as FormulaDRM.HeaderLength, while HeaderWidthCBSelectedValue is saved as
		/// FormulaDRM.HeaderWidth.
		/// </summary>
		public double HeaderWidth {
			[NotNull] get { return _headerWidth; }
			[NotNull] set { 
				_headerWidth = value; 
				OnChange("HeaderWidth"); 
			}
		}
		
		public double WallWidth {
			[NotNull] get { return _wallWidth; }
			[NotNull] set { 
				_wallWidth = value; 
				OnChange("WallWidth"); 
			}
		}
		
		public double WallHeight {
			[NotNull] get { return _wallHeight; }
			[NotNull] set { 
				_wallHeight = value; 
				OnChange("Thickness2"); 
			}
		}
		
		internal List<XPertItemsSource> RafterCenterCBSource {
			[NotNull] get { return _rafterCenterCbSource; }
			[NotNull] set {
				_rafterCenterCbSource = value;
				OnChange("RafterCenterCBSource");
			}
		}		

		internal double RafterCenterCBSelectedValue {
			[NotNull] get { return _rafterCenterCbSelectedValue; }
			[NotNull] set { 
				_rafterCenterCbSelectedValue = value; 
				OnChange("RafterCenterCBSelectedValue");
			}
		}

		internal List<XPertItemsSource> RafterWidthCBSource {
			[NotNull] get { return _rafterWidthCBSource; }
			[NotNull] set {
				_rafterWidthCBSource = value;
				OnChange("RafterWidthCBSource");
			}
		}
		
		internal double RafterWidthCBSelectedValue {
			[NotNull] get { return _rafterWidthCBSelectedValue; } 
			[NotNull] set {  
				_rafterWidthCBSelectedValue = value;
				OnChange("RafterWidthCBSelectedValue");
			}
		}

		internal List<XPertItemsSource> HeaderWidthCBSource {
			[NotNull] get { return _headerWidthCBSource; }
			[NotNull] set { _headerWidthCBSource = value;
				OnChange("HeaderWidthCBSource");
			}
		}
		
		internal double HeaderWidthCBSelectedValue {
			[NotNull] get { return _headerWidthCBSelectedValue; }
			[NotNull] set { _headerWidthCBSelectedValue = value;
				OnChange("HeaderWidthCBSelectedValue");
			}
		}
		
		internal List<XPertItemsSource> StudWidthCBSource {
			[NotNull] get { return _studWidthCBSource; }
			[NotNull] set { _studWidthCBSource = value;
				OnChange("StudWidthCBSource");
			}
		}
		
		internal double StudWidthCBSelectedValue {
			[NotNull] get { return _studWidthCBSelectedValue; }
			[NotNull] set { _studWidthCBSelectedValue = value;
				OnChange("StudWidthCBSelectedValue");
			}
		}
			
		internal List<XPertItemsSource> StudCentersCBSource {
			[NotNull] get { return _studCentersCBSource; }
			[NotNull] set {
				_studCentersCBSource = value;
				OnChange("StudCentersCBSource");
			}
		}	
		
		internal double StudCentersCBSelectedValue {
			[NotNull] get { return _studCentersCBSelectedValue; }
			[NotNull] set { 
				_studCentersCBSelectedValue = value;
				OnChange("StudCentersCBSelectedValue");
			}
		}
		
		#endregion // parameter
		
		#region ctor
		public FormulaDormerUIModel(
				[CanBeNull] ABSymbolTree3Doc storage,
				[CanBeNull] Action<double, bool> outFormulaData
		) {
			Storage = storage;
			FormulaDRM= new FormulaDRM(storage);

			// If this ran after InitStorage, each combo would show its first preset instead of the
			// stored choice.
			UpdateViewComboBoxValues();
			InitStorage();
		}
		
		#region InitStorage
		private void InitStorage() {
			Name = FormulaDRM.Alias;
			
			RidgeLength = FormulaDRM.RidgeLength * VarSpace;
			FasciaLength = FormulaDRM.FasciaLength * VarSpace;
			RafterWidthCBSelectedValue = FormulaDRM.RafterWidth * VarSpace;
			RafterLength = FormulaDRM.RafterLength * VarSpace;
			RafterCenterCBSelectedValue = FormulaDRM.RafterCenter * VarSpace;
			WallWidth = FormulaDRM.WallWidth * VarSpace;
			WallHeight = FormulaDRM.WallHeight * VarSpace;
			StudWidthCBSelectedValue = FormulaDRM.StudWidth * VarSpace;
			StudCentersCBSelectedValue = FormulaDRM.StudCenter * VarSpace;
			HeaderWidth = FormulaDRM.HeaderLength * VarSpace;
			HeaderWidthCBSelectedValue = FormulaDRM.HeaderWidth * VarSpace;
			// checked makes a stored count outside the int range throw OverflowException.
			Quantity = checked((int)FormulaDRM.Count);
		}
		#endregion // InitStorage
		#endregion // ctor

		#region update temp aka view
		#region Methods
		public override double Answer() {
			return FormulaDRM.Answer;
		}
		
		/// <summary>
		/// The checks run in a fixed order and stop at the first failure: the message is shown and
		/// HandleValidate is not called, so it receives true only when every rule passes.
		/// </summary>
		public override void ValidateValues([CanBeNull] Action<bool> HandleValidate) {
			// The header combo value and the header length must be both zero or both set; a combo
			// value of 0 with a length of 3048 fails, and so does a combo value with a length of
			// 0.
			if (SysMath.CompareDoubles(HeaderWidthCBSelectedValue, 0) == 0) {
				if (SysMath.CompareDoubles(HeaderWidth, 0) > 0) {
					string text = "\n" + RS.PROJCALCFORMULA_UI_DRM_MISSING_LENGTH_WIDTH;				
					if (ShowMessage != null) {	
						ShowMessage(false, text, (result, messageBoxModel) => SetFocus());	
					}
					return;
				}
			} else if (SysMath.CompareDoubles(HeaderWidth, 0) == 0) {
				string text = "\n" + RS.PROJCALCFORMULA_UI_DRM_MISSING_LENGTH_WIDTH;				
				if (ShowMessage != null) {
					ShowMessage(false, text, (result, messageBoxModel) => SetFocus());
				}
				return;
			}

			// The fascia may equal the ridge but must not be longer.
			if (SysMath.CompareDoubles(FasciaLength, RidgeLength) > 0) {
				string text = "\n" + RS.PROJCALCFORMULA_UI_DRM_LONG_FASCIA;				
				if (ShowMessage != null) {
					ShowMessage(false, text, (result, messageBoxModel) => SetFocus());
				}
				return;
			}
			
			// The rafter must be at least half the wall width: with a WallWidth of 6096, any
			// RafterLength under 3048 fails.
			if (SysMath.CompareDoubles(RafterLength, WallWidth / 2) < 0) {
				string text = "\n" + RS.PROJCALCFORMULA_UI_DRM_SHORT_RAFTER;				
				if (ShowMessage != null) {
					ShowMessage(false, text, (result, messageBoxModel) => SetFocus());
				}
				return;
			}
			
			// The header must leave at least VarSpace of the wall. With a WallWidth of 6096 the
			// limit is 4572, so a HeaderWidth of 5000 is clamped to 4572 and reported; this call
			// still fails, and only the next call can pass this rule.
			if (SysMath.CompareDoubles(HeaderWidth, WallWidth - VarSpace) > 0) {
				string text = "\n" + RS.PROJCALCFORMULA_UI_DRM_LONG_HEADER;
				HeaderWidth = (WallWidth - VarSpace);
				if (ShowMessage != null) {
					ShowMessage(false, text, (result, messageBoxModel) => SetFocus());
				}
				return;
			}

			if (HandleValidate != null) {
				HandleValidate(true);
			}
		}
		
		public override void CheckForZero([CanBeNull] Action<bool> HandleZero) {
			string msg = "";
			// Both problems are gathered into one message, and the empty name is replaced by
			// DfltName even though this check fails.
			if (string.IsNullOrEmpty(Name)) {
				msg += RS.PROJCALCFORMULA_UI_ERROR_NAME;
				Name = FormulaDRM.DfltName;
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
			FormulaDRM.Alias = Name;
			FormulaDRM.RidgeLength = RidgeLength / VarSpace;
			FormulaDRM.FasciaLength = FasciaLength / VarSpace;
			// Combo selections are scaled like the typed lengths, so a selected 2286 is stored as
			// 1.5.
			FormulaDRM.RafterWidth= RafterWidthCBSelectedValue / VarSpace;
			FormulaDRM.RafterLength = RafterLength / VarSpace;
			FormulaDRM.RafterCenter = RafterCenterCBSelectedValue / VarSpace;
			FormulaDRM.WallWidth = WallWidth / VarSpace;
			FormulaDRM.WallHeight= WallHeight / VarSpace;			
			FormulaDRM.StudWidth = StudWidthCBSelectedValue / VarSpace;
			FormulaDRM.StudCenter = StudCentersCBSelectedValue / VarSpace;
			FormulaDRM.HeaderLength = HeaderWidth / VarSpace;
			FormulaDRM.HeaderWidth = HeaderWidthCBSelectedValue / VarSpace;			
			FormulaDRM.Count = Quantity;
			
			// All inputs, including Count, are written before Calculate so the result reflects
			// this edit; SetAllVars comes after it.
			FormulaDRM.Calculate(); // считаем значения
			FormulaDRM.SetAllVars();
		}
		#endregion
		#endregion // update temp aka view
		
		#region XML Handling
		/// <summary>
		/// Each combo gets a fresh list copied from a preset array, and when that list has entries
		/// its first Value is selected; an empty array leaves the selection unchanged.
		/// </summary>
		private void UpdateViewComboBoxValues() {		
			RafterWidthCBSource = XPertItemsSource.NewXpertItemsSource(_rafterWidthList); // rafter width
			if (RafterWidthCBSource.Count > 0) {
				RafterWidthCBSelectedValue = RafterWidthCBSource[0].Value;
			}
			RafterCenterCBSource = XPertItemsSource.NewXpertItemsSource(_rafterCenterList); // rafter center
			if (RafterCenterCBSource.Count > 0) {
				RafterCenterCBSelectedValue = RafterCenterCBSource[0].Value;
			}
			// Header width shares the rafter width presets, and stud centers below share the
			// rafter center presets. Each combo still gets its own list, but the items in it are
			// the same objects.
			HeaderWidthCBSource = XPertItemsSource.NewXpertItemsSource(_rafterWidthList); // header width
			if (HeaderWidthCBSource.Count > 0) {
				HeaderWidthCBSelectedValue = HeaderWidthCBSource[0].Value;
			}
			StudWidthCBSource = XPertItemsSource.NewXpertItemsSource(_studWidth4List); // stud width
			if (StudWidthCBSource.Count > 0) {
				StudWidthCBSelectedValue = StudWidthCBSource[0].Value;
			}
			StudCentersCBSource = XPertItemsSource.NewXpertItemsSource(_rafterCenterList); // rafter center
			if (StudCentersCBSource.Count > 0) {
				StudCentersCBSelectedValue = StudCentersCBSource[0].Value;
			}

		}
		#endregion // XML Handling
	} // class
} // namespace
