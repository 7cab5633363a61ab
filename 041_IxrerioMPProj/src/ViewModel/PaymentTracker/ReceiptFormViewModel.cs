using System;
using System.ComponentModel;
using System.IO;
using System.Globalization;
using System.Windows.Controls;

using Core.Interface.ITables;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using RS = Ixrerio.Data.Res.RS;

namespace Ixrerio.MP.Proj.ViewModel.PaymentTracker {
	/// <summary>
	/// Form view model for adding/editing a receipt for a non-busy item.
	/// </summary>
	public class ReceiptFormViewModel : PTViewModelBase {
		#region Data Members

		/// <summary>
		/// Current profile object.
		/// </summary>
		[NotNull] private Ixrerio.Interface.ITables.IXm8State _state;

		//Prevents event triggering when manually building the UI.
		private bool _updating;

		//Whether we're creating a new object.
		private bool _isNew;

		//The non-busy item this receipt applies to.
		[NotNull] private PTItemActDoc _act;

		//The backing receipt object.
		[NotNull] private PTReceiptDoc _receipt;

		//Backing image document.
		//Only valid for NDBs/NDSs.
		private ProjImagesDoc _receiptImages;

		//Callback to run on submit, only valid for NDBs/NDSs.
		private Action<PTReceiptDoc, PTReceiptDoc> _okCallback;

		//The backing date object (so we don't have to re-instantiate the object every time we change the date).
		private XWDateTime _date;

		//The item number value.
		private int _itemNumber;

		//The description value.
		private string _description;

		//The Overage presenter.
		[NotNull] private CalcBoxPresenter _overridePresenter;

		//The Quantity presenter.
		[NotNull] private CalcBoxPresenter _quantityPresenter;

		//The Total before tax presenter.
		[NotNull] private CalcBoxPresenter _totalPriceBeforeTaxPresenter;

		//The tax rate presenter.
		[NotNull] private CalcBoxPresenter _taxRatePresenter;

		//The total after tax presenter.
		[NotNull] private CalcBoxPresenter _totalPriceAfterTaxPresenter;

		//The Image view Model.
		private ImageManager _image;

		//The check number value.
		private String _checkNumber;

		//The replacement cost value.
		private string _totalReplacementCost;

		//The total allowed value.
		private string _totalAllowed;

		//The RC benefits to be paid.
		private string _rcBenefitsToBePaid;

		//The note value.
		[NotNull] private string _notes;

		//Whether this form allows modification of data.
		private bool _readOnly;

		//Copy of the original receipt we're editing, used to avoid changing values if cancel is pressed.
		private PTReceiptDoc _oldReceipt;

		//Whether we are currently updating content values (to prevent bad change events).
		private bool _inResetValues;

		//Whether or not PT Benefits are Within Coverage Limits (transient temp var)
		private bool _ptBenefitsWithinCoverage;
		#endregion

		#region Constructors


		/// <summary>
		/// Default ctor
		/// </summary>
		public ReceiptFormViewModel() {
			OKCommand = new RelayCommand(OnSubmit);
			CancelCommand = new RelayCommand(OnCancel);
			PayMaxCommand = new RelayCommand(OnPayMax);
		}

		private void OnPayMax() {
			OverridePresenter.DoubleVal = OverridePresenter.MaxValue;
		}

		private void OnCancel() {
			OnClose();
		}

		private void OnSubmit() {
			// Nothing is saved when there is no callback. The form only closes.
			if (_okCallback != null) {
				var hadImage = _receipt.HasImage;
				var id = _receipt.ImageID;
				// CommitImage may add, update or remove the library entry, and it rewrites
				// hadImage and id. These are copied back to the receipt before the callback sees
				// it.
				if (Image != null) {
					Image.CommitImage(ref hadImage, ref id);
				}
				_receipt.HasImage = hadImage;
				_receipt.ImageID = id;
				_receipt.Date = _date;
				_okCallback(_receipt, _isNew ? null : _oldReceipt);
			}
			OnClose();
		}
		#endregion

		#region Properties (Commands)

		/// <summary>
		/// String format-able text for the TotalRC label (may be different for finding hit).
		/// </summary>
		[CanBeNull]
		public string TotalRCLabelText {
			get {
				// The per-estimate wording is only used for this profile code under US English.
				if (_state.ProfileCode == "72" && SysLang.IsEnglishUS(CultureInfo.CurrentCulture.Name)) {
					return AddPerEst("Total Replacement Cost:");
				}
				return "Total Replacement Cost:";
			}
		}

