/*
 * A WinForms user control that shows and edits the year built, total square footage, manufacturer
 * and configuration of a manufactured home. Initialize stores the data and writer objects, and
 * LoadData must follow it because every load, save and validate step reads through them. LoadData
 * copies stored answers into the controls and wires the change handlers on its first call.
 * SaveData writes the control values back, and ValidatePage checks the stored values and returns
 * every error it finds. Two flags tie these together: _onLoad keeps loading from marking the
 * estimate changed, and _firstTime keeps error icons hidden until the first save unless the
 * results page has been seen.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Resources;
using Core.Data;
using Core.Sys;
using XVRes = Ixrerio.Data.XVRes.XVRS;

namespace XV.UI.ManufacturedHome {
	/// <summary>
	/// Summary description for GeneralInformationSection.
	/// </summary>
	public class GeneralInformationSection : System.Windows.Forms.UserControl {
		/// <summary>
		/// The MAX_SW_SF is the maximum size in square feet of a single wide trailer.
		/// </summary>
		private const int MAX_SW_SF  = 1500;
		/// <summary>
		/// The MIN_DW_SF is the minimum size in square feet of a double wide trailer.
		/// </summary>
		private const int MIN_DW_SF  = 1000;
		/// <summary>
		/// The MAX_DW_SF is the maximum size in square feet of a double wide trailer.
		/// </summary>
		private const int MAX_DW_SF  = 3000;
		/// <summary>
		/// The MIN_TW_SF is the minimum size in square feet of a triple wide trailer.
		/// </summary>
		private const int MIN_TW_SF  = 2000;

		/// <summary>
		/// Raised by HandleGeneralInformationSectionGotFocus whenever one of the four input
		/// controls gets focus. The control subscribes to its own event in WireUpEvents so it can
		/// report itself as the focused section.
		/// </summary>
		public event EventHandler GeneralInformationSectionGotFocus;
		/// <summary>
		/// True from Initialize until the first SaveData. While it is true and the results page has
		/// not been seen, the change handlers and ValidatePage leave error icons off.
		/// </summary>
		private bool            _firstTime;
		private bool            _initialized;
		/// <summary>
		/// Lets the pre-1850 warning appear once per edit. The year handler sets it again after
		/// each user change.
		/// </summary>
		private bool            _showYearWarning;
		private Label           _lblYearBuilt;
		private Label           _lblYearBuiltExample;
		private Label           _lblSF;
		private Label           _tbSFCalculation;
		private Label           _lblManufacturer;
		private Label           _lblConfiguration;
		private ComboBox        _cbConfiguration;
		private Core.UI.Card    _card;
		public ErrorProvider _errorProvider;
		/// <summary>
		/// True only while LoadData runs, so the value-changed events raised by filling the
		/// controls do not call SetChanged.
		/// </summary>
		private bool            _onLoad;
		private XVDataMH      _pXVData;
		private XVWriterMH    _pXVWrit;
		private Core.UI.AsymSpinner2 _spinnerYearBuilt;
		private ComboBox        _cmbManufacturer;
		private TextBox         _tbManufacturerOther;
		/// <summary>
		/// Stays -1 until LoadManufacturer finds a question tagged "O".
		/// </summary>
		private int             _manufacturerOtherIndex = -1;
		protected Label         _lblSFNotIncluding;
		private Core.UI.Extended.CalcBox _calcBoxSF;
		private System.ComponentModel.IContainer components;
		public GeneralInformationSection() {
			// This call is required by the Windows.Forms Designer.
			this.SetStyle(ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			InitializeComponent();

			Core.UI.LanguageReplacer.Replace(this);
		}

		/// <summary>
		/// Resets the per-estimate flags and clears the square-foot box. It also attaches the focus
		/// handlers, which are attached again on each call.
		/// </summary>
		public void Initialize(XVDataMH xvData, XVWriterMH xvWrit) {
			_pXVWrit = xvWrit;
			_firstTime = true;
			_showYearWarning = true;
			_initialized = false;
			_pXVData = xvData;
			_calcBoxSF.Text = "";
			SetMaxYear();
			_spinnerYearBuilt.GotFocus += new EventHandler(_spinnerYearBuilt_GotFocus);
			_calcBoxSF.GotFocus += new EventHandler(_calcBoxSF_GotFocus);
			_cmbManufacturer.GotFocus += new EventHandler(_cmbManufacturer_GotFocus);
			_cbConfiguration.GotFocus += new EventHandler(_cbConfiguration_GotFocus);
			_errorProvider.SetIconAlignment(_spinnerYearBuilt, ErrorIconAlignment.MiddleLeft);
			_errorProvider.SetIconAlignment(_calcBoxSF, ErrorIconAlignment.MiddleLeft);
			_errorProvider.SetIconAlignment(_cbConfiguration, ErrorIconAlignment.MiddleLeft);
			this.SetStyle(ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
		}
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this._lblYearBuilt = new System.Windows.Forms.Label();
            this._lblYearBuiltExample = new System.Windows.Forms.Label();
            this._lblSF = new System.Windows.Forms.Label();
            this._tbSFCalculation = new System.Windows.Forms.Label();
            this._lblManufacturer = new System.Windows.Forms.Label();
            this._lblConfiguration = new System.Windows.Forms.Label();
            this._cbConfiguration = new System.Windows.Forms.ComboBox();
            this._card = new Core.UI.Card();
            this._calcBoxSF = new Core.UI.Extended.CalcBox();
            this._lblSFNotIncluding = new System.Windows.Forms.Label();
            this._tbManufacturerOther = new System.Windows.Forms.TextBox();
            this._cmbManufacturer = new System.Windows.Forms.ComboBox();
            this._spinnerYearBuilt = new Core.UI.AsymSpinner2();
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._card.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // _lblYearBuilt
            // 
            this._lblYearBuilt.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblYearBuilt.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblYearBuilt.Location = new System.Drawing.Point(12, 32);
            this._lblYearBuilt.Name = "_lblYearBuilt";
            this._lblYearBuilt.Size = new System.Drawing.Size(148, 16);
            this._lblYearBuilt.TabIndex = 0;
            this._lblYearBuilt.Text = "Year Built:";
            // 
            // _lblYearBuiltExample
            // 
            this._lblYearBuiltExample.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblYearBuiltExample.Font = new System.Drawing.Font("Tahoma", 7.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblYearBuiltExample.Location = new System.Drawing.Point(235, 32);
            this._lblYearBuiltExample.Name = "_lblYearBuiltExample";
            this._lblYearBuiltExample.Size = new System.Drawing.Size(144, 16);
            this._lblYearBuiltExample.TabIndex = 2;
            this._lblYearBuiltExample.Text = "(example: 1980)";
            // 
            // _lblSF
            // 
            this._lblSF.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblSF.Location = new System.Drawing.Point(12, 52);
            this._lblSF.Name = "_lblSF";
            this._lblSF.Size = new System.Drawing.Size(148, 16);
            this._lblSF.TabIndex = 3;
            this._lblSF.Text = "Total Square Feet:";
            // 
            // _tbSFCalculation
            // 
            this._tbSFCalculation.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._tbSFCalculation.Font = new System.Drawing.Font("Tahoma", 7.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._tbSFCalculation.Location = new System.Drawing.Point(245, 54);
            this._tbSFCalculation.Name = "_tbSFCalculation";
            this._tbSFCalculation.Size = new System.Drawing.Size(134, 16);
            this._tbSFCalculation.TabIndex = 5;
            this._tbSFCalculation.Text = "(Length x Width)";
            // 
            // _lblManufacturer
            // 
            this._lblManufacturer.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblManufacturer.Location = new System.Drawing.Point(400, 30);
            this._lblManufacturer.Name = "_lblManufacturer";
            this._lblManufacturer.Size = new System.Drawing.Size(80, 16);
            this._lblManufacturer.TabIndex = 6;
            this._lblManufacturer.Text = "Manufacturer:";
            // 
            // _lblConfiguration
            // 
            this._lblConfiguration.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblConfiguration.Location = new System.Drawing.Point(400, 54);
            this._lblConfiguration.Name = "_lblConfiguration";
            this._lblConfiguration.Size = new System.Drawing.Size(80, 16);
            this._lblConfiguration.TabIndex = 9;
            this._lblConfiguration.Text = "Configuration:";
            // 
            // _cbConfiguration
            // 
            this._cbConfiguration.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbConfiguration.Location = new System.Drawing.Point(488, 52);
            this._cbConfiguration.Name = "_cbConfiguration";
            this._cbConfiguration.Size = new System.Drawing.Size(208, 21);
            this._cbConfiguration.TabIndex = 10;
            // 
            // _card
            // 
            this._card.CardBackColor = System.Drawing.Color.White;
            this._card.CardForeColor = System.Drawing.Color.Empty;
            this._card.Collapsible = false;
            this._card.Controls.Add(this._calcBoxSF);
            this._card.Controls.Add(this._lblSFNotIncluding);
            this._card.Controls.Add(this._tbManufacturerOther);
            this._card.Controls.Add(this._cmbManufacturer);
            this._card.Controls.Add(this._spinnerYearBuilt);
            this._card.Controls.Add(this._lblYearBuilt);
            this._card.Controls.Add(this._lblYearBuiltExample);
            this._card.Controls.Add(this._lblSF);
            this._card.Controls.Add(this._tbSFCalculation);
            this._card.Controls.Add(this._lblManufacturer);
            this._card.Controls.Add(this._lblConfiguration);
            this._card.Controls.Add(this._cbConfiguration);
            this._card.Dock = System.Windows.Forms.DockStyle.Fill;
            this._card.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._card.Location = new System.Drawing.Point(0, 0);
            this._card.Name = "_card";
            this._card.Size = new System.Drawing.Size(799, 92);
            this._card.TabIndex = 0;
            this._card.TabStop = false;
            this._card.Text = "General Information";
            // 
            // _calcBoxSF
            // 
            this._calcBoxSF.Format = Core.MP.Model.CalcBoxFormat.Number;
            this._calcBoxSF.Location = new System.Drawing.Point(173, 51);
            this._calcBoxSF.MaxLength = 5;
            this._calcBoxSF.MaxValue = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this._calcBoxSF.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this._calcBoxSF.Name = "_calcBoxSF";
            this._calcBoxSF.NumDecPlaces = 0;
            this._calcBoxSF.NumDigits = 5;
            this._calcBoxSF.Size = new System.Drawing.Size(66, 23);
            this._calcBoxSF.TabIndex = 4;
            this._calcBoxSF.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._calcBoxSF.Leave += new System.EventHandler(this._calcBoxSF_Leave);
            // 
            // _lblSFNotIncluding
            // 
            this._lblSFNotIncluding.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblSFNotIncluding.Font = new System.Drawing.Font("Tahoma", 7.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblSFNotIncluding.Location = new System.Drawing.Point(20, 73);
            this._lblSFNotIncluding.Name = "_lblSFNotIncluding";
            this._lblSFNotIncluding.Size = new System.Drawing.Size(264, 16);
            this._lblSFNotIncluding.TabIndex = 11;
            this._lblSFNotIncluding.Text = "(not including basement or any attached structures)";
            // 
            // _tbManufacturerOther
            // 
            this._tbManufacturerOther.Location = new System.Drawing.Point(640, 28);
            this._tbManufacturerOther.Name = "_tbManufacturerOther";
            this._tbManufacturerOther.Size = new System.Drawing.Size(144, 21);
            this._tbManufacturerOther.TabIndex = 8;
            this._tbManufacturerOther.Visible = false;
            // 
            // _cmbManufacturer
            // 
            this._cmbManufacturer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cmbManufacturer.Location = new System.Drawing.Point(488, 28);
            this._cmbManufacturer.MaxDropDownItems = 10;
            this._cmbManufacturer.Name = "_cmbManufacturer";
            this._cmbManufacturer.Size = new System.Drawing.Size(140, 21);
            this._cmbManufacturer.TabIndex = 7;
            this._cmbManufacturer.SelectedIndexChanged += new System.EventHandler(this._cmbManufacturer_SelectedIndexChanged);
            // 
            // _spinnerYearBuilt
            // 
            this._spinnerYearBuilt.Location = new System.Drawing.Point(173, 28);
            this._spinnerYearBuilt.MaxLength = 0;
            this._spinnerYearBuilt.Name = "_spinnerYearBuilt";
            this._spinnerYearBuilt.Size = new System.Drawing.Size(56, 23);
            this._spinnerYearBuilt.TabIndex = 1;
            this._spinnerYearBuilt.Value = 3;
            // 
            // _errorProvider
            // 
            this._errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this._errorProvider.ContainerControl = this;
            // 
            // GeneralInformationSection
            // 
            this.Controls.Add(this._card);
            this.Name = "GeneralInformationSection";
            this.Size = new System.Drawing.Size(799, 92);
            this._card.ResumeLayout(false);
            this._card.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this.ResumeLayout(false);

		}



		#endregion
		/// <summary>
		/// Index of the manufacturer entry that reveals the free-text box. LoadManufacturer sets
		/// it.
		/// </summary>
		public int ManufacturerOtherIndex {
			get { return _manufacturerOtherIndex; }
			set { _manufacturerOtherIndex = value; }
		}

		public void SetEnabled(bool enabled) {
			_spinnerYearBuilt.Enabled = enabled;
			_calcBoxSF.Enabled = enabled;
			_cmbManufacturer.Enabled = enabled;
			_tbManufacturerOther.Enabled = enabled;
			_cbConfiguration.Enabled = enabled;
		}
		/// <summary>
		/// Caps the year spinner at the current year of the local clock, so a future build year
		/// cannot be entered.
		/// </summary>
		public void SetMaxYear() {
			DateTime dDate = DateTime.Now;
			int year = dDate.Year;
			_spinnerYearBuilt.MaxValue = year;
		}
		/// <summary>
		/// The four loads run before WireUpEvents on the first call, so filling the controls does
		/// not reach the handlers. On later calls the handlers are already attached, and _onLoad
		/// stops them from marking a change. The enabled state follows the writer's read-only flag
		/// each time.
		/// </summary>
		public void LoadData() {
			_onLoad = true;
			using(new Core.Sys.WaitIndicator()){
				LoadYearBuilt();
				LoadSquareFootage();
				LoadManufacturer();
				LoadConfiguration();
				
				if (!_initialized) {
					WireUpEvents();
				}
				_pXVData.PutUISectionSeen((int)XVDataMH.MhUiSection.GeneralInfo, true);
				if (_pXVWrit.IsReadOnly) {
					SetEnabled(false);
				} else {
					SetEnabled(true);
				}
			}
			_initialized = true;
			_onLoad = false;
		}
		/// <summary>
		/// A stored year of 0 means unset and falls back to InitialDefaultYearBuilt.
		/// LoadedYearBuilt records the value actually shown.
		/// </summary>
		private void LoadYearBuilt() {
			_spinnerYearBuilt.MinValue = 1600;
			SetMaxYear();
			int yearBuilt = _pXVData.YearBuilt;
			if (yearBuilt == 0) {
				yearBuilt = _pXVData.InitialDefaultYearBuilt;
			}
			_spinnerYearBuilt.Value = yearBuilt;
			_pXVData.LoadedYearBuilt = yearBuilt;
		}
		/// <summary>
		/// Each manufacturer is stored as a separate answer, and the selected one holds 100. For
		/// example, answers 0, 100, 0 select index 1. If no answer is 100, index 0 is selected, and
		/// if several are, the last one wins.
		/// </summary>
		private void LoadManufacturer() {
			_cmbManufacturer.Items.Clear();
			int newCmbId = 0;
			XV.Questions desireds = _pXVData.GetQuestions((int)XVDataMH.MhQuestSection.Manufacturer);
			ABSymbolTree3Doc pDoc = _pXVData.EstData.Info.XpertVars;
			ABPairSet pFilter = new ABPairSet();
			int numQ = desireds.Count;
			_pXVData.CreateSectionFilter(pFilter, (int)XVDataMH.MhQuestSection.Manufacturer);
			for (int i = 0; i < numQ; i++) {
				string tag = desireds[i].Tag;
				string desc = desireds[i].Desc;
				_cmbManufacturer.Items.Add(_pXVWrit.Translator.IHEldaVioRealToDisp(desc, _pXVWrit.ProfileCode));
				double nValue = 0.0;
				ABPair uPair = new ABPair(tag, 0);
				pDoc.GetAnswer(pFilter, uPair);
				nValue = uPair.Answer.GetDouble();
				if(nValue == 100.0) {
					newCmbId = i;
				}
				// The entry tagged "O" is the one that shows the free-text manufacturer box when
				// selected.
				if (tag == "O") {
					this.ManufacturerOtherIndex = i;
				}
			}
			if (_cmbManufacturer.Items.Count > 0) {
				_cmbManufacturer.SelectedIndex = newCmbId;
			}
			_tbManufacturerOther.Text = _pXVData._manufacturerOther;
		}
		/// <summary>
		/// Selects the item whose tag matches the saved single-answer configuration. With no match
		/// newCmbId stays -1, the combo is left empty, and LoadedConfiguration is not updated.
		/// </summary>
		private void LoadConfiguration() {
			int newCmbId = -1;
			string currentTag = _pXVData.GetTagForSingleAnswerQuestionSection(_pXVData.ConfigQuestionSection);
			XV.Questions desireds = _pXVData.GetQuestions((int)XVDataMH.MhQuestSection.HomeConfiguration);
			ABSymbolTree3Doc pDoc = _pXVData.EstData.Info.XpertVars;
			ABPairSet pFilter = new ABPairSet();
			int numQ = desireds.Count;
			_pXVData.CreateSectionFilter(pFilter, (int)XVDataMH.MhQuestSection.HomeConfiguration);
			_cbConfiguration.Items.Clear();
			for (int i = 0; i < numQ; i++) {
				string tag = desireds[i].Tag;
				string desc = _pXVWrit.Translator.IHEldaVioRealToDisp(desireds[i].Desc, _pXVWrit.ProfileCode);
				_cbConfiguration.Items.Add(desc);
				if (tag == currentTag) {
					newCmbId = i;
					_pXVData.LoadedConfiguration = tag;
				}
			}
			if(_cbConfiguration.Items.Count > 0) {
				_cbConfiguration.SelectedIndex = newCmbId;
			}
		}
		/// <summary>
		/// Compares against the untranslated question descriptions, so callers first convert the
		/// displayed text with IHEldaVioDispToReal. It returns "" for empty or unmatched text,
		/// which ValidateSFForConfiguration then judges only by the generic 400 square-foot floor.
		/// </summary>
		private string GetTagForConfiguration(string configDesc) {
			if(configDesc.Length > 0) {
				XV.Questions desireds = _pXVData.GetQuestions((int)XVDataMH.MhQuestSection.HomeConfiguration);
				ABSymbolTree3Doc pDoc = _pXVData.EstData.Info.XpertVars;
				ABPairSet pFilter = new ABPairSet();
				int numQ = desireds.Count;
				_pXVData.CreateSectionFilter(pFilter, (int)XVDataMH.MhQuestSection.HomeConfiguration);
				for (int i = 0; i < numQ; i++) {
					string tag = desireds[i].Tag;
					string desc = desireds[i].Desc;
					if (desc == configDesc) {
						return tag;
					}
				}
			}
			return "";
		}
		/// <summary>
		/// The saved total is copied to LoadedSquareFootage as well as the box, recording what was
		/// shown at load.
		/// </summary>
		private void LoadSquareFootage() {
			int sf = _pXVData.UserDefinedTotalSF;
			_calcBoxSF.IntVal = sf;
			_pXVData.LoadedSquareFootage = sf;
		}
		/// <summary>
		/// Called once per control lifetime, guarded by _initialized in LoadData.
		/// </summary>
		private void WireUpEvents() {
			_spinnerYearBuilt.Spinner2ValueChanged += new Core.UI.Spinner2ValueChangedEventHandler(_spinnerYearBuilt_ValueChanged);
			_calcBoxSF.ValueChanged += new System.EventHandler(_calcBoxSF_ValueChanged);
			_cmbManufacturer.SelectedIndexChanged += new EventHandler(_cmbManufacturer_SelectedIndexChanged);
			_cbConfiguration.SelectedIndexChanged += new EventHandler(_cbConfiguration_SelectedIndexChanged);
			_spinnerYearBuilt.LostFocus += new EventHandler(_spinnerYearBuilt_LostFocus);
			this.GeneralInformationSectionGotFocus += new EventHandler(GeneralInformationSectionGotFocusResponse);
		}
		/// <summary>
		/// Square-foot limits depend on the configuration, so a new selection revalidates the
		/// current footage. For example, choosing DW with 800 square feet gives the double-wide
		/// minimum message. A negative index means nothing is chosen.
		/// </summary>
		private void _cbConfiguration_SelectedIndexChanged(object sender, System.EventArgs e) {
			int calcSF;
			if (!_onLoad) SetChanged();
			if (_cbConfiguration.SelectedIndex < 0) {
				if (_pXVWrit.GetResultsPageSeen() || !_firstTime) {
					_errorProvider.SetError(_cbConfiguration, XVRes.CONFIGURATION_NOT_SELECTED);
				}
			} else {
				_errorProvider.SetError(_cbConfiguration, "");
				if (_pXVWrit.GetResultsPageSeen() || !_firstTime) {
					calcSF = _calcBoxSF.IntVal;
					if (calcSF < 400) {
						_errorProvider.SetError(_calcBoxSF, XVRes.SQUARE_FOOTAGE_IS_INVALIDDOT);
					} else {
						String conf = _pXVWrit.Translator.IHEldaVioDispToReal(_cbConfiguration.Text, _pXVWrit.ProfileCode);
						string confTag = GetTagForConfiguration(conf);
						string msg = ValidateSFForConfiguration(calcSF, confTag);
						_errorProvider.SetError(_calcBoxSF, msg);
					}
				} else {
					_errorProvider.SetError(_calcBoxSF, "");
				}
			}
		}
		/// <summary>
		/// Any user change re-arms the pre-1850 warning. Years below 1600 are flagged, but only
		/// after the first save or once results have been seen.
		/// </summary>
		private void _spinnerYearBuilt_ValueChanged(object sender, System.EventArgs e) {
			if (!_onLoad) {
				_showYearWarning = true;
				SetChanged();
			}
			int year = _spinnerYearBuilt.Value;
			if (year < 1600 && (_pXVWrit.GetResultsPageSeen() || !_firstTime)) {
				_errorProvider.SetError(_spinnerYearBuilt, XVRes.YEAR_BUILT_IS_INVALIDDOT);
			} else {
				_errorProvider.SetError(_spinnerYearBuilt, "");
			}
		}
		/// <summary>
		/// Footage under 400 is rejected before the configuration-specific range is checked. For
		/// example, 350 gets the generic invalid message whatever the configuration.
		/// </summary>
		private void _calcBoxSF_ValueChanged(object sender, System.EventArgs e) {
			int calcSF;
			if (!_onLoad) SetChanged();
			if (_pXVWrit.GetResultsPageSeen() || !_firstTime) {
				calcSF = _calcBoxSF.IntVal;
				if (calcSF < 400) {
					_errorProvider.SetError(_calcBoxSF, XVRes.SQUARE_FOOTAGE_IS_INVALIDDOT);
				} else {
					string conf = _pXVWrit.Translator.IHEldaVioDispToReal(_cbConfiguration.Text, _pXVWrit.ProfileCode);
					string confTag = GetTagForConfiguration(conf);
					string msg = ValidateSFForConfiguration(calcSF, confTag);
					_errorProvider.SetError(_calcBoxSF, msg);
				}
			} else {
				_errorProvider.SetError(_calcBoxSF, "");
			}
		}
		/// <summary>
		/// An empty spinner text is skipped. A value below 1850 shows the warning once and then
		/// clears the flag, so leaving the spinner again does not repeat it until the year changes.
		/// </summary>
		private void _spinnerYearBuilt_LostFocus(object sender, EventArgs e) {
			if (_showYearWarning) {
				String yearWord = _spinnerYearBuilt.Text;
				switch (yearWord) {
				case "":
					break;
				default:
					if (_spinnerYearBuilt.Value < 1850) {
						string msg;
						msg = XVRes.WARNING__JALTEREL_NOT_DESIGNED_FOR_VALUATIONS_ON_HOMES_BUILT_BEFORE_0DOT(1850);
						Core.UI.MessageBoxOld.Warning(this, msg);
						_showYearWarning = false;
					}
					break;
				}
			}
		}
		/// <summary>
		/// The writer's suspend flag blocks exactly one focus report: it is cleared on every call
		/// whether or not it blocked this one.
		/// </summary>
		private void GeneralInformationSectionGotFocusResponse(object sender, System.EventArgs e) {
			if (!_pXVWrit.GetSuspendSettingFocusSection()) {
				_pXVWrit.FocusSection = this;
			}
			_pXVWrit.PutSuspendSettingFocusSection(false);
		}
		/// <summary>
		/// Only user edits reach the writer, because loading sets _onLoad.
		/// </summary>
		private void SetChanged() {
			if (!_onLoad)		// did user actually change something
				_pXVWrit.SetChanged();
		}
		/// <summary>
		/// After the first save, _firstTime turns false, so from then on validation shows its error
		/// icons immediately.
		/// </summary>
		public void SaveData(bool clearPicklists) {
			using(new Core.Sys.WaitIndicator()){
				SaveYearBuilt();
				SaveSquareFootage();
				SaveManufacturer();
				SaveConfiguration();
				if (_firstTime) {
					_firstTime = false;
				}
			}
		}
		/// <summary>
		/// Mirrors LoadManufacturer by writing 100 to the question whose description matches the
		/// selection and 0 to every other question. The other-text value is saved whatever entry is
		/// selected.
		/// </summary>
		private void SaveManufacturer() {
			string desiredDesc = _pXVWrit.Translator.IHEldaVioDispToReal(_cmbManufacturer.Text, _pXVWrit.ProfileCode);
			XV.Questions desireds = _pXVData.GetQuestions((int)XVDataMH.MhQuestSection.Manufacturer);
			ABSymbolTree3Doc pDoc = _pXVData.EstData.Info.XpertVars;
			ABPairSet pFilter = new ABPairSet();
			int numQ = desireds.Count;
			_pXVData.CreateSectionFilter(pFilter, (int)XVDataMH.MhQuestSection.Manufacturer);
			for (int i = 0; i < numQ; i++) {
				int nValue = 0;
				string tag = desireds[i].Tag;
				string desc = desireds[i].Desc;
				if (desc == desiredDesc) {
					nValue = 100;
				}
				ABPair uPair = new ABPair(tag, nValue);
				pDoc.SaveAnswer(pFilter, uPair);
				//for some reson indexer into the ABSymbolTreeDoc does not ref the regular assign so need to do it here
				ABSymbolTree3Doc pTargetDoc = _pXVData.EstData.Info.XpertVars;
				pTargetDoc.Assign(pDoc);
			}
			_pXVData._manufacturerOther = _tbManufacturerOther.Text;
		}
		/// <summary>
		/// Writes only when a description matches, so an empty selection leaves the stored
		/// configuration unchanged. configTagChanged compares against the configuration last loaded
		/// or saved. LoadedConfiguration is then updated, so a repeat save with the same tag
		/// reports no change.
		/// </summary>
		private void SaveConfiguration() {
			string desiredDesc = _pXVWrit.Translator.IHEldaVioDispToReal(_cbConfiguration.Text, _pXVWrit.ProfileCode);
			XV.Questions desireds = _pXVData.GetQuestions((int)XVDataMH.MhQuestSection.HomeConfiguration);
			ABSymbolTree3Doc pDoc = _pXVData.EstData.Info.XpertVars;
			ABPairSet pFilter = new ABPairSet();
			int numQ = desireds.Count;
			_pXVData.CreateSectionFilter(pFilter, (int)XVDataMH.MhQuestSection.HomeConfiguration);
			for (int i = 0; i < numQ; i++) {
				string desc = desireds[i].Desc;
				if (desc == desiredDesc) {
					string tag = desireds[i].Tag;
					bool configTagChanged = !string.Equals(_pXVData.LoadedConfiguration, tag);
					_pXVData.PutValueForSingleAnswerQuestionSection(_pXVData.ConfigQuestionSection, tag);
					_pXVData.PutConfigTag(tag, configTagChanged);
					_pXVData.LoadedConfiguration = tag;
					break;
				}
			}
		}
		/// <summary>
		/// Actual age is the system year minus the build year. For example, a home built 25 years
		/// ago gets age 25. The effective age follows it unless the user has edited the effective
		/// age.
		/// </summary>
		private void SaveYearBuilt() {
			int theYear = _spinnerYearBuilt.Value;
			_pXVData.PutYearBuilt(theYear);
			_pXVData.LoadedYearBuilt = theYear;
			Core.Sys.XWDateTime sysDate = new Core.Sys.XWDateTime(true);		// get system date
			int age = sysDate.Year - theYear;
			_pXVData.ACVActualAge = age;
			if (!_pXVData.ACVEffectiveAgeEdited) {
				_pXVData.ACVEffectiveAge = age;
			}
		}
		/// <summary>
		/// Footage counts as known only when it is positive, so 0 marks it unknown.
		/// </summary>
		private void SaveSquareFootage() {
			int sf = _calcBoxSF.IntVal;
			_pXVData.PutUserDefinedTotalSF(sf);
			_pXVData.PutSFKnown(sf > 0);
		}
		/// <summary>
		/// Checks the stored values rather than the controls, so edits count only after SaveData.
		/// All failures are chained into one PageErrorInfo, or null if there are none. Footage of 0
		/// is reported first; with a configuration tag the configuration ranges apply, and without
		/// one the 400 floor applies.
		/// </summary>
		public PageErrorInfo ValidatePage(int pageID) {
			PageErrorInfo pErrInfo = null;
			string configTag = _pXVData.GetTagForSingleAnswerQuestionSection(_pXVData.ConfigQuestionSection);
			if (_pXVData.YearBuilt < 1600) {
				pErrInfo=AddPageErrorInfo(pErrInfo, pageID, _spinnerYearBuilt, XVRes.THE_YEAR_THE_STRUCTURE_WAS_BUILT_IS_INVALIDDOT);
				if (_pXVWrit.GetResultsPageSeen() || !_firstTime) {
					_errorProvider.SetError(_spinnerYearBuilt, XVRes.THE_YEAR_THE_STRUCTURE_WAS_BUILT_IS_INVALIDDOT);
				}
			} else {
				_errorProvider.SetError(_spinnerYearBuilt, "");
			}
			if (_pXVData.UserDefinedTotalSF == 0) {
				pErrInfo=AddPageErrorInfo(pErrInfo, pageID, _calcBoxSF, XVRes.TOTAL_SQUARE_FOOTAGE_FINISHED_LIVING_AREA_INVALIDDOT);
				if (_pXVWrit.GetResultsPageSeen() || !_firstTime) {
					_errorProvider.SetError(_calcBoxSF, XVRes.TOTAL_SQUARE_FOOTAGE_FINISHED_LIVING_AREA_INVALIDDOT);
				}
			} else if (configTag != null && configTag.Length > 0) {
				String msg = ValidateSFForConfiguration(_pXVData.UserDefinedTotalSF, configTag);
				if (msg.Length > 0) {
					pErrInfo = AddPageErrorInfo(pErrInfo, pageID, _calcBoxSF, msg);
					if (_pXVWrit.GetResultsPageSeen() || !_firstTime) {
						_errorProvider.SetError(_calcBoxSF, msg);
					}
				} else {
					_errorProvider.SetError(_calcBoxSF, "");
				}
			} else if (_pXVData.UserDefinedTotalSF < 400) {
				pErrInfo = AddPageErrorInfo(pErrInfo, pageID, _calcBoxSF, XVRes.TOTAL_SQUARE_FOOTAGE_FINISHED_LIVING_AREA_INVALIDDOT);
				if (_pXVWrit.GetResultsPageSeen() || !_firstTime) {
					_errorProvider.SetError(_calcBoxSF, XVRes.TOTAL_SQUARE_FOOTAGE_FINISHED_LIVING_AREA_INVALIDDOT);
				} else {
					_errorProvider.SetError(_calcBoxSF, "");
				}
			} else {
				_errorProvider.SetError(_calcBoxSF, "");
			}
			if (configTag == null || configTag.Length == 0) {
				pErrInfo=AddPageErrorInfo(pErrInfo, pageID, _cbConfiguration, XVRes.CONFIGURATION_NOT_SELECTED);
				if (_pXVWrit.GetResultsPageSeen() || !_firstTime) {
					_errorProvider.SetError(_cbConfiguration, XVRes.CONFIGURATION_NOT_SELECTED);
				}
			} else {
				_errorProvider.SetError(_cbConfiguration, "");
			}
			return pErrInfo;
		}
		/// <summary>
		/// Returns an empty string when the footage fits. Limits: SW at most 1500; DW from 1000 to
		/// 3000; TW at least 2000; any other or empty tag at least 400. For example, DW with 3200
		/// exceeds 3000 and returns the double-wide maximum message.
		/// </summary>
		private string ValidateSFForConfiguration(int sf, string configuration) {
			if (configuration == "SW") {
				if (sf > MAX_SW_SF) {
					return XVRes.MAXIMUM_SIZE_SINGLE_WIDE(MAX_SW_SF);
				}
			} else if (configuration == "DW") {
				if (sf < MIN_DW_SF) {
					return XVRes.MINIMUM_SIZE_DOUBLE_WIDE(MIN_DW_SF);
				}
				if (sf > MAX_DW_SF) {
					return XVRes.MAXIMUM_SIZE_DOUBLE_WIDE(MAX_DW_SF);
				}
			} else if (configuration == "TW") {
				if (sf < MIN_TW_SF) {
					return XVRes.MINIMUM_SIZE_TRIPLE_WIDE(MIN_TW_SF);
				}
			} else {
				if (sf < 400) {
					return XVRes.SQUARE_FOOTAGE_IS_INVALIDDOT;
				}
			}
			return "";
		}
		/// <summary>
		/// The first error creates the PageErrorInfo, and later errors are appended to it. Callers
		/// therefore pass the returned value back in each time.
		/// </summary>
		private PageErrorInfo AddPageErrorInfo(PageErrorInfo info, int pageID, Control focusControl, String message) {
			if (info == null) {
				info = new PageErrorInfo(pageID, focusControl, message);
			} else {
				info.AddToList(pageID, focusControl, message);
			}
			return info;
		}

		/// <summary>
		/// The four GotFocus handlers all forward to one raiser, so focus in any field reports the
		/// whole section.
		/// </summary>
		private void _spinnerYearBuilt_GotFocus(object sender, System.EventArgs e) {
			HandleGeneralInformationSectionGotFocus(sender, e);
		}

		private void _calcBoxSF_GotFocus(object sender, System.EventArgs e) {
			HandleGeneralInformationSectionGotFocus(sender, e);
		}

		private void _cmbManufacturer_GotFocus(object sender, System.EventArgs e) {
			HandleGeneralInformationSectionGotFocus(sender, e);
		}

		private void _cbConfiguration_GotFocus(object sender, System.EventArgs e) {
			HandleGeneralInformationSectionGotFocus(sender, e);
		}
		/// <summary>
		/// Copying the delegate first means an unsubscribe between the null check and the call
		/// cannot leave a null handler.
		/// </summary>
		private void HandleGeneralInformationSectionGotFocus(object sender, EventArgs e) {
			EventHandler h = GeneralInformationSectionGotFocus;
			if (h != null) {
				h(sender, e);
			}
		}

		/// <summary>
		/// Raises any value below 400 to 400 when focus leaves the box, so 0 or 250 becomes 400.
		/// </summary>
		private void _calcBoxSF_Leave(object sender, EventArgs e) {
			int sf = _calcBoxSF.IntVal;
			_calcBoxSF.IntVal = Math.Max(sf, 400);
		}

		/// <summary>
		/// The free-text box is visible only while the selected index equals
		/// ManufacturerOtherIndex.
		/// </summary>
		private void _cmbManufacturer_SelectedIndexChanged(object sender, EventArgs e) {
			_tbManufacturerOther.Visible = _cmbManufacturer.SelectedIndex == _manufacturerOtherIndex;
			if (!_onLoad) {
				SetChanged();
			}
		}
	}
}
