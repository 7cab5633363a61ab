namespace XV.UI {
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;

	using Core.Data;
	using Core.Interface.ITables;
	using Core.Sys;
	using Core.UI;
	using Core.Win32;
	using Core.UI.Extended;
	using DevExpress.XtraEditors;
	using Ixrerio.Busi;
	using Ixrerio.Busi.EstimateData;
	using Ixrerio.Data;
	using static Ixrerio.Data.Access;
	using Ixrerio.Data.Contact;
	using Ixrerio.Data.ProjDoc;
	using Ixrerio.Data.Res;
	using Ixrerio.MP.Contact.Model;
	using Ixrerio.MP.Contact.Presenter;
	using Ixrerio.UI.Contact;

	/// <summary>Defines the Owner Information Section UI.</summary>
	public class OwnerInformationSection : UserControl {
		#region Class Data ...........................................................

		private static string ERROR_MESSAGE_NAME { get { return Ixrerio.Data.XVRes.XVRS.ERROR_MESSAGE_OWNER_NAME; } }
		private static string ERROR_MESSAGE_POLICY_NUMBER { get { return Ixrerio.Data.XVRes.XVRS.ERROR_MESSAGE_POLICY_NUMBER; } }
		private static string ERROR_MESSAGE_CLAIM_NUMBER { get { return Ixrerio.Data.XVRes.XVRS.ERROR_MESSAGE_CLAIM_NUMBER; } }
		private static string ERROR_MESSAGE_STATE_AND_ZIP { get { return Ixrerio.Data.XVRes.XVRS.ERROR_MESSAGE_STATE_AND_ZIP; } }
		private static string ERROR_MESSAGE_HOME_ADDRESS { get { return Ixrerio.Data.XVRes.XVRS.ERROR_MESSAGE_HOME_ADDRESS; } }
		private static string ERROR_MESSAGE_ADDRESS { get { return Ixrerio.Data.XVRes.XVRS.ERROR_MESSAGE_ADDRESS; } }
		private static string ERROR_MESSAGE_CITY { get { return Ixrerio.Data.XVRes.XVRS.ERROR_MESSAGE_CITY; } }
		private static string ERROR_MESSAGE_STATE { get { return Ixrerio.Data.XVRes.XVRS.ERROR_MESSAGE_STATE; } }
		private static string ERROR_MESSAGE_ZIP { get { return Ixrerio.Data.XVRes.XVRS.ERROR_MESSAGE_ZIP; } }
		private static string ERROR_MESSAGE_POLICY_EMPTY_INCOMPLETE { get { return Ixrerio.Data.XVRes.XVRS.ERROR_MESSAGE_POLICY_EMPTY_INCOMPLETE; } }
		private static string ERROR_MESSAGE_CLAIM_EMPTY_INCOMPLETE { get { return Ixrerio.Data.XVRes.XVRS.ERROR_MESSAGE_CLAIM_EMPTY_INCOMPLETE; } }
		private static string ERROR_MESSAGE_POLICY_INVALID { get { return Ixrerio.Data.XVRes.XVRS.ERROR_MESSAGE_POLICY_INVALID; } }

		private const int VALID_CANADIAN_SPACE = 3;
		private const int ZIP_CODE_BASE_LENGTH = 5;
		private const int ZIP_CODE_EXTENSION_LENGTH = 4;
		private bool _clearStateField = true;
		private bool _firstTime = true;
		private const int DOWN = 0x8000;
		private XVData _pXVData;
		private XVWriter _pXVWrit;
		private bool _onLoad;
		private bool _shiftTabPressed;
		private bool _stateSmartListCreated;
		private bool _okayToValidateHomeAddress;
		private bool _okayToValidatePropertyAddress;
		private string _propertyZip = "";
		private string _homeZip = "";
		private string _lastAddressType = "";
		private string _lastPostal = "";
		private bool _inTxtStateLostFocus;

		#endregion
		#region Protected Interface Data

		protected Card _crdOwnerInfo;
		public ErrorProvider _epName;
		public ErrorProvider _epStreet;
		public ErrorProvider _epCity;
		public ErrorProvider _epState;
		public ErrorProvider _epZip;
		public ErrorProvider _epPolicyNumber;
		public ErrorProvider _epClaimNumber;
		protected TextEdit _txtZip;
		protected CheckBox _chkPrimaryPhone;
		protected CheckBox _chkPrimaryAddress;
		protected Button _btnDetail;
		protected System.Windows.Forms.ComboBox _cmbAddress;
		protected System.Windows.Forms.ComboBox _cmbPhone;
		protected System.Windows.Forms.ComboBox _cmbCountry;
		protected TextBox _txtName;
		protected Label _lblName;
		protected Label _lblAddress;
		protected Label _lblStreet;
		protected Label _lblCityStZip;
		protected Label _lblCountry;
		protected Label _lblEmail;
		protected Label _lblPhone;
		protected Label _lblPolicyNumber;
		protected Label _lblClaimNumber;
		protected TextBox _txtStreet;
		protected TextBox _txtCity;
		protected TextBox _txtEmail;
		protected PhoneBox _txtPhone;
		protected ValidatorTextBox _txtPhoneExt;
		protected Button _btnNotes;
		public Button _btnUpdateFromEstimate;
		private ColumnEditor _txtPolicyNumber;
		private ColumnEditor _txtClaimNumber;
		private SmartEditor _inputState;
		private System.ComponentModel.IContainer components;
		#endregion

		#region Interface Data

		public event EventHandler OwnerInformationSectionGotFocus;
		public event VoidDelegate ForceSaveSpecial;

		#endregion Interface Data
		#region Class Methods ........................................................

		public OwnerInformationSection() {
			// This call is required by the Windows.Forms Designer.
			SetStyle(System.Windows.Forms.ControlStyles.DoubleBuffer, true);
			SetStyle(System.Windows.Forms.ControlStyles.UserPaint, true);
			SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);

			InitializeComponent();

			// Localize Strings
			Core.UI.LanguageReplacer.Replace(this);
		}

		/// <summary>Initialize UI controls.</summary>
		/// <param name="xvData">Instance of XVData</param>
		/// <param name="xvWrit">Application UI reference</param>
		public void Initialize(XVData xvData, XVWriter xvWrit) {
			// Data and writer must be set before any handler runs, since nearly all of them use
			// both.
			this._pXVData = xvData;
			this._pXVWrit = xvWrit;

			SetupStateField();

			DbUIList addressTypesList = new AddressDoc().AddressTypeList;
			// Only these four address types and five phone types are offered at first.
			// OnCreateControl may add stored types later.
			CoreForm.AddDbUIValueToCombo(_cmbAddress, addressTypesList, "Billing");
			CoreForm.AddDbUIValueToCombo(_cmbAddress, addressTypesList, "Business");
			CoreForm.AddDbUIValueToCombo(_cmbAddress, addressTypesList, "Home");
			CoreForm.AddDbUIValueToCombo(_cmbAddress, addressTypesList, "Property");
			
			_cmbAddress.DisplayMember = "Value";
			_cmbAddress.Text = addressTypesList.GetDisplayText("Property");

			PhoneDoc phoned = new PhoneDoc();
			DbUIList phoneTypesList = phoned.PhoneTypeList;
			CoreForm.AddDbUIValueToCombo(_cmbPhone, phoneTypesList, "Business");
			CoreForm.AddDbUIValueToCombo(_cmbPhone, phoneTypesList, "Cellular");
			CoreForm.AddDbUIValueToCombo(_cmbPhone, phoneTypesList, "Fax");
			CoreForm.AddDbUIValueToCombo(_cmbPhone, phoneTypesList, "Home");
			CoreForm.AddDbUIValueToCombo(_cmbPhone, phoneTypesList, "Pager");

			_cmbPhone.DisplayMember = "Value";
			_cmbPhone.Text = phoneTypesList.GetDisplayText("Home");

			// Forward the focus of each control to the section
			_btnDetail.GotFocus += new EventHandler(DetailGotFocus);
			_btnNotes.GotFocus += new EventHandler(NotesGotFocus);
			_chkPrimaryAddress.GotFocus += new EventHandler(PrimaryAddressGotFocus);
			_chkPrimaryPhone.GotFocus += new EventHandler(PrimaryPhoneGotFocus);
			_cmbAddress.GotFocus += new EventHandler(AddressTypeGotFocus);
			_cmbCountry.GotFocus += new EventHandler(CountryGotFocus);
			_cmbPhone.GotFocus += new EventHandler(PhoneTypeGotFocus);
			_txtCity.GotFocus += new EventHandler(CityGotFocus);
			_txtEmail.GotFocus += new EventHandler(EmailGotFocus);
			_txtName.GotFocus += new EventHandler(NameGotFocus);
			_txtPhone.GotFocus += new EventHandler(PhoneGotFocus);
			_txtPolicyNumber.GotFocus += new EventHandler(PolicyNumberGotFocus);
			_txtClaimNumber.GotFocus += new EventHandler(ClaimNumber_GotFocus);
			_txtStreet.GotFocus += new EventHandler(StreetGotFocus);
			_txtZip.GotFocus += new EventHandler(ZipGotFocus);

			// Set Event Handlers
			_txtName.TextChanged += new System.EventHandler(this._txtName_TextChanged);
			_cmbAddress.SelectedIndexChanged += new System.EventHandler(this._cmbAddress_SelectedIndexChanged);
			_chkPrimaryAddress.CheckedChanged += new System.EventHandler(this._chkPrimaryAddress_CheckedChanged);
			_txtStreet.TextChanged += new System.EventHandler(this._txtStreet_TextChanged);
			_txtCity.TextChanged += new System.EventHandler(this._txtCity_TextChanged);
			_txtZip.TextChanged += new System.EventHandler(this._txtZip_TextChanged);
			_cmbCountry.SelectedIndexChanged += new System.EventHandler(this._cmbCountry_SelectedIndexChanged);
			_txtEmail.TextChanged += new System.EventHandler(this._txtEmail_TextChanged);
			_cmbPhone.SelectedIndexChanged += new System.EventHandler(this._cmbPhone_SelectedIndexChanged);
			_txtPhone.TextChanged += new System.EventHandler(this._txtPhone_TextChanged);
			_txtPhoneExt.TextChanged += new System.EventHandler(this._txtPhoneExt_TextChanged);
			_chkPrimaryPhone.CheckedChanged += new System.EventHandler(this._chkPrimaryPhone_CheckedChanged);
			_txtPolicyNumber.TextChanged += new System.EventHandler(this._txtPolicyNumber_TextChanged);
			_txtClaimNumber.TextChanged += new System.EventHandler(this._txtClaimNumber_TextChanged);
			_btnDetail.Click += new System.EventHandler(this._btnDetail_Click);
			_btnNotes.Click += new System.EventHandler(this._btnNotes_Click);

			this.GotFocus += new EventHandler(this.OnOwnerInformationSectionGotFocus);
			_btnDetail.GotFocus += new EventHandler(this._btnDetail_GotFocus);
			_btnNotes.GotFocus += new EventHandler(this._btnNotes_GotFocus);
			_chkPrimaryAddress.GotFocus += new EventHandler(this._chkPrimaryAddress_GotFocus);
			_chkPrimaryPhone.GotFocus += new EventHandler(this._chkPrimaryPhone_GotFocus);
			_cmbAddress.GotFocus += new EventHandler(this._cmbAddress_GotFocus);
			_cmbCountry.GotFocus += new EventHandler(this._cmbCountry_GotFocus);
			_cmbPhone.GotFocus += new EventHandler(this._cmbPhone_GotFocus);
			_txtCity.GotFocus += new EventHandler(this._txtCity_GotFocus);
			_txtEmail.GotFocus += new EventHandler(this._txtEmail_GotFocus);
			_txtName.GotFocus += new EventHandler(this._txtName_GotFocus);
			_txtPhone.GotFocus += new EventHandler(this._txtPhone_GotFocus);
			_txtPolicyNumber.GotFocus += new EventHandler(this._txtPolicyNumber_GotFocus);
			_txtClaimNumber.GotFocus += new EventHandler(this._txtClaimNumber_GotFocus);
			_txtStreet.GotFocus += new EventHandler(this._txtStreet_GotFocus);
			_txtZip.GotFocus += new EventHandler(this._txtZip_GotFocus);

			// Place the error icons to the left of the edit boxes
			this._epName.SetIconAlignment(_txtName, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
			this._epStreet.SetIconAlignment(_txtStreet, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
			this._epCity.SetIconAlignment(_txtCity, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
			// The state and zip providers are also aligned on the city box, so their icons appear
			// beside it.
			this._epState.SetIconAlignment(_txtCity, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
			this._epZip.SetIconAlignment(_txtCity, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
			this._epPolicyNumber.SetIconAlignment(_txtPolicyNumber, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
			this._epClaimNumber.SetIconAlignment(_txtClaimNumber, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);

			// The claim mask depends on ULTIMATE_BACKCOMPAT, the same flag used when reading and
			// writing the unformatted claim.
			_txtClaimNumber.Mask = ProjectUtils.GetClaimNumberMask(_pXVData.Xm8State.IsAvailable(AvailableEnum.ULTIMATE_BACKCOMPAT));
		}

		protected bool RemoveAddressOption(string toRemove) {
			// Returns right after Remove, so the enumeration never continues over the changed
			// collection. Items are matched by their Value text.
			foreach (System.Collections.DictionaryEntry te in _cmbAddress.Items) {
				if (te.Value.ToString().Equals(toRemove)) {
					_cmbAddress.Items.Remove(te);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns false when an item with the same Value is already present, so there are no
		/// duplicates. New items use the text as both key and value.
		/// </summary>
		protected bool AddAddressOption(string toAdd) {
			foreach (System.Collections.DictionaryEntry te in _cmbAddress.Items) {
				if (te.Value.ToString().Equals(toAdd)) {
					return false;
				}
			}
			System.Collections.DictionaryEntry entry = new System.Collections.DictionaryEntry(toAdd, toAdd);
			_cmbAddress.Items.Add(entry);
			return true;
		}

		/// <summary>SetEnabled a bool determining if the UI is read only or not.</summary>
		/// <param name="enabled">Boolean value determining enabled state</param>
		private void SetEnabled(bool enabled) {
			_txtName.Enabled = enabled;
			_cmbAddress.Enabled = enabled;
			_chkPrimaryAddress.Enabled = enabled;
			_txtStreet.Enabled = enabled;
			_txtCity.Enabled = enabled;
			_inputState.Enabled = enabled;
			_txtZip.Enabled = enabled;
			_cmbCountry.Enabled = enabled;
			_txtEmail.Enabled = enabled;
			_cmbPhone.Enabled = enabled;
			_txtPhone.Enabled = enabled;
			_txtPhoneExt.Enabled = enabled;
			_chkPrimaryPhone.Enabled = enabled;
			_txtPolicyNumber.Enabled = enabled;
			_txtClaimNumber.Enabled = enabled;
			_btnUpdateFromEstimate.Enabled = enabled;

			//Detail contains mailing names, addresses, phone numbers, etc.
			//So, it must be available for adding such demographic data when viewing
			//a read only estimate.
			_btnDetail.Enabled = true;

			//Notes stay available on a read only estimate, so new notes
			//can still be entered.
			_btnNotes.Enabled = true;
		}

		#region Focus Handling
		
		private void DetailGotFocus(object sender, EventArgs e) {
			this.OnOwnerInformationSectionGotFocus(sender, e);
		}

		private void NotesGotFocus(object sender, EventArgs e) {
			this.OnOwnerInformationSectionGotFocus(sender, e);
		}

		private void PrimaryAddressGotFocus(object sender, EventArgs e) {
			this.OnOwnerInformationSectionGotFocus(sender, e);
		}

		private void PrimaryPhoneGotFocus(object sender, EventArgs e) {
			this.OnOwnerInformationSectionGotFocus(sender, e);
		}

		private void AddressTypeGotFocus(object sender, EventArgs e) {
			this.OnOwnerInformationSectionGotFocus(sender, e);
		}

		private void CountryGotFocus(object sender, EventArgs e) {
			this.OnOwnerInformationSectionGotFocus(sender, e);
		}

		private void PhoneTypeGotFocus(object sender, EventArgs e) {
			this.OnOwnerInformationSectionGotFocus(sender, e);
		}

		private void CityGotFocus(object sender, EventArgs e) {
			this.OnOwnerInformationSectionGotFocus(sender, e);
		}

		private void EmailGotFocus(object sender, EventArgs e) {
			this.OnOwnerInformationSectionGotFocus(sender, e);
		}

		private void NameGotFocus(object sender, EventArgs e) {
			this.OnOwnerInformationSectionGotFocus(sender, e);
		}

		private void PhoneGotFocus(object sender, EventArgs e) {
			this.OnOwnerInformationSectionGotFocus(sender, e);
		}

		private void PolicyNumberGotFocus(object sender, EventArgs e) {
			this.OnOwnerInformationSectionGotFocus(sender, e);
		}

		private void ClaimNumber_GotFocus(object sender, EventArgs e) {
			this.OnOwnerInformationSectionGotFocus(sender, e);
		}

		private void StateGotFocus(object sender, EventArgs e) {
			this.OnOwnerInformationSectionGotFocus(sender, e);
		}

		private void StreetGotFocus(object sender, EventArgs e) {
			this.OnOwnerInformationSectionGotFocus(sender, e);
		}

		private void ZipGotFocus(object sender, EventArgs e) {
			this.OnOwnerInformationSectionGotFocus(sender, e);
		}

		#endregion

		/// <summary>
		/// Clicking a USA or Canadian postal box moves the caret to the first blank slot, so typing
		/// fills the mask from the left. Example: "123  -    " puts the caret at 3.
		/// </summary>
		private void _txtZip_Click(object sender, EventArgs e) {
			if (_cmbCountry.Text == Ixrerio.Data.XVRes.XVRS.USA) {
				int selEnd = _txtZip.SelectionStart;
				string zip = this._txtZip.Text;
				string unformatted = zip.Substring(0, zip.IndexOf('-'));
				unformatted = unformatted.Trim();//Remove spaces and hyphens
				int length = unformatted.Length;

				int space = unformatted.IndexOf(' ');
				if (length < ZIP_CODE_BASE_LENGTH || space > -1) {
					int move = zip.IndexOf(' ', 0);
					_txtZip.SelectionStart = move;
				} else if (length == ZIP_CODE_BASE_LENGTH && selEnd > ZIP_CODE_BASE_LENGTH + 1) {
					//We also might need to know if the extension is okay.
					string unformattedEx = zip.Substring(zip.IndexOf('-') + 1);
					unformattedEx = unformattedEx.Trim();//Remove spaces and hyphens
					length = unformattedEx.Length;
					space = unformattedEx.IndexOf(' ');
					if (length < ZIP_CODE_EXTENSION_LENGTH || space > -1) {
						int move = zip.IndexOf(' ', ZIP_CODE_BASE_LENGTH + 1);
						_txtZip.SelectionStart = move;
					}
				}
			}
			else if (_cmbCountry.Text == Ixrerio.Data.XVRes.XVRS.CANADA) {
				int space = this._txtZip.Text.IndexOf(' ', 0);
				// For Canada, a first space before position 3 means the first three characters are
				// not all entered yet.
				if (space < VALID_CANADIAN_SPACE) {
					//Caret is not after the space
					_txtZip.SelectionStart = space;
					return;
				}
				// The search starts at 4, after the fixed space of the "A1A 1A1" mask.
				space = this._txtZip.Text.IndexOf(' ', 4);
				if (space > -1) {
					//Caret did not go back after the second space.
					_txtZip.SelectionStart = space;
				}
			}
		}

		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this._crdOwnerInfo = new Core.UI.Card();
			this._inputState = new Core.UI.SmartEditor();
			this._txtClaimNumber = new Core.UI.ColumnEditor();
			this._txtPolicyNumber = new Core.UI.ColumnEditor();
			this._lblClaimNumber = new System.Windows.Forms.Label();
			this._txtPhoneExt = new Core.UI.ValidatorTextBox();
			this._txtPhone = new Core.UI.PhoneBox();
			this._btnUpdateFromEstimate = new System.Windows.Forms.Button();
			this._lblCityStZip = new System.Windows.Forms.Label();
			this._txtZip = new DevExpress.XtraEditors.TextEdit();
			this._chkPrimaryPhone = new System.Windows.Forms.CheckBox();
			this._chkPrimaryAddress = new System.Windows.Forms.CheckBox();
			this._btnDetail = new System.Windows.Forms.Button();
			this._cmbAddress = new System.Windows.Forms.ComboBox();
			this._cmbPhone = new System.Windows.Forms.ComboBox();
			this._cmbCountry = new System.Windows.Forms.ComboBox();
			this._txtName = new System.Windows.Forms.TextBox();
			this._lblName = new System.Windows.Forms.Label();
			this._lblAddress = new System.Windows.Forms.Label();
			this._lblStreet = new System.Windows.Forms.Label();
			this._lblCountry = new System.Windows.Forms.Label();
			this._lblEmail = new System.Windows.Forms.Label();
			this._lblPhone = new System.Windows.Forms.Label();
			this._lblPolicyNumber = new System.Windows.Forms.Label();
			this._txtStreet = new System.Windows.Forms.TextBox();
			this._txtCity = new System.Windows.Forms.TextBox();
			this._txtEmail = new System.Windows.Forms.TextBox();
			this._btnNotes = new System.Windows.Forms.Button();
			this._epName = new System.Windows.Forms.ErrorProvider(this.components);
			this._epStreet = new System.Windows.Forms.ErrorProvider(this.components);
			this._epCity = new System.Windows.Forms.ErrorProvider(this.components);
			this._epState = new System.Windows.Forms.ErrorProvider(this.components);
			this._epZip = new System.Windows.Forms.ErrorProvider(this.components);
			this._epPolicyNumber = new System.Windows.Forms.ErrorProvider(this.components);
			this._epClaimNumber = new System.Windows.Forms.ErrorProvider(this.components);
			this._crdOwnerInfo.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._txtZip)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._epName)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._epStreet)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._epCity)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._epState)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._epZip)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._epPolicyNumber)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._epClaimNumber)).BeginInit();
			this.SuspendLayout();
			// 
			// _crdOwnerInfo
			// 
			this._crdOwnerInfo.CardBackColor = System.Drawing.Color.White;
			this._crdOwnerInfo.CardForeColor = System.Drawing.Color.Empty;
			this._crdOwnerInfo.Collapsible = false;
			this._crdOwnerInfo.Controls.Add(this._inputState);
			this._crdOwnerInfo.Controls.Add(this._txtClaimNumber);
			this._crdOwnerInfo.Controls.Add(this._txtPolicyNumber);
			this._crdOwnerInfo.Controls.Add(this._lblClaimNumber);
			this._crdOwnerInfo.Controls.Add(this._txtPhoneExt);
			this._crdOwnerInfo.Controls.Add(this._txtPhone);
			this._crdOwnerInfo.Controls.Add(this._btnUpdateFromEstimate);
			this._crdOwnerInfo.Controls.Add(this._lblCityStZip);
			this._crdOwnerInfo.Controls.Add(this._txtZip);
			this._crdOwnerInfo.Controls.Add(this._chkPrimaryPhone);
			this._crdOwnerInfo.Controls.Add(this._chkPrimaryAddress);
			this._crdOwnerInfo.Controls.Add(this._btnDetail);
			this._crdOwnerInfo.Controls.Add(this._cmbAddress);
			this._crdOwnerInfo.Controls.Add(this._cmbPhone);
			this._crdOwnerInfo.Controls.Add(this._cmbCountry);
			this._crdOwnerInfo.Controls.Add(this._txtName);
			this._crdOwnerInfo.Controls.Add(this._lblName);
			this._crdOwnerInfo.Controls.Add(this._lblAddress);
			this._crdOwnerInfo.Controls.Add(this._lblStreet);
			this._crdOwnerInfo.Controls.Add(this._lblCountry);
			this._crdOwnerInfo.Controls.Add(this._lblEmail);
			this._crdOwnerInfo.Controls.Add(this._lblPhone);
			this._crdOwnerInfo.Controls.Add(this._lblPolicyNumber);
			this._crdOwnerInfo.Controls.Add(this._txtStreet);
			this._crdOwnerInfo.Controls.Add(this._txtCity);
			this._crdOwnerInfo.Controls.Add(this._txtEmail);
			this._crdOwnerInfo.Controls.Add(this._btnNotes);
			this._crdOwnerInfo.Dock = System.Windows.Forms.DockStyle.Fill;
			this._crdOwnerInfo.Location = new System.Drawing.Point(0, 0);
			this._crdOwnerInfo.Name = "_crdOwnerInfo";
			this._crdOwnerInfo.Size = new System.Drawing.Size(799, 172);
			this._crdOwnerInfo.TabIndex = 0;
			this._crdOwnerInfo.TabStop = false;
			this._crdOwnerInfo.Text = "Owner Information";
			// 
			// _inputState
			// 
			this._inputState.BackGroundImageBegin = null;
			this._inputState.BackGroundImageEnd = null;
			this._inputState.BorderAdjustX = 1;
			this._inputState.BorderAdjustY = 1;
			this._inputState.IgnoreAutoCompleteCase = false;
			this._inputState.Location = new System.Drawing.Point(254, 112);
			this._inputState.Name = "_inputState";
			this._inputState.Size = new System.Drawing.Size(52, 20);
			this._inputState.TabIndex = 9;
			this._inputState.SmartListButtonClick += new System.EventHandler(this._inputState_SmartListButtonClick);
			this._inputState.Leave += new System.EventHandler(this._inputState_Leave);
			this._inputState.Enter += new System.EventHandler(this._inputState_Enter);
			this._inputState.TextChanged += new System.EventHandler(this._inputState_TextChanged);
			// 
			// _txtClaimNumber
			// 
			this._txtClaimNumber.BackGroundImageBegin = null;
			this._txtClaimNumber.BackGroundImageEnd = null;
			this._txtClaimNumber.BorderAdjustX = 1;
			this._txtClaimNumber.BorderAdjustY = 1;
			this._txtClaimNumber.Location = new System.Drawing.Point(514, 112);
			this._txtClaimNumber.MaskType = Core.Data.MaskType.Default;
			this._txtClaimNumber.Name = "_txtClaimNumber";
			this._txtClaimNumber.Size = new System.Drawing.Size(208, 20);
			this._txtClaimNumber.TabIndex = 23;
			this._txtClaimNumber.TreatSpacesAsSpecial = true;
			this._txtClaimNumber.Visible = false;
			// 
			// _txtPolicyNumber
			// 
			this._txtPolicyNumber.BackGroundImageBegin = null;
			this._txtPolicyNumber.BackGroundImageEnd = null;
			this._txtPolicyNumber.BorderAdjustX = 1;
			this._txtPolicyNumber.BorderAdjustY = 1;
			this._txtPolicyNumber.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this._txtPolicyNumber.Location = new System.Drawing.Point(514, 88);
			this._txtPolicyNumber.Name = "_txtPolicyNumber";
			this._txtPolicyNumber.Size = new System.Drawing.Size(208, 20);
			this._txtPolicyNumber.TabIndex = 21;
			// 
			// _lblClaimNumber
			// 
			this._lblClaimNumber.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblClaimNumber.Location = new System.Drawing.Point(408, 116);
			this._lblClaimNumber.Name = "_lblClaimNumber";
			this._lblClaimNumber.Size = new System.Drawing.Size(88, 13);
			this._lblClaimNumber.TabIndex = 22;
			this._lblClaimNumber.Text = "Claim number:";
			this._lblClaimNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._lblClaimNumber.Visible = false;
			// 
			// _txtPhoneExt
			// 
			this._txtPhoneExt.AllowAllSpecialChars = false;
			this._txtPhoneExt.AllowedSpecialChars = new char[0];
			this._txtPhoneExt.AllowLetters = false;
			this._txtPhoneExt.Location = new System.Drawing.Point(680, 64);
			this._txtPhoneExt.MaxLength = 20;
			this._txtPhoneExt.Name = "_txtPhoneExt";
			this._txtPhoneExt.Size = new System.Drawing.Size(42, 21);
			this._txtPhoneExt.TabIndex = 18;
			// 
			// _txtPhone
			// 
			this._txtPhone.Location = new System.Drawing.Point(598, 64);
			this._txtPhone.MaxLength = 14;
			this._txtPhone.Name = "_txtPhone";
			this._txtPhone.PhoneUnformatted = "          ";
			this._txtPhone.Size = new System.Drawing.Size(84, 21);
			this._txtPhone.TabIndex = 17;
			this._txtPhone.Text = "(   )    -    ";
			// 
			// _btnUpdateFromEstimate
			// 
			this._btnUpdateFromEstimate.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnUpdateFromEstimate.Location = new System.Drawing.Point(476, 133);
			this._btnUpdateFromEstimate.Name = "_btnUpdateFromEstimate";
			this._btnUpdateFromEstimate.Size = new System.Drawing.Size(160, 24);
			this._btnUpdateFromEstimate.TabIndex = 24;
			this._btnUpdateFromEstimate.Text = "Update From Estimate";
			this._btnUpdateFromEstimate.Visible = false;
			// 
			// _lblCityStZip
			// 
			this._lblCityStZip.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblCityStZip.Location = new System.Drawing.Point(16, 116);
			this._lblCityStZip.Name = "_lblCityStZip";
			this._lblCityStZip.Size = new System.Drawing.Size(145, 13);
			this._lblCityStZip.TabIndex = 7;
			this._lblCityStZip.Text = "City/State/Zip:";
			this._lblCityStZip.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _txtZip
			// 
			this._txtZip.Location = new System.Drawing.Point(312, 112);
			this._txtZip.Name = "_txtZip";
			this._txtZip.Properties.BorderSides = (DevExpress.XtraEditors.Controls.BorderSide)((((DevExpress.XtraEditors.Controls.BorderSide.Left | DevExpress.XtraEditors.Controls.BorderSide.Right) 
            | DevExpress.XtraEditors.Controls.BorderSide.Top) | DevExpress.XtraEditors.Controls.BorderSide.Bottom));
			this._txtZip.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
			this._txtZip.Properties.CharacterCasing = CharacterCasing.Normal;
			this._txtZip.Properties.ContextMenuStrip = null;
			this._txtZip.Properties.MaskData.Blank = " ";
			this._txtZip.Properties.MaskData.EditMask = "00000-9999";
			this._txtZip.Properties.MaskData.MaskType = DevExpress.XtraEditors.Controls.MaskType.Simple;
			this._txtZip.Properties.Style = new DevExpress.Utils.ViewStyle("ControlStyle", "BaseEdit", new System.Drawing.Font("Tahoma", 8.25F), "", DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor | DevExpress.Utils.StyleOptions.UseDrawEndEllipsis | DevExpress.Utils.StyleOptions.UseDrawFocusRectangle | DevExpress.Utils.StyleOptions.UseFont | DevExpress.Utils.StyleOptions.UseForeColor | DevExpress.Utils.StyleOptions.UseHorzAlignment | DevExpress.Utils.StyleOptions.UseImage | DevExpress.Utils.StyleOptions.UseWordWrap | DevExpress.Utils.StyleOptions.UseVertAlignment, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText);
			this._txtZip.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
			this._txtZip.Properties.XPThemeSupport = DevExpress.Utils.XPThemeSupport.Themed_WinForms;
			this._txtZip.Size = new System.Drawing.Size(80, 22);
			this._txtZip.TabIndex = 10;
			this._txtZip.Text = "     -    ";
			this._txtZip.Click += new System.EventHandler(this._txtZip_Click);
			this._txtZip.Leave += new System.EventHandler(this._txtZip_Leave);
			this._txtZip.KeyDown += new System.Windows.Forms.KeyEventHandler(this._txtZip_KeyDown);
			// 
			// _chkPrimaryPhone
			// 
			this._chkPrimaryPhone.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._chkPrimaryPhone.Location = new System.Drawing.Point(730, 66);
			this._chkPrimaryPhone.Name = "_chkPrimaryPhone";
			this._chkPrimaryPhone.Size = new System.Drawing.Size(68, 16);
			this._chkPrimaryPhone.TabIndex = 19;
			this._chkPrimaryPhone.Text = "Primary";
			// 
			// _chkPrimaryAddress
			// 
			this._chkPrimaryAddress.Checked = true;
			this._chkPrimaryAddress.CheckState = System.Windows.Forms.CheckState.Checked;
			this._chkPrimaryAddress.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._chkPrimaryAddress.Location = new System.Drawing.Point(271, 66);
			this._chkPrimaryAddress.Name = "_chkPrimaryAddress";
			this._chkPrimaryAddress.Size = new System.Drawing.Size(128, 16);
			this._chkPrimaryAddress.TabIndex = 4;
			this._chkPrimaryAddress.Text = "Primary";
			// 
			// _btnDetail
			// 
			this._btnDetail.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnDetail.Location = new System.Drawing.Point(639, 133);
			this._btnDetail.Name = "_btnDetail";
			this._btnDetail.Size = new System.Drawing.Size(76, 24);
			this._btnDetail.TabIndex = 25;
			this._btnDetail.Text = "Detail...";
			// 
			// _cmbAddress
			// 
			this._cmbAddress.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cmbAddress.Location = new System.Drawing.Point(184, 64);
			this._cmbAddress.Name = "_cmbAddress";
			this._cmbAddress.Size = new System.Drawing.Size(80, 21);
			this._cmbAddress.TabIndex = 3;
			// 
			// _cmbPhone
			// 
			this._cmbPhone.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cmbPhone.Location = new System.Drawing.Point(514, 64);
			this._cmbPhone.Name = "_cmbPhone";
			this._cmbPhone.Size = new System.Drawing.Size(77, 21);
			this._cmbPhone.TabIndex = 16;
			// 
			// _cmbCountry
			// 
			this._cmbCountry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cmbCountry.Location = new System.Drawing.Point(184, 136);
			this._cmbCountry.Name = "_cmbCountry";
			this._cmbCountry.Size = new System.Drawing.Size(72, 21);
			this._cmbCountry.TabIndex = 12;
			// 
			// _txtName
			// 
			this._txtName.Location = new System.Drawing.Point(184, 32);
			this._txtName.MaxLength = 85;
			this._txtName.Name = "_txtName";
			this._txtName.Size = new System.Drawing.Size(208, 21);
			this._txtName.TabIndex = 1;
			// 
			// _lblName
			// 
			this._lblName.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblName.Location = new System.Drawing.Point(16, 36);
			this._lblName.Name = "_lblName";
			this._lblName.Size = new System.Drawing.Size(88, 13);
			this._lblName.TabIndex = 0;
			this._lblName.Text = "Name:";
			this._lblName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblAddress
			// 
			this._lblAddress.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblAddress.Location = new System.Drawing.Point(16, 68);
			this._lblAddress.Name = "_lblAddress";
			this._lblAddress.Size = new System.Drawing.Size(88, 13);
			this._lblAddress.TabIndex = 2;
			this._lblAddress.Text = "Address:";
			this._lblAddress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblStreet
			// 
			this._lblStreet.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblStreet.Location = new System.Drawing.Point(16, 92);
			this._lblStreet.Name = "_lblStreet";
			this._lblStreet.Size = new System.Drawing.Size(88, 13);
			this._lblStreet.TabIndex = 5;
			this._lblStreet.Text = "Street:";
			this._lblStreet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblCountry
			// 
			this._lblCountry.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblCountry.Location = new System.Drawing.Point(16, 140);
			this._lblCountry.Name = "_lblCountry";
			this._lblCountry.Size = new System.Drawing.Size(88, 13);
			this._lblCountry.TabIndex = 11;
			this._lblCountry.Text = "Country:";
			this._lblCountry.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblEmail
			// 
			this._lblEmail.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblEmail.Location = new System.Drawing.Point(408, 36);
			this._lblEmail.Name = "_lblEmail";
			this._lblEmail.Size = new System.Drawing.Size(92, 13);
			this._lblEmail.TabIndex = 13;
			this._lblEmail.Text = "E-mail:";
			this._lblEmail.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblPhone
			// 
			this._lblPhone.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblPhone.Location = new System.Drawing.Point(408, 68);
			this._lblPhone.Name = "_lblPhone";
			this._lblPhone.Size = new System.Drawing.Size(88, 13);
			this._lblPhone.TabIndex = 15;
			this._lblPhone.Text = "Phone:";
			this._lblPhone.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lblPolicyNumber
			// 
			this._lblPolicyNumber.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblPolicyNumber.Location = new System.Drawing.Point(408, 92);
			this._lblPolicyNumber.Name = "_lblPolicyNumber";
			this._lblPolicyNumber.Size = new System.Drawing.Size(100, 13);
			this._lblPolicyNumber.TabIndex = 20;
			this._lblPolicyNumber.Text = "Policy number:";
			this._lblPolicyNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _txtStreet
			// 
			this._txtStreet.Location = new System.Drawing.Point(184, 88);
			this._txtStreet.MaxLength = 60;
			this._txtStreet.Name = "_txtStreet";
			this._txtStreet.Size = new System.Drawing.Size(208, 21);
			this._txtStreet.TabIndex = 6;
			// 
			// _txtCity
			// 
			this._txtCity.Location = new System.Drawing.Point(184, 112);
			this._txtCity.MaxLength = 30;
			this._txtCity.Name = "_txtCity";
			this._txtCity.Size = new System.Drawing.Size(64, 21);
			this._txtCity.TabIndex = 8;
			// 
			// _txtEmail
			// 
			this._txtEmail.Location = new System.Drawing.Point(514, 32);
			this._txtEmail.MaxLength = 320;
			this._txtEmail.Name = "_txtEmail";
			this._txtEmail.Size = new System.Drawing.Size(208, 21);
			this._txtEmail.TabIndex = 14;
			// 
			// _btnNotes
			// 
			this._btnNotes.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnNotes.Location = new System.Drawing.Point(718, 133);
			this._btnNotes.Name = "_btnNotes";
			this._btnNotes.Size = new System.Drawing.Size(76, 24);
			this._btnNotes.TabIndex = 26;
			this._btnNotes.Text = "Notes...";
			// 
			// _epName
			// 
			this._epName.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this._epName.ContainerControl = this;
			// 
			// _epStreet
			// 
			this._epStreet.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this._epStreet.ContainerControl = this;
			// 
			// _epCity
			// 
			this._epCity.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this._epCity.ContainerControl = this;
			// 
			// _epState
			// 
			this._epState.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this._epState.ContainerControl = this;
			// 
			// _epZip
			// 
			this._epZip.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this._epZip.ContainerControl = this;
			// 
			// _epPolicyNumber
			// 
			this._epPolicyNumber.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this._epPolicyNumber.ContainerControl = this;
			// 
			// _epClaimNumber
			// 
			this._epClaimNumber.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this._epClaimNumber.ContainerControl = this;
			// 
			// OwnerInformationSection
			// 
			this.Controls.Add(this._crdOwnerInfo);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "OwnerInformationSection";
			this.Size = new System.Drawing.Size(799, 172);
			this._crdOwnerInfo.ResumeLayout(false);
			this._crdOwnerInfo.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._txtZip)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._epName)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._epStreet)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._epCity)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._epState)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._epZip)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._epPolicyNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._epClaimNumber)).EndInit();
			this.ResumeLayout(false);

		}

		#region EventHandlers ..........................................................

		/// <summary>
		/// Delete handling for the masked postal box. When nothing real is selected and the text
		/// has not changed since the last key, the delete skips the character right of the caret
		/// plus any spaces and hyphens, then blanks the next real character with a space, the
		/// mask's blank. Example: "12345-6789" with the caret at 5 blanks the '6' and leaves the
		/// caret at 6.
		/// </summary>
		private void _txtZip_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
			if ( e.KeyCode == Keys.Delete && !_txtZip.Properties.ReadOnly ) {
				//Delete was pressed
				string fullText = _txtZip.Text;
				int textLength = fullText.Length;
				string selectedText = _txtZip.SelectedText;
				// A single selected separator (space or hyphen) counts as no selection, so the
				// custom delete still runs when the mask has highlighted a blank.
				if ( fullText == _lastPostal && (selectedText.Length == 0 || (selectedText.Length == 1 && !char.IsDigit(selectedText[0]) && !char.IsLetter(selectedText[0]))) ) {
					//No text was selected
					//And the Zip Code field has not been altered since
					//the last time the form was interacted with (aside from
					//more deletions)
					if ( _txtZip.SelectionStart < textLength ) {
						//There are characters to the right that can be deleted
						int jump = _txtZip.SelectionStart + 1;	//Ignore the character to the right of the caret
						// Empty loop body: it only moves jump past the separators that follow the
						// skipped character.
						for ( ; jump < textLength && (fullText[jump] == ' ' || fullText[jump] == '-'); jump++ ) {
							//Ignore spaces and hyphens
						}
						if ( jump < textLength ) {
							//There was at least one valid character found past hyphens and spaces
							fullText = fullText.Remove(jump, 1);
							fullText = fullText.Insert(jump, " ");
							_txtZip.Text = fullText;
						}
						// Suppressing the key stops the editor from running its own delete after
						// the text was already rewritten.
						e.Handled = true;
						_txtZip.SelectionStart = jump;
					}
				}
			}
			// Recorded on every key so the next Delete can tell whether the text changed in
			// between.
			_lastPostal = _txtZip.Text;
			// Any key in the postal box marks the postal code as unprocessed and re-arms its
			// warning, so leaving the box runs ProcessZipCode again.
			_pXVData.ZipCodeProcessed = false;
			_pXVData.ZipCodeWarningHasBeenShown = false;
		}

		/// <summary>
		/// Lets the combo offer every address type already stored, including ones outside the four
		/// added in Initialize.
		/// </summary>
		protected override void OnCreateControl() {
			base.OnCreateControl();
			// The following logic tries to set the combo address box property address to the forefront

			AddressesDoc na = _pXVData.EstData.Client.Addresses;
			AddressDoc doc = new AddressDoc();
			int doc_index = 0;
			DbUIList addressTypesList = new AddressDoc().AddressTypeList;
			// The indexer returns null past the last address, which ends the loop.
			// AddAddressOption skips display texts already present.
			while (null != (doc = na[doc_index++])) {				
				AddAddressOption(addressTypesList.GetDisplayText(doc.Type));
			}

			if (_pXVWrit.IsCommercial || _pXVWrit.IsAgricultural) {
				// _onLoad is held true around the switch, so removing Property and selecting Home
				// does not mark the project changed. The earlier value is restored afterwards.
				bool onLoadSave = this._onLoad;
				this._onLoad = true;
				RemoveAddressOption(addressTypesList.GetDisplayText("Property"));
				_cmbAddress.Text = addressTypesList.GetDisplayText("Home");
				this._onLoad = onLoadSave;
			}

		}

		private void _txtName_TextChanged(object sender, System.EventArgs e) {
			if (!_onLoad) {
				SetChanged();
			}
			string tmpStr = _txtName.Text;
			// The empty-name icon appears only once the results page was seen or SaveData has run.
			if (tmpStr.Length == 0 && (_pXVWrit.GetResultsPageSeen() || !_firstTime)) {
				_epName.SetError(_txtName, ERROR_MESSAGE_NAME);
			} else {
				_epName.SetError(_txtName, "");
			}
		}

		private void _cmbAddress_SelectedIndexChanged(object sender, System.EventArgs e) {
			if (!_onLoad) {
				SetChanged();
			}
			GetAddressData();
		}

		private void _chkPrimaryAddress_CheckedChanged(object sender, System.EventArgs e) {
			if (!_onLoad) {
				SetChanged();
			}
		}

		private void _txtStreet_TextChanged(object sender, System.EventArgs e) {
			if (!_onLoad) {
				SetChanged();
			}
			SetAddressErrorProviders(false);
		}

		private void _txtCity_TextChanged(object sender, System.EventArgs e) {
			if (!_onLoad) {
				SetChanged();
			}
			SetAddressErrorProviders(false);
		}

		private void _txtZip_TextChanged(object sender, System.EventArgs e) {
			if (!_onLoad) {
				SetChanged();
			}
			SetAddressErrorProviders(false);
		}

		/// <summary>
		/// Postal processing runs only for residential, BWI condo and manufactured-home projects.
		/// </summary>
		private void _txtZip_Leave(object sender, System.EventArgs e) {
			if (!_pXVWrit.IsResidential && !_pXVWrit.IsCondoBWI && !_pXVWrit.IsManHome) {
				return;
			}
			// The Parent.Disposing check avoids saving and processing while the form is closing.
			// An invalid code is neither saved nor processed here.
			if (Parent.Disposing == false && ZipCodeIsValid()) {
				SaveAddressData(false);
				if (!_pXVData.ZipCodeProcessed) {
					_pXVData.ProcessZipCode();
				}
			}
		}

		private void _cmbCountry_SelectedIndexChanged(object sender, System.EventArgs e) {
			if (!_onLoad) {
				SetChanged();
			}

			// A state that does not belong to the new country is cleared. IsStateInCountry also
			// switches the postal mask and label.
			if (IsStateInCountry() == false) {
				_inputState.Text = "";
			}

			_inputState.SelectionStart = 0;
		}

		private void _txtEmail_TextChanged(object sender, System.EventArgs e) {
			if (!_onLoad) {
				SetChanged();
			}
		}

		private void _cmbPhone_SelectedIndexChanged(object sender, System.EventArgs e) {
			if (!_onLoad) {
				SetChanged();
			}
			GetPhoneData();
		}

		private void _txtPhone_TextChanged(object sender, System.EventArgs e) {
			if (!_onLoad) {
				SetChanged();
			}
		}

		private void _txtPhoneExt_TextChanged(object sender, System.EventArgs e) {
			if (!_onLoad) {
				SetChanged();
			}
		}

		private void _chkPrimaryPhone_CheckedChanged(object sender, System.EventArgs e) {
			if (!_onLoad) {
				SetChanged();
			}
		}

		/// <summary>
		/// The status is worked out from the policy stored in the document, while the empty test
		/// uses the text in the box.
		/// </summary>
		private void _txtPolicyNumber_TextChanged(object sender, System.EventArgs e) {
			if (!_onLoad) {
				SetChanged();
			}

			CovLossInfoDoc CoverageLossInfo = _pXVData.EstData.Adm.CoverageLossInfo;
			string doc_policy = CoverageLossInfo.GetPolicyUnformatted(_pXVData.EstData.Xm8State.IsAvailable(AvailableEnum.ULTIMATE_BACKCOMPAT));
			bool isTS = (_pXVData.EstData.Info.ProjType == ProjectType.PT_TASK_SITE);
			RequiredInputStatus status = ValidProjData.CheckValidPolicyNum(doc_policy, _pXVData.EstData.Xm8State, _pXVData.EstData.Info.IsAsgn, isTS);
			if (status == RequiredInputStatus.SERVER_REQUIRED ||
				status == RequiredInputStatus.ECS_REQUIRED ||
				status == RequiredInputStatus.ECS_MASKED) {
				string tmpStr = _txtPolicyNumber.Text;
				if (tmpStr.Length == 0 && (_pXVWrit.GetResultsPageSeen() || !_firstTime)) {
					string valeur = ERROR_MESSAGE_POLICY_NUMBER;
					_epPolicyNumber.SetError(_txtPolicyNumber, valeur);
				} else {
					_epPolicyNumber.SetError(_txtPolicyNumber, "");
				}
			}
		}

		private void _txtClaimNumber_TextChanged(object sender, System.EventArgs e) {
			if (!_onLoad) {
				SetChanged();
			}

			// Claim checks apply only when OWNERS_UNINSURED is available, the same condition that
			// makes the claim box visible.
			if (_pXVData.EstData.Xm8State.IsAvailable(AvailableEnum.OWNERS_UNINSURED)) {
				CovLossInfoDoc CoverageLossInfo = _pXVData.EstData.Adm.CoverageLossInfo;
				bool allowWide = _pXVData.EstData.Xm8State.IsAvailable(AvailableEnum.ULTIMATE_BACKCOMPAT);
				string doc_claim = CoverageLossInfo.GetClaimUnformatted(allowWide);
				RequiredInputStatus status = ValidProjData.CheckValidClaimNum(doc_claim, _pXVData.EstData.Xm8State, _pXVData.EstData.Info.IsAsgn);
				if (status == RequiredInputStatus.SERVER_REQUIRED ||
					status == RequiredInputStatus.ECS_REQUIRED ||
					status != RequiredInputStatus.OK) {
					string tmpStr = _txtClaimNumber.UnmaskedText;
					if (tmpStr.Length == 0 && (_pXVWrit.GetResultsPageSeen() || !_firstTime)) {
						string valeur = ERROR_MESSAGE_CLAIM_NUMBER;
						_epClaimNumber.SetError(_txtClaimNumber, valeur);
					} else {
						_epClaimNumber.SetError(_txtClaimNumber, "");
					}
				}
			}
		}

		/// <summary>
		/// The suspend flag is used up by one focus event: it is reset to false whether or not it
		/// blocked setting the focus section.
		/// </summary>
		private void OnOwnerInformationSectionGotFocus(object sender, System.EventArgs e) {
			//We must set the FocusSection for this section
			//We don't want to override the _suspendSettingFocusSection
			if (!_pXVWrit.GetSuspendSettingFocusSection()) {
				_pXVWrit.FocusSection = this;
			}

			_pXVWrit.PutSuspendSettingFocusSection(false);

			if (OwnerInformationSectionGotFocus != null) {
				OwnerInformationSectionGotFocus(sender, e);
			}
		}

		private void _btnDetail_GotFocus(object sender, EventArgs e) {
			_pXVWrit.PutFocusControlName(((Control)sender).Name);
		}

		private void _btnNotes_GotFocus(object sender, EventArgs e) {
			_pXVWrit.PutFocusControlName(((Control)sender).Name);
		}

		private void _chkPrimaryAddress_GotFocus(object sender, EventArgs e) {
			_pXVWrit.PutFocusControlName(((Control)sender).Name);
		}

		private void _chkPrimaryPhone_GotFocus(object sender, EventArgs e) {
			_pXVWrit.PutFocusControlName(((Control)sender).Name);
		}

		/// <summary>
		/// Saves the address still shown before the user picks another type. SelectedIndexChanged
		/// then loads the new type over the fields.
		/// </summary>
		private void _cmbAddress_GotFocus(object sender, EventArgs e) {
			_pXVWrit.PutFocusControlName(((Control)sender).Name);
			SaveAddressData(false);
		}

		private void _cmbCountry_GotFocus(object sender, EventArgs e) {
			_pXVWrit.PutFocusControlName(((Control)sender).Name);
		}

		/// <summary>
		/// Same pattern for phones: the current number is stored before the type changes.
		/// </summary>
		private void _cmbPhone_GotFocus(object sender, EventArgs e) {
			_pXVWrit.PutFocusControlName(((Control)sender).Name);
			SavePhoneData();
		}

		private void _txtCity_GotFocus(object sender, EventArgs e) {
			_pXVWrit.PutFocusControlName(((Control)sender).Name);
		}

		private void _txtEmail_GotFocus(object sender, EventArgs e) {
			_pXVWrit.PutFocusControlName(((Control)sender).Name);
		}

		private void _txtName_GotFocus(object sender, EventArgs e) {
			_pXVWrit.PutFocusControlName(((Control)sender).Name);
		}

		private void _txtPhone_GotFocus(object sender, EventArgs e) {
			_pXVWrit.PutFocusControlName(((Control)sender).Name);
		}

		private void _txtPolicyNumber_GotFocus(object sender, EventArgs e) {
			_pXVWrit.PutFocusControlName(((Control)sender).Name);
		}

		private void _txtClaimNumber_GotFocus(object sender, EventArgs e) {
			_pXVWrit.PutFocusControlName(((Control)sender).Name);
		}

		private void _txtStreet_GotFocus(object sender, EventArgs e) {
			_pXVWrit.PutFocusControlName(((Control)sender).Name);
		}

		private void _txtZip_GotFocus(object sender, EventArgs e) {
			_pXVWrit.PutFocusControlName(((Control)sender).Name);
		}

		/// <summary>
		/// Focus is put back on the button after the modal dialog closes.
		/// </summary>
		private void _btnDetail_Click(object sender, System.EventArgs e) {
			DisplayDetailForm();
			_btnDetail.Focus();
		}

		private void _btnNotes_Click(object sender, System.EventArgs e) {
			// Raised before the notes dialog opens, so listeners can save first.
			OnForceSaveSpecial();
			DisplayNotesForm();
			_btnNotes.Focus();
		}

		private void OnForceSaveSpecial() {
			if (ForceSaveSpecial != null) {
				ForceSaveSpecial();
			}
		}

		#endregion EventHandlers
		#region Helper Functions .......................................................

		///<summary>SetChanged, called by the UI when something is changed.</summary>
		private void SetChanged() {
			if (!_onLoad) {
				_pXVWrit.SetChanged(true);
			}
		}

		private void TestForShiftTabPressed() {
			// GetKeyState sets the high bit (DOWN, 0x8000) while a key is held, so both keys must
			// be down at the moment of the check.
			int shiftDown = User32.GetKeyState((int)System.Windows.Forms.Keys.ShiftKey);
			int tabDown = User32.GetKeyState((int)System.Windows.Forms.Keys.Tab);
			if (0 != (shiftDown & DOWN) && 0 != (tabDown & DOWN)) {
				this.ShiftTabPressed = true;
			} else {
				this.ShiftTabPressed = false;
			}
		}

		private bool ShiftTabPressed {
			get {
				return _shiftTabPressed;
			}
			set {
				_shiftTabPressed = value;
			}
		}
		#region Get and Save Data ......................................................

		///<summary>GetAddressData, gets the current doc, and displays the currently selected address type.</summary>
		private void GetAddressData() {
			// Get the current address doc
			ClientDoc client = _pXVData.EstData.Client;
			AddressesDoc na = client.Addresses;
			AddressDoc doc = new AddressDoc();
			String addressType = CoreForm.GetComboDbValue(_cmbAddress);
			// reset the OkayTovalidate fields
			SetOkayToValidateAddresses(na);
			na.Get(addressType, out doc);

			if (doc != null) {
				_cmbCountry.Text = Core.Data.Country.GetName(doc.Country);
				_txtStreet.Text = doc.Street;
				_txtCity.Text = doc.City;
				_inputState.Text = doc.State;
				_txtZip.Text = doc.Postal;

				if (doc.Primary) {
					_chkPrimaryAddress.Checked = true;
				} else {
					_chkPrimaryAddress.Checked = false;
				}
			} else {
				// A type with no stored address shows blank fields with USA as country.
				_cmbCountry.Text = Core.Data.Country.GetName(CountryType.USA);
				_txtStreet.Text = "";
				_txtCity.Text = "";
				_inputState.Text = "";
				_txtZip.Text = "";
			}
			_inputState.SelectionStart = 0;
			_txtZip.SelectionStart = 0;

			SetAddressErrorProviders(false);
		}

		///<summary>GetPhoneData, gets the current doc, and displays the currently selected phone type.</summary>
		private void GetPhoneData() {
			// Get the current phone doc
			ClientDoc client = _pXVData.EstData.Client;
			PhoneDoc doc = new PhoneDoc();
			string tmpString = CoreForm.GetComboDbValue(_cmbPhone);
			client.ContactMethods.GetPhone(tmpString, out doc);
			if (doc != null) {
				_txtPhone.PhoneUnformatted = doc.PhoneUnformatted;
				_txtPhoneExt.Text = doc.Extension;
				bool tmpBool = doc.Primary;
				if (tmpBool) {
					_chkPrimaryPhone.Checked = true;
				} else {
					_chkPrimaryPhone.Checked = false;
				}
			} else {
				_txtPhone.PhoneUnformatted = "";
				_txtPhoneExt.Text = "";
				_chkPrimaryPhone.Checked = false;
			}
			_txtPhone.SelectionStart = 0;
		}

		// Runs the state smart list only when the entered state fails to match
		// a known state abbreviation.
		private bool ValidateState() {
			// if hit cancel button once or any important field has yet to be filled in, do not validate
			string enteredText = _inputState.Text.Trim();
			// A blank state passes here; the required-state check is left to the error providers
			// and ValidatePage.
			if (enteredText == null || enteredText.Length == 0 || enteredText == "__" || enteredText == "  ") {
				return true;
			}
			CountryType theCountry = Core.Data.Country.GetFromName(_cmbCountry.Text);
			CountryType guessedCountry = Core.Data.State.GuessCountryFromStateAbbrev(Core.Data.CountryProductType.Any, theCountry, enteredText);
			// A recognized abbreviation also switches the country combo to the country it belongs
			// to.
			if (guessedCountry != CountryType.UNKNOWN) {
				if (_cmbCountry.Items.Count > 0) {
					_cmbCountry.Text = Core.Data.Country.GetName(guessedCountry);
				}

				if (_pXVWrit.GetResultsPageSeen() || !_firstTime) {
					_epState.SetError(_txtCity, "");
				}
				return true;
			}

			//Any state that is wrong will be corrected through
			//the smartlist unless Cancel is used.
			_clearStateField = true;
			// When a smart list is already open, the Leave that its dialog causes must not open a
			// second one.
			return _stateSmartListCreated || StateSmartList();
		}

		private bool ZipCodeIsValid() {
			string zipPostalCode = _txtZip.Text;
			string countryText = _cmbCountry.Text;
			CountryType countryType = Core.Data.Country.GetFromName(countryText);
			return AddressDoc.IsPostalCodeValidForXV(zipPostalCode, countryType);
		}

		/// <summary>Shows a WinForms smart list for States</summary>
		/// <returns>boolean of smart list result</returns>
		private bool StateSmartList() {
			// The zip button is always offered; read-only projects open the list read only.
			Core.MP.Model.SmartListModel.SLFlags flags = Core.MP.Model.SmartListModel.SLFlags.SHOW_ZIP_BUTTON;
			if (_pXVWrit.IsReadOnly) {
				flags |= Core.MP.Model.SmartListModel.SLFlags.SL_READ_ONLY;
			}
			using (Core.UI.WinForms.StateSmartListUI ssl = new Core.UI.WinForms.StateSmartListUI()) {
				AddressFormats formats = default(AddressFormats);
				ssl.Initialize(Core.Data.Country.GetFromName(_cmbCountry.Text), _inputState.Text.Trim(), flags, formats);
				// Set before ShowDialog, because the dialog takes focus and fires Leave on the
				// state box again.
				_stateSmartListCreated = true;

				if (ssl.ShowDialog(_pXVWrit) == DialogResult.OK) {
					UpdateStateAndCountry(ssl.SelectedState, ssl.SelectedCountry);

					//Move on to the next field in the direction of travel.
					if (!this.ShiftTabPressed) {
						_txtZip.Focus();
					} else {
						_txtCity.Focus();
					} 
					this.ShiftTabPressed = false;
					_stateSmartListCreated = false;
					return true;
				}

				//the cancel click results in an edit of a state
				if (_clearStateField) {
					_inputState.Text = "";
				}
				_inputState.SelectAll();
				_inputState.Focus();
				_stateSmartListCreated = false;

				return false;
			}
		}

		private void UpdateStateAndCountry(string state, CountryType country) {
			ArrangeForCountry(country);
			_inputState.Text = state;
		}
		/// <summary>Sets up the country, called on an update from the state smart list.</summary>
		/// <param name="country">country type to update this UI with</param>
		private void ArrangeForCountry(CountryType country) {
			if (_cmbCountry.Items.Count > 0) {
				_cmbCountry.Text = Core.Data.Country.GetName(country);
			}
			switch (country) {
				case CountryType.CANADA:
					_lblCityStZip.Text = Ixrerio.Data.XVRes.XVRS.CITY_PROVINCE_POSTAL_COLON;
					// Canadian postal mask: the '>' upper-cases the letters, giving the form "A1A
					// 1A1".
					_txtZip.Properties.MaskData.EditMask = ">L0L 0L0";
					break;
				case CountryType.USA:
				default:
					_lblCityStZip.Text = Ixrerio.Data.XVRes.XVRS.CITY_STATE_ZIP_COLON;
					_txtZip.Properties.MaskData.EditMask = "00000-9999";
					break;
			}
		}

		private void DisplayDetailForm() {
#if false // ContactDetailsFormView (the contact-details dialog) is in no part.
			ContactFlags flags = ContactFlags.DO_VALIDATION;
			bool readOnly = !(_pXVWrit.GetAccess() == AccessType.ATWrite);
			if (readOnly) {
				flags |= ContactFlags.READ_ONLY;
			}
			ClientDoc clientDoc = _pXVData.EstData.Contacts.Client;
			ContactDetailsModel model = new ContactDetailsModel();
			model.Initialize(_pXVData.EstData.Xm8State, clientDoc, "CNT", readOnly);
			ContactDetailsPresenter presenter = new ContactDetailsPresenter(model);
			ContactDetailsFormView view = new ContactDetailsFormView();
			view.Initialize(presenter, flags);
			view.SetOwner(this);
			// Only an OK writes the contact data back and marks the project changed. readOnly
			// applies to any access other than ATWrite.
			if (view.ShowDialog() == true) {
				_pXVData.EstData.Contacts.Client = clientDoc;
				_pXVWrit.SetChanged(true);
			}
#endif
		}

		private void DisplayNotesForm() {
			// The dialog is read only unless access is ATWrite. Only an OK marks the project
			// changed.
			using (AdmNote dlg = new AdmNote()) {
				dlg.Initialize(_pXVData.EstData, !(_pXVWrit.GetAccess() == AccessType.READ_WRITE));
				//If user clicked OK, set the changed flag.

				if (dlg.ShowDialog(_pXVWrit) == DialogResult.OK) {
					_pXVWrit.SetChanged(true);
				}
			}
		}

		///<summary>IsStateInCountry, determines if the current state matches current country selection.</summary>
		///<return>Boolean, True if State is valid.</return>
		private bool IsStateInCountry() {
			string countryString;
			CountryType countryType = CountryType.USA;
			countryString = _cmbCountry.Text;
			// A country name that matches no enum value leaves USA as the default.
			int retVal = Enum.GetNames(typeof(CountryType)).Length;
			for (int i = 0; i < retVal; i++) {
				if (countryString == Core.Data.Country.GetName((CountryType)i)) {
					countryType = (CountryType)i;
				}
			}

			string state = _inputState.Text.Trim();

			// Side effect: the label and postal mask switch to the country before the state is
			// checked.
			ArrangeForCountry(countryType);
			return Core.Data.State.IsStateInCountry(countryType, state);
		}

		///<summary>LoadData, is called from the writer, when looking at the Owners Info results page</summary>
		public void LoadData() {
			// While _onLoad is true, the TextChanged and CheckedChanged handlers do not mark the
			// project as changed, so loading does not make it dirty.
			_onLoad = true;
			using (new WaitIndicator()) {
				// Get the current address doc
				ClientDoc client = _pXVData.EstData.Client;
				AddressesDoc na = client.Addresses;
				AddressDoc doc = new AddressDoc();
				PhoneDoc phone = new PhoneDoc();

				// Only enum values 1 and 2 are listed. Value 0 is skipped and the loop stops after
				// 2.
				_cmbCountry.Items.Clear();
				// Generate a Combo, from the Enum
				int retVal = Enum.GetNames(typeof(CountryType)).Length;
				for (int i = 0; i < retVal; i++) {
					if (i != 0) {
						String countryName = Core.Data.Country.GetName((CountryType)i);
						_cmbCountry.Items.Add(countryName);
					}
					if (i == 2) {
						break;
					}
				}
				if (_cmbCountry.Items.Count > 0) {
					_cmbCountry.Text = Core.Data.Country.GetName((CountryType)1);
				}

				//Get the Name
				_txtName.Text = client.Name;
				bool isHomeValid = false;
				bool gotAHomeOrPropertyAddress = false;
				// Prefers the Home address, or else the Property address, whichever is open to
				// validation. Any other case falls back to the last edited type, or to the primary
				// address.
				if (OkayToValidateHomeAddress == true) {
					gotAHomeOrPropertyAddress = true;
					if (na.Get("Home", out doc) == true) {
						isHomeValid = IsAddressValid(doc);
					} else {
						// doc may come back null from Get, so a placeholder is created to hold the
						// type. It is still replaced below, because isHomeValid stays false.
						if (doc == null) {
							doc = new AddressDoc();
						}
						doc.Type = "Home";
					}
				} else if (OkayToValidatePropertyAddress == true) {
					gotAHomeOrPropertyAddress = true;
					if (na.Get("Property", out doc) == true) {
						isHomeValid = IsAddressValid(doc);
					} else {
						if (doc == null) {
							doc = new AddressDoc();
						}
						doc.Type = "Property";
					}
				}
				if (isHomeValid == false || gotAHomeOrPropertyAddress == false) {
					if (this._lastAddressType.Length > 0) {
						na.Get(this._lastAddressType, out doc);
					} else {
						na.GetPrimary(out doc);
					}
				}

				// Home or property types for commerical insured structure, force display of the last non property address?
				if (doc != null) {
					// In the Property address list you can set a Home job site address as Primary,
					// thus defeating _cmbAddress.ResetText() thus leaving "Property" in the box. We must correct 
					// that not allowing "Property" into the box for Commercial and Agriculture projects.
					if (this._pXVWrit.IsCommercial || this._pXVWrit.IsAgricultural) {
						if (doc.Type == "Property") {
							int doc_index = 0;
							// Commercial and agricultural projects never show Property. This walks
							// the list from index 1 until it finds a non-Property entry, or runs
							// out and leaves doc null.
							while (doc_index++ != -1 && doc.Type == "Property" && (null != (doc = na[doc_index]))) {
								// keep going	
							} 
						}
					}
				}

				if (doc != null) {
					_cmbAddress.Text = new AddressDoc().AddressTypeList.GetDisplayText(doc.Type);
					_txtStreet.Text = doc.Street;
					_txtCity.Text = doc.City;
					_inputState.Text = doc.State;
					_txtZip.Text = doc.Postal;
					_cmbCountry.Text = Core.Data.Country.GetName(doc.Country);

					if (doc.Primary) {
						_chkPrimaryAddress.Checked = true;
					} else {
						_chkPrimaryAddress.Checked = false;
					}
				} else {
					_cmbAddress.Text = "";
					_txtStreet.Text = "";
					_txtCity.Text = "";
					_inputState.Text = "";
					_txtZip.Text = "";
					_cmbCountry.Text = Core.Data.Country.GetName(CountryType.USA);
				}
				// Run after the fields are filled, so the validation flags match the address type
				// now shown.
				SetOkayToValidateAddresses(na);
				SetAddressErrorProviders(false);
				// Records the Home and Property postal codes as loaded, the baseline for
				// CheckForZipCodeChange.
				SaveZipCodes();
				//Get the Email
				_txtEmail.Text = client.ContactMethods.Email.Address;
				//Get the primary Phone
				client.ContactMethods.GetPrimaryPhone(out phone);
				DbUIList phoneTypes = new PhoneDoc().PhoneTypeList;
				if (phone != null) {
					_cmbPhone.Text = phoneTypes.GetDisplayText(phone.Type);
					_txtPhone.PhoneUnformatted = phone.PhoneUnformatted;
					_txtPhoneExt.Text = phone.Extension;
					bool tmpBool = phone.Primary;
					if (tmpBool) {
						_chkPrimaryPhone.Checked = true;
					} else {
						_chkPrimaryPhone.Checked = false;
					}
				} else {
					_cmbPhone.Text = phoneTypes.GetDisplayText("Home");
					_txtPhone.PhoneUnformatted = "";
					_txtPhoneExt.Text = "";
					_chkPrimaryPhone.Checked = false;
				}

				//Get the Policy Number
				CovLossInfoDoc CoverageLossInfo = _pXVData.EstData.Adm.CoverageLossInfo;
				string policyNumber = CoverageLossInfo.Policy;
				string claimNumber = CoverageLossInfo.Claim;
				_txtPolicyNumber.Text = policyNumber;
				// With OWNERS_UNINSURED the policy box takes the Default mask (121 has no limited numeric one) and the
				// claim box is shown. Otherwise the policy box allows 20 alphanumeric characters.
				if (_pXVData.EstData.Xm8State.IsAvailable(AvailableEnum.OWNERS_UNINSURED)) {
					_txtPolicyNumber.MaskType = MaskType.Default;
					_lblClaimNumber.Visible = true;
					_txtClaimNumber.Visible = true;
					_txtClaimNumber.Text = claimNumber;
				} else {
					_txtPolicyNumber.MaskType = MaskType.Default;
					_txtPolicyNumber.Mask = new string('c', 20);
				}
				// Marks the section as seen before the enabled state is applied.
				_pXVData.PutUISectionSeen(_pXVData.OwnerInfoSectID, true);
				if (_pXVWrit.IsReadOnly) {
					SetEnabled(false);
				} else {
					SetEnabled(true);
				}
				ShowHideUpdateFromEstimateButton();
			}
			// Cleared outside the wait indicator, so changes made after loading are tracked again.
			_onLoad = false;
		}
		
		///<summary>Save Zip Codes, in order to determine when to check for zip code change for formula validation</summary>
		private void SaveZipCodes() {
			// property and home zip codes should be saved

			if (_pXVWrit.IsResidential || _pXVWrit.IsCondoBWI || _pXVWrit.IsCondoAB || _pXVWrit.IsManHome) {
				// Get the current address doc
				ClientDoc client = _pXVData.EstData.Client;
				AddressesDoc na = client.Addresses;
				AddressDoc doc = new AddressDoc();

				// Property Zip code
				if (na.Get("PROPERTY", out doc)) {
					_propertyZip = doc.Postal;
				}
				// Home Zip code
				if (na.Get("HOME", out doc)) {
					_homeZip = doc.Postal;
				}
			}
		}
		///<summary>Shows the button to update from the Estimate when an associated estimate
		/// belongs to another project; otherwise the button is hidden.</summary>
		private void ShowHideUpdateFromEstimateButton() {
			string projectCode, claimNumber, policyNumber;
			_pXVData.Xm8Tables.Estimate.GetAssociatedEstimates(this._pXVWrit.ProfileCode, this._pXVWrit.ProjectCode, out projectCode, out claimNumber, out policyNumber);

			// Shown only when an associated estimate exists and belongs to a different project
			// code.
			_btnUpdateFromEstimate.Visible = ((projectCode.Length > 0) && (projectCode != _pXVWrit.ProjectCode));
		}

		///<summary>Import information from the estimate, from the Assignment dialog UI</summary>
		///<param name="doc">Estimate doc to import from</param>
		public void ImportInfoFromEstimate(EstimateDoc doc) {
			_txtName.Text = doc.Client.Name;
			
			AddressesDoc na = _pXVData.EstData.Client.Addresses;
			AddressDoc na_doc = new AddressDoc();
			// Every address type of the estimate missing from the project is added as a clone.
			// Types the project already has are not overwritten.
			if (doc.Client.Addresses.GetFirst(out na_doc)) {
				do {
					AddressDoc est_doc = new AddressDoc();
					if (na.Get(na_doc.Type, out est_doc)) {
						est_doc = na_doc;
					} else {
						AddressDoc est_doc_new = new AddressDoc();
						est_doc_new.CloneReferenceFrom(na_doc);
						na.Add(est_doc_new);
					}
				} while (doc.Client.Addresses.GetNext(na_doc, out na_doc));
			}

			String addressType = CoreForm.GetComboDbValue(_cmbAddress);
			AddressDoc add_doc;
			// Only the type shown in the combo is copied into the fields; the other types just go
			// into the data.
			if (doc.Client.Addresses.Get(addressType, out add_doc)) {
				_txtStreet.Text = add_doc.Street;
				_txtCity.Text = add_doc.City;
				_inputState.Text = add_doc.State;
				_cmbCountry.Text = Core.Data.Country.GetName(add_doc.Country);
				_txtZip.Text = add_doc.Postal;

				if (add_doc.Primary) {
					_chkPrimaryAddress.Checked = true;
				} else {
					_chkPrimaryAddress.Checked = false;
				}
			}
			//Get the Email
			_txtEmail.Text = doc.Client.ContactMethods.Email.Address;
			//Get the Phone, first the current selection
			PhoneDoc phone_doc = new PhoneDoc();
			// Phones are merged the same way: missing types are cloned in and existing ones are
			// kept.
			if (doc.Client.ContactMethods.GetFirstPhone(out phone_doc)) {
				do {
					PhoneDoc client_phone = new PhoneDoc();
					String convert = phone_doc.PhoneUnformatted;
					phone_doc.PhoneUnformatted = convert;
					if (_pXVData.EstData.Client.ContactMethods.GetPhone(phone_doc.Type, out client_phone)) {
						client_phone = phone_doc;
					} else {
						PhoneDoc client_phone_new = new PhoneDoc();
						client_phone_new.CloneReferenceFrom(phone_doc);
						_pXVData.EstData.Client.ContactMethods.AddPhone(client_phone_new);
					}
				} while (doc.Client.ContactMethods.GetNextPhone(phone_doc, out phone_doc));
			}

			String phoneType = CoreForm.GetComboDbValue(_cmbPhone);
			PhoneDoc phone;
			if (doc.Client.ContactMethods.GetPhone(phoneType, out phone)) {
				_txtPhone.PhoneUnformatted = phone.PhoneUnformatted;
				_txtPhoneExt.Text = phone.Extension;
				bool tmpBool = phone.Primary;
				if (tmpBool) {
					_chkPrimaryPhone.Checked = true;
				} else {
					_chkPrimaryPhone.Checked = false;
				}
			}
			//Get the Policy Number
			_txtPolicyNumber.Text = doc.Adm.CoverageLossInfo.Policy;
		}

		///<summary>Check for the zip code change, in order to do the formula validation</summary>
		private void CheckForZipCodeChange() {
			// Only these project kinds track postal changes; for the others the writer's
			// zip-change flags are left as they were.
			if (_pXVWrit.IsResidential || _pXVWrit.IsCondoBWI || _pXVWrit.IsCondoAB || _pXVWrit.IsManHome) {
				// Get the current address doc
				ClientDoc client = _pXVData.EstData.Client;
				AddressesDoc na = client.Addresses;
				AddressDoc doc = new AddressDoc();
				AddressDoc homeDoc = new AddressDoc();
				// All three flags start false, so each branch below only has to set the flags that
				// apply.
				_pXVWrit.SetZipCodeChanged(false);
				_pXVWrit.SetUsePropertyZipCode(false);
				_pXVWrit.SetUseHomeZipCode(false);
				// check Property Zip code
				if (na.Get("PROPERTY", out doc)) {
					string currentPropertyZip = doc.Postal;
					currentPropertyZip = currentPropertyZip.Trim();
					_propertyZip = _propertyZip.Trim();
					// Compared trimmed, so padding left by the mask alone does not count as a
					// change.
					if (!currentPropertyZip.Equals(_propertyZip)) {
						_pXVWrit.SetZipCodeChanged(true);
						_pXVWrit.SetUsePropertyZipCode(true);
						_pXVWrit.SetUseHomeZipCode(false);
						currentPropertyZip = ZipCodeFormatting.Unformatted(currentPropertyZip);
						// The property postal code was cleared. That is not reported as a property
						// change; the home postal code becomes the fallback.
						if (currentPropertyZip.Length == 0) {
							_pXVWrit.SetZipCodeChanged(false);
							_pXVWrit.SetUsePropertyZipCode(false);
							_pXVWrit.SetUseHomeZipCode(false);
							// Check home zip code
							if (na.Get("HOME", out homeDoc)) {
								string currentHomeZip = ZipCodeFormatting.Unformatted(homeDoc.Postal);
								if (currentHomeZip.Length > 0) {
									// need to fall back on home zip if no property-should do when first went to results page
									_propertyZip = ZipCodeFormatting.Unformatted(_propertyZip);
									// The property code used to be non-empty and is now gone, so
									// the home code is used even if it did not change itself.
									if (_propertyZip.Length > 0) {
										_pXVWrit.SetZipCodeChanged(true);
										_pXVWrit.SetUsePropertyZipCode(false);
										_pXVWrit.SetUseHomeZipCode(true);
									} else if (na.Get("HOME", out homeDoc)) {
										string currentHomeZipMask = homeDoc.Postal;
										// Here the saved property code was empty as well, so the
										// home code counts only if it differs from the home code
										// saved by SaveZipCodes.
										if (!currentHomeZipMask.Equals(_homeZip.Trim())) {
											_pXVWrit.SetZipCodeChanged(true);
											_pXVWrit.SetUsePropertyZipCode(false);
											_pXVWrit.SetUseHomeZipCode(true);
										}
									}
								}
							}
						} // Length == 0
					} else {
						currentPropertyZip = ZipCodeFormatting.Unformatted(currentPropertyZip);
						// The property code is unchanged and empty. Only a change in the home code
						// can then raise the flag.
						if (currentPropertyZip.Length == 0) {
							if (na.Get("HOME", out homeDoc)) {
								string currentHomeZip = homeDoc.Postal;
								currentHomeZip = currentHomeZip.Trim();
								if (!currentHomeZip.Equals(_homeZip.Trim())) {
									_pXVWrit.SetZipCodeChanged(true);
									_pXVWrit.SetUsePropertyZipCode(false);
									_pXVWrit.SetUseHomeZipCode(true);
									currentHomeZip = ZipCodeFormatting.Unformatted(currentHomeZip);
									// A home code that changed to blank is not reported as a
									// change.
									if (currentHomeZip.Length == 0) {
										_pXVWrit.SetZipCodeChanged(false);
										_pXVWrit.SetUsePropertyZipCode(false);
										_pXVWrit.SetUseHomeZipCode(false);
									}
								}
							}
						}
					}// compare Property Zipcode with Member Data Zipcode
				} // retrieve property zipcode
			} // if is residential ...
		}

		///<summary>Saves the data of this section.</summary>
		public void SaveData(bool clearPicklists) {
			using (new WaitIndicator()) {
				// Save the Name.
				ClientDoc client = _pXVData.EstData.Client;
				client.Name = _txtName.Text;
				// Save the Address data
				SaveAddressData(true);
				// Save the Email
				client.ContactMethods.Email.Address = _txtEmail.Text;
				// Save the Phone data
				SavePhoneData();

				CovLossInfoDoc CoverageLossInfo = _pXVData.EstData.Adm.CoverageLossInfo;
				// Save the Policy Number and Claim Number Text Boxes (UnmaskedText)
				if (_txtPolicyNumber.UnmaskedText != CoverageLossInfo.Policy) {
					_pXVData.EstData.ProjectAuditTrailFromTo(AuditType.PolicyNumberChange, CoverageLossInfo.Policy, _txtPolicyNumber.UnmaskedText);
					CoverageLossInfo.Policy = _txtPolicyNumber.UnmaskedText;
				}

				if (_pXVData.EstData.Xm8State.IsAvailable(AvailableEnum.OWNERS_UNINSURED)) {
					bool allowWide = _pXVData.EstData.Xm8State.IsAvailable(AvailableEnum.ULTIMATE_BACKCOMPAT);
					string doc_claim = CoverageLossInfo.GetClaimUnformatted(allowWide);
					string text_claim = _txtClaimNumber.UnmaskedText;
					if (text_claim != doc_claim) {
						_pXVData.EstData.ProjectAuditTrailFromTo(AuditType.ClaimNumberChange, doc_claim, text_claim);
						CoverageLossInfo.SetClaimUnformatted(allowWide, text_claim);
					}
				}

				// Once cleared, error icons show on later edits even before the results page is
				// seen.
				if (_firstTime) {
					_firstTime = false;
				}
			}
		}

		// if conditions demand it, we save out this address if we've made it to the results page
		// and we're set for the following conditions
		// read only, normal estimate for commercial projects
		// always for new Residential or ABCondo projects
		/// <summary>Saves the Fields of this UI.</summary>
		/// <param name="validateAddresses">Boolean true if to validate the selected address</param>
		private void SaveAddressData(bool validateAddresses) {
			// A new doc is built from the fields each time and added to the address list, which
			// holds one entry per type.
			ClientDoc client = _pXVData.EstData.Client;
			AddressesDoc na = client.Addresses;
			AddressDoc doc = new AddressDoc();

			// Save the Address type
			doc.Type = CoreForm.GetComboDbValue(_cmbAddress);
			// Save the Street
			doc.Street = _txtStreet.Text;
			// Save the City
			doc.City = _txtCity.Text;
			// Save the State
			string state = _inputState.Text.Trim();
			doc.State = state;
			// Save the Zip
			string postal = _txtZip.Text;
			// Postal clean-up: "12345-" becomes "12345", and an empty mask "     -    " trims to
			// "-" and becomes "". The blank result lets an empty address be removed below.
			string s = postal.Trim();
			//Handle trailing dashes in postal code.  Strip them off.
			if ( s.CompareTo("-") == 0) {
				postal = "";
			} else if (s.Length > 0 && s[s.Length - 1] == '-') {
				postal = s.Trim('-');
			} else {
				postal = s;
			}
			doc.Postal = postal;
			// Save the Country
			doc.Country = Core.Data.Country.GetFromName(_cmbCountry.Text);
			// Save the Primary Address
			doc.Primary = _chkPrimaryAddress.Checked;
			// if address or street is zero length, we need to remove this from our list
			if (doc.Street.Length == 0 && doc.City.Length == 0 && state.Length == 0 && (postal.Length == 0)) {
				// The type is upper-cased for Remove, while Add uses the combo value as it is.
				String addressType = CoreForm.GetComboDbValue(_cmbAddress).ToUpper();
				na.Remove(addressType);
			} else {
				na.Add(doc);
			}
			// Remembered so LoadData can show the same address type again.
			_lastAddressType = CoreForm.GetComboDbValue(_cmbAddress);

			if (validateAddresses) {
				SetOkayToValidateAddresses(na);
			}

			// Runs on every address save, including the save triggered from the combo's GotFocus,
			// so the zip-change flags follow each edit.
			CheckForZipCodeChange();
		}

		/// <summary>
		/// An entry is kept when the number or the extension has text. When both are blank the
		/// entry for that type is removed.
		/// </summary>
		private void SavePhoneData() {
			string tmpString = this._txtPhone.PhoneUnformatted.Trim();
			string tmpStringExt = this._txtPhoneExt.Text.Trim();
			ClientDoc client = _pXVData.EstData.Client;
			if (tmpString.Length > 0 || tmpStringExt.Length > 0) {
				PhoneDoc doc = new PhoneDoc();
				doc.Type = CoreForm.GetComboDbValue(_cmbPhone);
				doc.PhoneUnformatted = _txtPhone.PhoneUnformatted;
				doc.Primary = _chkPrimaryPhone.Checked;
				doc.Extension = this._txtPhoneExt.Text.Trim();
				client.ContactMethods.AddPhone(doc);
			} else {
				String phoneType = CoreForm.GetComboDbValue(_cmbPhone);
				client.ContactMethods.RemovePhone(phoneType);
			}
		}

		#endregion Get and Save Data

		public PageErrorInfo ValidatePage(int pageID) {
			PageErrorInfo strInvalidFields = null;

			ClientDoc client = _pXVData.EstData.Client;
			AdmDoc doc = _pXVData.EstData.Adm;

			string controlName = "";
			string message;

			// Companies other than Estimator need a name. An Estimator instead needs a system ID
			// unless the project is an assignment.
			if (_pXVData.EstData.Xm8State.CompanyType != CompanyTypeEnum.Estimator) {
				if (client.Name.Length == 0) {
					message = ERROR_MESSAGE_NAME;
					strInvalidFields = AddPageErrorInfo(strInvalidFields, pageID, _txtName, message);

					if (_pXVWrit.GetResultsPageSeen() || !_firstTime) {
						_epName.SetError(_txtName, ERROR_MESSAGE_NAME);
					}
				} else {
					if (client.Name.Length != 0) {
						_epName.SetError(_txtName, "");
					}
				}
			} else {
				if (!_pXVData.EstData.Info.IsAsgn && _pXVData.EstData.Info.SystemID.Length == 0) {
					strInvalidFields = AddPageErrorInfo(strInvalidFields, pageID, null, Ixrerio.Data.Res.RS.GLOBAL_ECS_DOWNLOAD);
				}
			}

			AddressDoc addressDoc = new AddressDoc();
			// ownerinformation has been removed from owner data for commercial
			// projects, our logic depends upon the existence of an address
			// which first is searched in Property. Residential uses Home and Property
			if (client.Addresses.Get("Property", out addressDoc) == false) {
				if (client.Addresses.Get("Home", out addressDoc) == false) {
					// ECS and ECM/ECSM have incompatible requirements for Home Address and City, State, Zip
					if (_pXVData.EstData.Xm8State.CompanyType == CompanyTypeEnum.Estimator) {
						// ECS
						message = ERROR_MESSAGE_STATE_AND_ZIP;
						strInvalidFields = AddPageErrorInfo(strInvalidFields, pageID, _inputState, message);
						if (_pXVWrit.GetResultsPageSeen() || !_firstTime) {
							_epState.SetError(_txtCity, message);
							_epZip.SetError(_txtCity, message);
						}
					} else {
						// ECM, ECSM
						string message2 = ERROR_MESSAGE_HOME_ADDRESS;
						strInvalidFields = AddPageErrorInfo(strInvalidFields, pageID, _txtStreet, message2);
						if (_pXVWrit.GetResultsPageSeen() || !_firstTime) {
							_epStreet.SetError(_txtStreet, message2);
						}

					}
				} else {
					_epState.SetError(_txtCity, "");
					_epZip.SetError(_txtCity, "");
					_epStreet.SetError(_txtStreet, "");
					controlName = "Home";
				}
			} else {
				if (_pXVWrit.IsResidential || _pXVWrit.IsCondoBWI || _pXVWrit.IsCondoAB || _pXVWrit.IsManHome) {
					controlName = "Property";
				} else {
					// A stored Property address on non-residential kinds gets no field checks
					// below.
					controlName = "";
				}
			}

			if (controlName != null && controlName.Length > 0) {
				DbUIList addressTypesList = new AddressDoc().AddressTypeList;
				if (_pXVData.EstData.Xm8State.CompanyType != CompanyTypeEnum.Estimator) {
					// Do not do this checking for an ECS.
					if (addressDoc.Street.Length == 0) { //Do not trim -- purposeful!
						message = ERROR_MESSAGE_ADDRESS;
						strInvalidFields = AddPageErrorInfo(strInvalidFields, pageID, _cmbAddress, addressTypesList.GetDisplayText(controlName), _txtStreet, message);

						if (_pXVWrit.GetResultsPageSeen() || !_firstTime) {
							_epStreet.SetError(_txtStreet, message);
						}
					} else {
						_epStreet.SetError(_txtStreet, "");
					}

					if (addressDoc.City.Length == 0) {
						message = ERROR_MESSAGE_CITY;
						strInvalidFields = AddPageErrorInfo(strInvalidFields, pageID, _cmbAddress, addressTypesList.GetDisplayText(controlName), _txtCity, message);

						if (_pXVWrit.GetResultsPageSeen() || !_firstTime) {
							_epCity.SetError(_txtCity, message);
						}
					} else {
						_epCity.SetError(_txtCity, "");
					}
				}

				String st = addressDoc.State;
				st = st.Trim();
				int len = st.Length;
				// A state shorter than two characters after trimming is an error.
				if (len < 2) {
					message = ERROR_MESSAGE_STATE;
					strInvalidFields = AddPageErrorInfo(strInvalidFields, pageID, _cmbAddress, addressTypesList.GetDisplayText(controlName), _inputState, message);

					if (_pXVWrit.GetResultsPageSeen() || !_firstTime) {
						_epState.SetError(_txtCity, message);
					}
				} else {
					_epState.SetError(_txtCity, "");
				}

				string pc = addressDoc.Postal;
				if (!AddressDoc.IsPostalCodeValidForXV(pc, addressDoc.Country)) {
					message = ERROR_MESSAGE_ZIP;
					strInvalidFields = AddPageErrorInfo(strInvalidFields, pageID, _cmbAddress, addressTypesList.GetDisplayText(controlName), _txtZip, message);

					if (_pXVWrit.GetResultsPageSeen() || !_firstTime) {
						_epZip.SetError(_txtCity, message);
					}
				} else {
					_epZip.SetError(_txtCity, "");
				}
			}

			// Only Estimator companies get the claim check here.
			if (_pXVData.EstData.Xm8State.CompanyType == CompanyTypeEnum.Estimator) {
				string ClaimUnformatted = doc.CoverageLossInfo.GetClaimUnformatted(_pXVData.EstData.Xm8State.IsAvailable(AvailableEnum.ULTIMATE_BACKCOMPAT));
				RequiredInputStatus status = ValidProjData.CheckValidClaimNum(ClaimUnformatted, _pXVData.EstData.Xm8State, _pXVData.EstData.Info.IsAsgn);
				if (status == RequiredInputStatus.SERVER_REQUIRED || status == RequiredInputStatus.ECS_REQUIRED) {
					message = ERROR_MESSAGE_CLAIM_EMPTY_INCOMPLETE;
					strInvalidFields = AddPageErrorInfo(strInvalidFields, pageID, _txtClaimNumber, message);

					if (_pXVWrit.GetResultsPageSeen() || !_firstTime) {
						_epClaimNumber.SetError(_txtClaimNumber, message);
					}
				}
			}

			string PolicyUnformatted = doc.CoverageLossInfo.GetPolicyUnformatted(_pXVData.EstData.Xm8State.IsAvailable(AvailableEnum.ULTIMATE_BACKCOMPAT));
			bool isTS = (_pXVData.EstData.Info.ProjType == ProjectType.PT_TASK_SITE);
			RequiredInputStatus retVal = ValidProjData.CheckValidPolicyNum(PolicyUnformatted, _pXVData.EstData.Xm8State, _pXVData.EstData.Info.IsAsgn, isTS);
			// A missing or incomplete policy and a masked one give different messages. Any other
			// status clears the icon.
			if (retVal == RequiredInputStatus.SERVER_REQUIRED || retVal == RequiredInputStatus.ECS_REQUIRED) {
				message = ERROR_MESSAGE_POLICY_EMPTY_INCOMPLETE;
				strInvalidFields = AddPageErrorInfo(strInvalidFields, pageID, _txtPolicyNumber, message);

				if (_pXVWrit.GetResultsPageSeen() || !_firstTime) {
					_epPolicyNumber.SetError(_txtPolicyNumber, message);
				}
			} else if (retVal == RequiredInputStatus.ECS_MASKED) {
				message = ERROR_MESSAGE_POLICY_INVALID;
				strInvalidFields = AddPageErrorInfo(strInvalidFields, pageID, _txtPolicyNumber, message);

				if (_pXVWrit.GetResultsPageSeen() || !_firstTime) {
					_epPolicyNumber.SetError(_txtPolicyNumber, message);
				}
			} else {
				_epPolicyNumber.SetError(_txtPolicyNumber, "");
			}
			return strInvalidFields;
		}

		/// <summary>
		/// Creates the error list on the first error and appends after that. Callers pass null at
		/// first and keep the returned value.
		/// </summary>
		private PageErrorInfo AddPageErrorInfo(PageErrorInfo info, int pageID, Control focusControl, String message) {
			if (info == null) {
				PageErrorInfo newInfo = new PageErrorInfo(pageID, focusControl, message);
				info = newInfo;
			} else {
				info.AddToList(pageID, focusControl, message);
			}
			return info;
		}

		private PageErrorInfo AddPageErrorInfo(PageErrorInfo info, int pageID, System.Windows.Forms.ComboBox comboBoxControl, String comboBoxText, Control focusControl, String message) {
			if (info == null) {
				PageErrorInfo newInfo = new PageErrorInfo(pageID, comboBoxControl, comboBoxText, focusControl, message);
				info = newInfo;
			} else {
				info.AddToList(pageID, comboBoxControl, comboBoxText, focusControl, message);
			}
			return info;
		}

		///<summary>SetFocus, sets the focus in the case when the UI is activated.</summary>
		public void SetFocus() {
			_txtName.Focus();
		}

		///<summary>SetFocusControl, sets the focus to a saved control when activating the UI.</summary>
		public void SetFocusControl() {

			string ControlName = _pXVWrit.GetFocusControlName();
			Control Ctrl = null;
			Control tmpCtrl;

			Control[] ctrlArr = new Control[1];
			// Only the children of the first child control (the card) are searched. If no name
			// matches, focus does not change.
			this.Controls.CopyTo(ctrlArr, 0);
			tmpCtrl = ctrlArr[0];
			int numContrl = tmpCtrl.Controls.Count;
			Control[] ctArr = new Control[numContrl];
			tmpCtrl.Controls.CopyTo(ctArr, 0);
			for (int i = 0; i < numContrl; i++) {
				Ctrl = ctArr[i];
				string Compare = Ctrl.Name;
				if (ControlName == Compare) {
					Ctrl.Focus();
					return;
				}
			}
			return;
		}

		///<summary>set Okay To Validate Addresses, sets the _okayToValidate(Home/Property)Address members, to the Proper state.</summary>
		///<param name="addresses">Addresses list to make the determination from.</param>
		private void SetOkayToValidateAddresses(AddressesDoc addresses) {
			// Decides which of Home and Property gets the address error icons. With neither
			// present both are checked. With one present only that one is checked. With both
			// present, the type shown in the combo is checked only while the other type is
			// incomplete.
			bool foundAProperty = false;
			bool foundAHome = false;
			bool propertyValid = false;
			bool homeValid = false;
			AddressDoc propertyAddress = new AddressDoc();
			AddressDoc homeAddress = new AddressDoc();
			// Get the first kind of address
			if (addresses.Get("Home", out homeAddress)) {
				foundAHome = true;
				homeValid = IsAddressValid(homeAddress);
			}
			// Get the second kind of address
			if (addresses.Get("Property", out propertyAddress)) {
				foundAProperty = true;
				propertyValid = IsAddressValid(propertyAddress);
			}
			// Switching from state to state should clear the other
			if (foundAProperty == false && foundAHome == false) {
				_okayToValidatePropertyAddress = true;
				_okayToValidateHomeAddress = true;
			} else if (foundAProperty == false) {
				if (foundAHome) {
					_okayToValidatePropertyAddress = false;
					_okayToValidateHomeAddress = true;
				}
			} else if (foundAProperty) {
				if (foundAHome == false) {
					_okayToValidatePropertyAddress = true;
					_okayToValidateHomeAddress = false;
				} else {//Both addresses found
					// Both flags are cleared first, so a selected type other than Home or Property
					// leaves neither one open to validation.
					_okayToValidatePropertyAddress = false;
					_okayToValidateHomeAddress = false;
					string addressType = CoreForm.GetComboDbValue(_cmbAddress);
					if (addressType == "Home") {
						if (propertyValid) {
							_okayToValidateHomeAddress = false;
						} else {
							_okayToValidateHomeAddress = true;
						}
					} else if (addressType == "Property") {
						if (homeValid) {
							_okayToValidatePropertyAddress = false;
						} else {
							_okayToValidatePropertyAddress = true;
						}
					}
				}
			}
		}
		private bool OkayToValidateHomeAddress {
			get {
				return _okayToValidateHomeAddress;
			}
		}
		private bool OkayToValidatePropertyAddress {
			get {
				return _okayToValidatePropertyAddress;
			}
		}

		///<summary> Set the Address Error Providers for the OWNER Info Page? Or 'homeowner' info page
		///for residential projects</summary>
		/// <requires>Force Validation is a boolean. True will force the error labels on labeled lines, if filled in</requires>
		/// <modifies> None</modifies>
		/// <effects> Sets up the interaction with the error provider</effects>
		/// <param name="forceValidation">boolean to force the error provider regardless of validation status</param>
		public void SetAddressErrorProviders(bool forceValidation) {
			// don't want messages to blink on the first navigation away from this section
			if (_pXVWrit.GetResultsPageSeen() || _firstTime == false) {
				String addressType = CoreForm.GetComboDbValue(_cmbAddress);
				// Perform this via the long and short method for simplicity sake, seems the smart thing to do
				if ((addressType == "Home" && OkayToValidateHomeAddress == true) ||
					(addressType == "Property" && OkayToValidatePropertyAddress == true) ||
					(forceValidation == true)) {
					//Street
					string tmpBool = _txtStreet.Text;
					// Street and city are tested untrimmed, so a value of only spaces counts as
					// filled. The state is trimmed and needs at least two characters.
					if (tmpBool.Length == 0) {//No trim. Future:  No trim in any of these loops/if branches, UI is NOT read only.
						string valeur = ERROR_MESSAGE_ADDRESS;
						_epStreet.SetError(_txtStreet, valeur);
					} else {
						_epStreet.SetError(_txtStreet, "");
					}
					//City
					tmpBool = _txtCity.Text;
					if (tmpBool.Length == 0) {
						string valeur = ERROR_MESSAGE_CITY;
						_epCity.SetError(_txtCity, valeur);
					} else {
						_epCity.SetError(_txtCity, "");
					}
					//State
					string st = _inputState.Text.Trim();
					if (st.Length < 2) {
						string valeur = ERROR_MESSAGE_STATE;
						// The state and zip providers are anchored to the city box, because their
						// icons sit to the left of it (see Initialize).
						_epState.SetError(_txtCity, valeur);
					} else {
						_epState.SetError(_txtCity, "");
					}
					//Zip code
					if (ZipCodeIsValid()) {
						_epZip.SetError(_txtCity, "");
					} else {
						string valeur = ERROR_MESSAGE_ZIP;
						_epZip.SetError(_txtCity, valeur);
					}
				} else {
					_epStreet.SetError(_txtStreet, "");
					_epCity.SetError(_txtCity, "");
					_epState.SetError(_txtCity, "");
					_epZip.SetError(_txtCity, "");
				}
			}
		}

		/// <summary>Verifies all the required information has been entered into the Address Info list</summary>
		/// <param name="address">Address to validate</param>
		/// <returns>Boolean true if the address is valid</returns>
		private bool IsAddressValid(AddressDoc address) {
			// Street, city and zip are checked untrimmed. The state must have at least two
			// characters after trimming.
			string tmp = address.Street;
			string city = address.City;
			string state = address.State;
			state = state.Trim();
			int len = state.Length;
			string zip = address.Postal;
			if (tmp.Length == 0 || city.Length == 0 || len < 2 || zip.Length == 0) {
				return false;
			}
			return true;
		}

		/// <summary>Create and Fill State Field</summary>
		private void SetupStateField() {
			// Auto-complete takes every state abbreviation of every country, sorted, and the box
			// upper-cases input to match.
			CountryProductType productType = CountryProductType.Any;
			Countries countries = Core.Data.State.GetCountries(productType);
			List<string> statesList = new List<string>();
			foreach (CountryInfo countryInfo in countries.Values) {
				foreach (StateInfo stateInfo in countryInfo.Values) {
					statesList.Add(stateInfo.Abbreviation);
				}
			}
			statesList.Sort();
			string[] states = statesList.ToArray();
			_inputState.AutoCompleteValues = states;
			_inputState.CharacterCasing = CharacterCasing.Upper;
		}

		/// <summary>
		/// Guard against re-entry: StateSmartList moves focus, which can raise Leave again while
		/// this handler is still running.
		/// </summary>
		private void _inputState_Leave(object sender, EventArgs e) {
			if (this._inTxtStateLostFocus) {
				return;
			}
			this._inTxtStateLostFocus = true;
			// Reads the key state now, while Shift+Tab is still held, for StateSmartList to use
			// later.
			this.TestForShiftTabPressed();
			if (_clearStateField) {
				ValidateState();
			}
			this._inTxtStateLostFocus = false;
		}

		private void _inputState_SmartListButtonClick(object sender, EventArgs e) {
			// Opened from the button, a Cancel must keep the typed state. Clearing is re-armed
			// afterwards.
			_clearStateField = false;
			StateSmartList();
			_clearStateField = true;
		}

		private void _inputState_TextChanged(object sender, EventArgs e) {
			if (!_onLoad) {
				SetChanged();
			}
			SetAddressErrorProviders(false);
		}

		private void _inputState_Enter(object sender, EventArgs e) {
			_pXVWrit.PutFocusControlName(((Control)sender).Name);
			// Entering the box ends any earlier smart-list session, so the next Leave can open a
			// list again.
			_stateSmartListCreated = false;
			StateGotFocus(sender, e);
		}

		#endregion
		#endregion
	}
}