		/// <summary>
		/// Takes in a string format, and appends a " {0}" just before the colon to format in the estimate number.
		/// </summary>
		/// <param name="str">String to insert the estimate number into.</param>
		/// <returns>Formatted string.</returns>
		[NotNull]
		public static string AddPerEst([CanBeNull] string str) {
			if (str != null) {
				// The text is inserted before the last colon, or at the end if there is no colon.
				// For example, "Total Replacement Cost:" becomes "Total Replacement Cost
				// <per-estimate text>:".
				var splitPlace = str.LastIndexOf(':');
				if (splitPlace < 0) {
					splitPlace = str.Length;
				}
				return str.Insert(splitPlace, " " + RS.PMT_TRACKER_PER_ESTIMATE);
			} else {
				return string.Empty;
			}
		}

		/// <summary>
		/// Command for ok button.
		/// </summary>
		[NotNull]
		public RelayCommand OKCommand {
			get;
			private set;
		}

		/// <summary>
		/// Command for cancel button.
		/// </summary>
		[NotNull]
		public RelayCommand CancelCommand {
			get;
			private set;
		}

		/// <summary>
		/// Command for pay max button.
		/// </summary>
		[NotNull]
		public RelayCommand PayMaxCommand {
			get;
			private set;
		}

		#endregion

		#region Methods
		/// <summary>
		/// Initializes the view model with the necessary parameters, as well as creating all of the value view models.
		/// </summary>
		/// <param name="state">Current profile.</param>
		/// <param name="num">New item number.</param>
		/// <param name="act">The non-busy item this receipt belongs to.</param>
		/// <param name="maxQty">The maximum quantity the user should be able to enter, currently irrelevant for NDSs.</param>
		/// <param name="readOnly">Whether this form allows editing.</param>
		/// <param name="checkInfo">The Check Number string</param>
		/// <param name="okCallback">Callback to perform on submit, only valid for NDBs/NDSs.</param>
		/// <param name="receiptImages">The project's image library, only relevant for NDBs/NDSs.</param>
		/// <param name="ptBenefitsWithinCoverage">Whether or not pt benefits will show within coverage limits, only relevant for NDBs/NDSs.</param>
		/// <param name="estData">Estimate data used to load and store image attachments.</param>
		/// <param name="receipt">The receipt object to manipulate, if null it is constructed.</param>
		public void Initialize([NotNull] IXm8State state, EstData estData, int num, [NotNull] PTItemActDoc act, double maxQty, bool readOnly,
													 string checkInfo, [NotNull] ProjImagesDoc receiptImages, bool ptBenefitsWithinCoverage, [CanBeNull]Action<PTReceiptDoc, PTReceiptDoc> okCallback, PTReceiptDoc receipt = null) {
			_isNew = false;
			if (receipt == null) {
				// A new receipt takes its default rate from the item, scaled by 100 because the
				// tax box works in percent. For example, an ARCTax of 0.0825 shows as 8.25.
				receipt = new PTReceiptDoc {
					SalesTaxRate = act.ARCTax * 100
				};
				receipt.PTBenefitsWithinCoverage = ptBenefitsWithinCoverage;
				_isNew = true;
			}
			_okCallback = okCallback;
			
			// A new receipt has no overage limit yet. For an existing one the limit starts at the
			// stored user overage and is reset by ResetValues once the receipt is loaded.
			OverridePresenter = new CalcBoxPresenter(new CalcBoxModel {
				MaxValue = _isNew ? Double.PositiveInfinity : receipt.TotalAllowedOverageUserEntered,
				MinValue = 0,
				Format = CalcBoxFormat.Currency,
				NumDecimalPlaces = 2,
				NumDigits = 20,
				ReadOnly = readOnly
			});
			OverridePresenter.ValueChanged += OverridePresenterValueChanged;
			// The upper limit adds back the receipt's own quantity, because maxQty is what remains
			// for the item with this receipt's quantity already counted. For example, with maxQty
			// 3 and an existing Qty of 2, up to 5 can be entered.
			var quantityPresenter = new CalcBoxPresenter(new CalcBoxModel {
				Format = CalcBoxFormat.Number,
				MaxValue = maxQty + (_isNew ? 0.0 : receipt.Qty),
				MinValue = 0,
				NumDecimalPlaces = 2,
				NumDigits = 20,
				ReadOnly = readOnly,
				DoubleVal = _isNew ? 0 : receipt.Qty
			});
			quantityPresenter.SelectAllWhenZero = true;
			QuantityPresenter = quantityPresenter;
			QuantityPresenter.ValueChanged += ReplacedPresenterValueChanged;
			TotalPriceBeforeTaxPresenter = new CalcBoxPresenter(new CalcBoxModel {
				MinValue = 0,
				Format = CalcBoxFormat.Currency,
				NumDecimalPlaces = 2,
				NumDigits = 20,
				ReadOnly = readOnly
			});
			TotalPriceBeforeTaxPresenter.ValueChanged += TotalPriceOfAllItemsPresenterValueChanged;
			TotalPriceAfterTaxPresenter = new CalcBoxPresenter(new CalcBoxModel {
				MinValue = 0,
				Format = CalcBoxFormat.Currency,
				NumDecimalPlaces = 2,
				NumDigits = 20,
				ReadOnly = readOnly
			});
			TotalPriceAfterTaxPresenter.ValueChanged += TotalPriceAfterTaxPresenterValueChanged;
			TaxRatePresenter = new CalcBoxPresenter(new CalcBoxModel {
				MinValue = 0,
				DoubleVal = receipt.SalesTaxRate,
				Format = CalcBoxFormat.Rate,
				NumDecimalPlaces = 2,
				NumDigits = 3,
				ReadOnly = readOnly
			});
			TaxRatePresenter.ValueChanged += TaxRatePresenterValueChanged;

			CheckNumber = checkInfo;
			ItemNumber = num;

			_state = state;
			
			// Setting _updating here makes the handlers wired above ignore the events raised while
			// the presenters are filled.
			_updating = true;
			_act = act;
			//Turns off the quantity presenter's decimal precision when viewing a whole quantity item.
			if (_act.IsWholeQuantity()) {
				QuantityPresenter.NumDecPlaces = 0;
			}

			//Operate on a copy of the object, in case we do a cancel (so receipt isn't modified).
			_receipt = new PTReceiptDoc(receipt);
			_oldReceipt = receipt;
			
			_readOnly = readOnly;
			_receiptImages = receiptImages;
			PTBenefitsWithinCoverage = ptBenefitsWithinCoverage;
			
			Image = new ImageManager(_receiptImages, estData, _receipt.HasImage, _receipt.ImageID);

			// Existing receipts push their stored values into the presenters while _updating is
			// true, so none of the change handlers run and no recalculation overwrites the saved
			// figures. ResetValues is then called once to fill in the derived labels and the
			// overage limit.
			if (!_isNew) {
				//Explicitly set overage first so presenter then constrains the rest of the properties.
				OverridePresenter.DoubleVal = _receipt.TotalAllowedOverageUserEntered;
				TotalPriceAfterTaxPresenter.DoubleVal = _receipt.ReceiptTotal;
				TaxRatePresenter.DoubleVal = _receipt.SalesTaxRate;
				TotalPriceBeforeTaxPresenter.DoubleVal = _receipt.SubTotal;
				Notes = _receipt.Note;
				Description = _receipt.Desc;
				_date = _receipt.Date;
			}
			_updating = false;
			ResetValues();
		}

		/// <summary>
		/// Indicates if the Pay Max option should be enabled.
		/// </summary>
		public bool IsPayMaxEnabled {
			get {
				return _act.GetMaxOverage(_receipt) > 0;
			}
		}
			
		#endregion

		#region Events

		private void TaxRatePresenterValueChanged(object sender, ValueChangedEventArgs e) {
			if (_updating) {
				return;
			}

			_receipt.SalesTaxRate = TaxRatePresenter.DoubleVal;

			CalculatePurchasePriceAfterTax();
			DoGetMaxOverage();
		}
		
		private void TotalPriceAfterTaxPresenterValueChanged(object sender, ValueChangedEventArgs e) {
			if (_updating) {
				return;
			}

			_receipt.ReceiptTotal = TotalPriceAfterTaxPresenter.DoubleVal;
			// The overage limit is set from the RC benefits before the before-tax price and the
			// overage are recalculated, so the later clamp uses the new receipt total.
			OverridePresenter.SetMaxValue(_act.GetRCBenefits(_receipt));
			
			CalculatePurchasePriceBeforeTax();
			DoGetMaxOverage();
		}

		private void TotalPriceOfAllItemsPresenterValueChanged(object sender, ValueChangedEventArgs e) {
			if (_updating) {
				return;
			}

			_receipt.SubTotal = TotalPriceBeforeTaxPresenter.DoubleVal;
			CalculatePurchasePriceAfterTax();
			DoGetMaxOverage();
		}

		private void ReplacedPresenterValueChanged(object sender, ValueChangedEventArgs e) {
			if (_updating) {
				return;
			}

			//Clip the value appropriately.
			if (QuantityPresenter.DoubleVal > QuantityPresenter.MaxValue) {
				QuantityPresenter.DoubleVal = QuantityPresenter.MaxValue;
			} else if (QuantityPresenter.DoubleVal < QuantityPresenter.MinValue) {
				QuantityPresenter.DoubleVal = QuantityPresenter.MinValue;
			}

			var val = QuantityPresenter.DoubleVal;
			_receipt.Qty = val;
			//Update available values.
			DoGetMaxOverage();
			// CanSubmit depends on quantity, so the bindings are told to re-read it. A quantity of
			// zero disables OK.
			OnChange("CanSubmit");
		}

		private void OverridePresenterValueChanged(object sender, ValueChangedEventArgs e) {
			if (_updating) {
				return;
			}

			var model = sender as CalcBoxModel;
			//Clip the value appropriately.
			if (e.DoubleValue > OverridePresenter.MaxValue && model != null) {
				model.DoubleVal = OverridePresenter.MaxValue;
			} else if (e.DoubleValue < OverridePresenter.MinValue && model != null) {
				model.DoubleVal = OverridePresenter.MinValue;
			}

			_receipt.TotalAllowedOverageUserEntered = OverridePresenter.DoubleVal;
			ResetValues();
		}
		#endregion

		#region Internal Methods
		/// <summary>
		/// Recalculates purchase price after taxation if either it or taxation changes.
		/// </summary>
		private void CalculatePurchasePriceAfterTax() {
			var priceBTax = TotalPriceBeforeTaxPresenter.DoubleVal;
			var rate = TaxRatePresenter.DoubleVal;
			// Rate is in percent. For example, 100.00 before tax at 8.25 gives 100 * 1.0825 =
			// 108.25, rounded to 2 places.
			var priceATax = SysMath.Round(priceBTax * ((rate / 100) + 1), 2);
			TotalPriceAfterTaxPresenter.DoubleVal = priceATax;
		}

		/// <summary>
		/// Recalculates purchase price before taxation if either it or taxation changes
		/// </summary>
		private void CalculatePurchasePriceBeforeTax() {
			var priceATax = TotalPriceAfterTaxPresenter.DoubleVal;
			var rate = TaxRatePresenter.DoubleVal;
			// This inverts the after-tax formula. For example, 108.25 / 1.0825 = 100.00. Rounding
			// both ways can leave a one-cent drift between the two boxes.
			var priceBTax = SysMath.Round(priceATax / ((rate / 100) + 1), 2);
			TotalPriceBeforeTaxPresenter.DoubleVal = priceBTax;
		}

		/// <summary>
		/// Calculates the maximum override value available, and updates the max of its presenter.
		/// </summary>
		private void DoGetMaxOverage() {
			// ResetValues assigns the after-tax presenter, and that can raise change events that
			// lead back here. This guard stops the recursion.
			if (_inResetValues) {
				return;
			}

			// When the benefit limits are deactivated, the full maximum overage is always applied.
			// Otherwise the overage is zero unless the user entered a positive amount, and then it
			// is capped at the current maximum. For example, an entry of 50 with a maximum of 30
			// becomes 30.
			var enabled = _state.IsAvailable(AvailableEnum.DEACTIVATE_PT_BENEFIT_LIMITS);
			var max = _act.GetMaxOverage(_receipt);
			var val = enabled ? max : 0;
			//Don't reset the user entered overage if it is still allowed, otherwise set to the maximum allowed value.
			var entered = OverridePresenter.DoubleVal;
			if (!enabled && SysMath.CompareDoubles(entered, 0) > 0) {
				val = Math.Min(entered, max);
			}
			// The overage is written with _updating set so OverridePresenterValueChanged does not
			// fire and call ResetValues a second time.
			_updating = true;
			OverridePresenter.DoubleVal = val;
			_updating = false;
			//Update the data object.
			_receipt.TotalAllowedOverageUserEntered = val;
			OnChange("IsPayMaxEnabled");
			ResetValues();
		}

		/// <summary>
		/// Updates all values not directly controlled by their presenters.
		/// </summary>
		private void ResetValues() {
			_inResetValues = true;

			// The after-tax box is taken from the receipt rather than from the box's own last
			// computed value. ReceiptTotal is only set when the after-tax value is edited
			// directly.
			TotalPriceAfterTaxPresenter.DoubleVal = _receipt.ReceiptTotal;

			ReplacementCost = RecRow.GetCurrencyStr(_act.GetTotalReplacementCost(_receipt));
			TotalAllowed = RecRow.GetCurrencyStr(_act.GetTotalAllowed(_receipt));
			RCBenefitsToBePaid = RecRow.GetCurrencyStr(_act.GetRCBenefits(_receipt));
			
			var val = _act.GetMaxOverage(_receipt);

			OverridePresenter.SetMaxValue(val);
			// The overage box is locked whenever the form is read-only or there is less than one
			// cent of overage available.
			OverridePresenter.ReadOnly = _readOnly || Math.Abs(val) < 0.01;

			_inResetValues = false;
		}
		#endregion

		#region Binding Methods

		/// <summary>
		/// Whether we have valid parameters at present to submit.
		/// </summary>
		public bool CanSubmit {
			get {
				return QuantityPresenter.DoubleVal > 0;
			}
		}

		/// <summary>
		/// Whether we're in edit mode.
		/// </summary>
		public bool ReadOnly {
			get {
				return _readOnly;
			}
		}

		#region Data Properties
		/// <summary>
		/// The date for this receipt.
		/// </summary>
		public DateTime Date {
			get {
				// When no date has been set, a new XWDateTime(true) is created lazily and kept.
				if (_date == null) {
					_date = new XWDateTime(true);
				}
				return _date.Date;
			}
			set {
				_date = new XWDateTime(value, SaveFormat.DateTime);
				_receipt.Date = _date;
				OnChange("Date");
			}
		}

		/// <summary>
		/// This receipt's item number.
		/// </summary>
		public int ItemNumber {
			get {
				return _itemNumber;
			}
			set {
				_itemNumber = value;
				OnChange("ItemNumber");
			}
		}

		/// <summary>
		/// A description of this receipt.
		/// </summary>
		[CanBeNull]
		public string Description {
			get {
				return _description;
			}
			set {
				_description = value;
				_receipt.Desc = value;
				OnChange("Description");
			}
		}

		/// <summary>
		/// The check number/item description scrolling marquee value.
		/// </summary>
		[CanBeNull]
		public string CheckNumber {
			get {
				// A null or empty check number shows as "Unpaid".
				return String.IsNullOrEmpty(_checkNumber) ? "Unpaid" : _checkNumber;
			}
			set {
				_checkNumber = value;
				OnChange("CheckNumber");
			}
		}

		/// <summary>
		/// The form's title depending on new/edit mode.
		/// </summary>
		public string Title {
			get {
				return (_isNew ? "Add" : "Edit") + " Receipt";
			}
		}

		/// <summary>
		/// The total replacement cost value.
		/// </summary>
		[CanBeNull]
		public string ReplacementCost {
			get {
				return _totalReplacementCost;
			}
			set {
				_totalReplacementCost = value;
				OnChange("ReplacementCost");
			}
		}

		/// <summary>
		/// The total value values.
		/// </summary>
		[CanBeNull]
		public string TotalAllowed {
			get {
				return _totalAllowed;
			}
			set {
				_totalAllowed = value;
				OnChange("TotalAllowed");
			}
		}

		/// <summary>
		/// The RC benefits to be paid.
		/// </summary>
		[CanBeNull]
		public string RCBenefitsToBePaid {
			get {
				return _rcBenefitsToBePaid;
			}
			set {
				_rcBenefitsToBePaid = value;
				OnChange("RCBenefitsToBePaid");
			}
		}

		/// <summary>
		/// The note value.
		/// </summary>
		[NotNull]
		public string Notes {
			get {
				return _notes;
			}
			set {
				_notes = value;
				_receipt.Note = value;
				OnChange("Notes");
			}
		}
		#endregion
		#region View Models
		/// <summary>
		/// The view model for the user entered/calculated override value.
		/// </summary>
		[NotNull]
		public CalcBoxPresenter OverridePresenter {
			get {
				return _overridePresenter;
			}
			set {
				_overridePresenter = value;
				OnChange("OverridePresenter");
			}
		}

		/// <summary>
		/// The view model for the replaced quantity value.
		/// </summary>
		[NotNull]
		public CalcBoxPresenter QuantityPresenter {
			get {
				return _quantityPresenter;
			}
			set {
				_quantityPresenter = value;
				OnChange("QuantityPresenter");
			}
		}

		/// <summary>
		/// The view model for the total price before tax.
		/// </summary>
		[NotNull]
		public CalcBoxPresenter TotalPriceBeforeTaxPresenter {
			get {
				return _totalPriceBeforeTaxPresenter;
			}
			set {
				_totalPriceBeforeTaxPresenter = value;
				OnChange("TotalPriceBeforeTaxPresenter");
			}
		}

		/// <summary>
		/// The view model for the sales tax rate.
		/// </summary>
		[NotNull]
		public CalcBoxPresenter TaxRatePresenter {
			get {
				return _taxRatePresenter;
			}
			set {
				_taxRatePresenter = value;
				OnChange("TaxRatePresenter");
			}
		}

		/// <summary>
		/// The view model for the total price after tax.
		/// </summary>
		[NotNull]
		public CalcBoxPresenter TotalPriceAfterTaxPresenter {
			get {
				return _totalPriceAfterTaxPresenter;
			}
			set {
				_totalPriceAfterTaxPresenter = value;
				OnChange("TotalPriceAfterTaxPresenter");
			}
		}

		/// <summary>
		/// The view model for the image attachment.
		/// </summary>
		[CanBeNull]
		public ImageManager Image {
			get {
				return _image;
			}
			set {
				_image = value;
				OnChange("Image");
			}
		}
		#endregion
		#endregion
		#region Properties
		/// <summary>
		/// Whether or not PT Benefits are Within Coverage Limits
		/// </summary>
		public bool PTBenefitsWithinCoverage {
			get {
				return _ptBenefitsWithinCoverage;
			}
			set {
				if (_ptBenefitsWithinCoverage != value) {
					_ptBenefitsWithinCoverage = value;
					OnChange("PTBenefitsWithinCoverage");
				}
			}
		}
		#endregion
		#region Image Methods
		/// <summary>
		/// Occurs when the full view of this receipt image is wanted.
		/// </summary>
		public event Action<byte[], string, Action, Action<byte[]>> ShowFullImage {
			add {
				if (_image != null) {
					_image.ShowImage += value;
				}
			}
			remove {
				if (_image != null) {
					_image.ShowImage -= value;
				}
			}
		}

		/// <summary>
		/// Occurs when the user should be informed of something.
		/// </summary>
		public event Action<string> ShowMessage {
			add {
				if (_image != null) {
					_image.ShowMessage += value;
				}
			}
			remove {
				if (_image != null) {
					_image.ShowMessage -= value;
				}
			}
		}
		#endregion
		#region Clean Up

		/// <summary>
		/// Performs all cleanup of this viewmodel, so it can be garbage collected.
		/// </summary>
		public override void FinalCleanUp() {
			//Event cleanup.
			OverridePresenter.ValueChanged -= OverridePresenterValueChanged;
			TotalPriceAfterTaxPresenter.ValueChanged -= TotalPriceAfterTaxPresenterValueChanged;
			TotalPriceBeforeTaxPresenter.ValueChanged -= TotalPriceOfAllItemsPresenterValueChanged;
			TaxRatePresenter.ValueChanged -= TaxRatePresenterValueChanged;
			QuantityPresenter.ValueChanged -= ReplacedPresenterValueChanged;


			//Model cleanup.
			OverridePresenter.CleanUp();
			TotalPriceAfterTaxPresenter.CleanUp();
			TotalPriceBeforeTaxPresenter.CleanUp();
			TaxRatePresenter.CleanUp();
			QuantityPresenter.CleanUp();

			//Object cleanup.
			OverridePresenter = null;
			TotalPriceAfterTaxPresenter = null;
			TotalPriceBeforeTaxPresenter = null;
			TaxRatePresenter = null;
			QuantityPresenter = null;
			_image = null;
			OKCommand = null;
			CancelCommand = null;
			PayMaxCommand = null;
			_okCallback = null;
		}
		#endregion
	}

	/// <summary>
	/// View model for a projects Receipt image library.
	/// Manages viewing, adding, and editing of receipt images.
	/// </summary>
	public class ImageManager : INotifyPropertyChanged {
		#region Data Members
		private string _name;
		[NotNull]
		private readonly ProjImagesDoc _imageDoc;
		/// <summary>
		/// Temp workspace to determine saving behavior.
		/// </summary>
		private bool _imageChanged;
		private string _path;
		private XWDateTime _date;
		private bool _hasImage;
		private bool _imageLoading;
		private EstData _estData;
		private byte[] _imageData;
		#endregion

		#region Events
		/// <summary>
		/// Occurs when this images full view is desired.
		/// The image data to view, description, remove callback, and rotate callback are passed in.
		/// </summary>
		public event Action<byte[], string, Action, Action<byte[]>> ShowImage;

		/// <summary>
		/// Occurs when the UI should be informed of some message.
		/// </summary>
		public event Action<string> ShowMessage;
		#endregion
		#region Properties
		/// <summary>
		/// Command for button to add an image.
		/// </summary>
		[CanBeNull]
		public RelayCommand AddImageCommand {
			get;
			private set;
		}

		/// <summary>
		/// Command for button to show the user a larger view of the image.
		/// </summary>
		[CanBeNull]
		public RelayCommand ShowFullCommand {
			get;
			private set;
		}
		#endregion
		#region Constructors
		/// <summary>
		/// Constructor, extracts required data from the current receipt and images doc.
		/// </summary>
		/// <param name="images">Library of the project associated images.</param>
		/// <param name="estData">Estimate data used to load and store image attachments.</param>
		/// <param name="hasImage">Whether this image has an associated image.</param>
		/// <param name="id">The ID of the image to look up.</param>
		public ImageManager([NotNull] ProjImagesDoc images, EstData estData, bool hasImage, int id) {
			_estData = estData;
			_hasImage = hasImage;
			AddImageCommand = new RelayCommand(OnAddImage);
			ShowFullCommand = new RelayCommand(OnShowFullImage);
			_imageDoc = images;

			ProjImageDoc doc;
			// When no image has this ID, the manager starts empty, with only the _hasImage flag
			// that was passed in.
			if (images.GetFromID(id, out doc)) {
				_path = doc.Type;
				Name = Path.GetFileNameWithoutExtension(_path);
				if (doc.DateTaken != null) {
					Date = doc.DateTaken.Date;
				}

				var str = doc.GetImageFile(false);
				if (!String.IsNullOrEmpty(str)) {
					ImageLoading = true;
					var data = _estData;
					// The attachment loads asynchronously. The result is marshalled back through
					// the dispatcher before the bound properties are set.
					data.GetAttachment(str, (bytes) => {
						DispatcherManager.BeginInvoke(() => {
							ImageLoading = false;
							ImageData = bytes;
						});
					});
				}
			}
		}
		#endregion

		#region Properties
		/// <summary>
		/// The image name.
		/// </summary>
		[CanBeNull]
		public string Name {
			get {
				return _name;
			}
			set {
				_name = value;
				OnChange("Name");
			}
		}

		/// <summary>
		/// The date the image was taken on.
		/// </summary>
		public DateTime Date {
			get {
				if (_date == null) {
					_date = new XWDateTime(true);
				}
				return _date.Date;
			}
			set {
				_date = new XWDateTime(value, SaveFormat.DateTime);
				OnChange("Date");
			}
		}

		/// <summary>
		/// The text to use on the 'add/edit image' button.
		/// </summary>
		[NotNull]
		public string AddButtonText {
			get {
				return _hasImage ? RS.REPLACE_RECEIPT_IMAGE : "Add Receipt Image";
			}
		}

		/// <summary>
		/// The image data to display.
		/// </summary>
		public byte[] ImageData {
			get {
				return _imageData;
			}
			set {
				_imageData = value;
				OnChange("ImageData");
				OnChange("HasImage");
			}
		}

		/// <summary>
		/// Whether to display an image.
		/// </summary>
		public bool HasImage {
			get {
				return _hasImage;
			}
			private set {
				_hasImage = value;
				OnChange("HasImage");
			}
		}

		/// <summary>
		/// Whether the image is loading.
		/// </summary>
		public bool ImageLoading {
			get {
				return _imageLoading;
			}
			private set {
				_imageLoading = value;
				OnChange("ImageLoading");
			}
		}
		#endregion

		#region Property Changed Event Members
		/// <summary>
		/// Handles passing on property changed events.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
		#endregion

		#region PropertyChanged Wrapper
		/// <summary>
		/// Wrapper for rasising the PropertyChanged events.
		/// </summary>
		/// <param name="prop">Property which changed.</param>
		private void OnChange([NotNull] string prop) {
			var handler = PropertyChanged;
			if (handler != null) {
				handler(this, new PropertyChangedEventArgs(prop));
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Commits this object's image contents to disk (remove/update/add.
		/// </summary>
		/// <param name="hadImage">Whether or not this was previously associated with an image, will be modified to reflect commit output.</param>
		/// <param name="id">The ID of this image to manipulate, will be modified to reflect commit output.</param>
		public void CommitImage(ref bool hadImage, ref int id) {
			ProjImageDoc doc;
			// An existing library entry is updated in place, or removed when the user cleared the
			// image. Its file is rewritten only if a new image was chosen.
			if (hadImage && _imageDoc.GetFromID(id, out doc)) {
				//Has a data object to update
				//	Doing update where nothing changes is more efficient to do than checking to see if the user changed something.
				if (_hasImage) {
					//Update the data object.
					doc.Type = _path;
					doc.DateTaken = _date;
					//Only copy the image if it has changed.
					if (_imageChanged) {
						UpdateImage(doc);
					}
				} else {
					//Remove
					_imageDoc.Remove(id);
					hadImage = false;
				}
			} else if (_imageChanged && _hasImage) { //Only add an image association if a new image was taken.
				var proposedId = _imageDoc.NextAvailID;
				doc = new ProjImageDoc {
					ID = proposedId,
					DateTaken = _date,
					Type = _path
				};
				UpdateImage(doc);
				_imageDoc.Add(doc);
				hadImage = true;
				id = proposedId;
			}
			//Turn off the dirty flag.
			_imageChanged = false;
		}

		/// <summary>
		/// Copies the physical image to disk.
		/// </summary>
		/// <param name="imageDoc">Library object which has information about the save location.</param>
		private void UpdateImage([NotNull] ProjImageDoc imageDoc) {
			_estData.SetAttachment(imageDoc.GetImageFile(true), ImageData);
		}

		/// <summary>
		/// Action taken by user to specify an image to add.
		/// </summary>
		private void OnAddImage() {
			var open = new Microsoft.Win32.OpenFileDialog {
				Multiselect = false
			};
			// The file dialog can change the process working directory, so it is captured here and
			// restored after a selection.
			var oldDir = Environment.CurrentDirectory;
			open.Title = RS.SELECT_RECEIPT_IMAGE;
			var filter = Core.Data.Res.RS.IMAGE_FILES + "(*.JPG)|*.JPG";
			open.Filter = filter;

			var result = open.ShowDialog();
			if (result == true) {
				// The dirty flag is set as soon as a file is chosen, even if loading then fails.
				_imageChanged = true;

				//Defend against process level directory changes.
				Environment.CurrentDirectory = oldDir;

				var filePath = open.FileName;
				if (!String.IsNullOrEmpty(filePath)) {
					var ext = Path.GetExtension(filePath);
					//Test for a good extension before attempting load.
					var isGoodExt = String.Compare(ext, ".jpg", StringComparison.OrdinalIgnoreCase) == 0;

					if (isGoodExt) {
						if (File.Exists(filePath)) {
							using (var fs = new FileStream(filePath, FileMode.Open, FileAccess.Read)) {
								try {
									var photo = new Ixrerio.Busi.PhotoObject();
									string msg;
									// The image is only taken when PhotoObject parses the stream
									// and yields bytes. Any failure shows the loading-error
									// message, and the previous image is kept.
									if (photo.Initialize(fs, out msg) && photo.ImageBytes != null) {

										_path = filePath;
										ImageData = photo.ImageBytes;

										Name = Path.GetFileNameWithoutExtension(_path);
										HasImage = true;
										Date = DateTime.Now;
										OnChange("Date");
										OnChange("AddButtonText");
									} else {
										if (ShowMessage != null) { ShowMessage(RS.PT_ERROR_LOADING_IMAGE); }
									}
								} catch (Exception) {
									if (ShowMessage != null) { ShowMessage(RS.PT_ERROR_LOADING_IMAGE); }
								}
							}
						} else {
							if (ShowMessage != null) { ShowMessage(RS.IXRERIO_FILE_DOES_NOT_EXIST(filePath)); }
						}
					}
				}
			}
		}

		/// <summary>
		/// Triggers the event to show a bigger view of the image.
		/// </summary>
		private void OnShowFullImage() {
			if (ShowImage != null) {
				ShowImage(ImageData, Name + " (" + Date.Date + ")", RemoveCallback, RotateCallback);
			}
		}

		/// <summary>
		/// Action for when the user chooses to remove the image.
		/// </summary>
		private void RemoveCallback() {
			// Removal only clears the flag. ImageData is kept, and CommitImage then deletes the
			// library entry.
			HasImage = false;
			OnChange("AddButtonText");
		}

		/// <summary>
		/// Action for when the user chooses to rotate the image in the full view.
		/// </summary>
		/// <param name="image">New image bytes.</param>
		private void RotateCallback(byte[] image) {
			ImageData = image;
			_imageChanged = true;
		}
		#endregion
	}
}
