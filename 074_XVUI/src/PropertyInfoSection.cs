/*
 * Edits the property contact of an estimate: name, a street/city/state/postal/country address,
 * building number, contact, e-mail and one phone entry at a time. Initialize binds the control to
 * the shared XVData and XVWriter and attaches the handlers, then LoadData copies the stored
 * contact and its "Property" address into the controls while _onLoad suppresses change tracking.
 * Edits mark the writer changed and refresh the error icons on a single ErrorProvider, and
 * SaveData writes the controls back. ValidatePage checks the stored data, not the controls, so its
 * results follow the last save. The state field uses an autocomplete editor, backed by a SmartList
 * dialog when the typed abbreviation cannot be matched.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using Core.Sys;
using Core.UI;
using Core.UI.WinForms;
using Core.Win32;
using Core.MP;
using Core.MP.Model;
using Core.Data;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using XVRS = Ixrerio.Data.XVRes.XVRS;

namespace XV.UI
{
	/// <summary>
	/// Call Initialize before the control raises text or focus events, because the handlers use
	/// _pXVWrit and _pXVData, which only Initialize sets. LoadData must run before the country
	/// combo has any items.
	/// </summary>
	public class PropertyInfoSection :UserControl
	{	
		/// <summary>
		/// In _txtZip_Click, a Canadian code whose first blank comes before this index has an
		/// incomplete first group. For "A1  ..." the first blank is at 2, so the cursor is sent
		/// back there.
		/// </summary>
		private const int VALID_CANADIAN_SPACE = 3;
		/// <summary>
		/// Digits in the USA base, before the hyphen. The USA mask puts the hyphen at this index,
		/// so the extension starts at index 6.
		/// </summary>
		private const int ZIP_CODE_BASE_LENGTH = 5;
		/// <summary>
		/// Digits the USA extension after the hyphen must have, or it counts as unfinished.
		/// </summary>
		private const int ZIP_CODE_EXTENSION_LENGTH = 4;
		private const int DOWN = 0x8000; // Used to test the high-order bit in => GetKeyState(...)
		
		private XVData          _pXVData;
		private XVWriter        _pXVWrit;
		/// <summary>
		/// True only while LoadData fills the controls, so TextChanged and SelectedIndexChanged
		/// handlers do not report those programmatic writes as user edits.
		/// </summary>
		private bool            _onLoad;
		/// <summary>
		/// Decides whether a cancelled SmartList empties the state text. It is false only while the
		/// SmartList button runs its lookup, so a cancelled explicit lookup keeps what was typed.
		/// </summary>
		private bool			_clearStateField;
		/// <summary>
		/// Set when the state field is left. After a successful SmartList choice it sends focus
		/// back to the city box instead of forward to the postal box.
		/// </summary>
		private bool			_shiftTabPressed;
		/// <summary>
		/// True until the first SaveData. While it is true and the writer reports the results page
		/// unseen, empty-field error icons stay hidden.
		/// </summary>
		private bool			_firstTime;
		/// <summary>
		/// True while the SmartList dialog is open. ValidateState returns true instead of opening a
		/// second dialog.
		/// </summary>
		private bool			_stateSmartListCreated;
		/// <summary>
		/// Postal text left by the last KeyDown. Delete is handled by hand only when the text still
		/// equals this value.
		/// </summary>
		private string          _lastPostal = string.Empty; 
		/// <summary>
		/// Passed to PutUISectionSeen at the end of LoadData.
		/// </summary>
		private int             _uiSectionID;

		/// <summary>
		/// Each property reads the resource string on every access rather than caching it.
		/// </summary>
		private static string ERROR_MESSAGE_NAME					{get{return XVRS.ERROR_MESSAGE_PROPERTY_NAME;}}
		private static string ERROR_MESSAGE_STATE_AND_ZIP			{get{return XVRS.ERROR_MESSAGE_STATE_AND_ZIP;}}
		private static string ERROR_MESSAGE_ADDRESS					{get{return XVRS.ERROR_MESSAGE_PROPERTY_ADDRESS;}}
		private static string ERROR_MESSAGE_CITY					{get{return XVRS.ERROR_MESSAGE_PROPERTY_CITY;}}
		private static string ERROR_MESSAGE_STATE					{get{return XVRS.ERROR_MESSAGE_PROPERTY_STATE;}}
		private static string ERROR_MESSAGE_ZIP						{get{return XVRS.ERROR_MESSAGE_PROPERTY_ZIP;}}

		#region Windows Form Designer generated code properties and controls (public and protected)

		protected DevExpress.XtraEditors.TextEdit _txtZip;
		protected System.Windows.Forms.ComboBox _cmbCountry;
		protected System.Windows.Forms.TextBox _txtName;
		protected System.Windows.Forms.TextBox _txtStreet;
		protected System.Windows.Forms.TextBox _txtCity;
		protected System.Windows.Forms.CheckBox _chkPrimaryPhone;
		protected System.Windows.Forms.ComboBox _cmbPhone;
		protected System.Windows.Forms.TextBox _txtBuildingNumber;
		protected System.Windows.Forms.Label _lblPhone;
		protected System.Windows.Forms.TextBox _txtEmail;
		protected System.Windows.Forms.TextBox _txtContact;
		protected System.Windows.Forms.Label _lblEmail;
		protected System.Windows.Forms.Label _lblContact;
		protected System.Windows.Forms.Label _lblBuildingNumber;
		protected System.Windows.Forms.Label _lblStreet;
		protected System.Windows.Forms.Label _lblCityStZip;
		protected System.Windows.Forms.Label _lblCountry;
		protected System.Windows.Forms.Label _lblName;
        protected Core.UI.Card _crdPropertyInfo;
        public System.Windows.Forms.ErrorProvider _epName;
		protected Core.UI.PhoneBox _txtPhone;
        protected Core.UI.ValidatorTextBox _txtPhoneExt;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
        private SmartEditor _inputState;

		#endregion

		#region Windows Form Designer generated code

		public PropertyInfoSection() 
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			LanguageReplacer.Replace(this);
		}

		/// <summary>
		/// Resets every per-section flag, so a fresh binding starts with errors hidden until a save
		/// or the results page. Each listed control gets two GotFocus handlers: one marks this
		/// section as the writer's focused section, and one records the control's name for
		/// SetFocusControl. Focus on the building number, contact and extension boxes is not
		/// recorded, and the state editor reports through its Enter handler instead.
		/// </summary>
		public void Initialize(XVData xvData, XVWriter xvWrit, int uiSectionID)
		{	
			_pXVData  = xvData;
			_pXVWrit  = xvWrit;
			_uiSectionID = uiSectionID;
			_firstTime = true;
			_clearStateField = true;
			_shiftTabPressed = false;
			_stateSmartListCreated = false;
			SetupStateField();
			
			// The list maps phone-type database keys to display text. GetComboDbValue later turns
			// the selected combo item back into that key, which GetPhoneData and SavePhoneData use
			// to address a phone.
			DbUIList pDbUIList = (new PhoneDoc()).PhoneTypeList;			

			CoreForm.AddDbUIValueToCombo(_cmbPhone, pDbUIList, "Business");
			CoreForm.AddDbUIValueToCombo(_cmbPhone, pDbUIList, "Cellular");
			CoreForm.AddDbUIValueToCombo(_cmbPhone, pDbUIList, "Fax");
			CoreForm.AddDbUIValueToCombo(_cmbPhone, pDbUIList, "Home");
			CoreForm.AddDbUIValueToCombo(_cmbPhone, pDbUIList, "Pager");

			_cmbPhone.DisplayMember = "Value";	
			// Setting Text on a DropDownList combo selects the matching item. The
			// SelectedIndexChanged handler is attached further down, so this default does not run
			// GetPhoneData.
			_cmbPhone.Text = pDbUIList.GetDisplayText("Business");

			_chkPrimaryPhone.GotFocus							+= new System.EventHandler(PropertyInfoSectionGotFocus);
			_cmbCountry   .GotFocus								+= new System.EventHandler(PropertyInfoSectionGotFocus);
			_cmbPhone     .GotFocus								+= new System.EventHandler(PropertyInfoSectionGotFocus);
			_txtCity      .GotFocus								+= new System.EventHandler(PropertyInfoSectionGotFocus);
			_txtEmail     .GotFocus								+= new System.EventHandler(PropertyInfoSectionGotFocus);
			_txtName      .GotFocus								+= new System.EventHandler(PropertyInfoSectionGotFocus);
			_txtPhone     .GotFocus								+= new System.EventHandler(PropertyInfoSectionGotFocus);
			_txtStreet    .GotFocus								+= new System.EventHandler(PropertyInfoSectionGotFocus);
			_txtZip       .GotFocus								+= new System.EventHandler(PropertyInfoSectionGotFocus);

			_txtName      .TextChanged							+= new System.EventHandler(_txtName_TextChanged);
			_txtStreet    .TextChanged							+= new System.EventHandler(_txtStreet_TextChanged);
			_txtCity      .TextChanged							+= new System.EventHandler(_txtCity_TextChanged);
			_txtZip       .TextChanged							+= new System.EventHandler(_txtZip_TextChanged);

			_cmbCountry   .SelectedIndexChanged					+= new System.EventHandler(_cmbCountry_SelectedIndexChanged);
			_txtBuildingNumber.TextChanged						+= new System.EventHandler(_txtBuildingNumber_TextChanged);
			_txtContact.TextChanged								+= new System.EventHandler(_txtContact_TextChanged);
			_txtEmail.TextChanged								+= new System.EventHandler(_txtEmail_TextChanged);
			_cmbPhone.SelectedIndexChanged						+= new System.EventHandler(_cmbPhone_SelectedIndexChanged);
			_txtPhone.TextChanged								+= new System.EventHandler(_txtPhone_TextChanged);
			_txtPhoneExt.TextChanged							+= new System.EventHandler(_txtPhoneExt_TextChanged);
			_chkPrimaryPhone.CheckedChanged						+= new System.EventHandler(_chkPrimaryPhone_CheckedChanged);

			_chkPrimaryPhone.GotFocus						+= new System.EventHandler(_chkPrimaryPhone_GotFocus);
			_cmbCountry.GotFocus							+= new System.EventHandler(_cmbCountry_GotFocus);
			_cmbPhone.GotFocus							+= new System.EventHandler(_cmbPhone_GotFocus);
			_txtCity.GotFocus							+= new System.EventHandler(_txtCity_GotFocus);
			_txtEmail.GotFocus							+= new System.EventHandler(_txtEmail_GotFocus);
			_txtName.GotFocus							+= new System.EventHandler(_txtName_GotFocus);
			_txtPhone.GotFocus							+= new System.EventHandler(_txtPhone_GotFocus);
			_txtStreet.GotFocus							+= new System.EventHandler(_txtStreet_GotFocus);
			_txtZip.GotFocus								+= new System.EventHandler(_txtZip_GotFocus);
            
			//Align the error icons to the middle left of the controls.
			_epName.SetIconAlignment(_txtName,   ErrorIconAlignment.MiddleLeft);
			_epName.SetIconAlignment(_txtStreet, ErrorIconAlignment.MiddleLeft);
			// The city box also carries state and postal messages, because
			// SetCityStateZipErrorProviders and ValidatePage put all three on _txtCity.
			_epName.SetIconAlignment(_txtCity,	 ErrorIconAlignment.MiddleLeft);

		}
		
		#region Dispose - Clean up any resources being used.
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
		
			base.Dispose(disposing);
		}
		#endregion
		
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this._crdPropertyInfo = new Core.UI.Card();
            this._inputState = new Core.UI.SmartEditor();
            this._txtPhoneExt = new Core.UI.ValidatorTextBox();
            this._txtPhone = new Core.UI.PhoneBox();
            this._chkPrimaryPhone = new System.Windows.Forms.CheckBox();
            this._cmbPhone = new System.Windows.Forms.ComboBox();
            this._lblPhone = new System.Windows.Forms.Label();
            this._txtEmail = new System.Windows.Forms.TextBox();
            this._txtContact = new System.Windows.Forms.TextBox();
            this._txtBuildingNumber = new System.Windows.Forms.TextBox();
            this._lblEmail = new System.Windows.Forms.Label();
            this._lblContact = new System.Windows.Forms.Label();
            this._lblBuildingNumber = new System.Windows.Forms.Label();
            this._txtZip = new DevExpress.XtraEditors.TextEdit();
            this._cmbCountry = new System.Windows.Forms.ComboBox();
            this._txtName = new System.Windows.Forms.TextBox();
            this._txtStreet = new System.Windows.Forms.TextBox();
            this._txtCity = new System.Windows.Forms.TextBox();
            this._lblName = new System.Windows.Forms.Label();
            this._lblStreet = new System.Windows.Forms.Label();
            this._lblCityStZip = new System.Windows.Forms.Label();
            this._lblCountry = new System.Windows.Forms.Label();
            this._epName = new System.Windows.Forms.ErrorProvider(this.components);
            this._crdPropertyInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._txtZip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._epName)).BeginInit();
            this.SuspendLayout();
            // 
            // _crdPropertyInfo
            // 
            this._crdPropertyInfo.CardBackColor = System.Drawing.Color.White;
            this._crdPropertyInfo.CardForeColor = System.Drawing.Color.Empty;
            this._crdPropertyInfo.Collapsible = false;
            this._crdPropertyInfo.Controls.Add(this._inputState);
            this._crdPropertyInfo.Controls.Add(this._txtPhoneExt);
            this._crdPropertyInfo.Controls.Add(this._txtPhone);
            this._crdPropertyInfo.Controls.Add(this._chkPrimaryPhone);
            this._crdPropertyInfo.Controls.Add(this._cmbPhone);
            this._crdPropertyInfo.Controls.Add(this._lblPhone);
            this._crdPropertyInfo.Controls.Add(this._txtEmail);
            this._crdPropertyInfo.Controls.Add(this._txtContact);
            this._crdPropertyInfo.Controls.Add(this._txtBuildingNumber);
            this._crdPropertyInfo.Controls.Add(this._lblEmail);
            this._crdPropertyInfo.Controls.Add(this._lblContact);
            this._crdPropertyInfo.Controls.Add(this._lblBuildingNumber);
            this._crdPropertyInfo.Controls.Add(this._txtZip);
            this._crdPropertyInfo.Controls.Add(this._cmbCountry);
            this._crdPropertyInfo.Controls.Add(this._txtName);
            this._crdPropertyInfo.Controls.Add(this._txtStreet);
            this._crdPropertyInfo.Controls.Add(this._txtCity);
            this._crdPropertyInfo.Controls.Add(this._lblName);
            this._crdPropertyInfo.Controls.Add(this._lblStreet);
            this._crdPropertyInfo.Controls.Add(this._lblCityStZip);
            this._crdPropertyInfo.Controls.Add(this._lblCountry);
            this._crdPropertyInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this._crdPropertyInfo.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this._crdPropertyInfo.Location = new System.Drawing.Point(0, 0);
            this._crdPropertyInfo.Name = "_crdPropertyInfo";
            this._crdPropertyInfo.Size = new System.Drawing.Size(799, 144);
            this._crdPropertyInfo.TabIndex = 2;
            this._crdPropertyInfo.TabStop = false;
            this._crdPropertyInfo.Text = "Property Information";
            // 
            // _inputState
            // 
            this._inputState.Location = new System.Drawing.Point(254, 80);
            this._inputState.Name = "_inputState";
            this._inputState.Size = new System.Drawing.Size(52, 20);
            this._inputState.TabIndex = 3;
            this._inputState.Enter += new System.EventHandler(this._inputState_Enter);
            this._inputState.SmartListButtonClick += new System.EventHandler(this._inputState_SmartListButtonClick);
            this._inputState.Leave += new System.EventHandler(this._inputState_Leave);
            this._inputState.TextChanged += new System.EventHandler(this._inputState_TextChanged);
            // 
            // _txtPhoneExt
            // 
            this._txtPhoneExt.AllowAllSpecialChars = false;
            this._txtPhoneExt.AllowedSpecialChars = new char[0];
            this._txtPhoneExt.AllowLetters = false;
            this._txtPhoneExt.Location = new System.Drawing.Point(670, 104);
            this._txtPhoneExt.MaxLength = 20;
            this._txtPhoneExt.Name = "_txtPhoneExt";
            this._txtPhoneExt.Size = new System.Drawing.Size(42, 21);
            this._txtPhoneExt.TabIndex = 11;
            // 
            // _txtPhone
            // 
            this._txtPhone.Location = new System.Drawing.Point(588, 104);
            this._txtPhone.MaxLength = 14;
            this._txtPhone.Name = "_txtPhone";
            this._txtPhone.PhoneUnformatted = "          ";
            this._txtPhone.Size = new System.Drawing.Size(84, 21);
            this._txtPhone.TabIndex = 10;
            this._txtPhone.Text = "(   )    -    ";
            // 
            // _chkPrimaryPhone
            // 
            this._chkPrimaryPhone.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._chkPrimaryPhone.Location = new System.Drawing.Point(719, 106);
            this._chkPrimaryPhone.Name = "_chkPrimaryPhone";
            this._chkPrimaryPhone.Size = new System.Drawing.Size(75, 16);
            this._chkPrimaryPhone.TabIndex = 12;
            this._chkPrimaryPhone.Text = "Primary";
            // 
            // _cmbPhone
            // 
            this._cmbPhone.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cmbPhone.Location = new System.Drawing.Point(504, 104);
            this._cmbPhone.Name = "_cmbPhone";
            this._cmbPhone.Size = new System.Drawing.Size(77, 21);
            this._cmbPhone.TabIndex = 9;
            // 
            // _lblPhone
            // 
            this._lblPhone.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblPhone.Location = new System.Drawing.Point(406, 108);
            this._lblPhone.Name = "_lblPhone";
            this._lblPhone.Size = new System.Drawing.Size(90, 13);
            this._lblPhone.TabIndex = 45;
            this._lblPhone.Text = "Phone:";
            this._lblPhone.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _txtEmail
            // 
            this._txtEmail.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this._txtEmail.Location = new System.Drawing.Point(504, 80);
            this._txtEmail.MaxLength = 40;
            this._txtEmail.Name = "_txtEmail";
            this._txtEmail.Size = new System.Drawing.Size(208, 21);
            this._txtEmail.TabIndex = 8;
            // 
            // _txtContact
            // 
            this._txtContact.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this._txtContact.Location = new System.Drawing.Point(504, 56);
            this._txtContact.MaxLength = 85;
            this._txtContact.Name = "_txtContact";
            this._txtContact.Size = new System.Drawing.Size(208, 21);
            this._txtContact.TabIndex = 7;
            // 
            // _txtBuildingNumber
            // 
            this._txtBuildingNumber.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this._txtBuildingNumber.Location = new System.Drawing.Point(504, 32);
            this._txtBuildingNumber.MaxLength = 40;
            this._txtBuildingNumber.Name = "_txtBuildingNumber";
            this._txtBuildingNumber.Size = new System.Drawing.Size(208, 21);
            this._txtBuildingNumber.TabIndex = 6;
            // 
            // _lblEmail
            // 
            this._lblEmail.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblEmail.Location = new System.Drawing.Point(406, 84);
            this._lblEmail.Name = "_lblEmail";
            this._lblEmail.Size = new System.Drawing.Size(92, 13);
            this._lblEmail.TabIndex = 41;
            this._lblEmail.Text = "E-mail:";
            this._lblEmail.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblContact
            // 
            this._lblContact.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblContact.Location = new System.Drawing.Point(406, 60);
            this._lblContact.Name = "_lblContact";
            this._lblContact.Size = new System.Drawing.Size(88, 13);
            this._lblContact.TabIndex = 40;
            this._lblContact.Text = "Contact:";
            this._lblContact.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblBuildingNumber
            // 
            this._lblBuildingNumber.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblBuildingNumber.Location = new System.Drawing.Point(406, 36);
            this._lblBuildingNumber.Name = "_lblBuildingNumber";
            this._lblBuildingNumber.Size = new System.Drawing.Size(95, 13);
            this._lblBuildingNumber.TabIndex = 39;
            this._lblBuildingNumber.Text = "Location/Bldg #:";
            this._lblBuildingNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _txtZip
            // 
            this._txtZip.Location = new System.Drawing.Point(312, 80);
            this._txtZip.Name = "_txtZip";
            this._txtZip.Properties.BorderSides = DevExpress.XtraEditors.Controls.BorderSide.All;
            this._txtZip.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
            this._txtZip.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this._txtZip.Properties.ContextMenuStrip = null;
            this._txtZip.Properties.MaskData.Blank = " ";
            this._txtZip.Properties.MaskData.EditMask = "00000-9999";
            this._txtZip.Properties.MaskData.MaskType = DevExpress.XtraEditors.Controls.MaskType.Numeric;
            this._txtZip.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this._txtZip.Properties.XPThemeSupport = DevExpress.Utils.XPThemeSupport.HotOnly;
            this._txtZip.Size = new System.Drawing.Size(80, 21);
            this._txtZip.TabIndex = 4;
            this._txtZip.Text = "     -    ";
            this._txtZip.Click += new System.EventHandler(this._txtZip_Click);
            this._txtZip.KeyDown += new System.Windows.Forms.KeyEventHandler(this._txtZip_KeyDown);
            // 
            // _cmbCountry
            // 
            this._cmbCountry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cmbCountry.Location = new System.Drawing.Point(184, 104);
            this._cmbCountry.Name = "_cmbCountry";
            this._cmbCountry.Size = new System.Drawing.Size(72, 21);
            this._cmbCountry.TabIndex = 5;
            // 
            // _txtName
            // 
            this._txtName.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this._txtName.Location = new System.Drawing.Point(184, 32);
            this._txtName.MaxLength = 85;
            this._txtName.Name = "_txtName";
            this._txtName.Size = new System.Drawing.Size(208, 21);
            this._txtName.TabIndex = 0;
            // 
            // _txtStreet
            // 
            this._txtStreet.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this._txtStreet.Location = new System.Drawing.Point(184, 56);
            this._txtStreet.MaxLength = 60;
            this._txtStreet.Name = "_txtStreet";
            this._txtStreet.Size = new System.Drawing.Size(208, 21);
            this._txtStreet.TabIndex = 1;
            // 
            // _txtCity
            // 
            this._txtCity.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this._txtCity.Location = new System.Drawing.Point(184, 80);
            this._txtCity.MaxLength = 30;
            this._txtCity.Name = "_txtCity";
            this._txtCity.Size = new System.Drawing.Size(64, 21);
            this._txtCity.TabIndex = 2;
            // 
            // _lblName
            // 
            this._lblName.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblName.Location = new System.Drawing.Point(16, 36);
            this._lblName.Name = "_lblName";
            this._lblName.Size = new System.Drawing.Size(162, 13);
            this._lblName.TabIndex = 27;
            this._lblName.Text = "Name:";
            this._lblName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblStreet
            // 
            this._lblStreet.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblStreet.Location = new System.Drawing.Point(16, 60);
            this._lblStreet.Name = "_lblStreet";
            this._lblStreet.Size = new System.Drawing.Size(162, 13);
            this._lblStreet.TabIndex = 29;
            this._lblStreet.Text = "Street:";
            this._lblStreet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblCityStZip
            // 
            this._lblCityStZip.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblCityStZip.Location = new System.Drawing.Point(16, 84);
            this._lblCityStZip.Name = "_lblCityStZip";
            this._lblCityStZip.Size = new System.Drawing.Size(162, 13);
            this._lblCityStZip.TabIndex = 28;
            this._lblCityStZip.Text = "City/St/Zip:";
            this._lblCityStZip.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblCountry
            // 
            this._lblCountry.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblCountry.Location = new System.Drawing.Point(16, 108);
            this._lblCountry.Name = "_lblCountry";
            this._lblCountry.Size = new System.Drawing.Size(162, 13);
            this._lblCountry.TabIndex = 25;
            this._lblCountry.Text = "Country:";
            this._lblCountry.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _epName
            // 
            this._epName.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this._epName.ContainerControl = this;
            // 
            // PropertyInfoSection
            // 
            this.Controls.Add(this._crdPropertyInfo);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "PropertyInfoSection";
            this.Size = new System.Drawing.Size(799, 144);
            this._crdPropertyInfo.ResumeLayout(false);
            this._crdPropertyInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._txtZip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._epName)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Labels are left alone. LoadData calls this with false when the writer is read-only.
		/// </summary>
		public void SetEnabled(bool enabled)
		{
			_chkPrimaryPhone.Enabled = enabled;
			_cmbCountry    .Enabled = enabled;
			_cmbPhone      .Enabled = enabled;
			_txtBuildingNumber.Enabled = enabled;
			_txtCity       .Enabled = enabled;
			_txtContact    .Enabled = enabled;
			_txtEmail      .Enabled = enabled;
			_txtName       .Enabled = enabled;
			_txtPhone      .Enabled = enabled;
			_txtPhoneExt   .Enabled = enabled;
			_inputState    .Enabled = enabled;
			_txtStreet     .Enabled = enabled;
			_txtZip        .Enabled = enabled;
		}

		protected override void OnCreateControl()
		{
			base.OnCreateControl ();
		}

		/// <summary>
		/// Sends the caret back to the first unfilled slot of the postal mask. For USA with "12 45-
		/// ", the base trims to "12 45", which holds a blank, so the caret goes to index 2. With
		/// "12345-67  " and a click at 8, the base is complete and the click is past index 6, so
		/// the extension "67" is too short and the caret goes to the blank at index 8. Countries
		/// other than the USA and Canada text are not adjusted.
		/// </summary>
		private void _txtZip_Click(object sender, System.EventArgs e)
		{			
			if (_cmbCountry.Text == XVRS.USA)
			{
				//save current cursor position 
				int currCursorPos = _txtZip.SelectionStart;
				
				//save the current zip code number in a string
				string fullZipCodeNumber = _txtZip.Text;
				
				//parse the zip code base (5-digit number) from the entire zip code number 
				string zipCodeBaseStr = fullZipCodeNumber.Substring(0, fullZipCodeNumber.IndexOf('-'));

				//trim extra white space
				zipCodeBaseStr = zipCodeBaseStr.Trim();
				// Trim only removes outer blanks, so a blank inside the base is caught by the
				// index test next.
				int zipCodeBaseLength = zipCodeBaseStr.Length;
				
				int index = zipCodeBaseStr.IndexOf(' ');

				// If the user enters the zip code base incorrectly, he is forced
				// to enter the zip code base again.

				if(zipCodeBaseLength < ZIP_CODE_BASE_LENGTH || index > -1)
				{	
					//Set back to left-most space after hyphen
					int newCursorPos = fullZipCodeNumber.IndexOf(' ', 0) ;
					_txtZip.SelectionStart = newCursorPos;
					return;
				}
				else if (zipCodeBaseLength == ZIP_CODE_BASE_LENGTH && 
                    currCursorPos > (ZIP_CODE_BASE_LENGTH + 1))
				{
					//we don't have to check validity of inputted characters
					//since only numbers can be entered past the hyphen

					//parse the zip code number's number portion (after the hyphen),
					//it should be a 4-digit number

					string zipCodeExtensionStr = fullZipCodeNumber.Substring(
											fullZipCodeNumber.IndexOf('-')+1);

					//trim extra white space
					zipCodeExtensionStr = zipCodeExtensionStr.Trim();
					int zipCodeExtensionLength = zipCodeExtensionStr.Length;

					int indexOfWhiteSpace = zipCodeExtensionStr.IndexOf(' ');

					

					// If the user enters the zip code extension incorrectly, 
					//he is forced to enter the zip code extension again.
					if(zipCodeExtensionLength < ZIP_CODE_EXTENSION_LENGTH 
						|| indexOfWhiteSpace > -1)
					{	
						//need to index starting after first 5 characters of zip code base                        
						//also skip over hyphen
						//Set back to first empty space in extension
						int newCursorPos = fullZipCodeNumber.IndexOf(' ', 
																ZIP_CODE_BASE_LENGTH+1) ;
						_txtZip.SelectionStart = newCursorPos;
						return;
					}							
				}
			}
			else if (_cmbCountry.Text == XVRS.CANADA)
			{			
				//find first empty space 
				int emptySpacesFound = _txtZip.Text.IndexOf(' ', 0);
				
				//user must enter in zip in AN AN AN format                
				//if number of empty spaces is < 3, user has not entered zip in right format
				//Go back to first empty found
				if(emptySpacesFound < VALID_CANADIAN_SPACE)
				{				
					_txtZip.SelectionStart = emptySpacesFound;
					return;
				}
				else
				{
					//go back to second empty
					int emptySpacesFoundSecond = _txtZip.Text.IndexOf(' ', 4);
					// Searching from index 4 skips the separator. For "A1B 2  " it finds index 5,
					// and a finished code gives -1, which leaves the caret where it is.
					if (emptySpacesFoundSecond > -1)
					{
						_txtZip.SelectionStart = emptySpacesFoundSecond;
					}
				}
			}					
		}

		/// <summary>
		/// Any non-empty text clears the icon. An empty name shows the message only once the
		/// results page has been seen or the section has been saved.
		/// </summary>
		private void _txtName_TextChanged(object sender, System.EventArgs e)
		{
			if(!_onLoad)
			{
				SetChanged();
			}

			string propertyName = _txtName.Text;
						
			if(propertyName.Length == 0)
			{				
				if(_pXVWrit.GetResultsPageSeen() || !_firstTime)
				{					
					string errorMessage = ERROR_MESSAGE_NAME;
					_epName.SetError(_txtName, errorMessage);	
					return;
				}				
			}	

			_epName.SetError(_txtName, String.Empty);
		}

		/// <summary>
		/// Uses the same rule as the name box, applied to the street.
		/// </summary>
		private void _txtStreet_TextChanged(object sender, System.EventArgs e)
		{
			if(!_onLoad)
			{
				SetChanged();
			}
			
			string street = _txtStreet.Text;

			if(street.Length == 0)
			{				
				if(_pXVWrit.GetResultsPageSeen() || !_firstTime)
				{					
					string errorMessage = ERROR_MESSAGE_ADDRESS;
					_epName.SetError(_txtStreet, errorMessage);	
					return;
				}				
			}	

			_epName.SetError(_txtStreet, String.Empty);
		}

		private void _txtCity_TextChanged(object sender, System.EventArgs e)
		{
			if(!_onLoad)
			{
				SetChanged();
			}

			SetCityStateZipErrorProviders();

		}

		/// <summary>
		/// Checks city, then state, then postal, and shows only the first failure, always on the
		/// city icon. When errors are still gated off, errorMessage stays empty and the final call
		/// clears the icon. For example, city "Oslo" with state "N" trims to length 1, under 2, so
		/// the state message wins. The postal code is judged against the country parsed from the
		/// combo text.
		/// </summary>
		private void SetCityStateZipErrorProviders()
		{
			string errorMessage = string.Empty;		
			if ( _pXVWrit.GetResultsPageSeen() || !_firstTime )
			{					
				if (_txtCity.Text.Length == 0)
				{
					errorMessage = ERROR_MESSAGE_CITY;
					_epName.SetError(_txtCity, errorMessage);	
				}
				else if (_inputState.Text.Trim().Length == 0 ||
					_inputState.Text.Trim().Length < 2)
				{
					errorMessage = ERROR_MESSAGE_STATE;
				}
				else
				{
					string postalCode = _txtZip.Text;
					string countryName = _cmbCountry.Text;
					CountryType country = Country.GetFromName(countryName);

					if (!AddressDoc.IsPostalCodeValidForXV(postalCode, country))
					{
						errorMessage = ERROR_MESSAGE_ZIP;
					}
				}
			}			

			_epName.SetError(_txtCity, errorMessage);	
		
		}
		
		private void _txtZip_TextChanged(object sender, System.EventArgs e)
		{			
			if(!_onLoad)
			{
				SetChanged();
			}

			SetCityStateZipErrorProviders();
		}

		/// <summary>
		/// Lets Delete blank out one character without the mask pulling the caret past it. With
		/// "12345-6789", SelectionStart 4 and nothing selected, index starts at 5, steps over the
		/// hyphen to 6, and the 6 becomes a blank, giving "12345- 789" with the caret at 6.
		/// </summary>
		private void _txtZip_KeyDown(object sender, KeyEventArgs e)
		{
			// This block of code lets the user delete a character without 
			// causing the mask to cause the cursor to jump beyond it.
			if(e.KeyCode == Keys.Delete && !_txtZip.Properties.ReadOnly)
			{
				//Save off current values
				string textSoFar = _txtZip.Text;
				int textLength = textSoFar.Length;
				string selected = _txtZip.SelectedText;				

				//Check to see if there are no changes to the text since the last time
				//  we entered this method.  => No customer entries (we set this condition below)
				//We do not want to act on the event if the user is trying to delete a 
				//		selection of text.					
				if(textSoFar == _lastPostal)
				{
					//If we do not have the following length of characters selected, we want to act on the event								
					if(selected.Length == 0 || 
						( selected.Length == 1 && 
							!(char.IsDigit(selected[0]) 
							|| char.IsLetter(selected[0])) ) )
					{
						//Check to see that the cursor has not reached its last position
						if(_txtZip.SelectionStart < textLength)
						{
							//Start at the next character
							int index = _txtZip.SelectionStart + 1;

							//Step over stuff we don't want to get rid of                        
							while(index < textLength && 
								(textSoFar[index] == ' '  ||
								textSoFar[index] == '-') )
							{
								++index;
							}

							//Check to see if I am allow to be removed                            
							if(index < textLength )
							{					
								//Remove the separator for the next character
								textSoFar = textSoFar.Remove(index, 1);					
								//Put back a blank so the mask doesn't screw you up					
								textSoFar = textSoFar.Insert(index, " ");					
								_txtZip.Text = textSoFar;
							}
                        
							// Set even when the scan ran off the end. Delete then changes nothing
							// and the caret moves to the end of the text.
							e.Handled = true;

							//set the cursor to now skip over the character we want removed
							_txtZip.SelectionStart = index;
						}
					}					
				}				
			}

			//Save text to compare next time - not a user entry
			_lastPostal = _txtZip.Text;
		}

		/// <summary>
		/// A user change of country empties the postal box, since its format depends on the
		/// country. IsStateInCountry also runs ArrangeForCountry, which swaps the postal mask and
		/// label before the state is kept or cleared. Clearing the state raises its TextChanged,
		/// which refreshes the city/state/zip icon.
		/// </summary>
		private void _cmbCountry_SelectedIndexChanged(object sender, System.EventArgs e)
		{			
			if(!_onLoad)
			{
				_txtZip.Text = string.Empty;
				SetChanged();
			}
			
			//We need to update the state field when the country changes. Since the state is part
			//of the city/state/zip combination which now does not match.
			if(!IsStateInCountry())
			{
				_inputState.Text = string.Empty;
			}

			_inputState.SelectionStart = 0;
		}

		private void _txtBuildingNumber_TextChanged(object sender, System.EventArgs e)
		{
			if(!_onLoad)
			{
				SetChanged();
			}
		}

		private void _txtContact_TextChanged(object sender, System.EventArgs e)
		{
			if(!_onLoad)
			{
				SetChanged();
			}
		}

		private void _txtEmail_TextChanged(object sender, System.EventArgs e)
		{
			if(!_onLoad)
			{
				SetChanged();
			}
		}

		/// <summary>
		/// Loads the phone stored under the newly chosen type into the number, extension and
		/// primary boxes. _cmbPhone_GotFocus has already saved the previous type's entry.
		/// </summary>
		private void _cmbPhone_SelectedIndexChanged(object sender, System.EventArgs e)
		{			
			if(!_onLoad)
			{
				SetChanged();
			}

			GetPhoneData();
		}

		private void _txtPhone_TextChanged(object sender, System.EventArgs e)
		{
			if(!_onLoad)
			{
				SetChanged();
			}
		}

		private void _txtPhoneExt_TextChanged(object sender, System.EventArgs e)
		{
			if(!_onLoad)
			{
				SetChanged();
			}
		}

		private void _chkPrimaryPhone_CheckedChanged(object sender, System.EventArgs e)
		{
			if(!_onLoad)
			{
				SetChanged();
			}
		}

		#region Gets focused control

		/// <summary>
		/// Tells the writer which section holds focus.
		/// </summary>
		private void PropertyInfoSectionGotFocus(object sender, System.EventArgs e)
		{
			_pXVWrit.FocusSection = this;
		}

		/// <summary>
		/// Each of these records the focused control's name on the writer. SetFocusControl later
		/// matches that name against the card's children to restore focus.
		/// </summary>
		private void _chkPrimaryPhone_GotFocus(object sender, EventArgs e)
		{
			_pXVWrit.PutFocusControlName(((Control)sender).Name);
		}
		private void _cmbCountry_GotFocus(object sender, EventArgs e)
		{
			_pXVWrit.PutFocusControlName(((Control)sender).Name);
		}
		/// <summary>
		/// Saves the number shown under the current type before the user can pick another type,
		/// because the selection change reloads the boxes through GetPhoneData.
		/// </summary>
		private void _cmbPhone_GotFocus(object sender, EventArgs e)
		{	        
			_pXVWrit.PutFocusControlName(((Control)sender).Name);
            
			//Trap the unsaved data provided
			SavePhoneData();
		}
		private void _txtCity_GotFocus(object sender, EventArgs e)
		{
			_pXVWrit.PutFocusControlName(((Control)sender).Name);
		}
		private void _txtEmail_GotFocus(object sender, EventArgs e)
		{
			_pXVWrit.PutFocusControlName(((Control)sender).Name);
		}
		private void _txtName_GotFocus(object sender, EventArgs e)
		{
			_pXVWrit.PutFocusControlName(((Control)sender).Name);
		}
		private void _txtPhone_GotFocus(object sender, EventArgs e)
		{	        
			_pXVWrit.PutFocusControlName(((Control)sender).Name);
		}
		private void _txtStreet_GotFocus(object sender, EventArgs e)
		{
			_pXVWrit.PutFocusControlName(((Control)sender).Name);
		}
		private void _txtZip_GotFocus(object sender, EventArgs e)
		{	        
			_pXVWrit.PutFocusControlName(((Control)sender).Name);
		}
		#endregion
		
		/// <summary>
		/// Flags the shared writer as having unsaved edits. The _onLoad test also covers callers
		/// that do not check it themselves.
		/// </summary>
		private void SetChanged()
		{
			if (!_onLoad)
			{
				_pXVWrit.SetChanged(true);
			}
		}

		/// <summary>
		/// 0x10 and 0x09 are the Win32 virtual-key codes for Shift and Tab. Both must report the
		/// high bit, meaning the keys are down, to count as a Shift+Tab exit from the state field.
		/// </summary>
		private void TestForShiftTabPressed()
		{						
			int shiftIsPressed = User32.GetKeyState(0x10); 
			int tabIsPressed = User32.GetKeyState(0x09);

			//Test high-order bit only. Ignore low-order.		
			if (((shiftIsPressed & DOWN) != 0) && ((tabIsPressed & DOWN) != 0))
			{
				SetShiftTabPressed(true);
			}
			else
			{				
				SetShiftTabPressed(false);
			}
		}

		private void SetShiftTabPressed(bool pressed)
		{
			_shiftTabPressed = pressed;
		}

		private bool GetShiftTabPressed()
		{
			return (_shiftTabPressed);
		}

		/// <summary>
		/// Looks up the phone stored under the combo's type key on the property contact. When none
		/// exists, the number, extension and primary boxes are blanked. Setting PhoneUnformatted
		/// and Text raises their TextChanged handlers, which mark the writer changed unless _onLoad
		/// is set.
		/// </summary>
		private void GetPhoneData()
		{			
			PropertyContactDoc propertyContact = _pXVData.EstData.Contacts.PropertyContact;
			PhoneDoc phoneDoc = new PhoneDoc();
			propertyContact.ContactMethods.GetPhone(CoreForm.GetComboDbValue(_cmbPhone), out phoneDoc);

			if(phoneDoc != null)
			{
				string phoneUnformatted;
				_txtPhone.PhoneUnformatted = phoneUnformatted = phoneDoc.PhoneUnformatted;
				_txtPhoneExt.Text = phoneDoc.Extension;
				if(phoneDoc.Primary == true)
				{
					_chkPrimaryPhone.Checked = true;
				}
				else
				{
					_chkPrimaryPhone.Checked = false;
				}
			}
			else
			{
				_txtPhone.PhoneUnformatted = string.Empty;
				_txtPhoneExt.Text          = string.Empty;
				_chkPrimaryPhone.Checked   = false;
			}

			_txtPhone.SelectionStart = 0; // Put cursor up front
		}


		/// <summary>
		/// Empty or placeholder text passes without a lookup. Otherwise the abbreviation is matched
		/// against the selected country. A match passes, and returns true, after the combo is set
		/// to the matched country. No match opens the SmartList unless one is already open.
		/// </summary>
		private bool ValidateState()
		{
			string state = _inputState.Text.Trim();
			// no data do not show labels.
			if (state.Length == 0 ||
				state == "__" || 
				state == "  ")
				return true;

			CountryType country = Country.GetFromName(_cmbCountry.Text);
			// CountryType.UNKNOWN means no country matched the abbreviation.
			CountryType c = State.GuessCountryFromStateAbbrev(CountryProductType.XV, country, state);
			if(c != CountryType.UNKNOWN)
			{
				if( _cmbCountry.Items.Count > 0 )
				{
					// If this changes the country, _cmbCountry_SelectedIndexChanged runs and
					// empties the postal box, because no load is in progress here.
					_cmbCountry.Text = Country.GetName(c);
				}
				return true;
			}
			// Forces a cancelled dialog from this path to wipe the unmatched abbreviation.
			_clearStateField = true;
			return _stateSmartListCreated || StateSmartList();

		}

		/// <summary>
		/// Shows a modal state picker seeded with the current country and trimmed text, read-only
		/// when the writer is. OK applies the chosen state and country and moves focus to the
		/// postal box, or to the city box after Shift+Tab, and returns true. Cancel optionally
		/// clears the text, selects it and keeps focus in the field, returning false. Both paths
		/// reset the open flag and the OK path resets the Shift+Tab flag.
		/// </summary>
		private bool StateSmartList()
		{
			SmartListModel.SLFlags flags = SmartListModel.SLFlags.DlgFindOrReplace;
			if (_pXVWrit.IsReadOnly)
				flags |= SmartListModel.SLFlags.DlgReadOnly;

			using (StateSmartListUI stateUI = new StateSmartListUI())
			{
				AddressFormats addressFormats = AddressFormats.NorthAmerica;
				stateUI.Initialize(Country.GetFromName(_cmbCountry.Text), _inputState.Text.Trim(), flags, addressFormats);	

				_stateSmartListCreated = true;
				if (stateUI.ShowDialog(_pXVWrit) == DialogResult.OK)		// Show the SmartList to user
				{
					// Sets the country first, so its change handler, which may clear the state,
					// runs before the chosen state is written.
					UpdateStateAndCountry(stateUI.SelectedState, stateUI.SelectedCountry);
					if (!this.GetShiftTabPressed()) 
						_txtZip.Focus();
					else
						_txtCity.Focus();

					this.SetShiftTabPressed(false);
					_stateSmartListCreated = false;
					return true;
				}

				if (_clearStateField)
				{			
					_inputState.Text = string.Empty;
				}
				
				_inputState.SelectAll();
				_inputState.Focus();
				_stateSmartListCreated = false;
				return false;																			// return false to stay in field.
			}
		}

		private void UpdateStateAndCountry(string state, CountryType country)
		{
			this.ArrangeForCountry(country);
			_inputState.Text = state;
		}

		/// <summary>
		/// Before LoadData fills the combo it has no items, so only the label and mask change.
		/// Every country other than Canada, including unknown, gets the USA label and mask.
		/// </summary>
		private void ArrangeForCountry(CountryType country)
		{
			if( _cmbCountry.Items.Count > 0 )
			{
				_cmbCountry.Text = Country.GetName(country);
			}

			switch(country)
			{
				case CountryType.CANADA:
					_lblCityStZip.Text = XVRS.CITY_PROVINCE_POSTAL_COLON;
					_txtZip.Properties.MaskData.EditMask = ">L0L 0L0";
					break;
				case CountryType.USA:
				default:
					_lblCityStZip.Text  = XVRS.CITY_STATE_ZIP_COLON;
					_txtZip.Properties.MaskData.EditMask = "00000-9999";
					break;
			}
		}
		
		/// <summary>
		/// Maps the combo text to a CountryType by comparing names for every index from 0 to the
		/// enum's name count minus one, so it relies on the enum values running without gaps from
		/// 0. With no match, for example an empty combo, USA is used. Calls ArrangeForCountry as a
		/// side effect before asking the state table whether the trimmed state belongs.
		/// </summary>
		private bool IsStateInCountry()
		{
			string countryText = _cmbCountry.Text;
			CountryType country = CountryType.USA;

			int numCountries = Enum.GetNames(typeof(CountryType)).Length;
			for (int countryIndex = 0; countryIndex < numCountries; countryIndex++)
			{
				if(countryText == Country.GetName((CountryType)countryIndex))
				{
					country = (CountryType)countryIndex;
				}
			}

			string state = _inputState.Text.Trim();

			this.ArrangeForCountry(country);

			return Core.Data.State.IsStateInCountry(country, state);
		}
		
		/// <summary>
		/// Everything inside runs with _onLoad true, so the handlers raised by these writes refresh
		/// icons and phone data but do not flag the writer as changed.
		/// </summary>
		public void LoadData()
		{
			_onLoad = true;

            using (WaitIndicator waitIndicator = new WaitIndicator())
            {
    			ClientDoc client = _pXVData.EstData.Client;
    			AddressesDoc addresses = client.Addresses;
		
    			PropertyContactDoc propertyContact = _pXVData.EstData.Contacts.PropertyContact;

    			AddressDoc addressDoc = new AddressDoc();
    			PhoneDoc phoneDoc = new PhoneDoc();

    			// Fill in Country start
    			_cmbCountry.Items.Clear();
    			// Adds country names in enum order, skipping UNKNOWN, and stops after CANADA, so
    			// values past CANADA never appear in the combo.
    			int numCountries = Enum.GetNames(typeof(CountryType)).Length;
    			for (int countryIndex = 0; countryIndex < numCountries; countryIndex++)
    			{
    				if( countryIndex != (int)CountryType.UNKNOWN )			// skip None type
    				{
    					string countryName = Country.GetName((CountryType)countryIndex);
    					_cmbCountry.Items.Add(countryName);
    				}

    				if(countryIndex == (int)CountryType.CANADA)
    				{
    					break;			// bail out if we hit Canada
    				}
    			}
    			// Fill in Country end
    			// Defaulting Country to US by no more citing us.
    			if( _cmbCountry.Items.Count > 0 )
    			{
    				// Default before the stored address is applied. The combo needs its items
    				// first, or setting Text would select nothing.
    				_cmbCountry.Text = Country.GetName(CountryType.USA);
    			}

    			_txtName.Text = propertyContact.Name;

    			// Addresses are keyed by type. A missing "Property" entry leaves the address boxes
    			// blank with USA selected.
    			if (addresses.Get("Property", out addressDoc))
    			{
    				_txtStreet.Text   = addressDoc.Street;
    				_txtCity.Text     = addressDoc.City;
    				_inputState.Text  = addressDoc.State;
    				_txtZip.Text      = addressDoc.Postal;
    				_cmbCountry.Text  = Country.GetName(addressDoc.Country);					
    			}
    			else
    			{
    				_txtStreet.Text   = string.Empty;
    				_txtCity.Text     = string.Empty;
    				_inputState.Text  = string.Empty;
    				_txtZip.Text      = string.Empty;
    				_cmbCountry.Text  = Country.GetName(CountryType.USA);
    			}

    			_txtBuildingNumber.Text  = propertyContact.BuildingNumber;
    			_txtContact.Text  = propertyContact.Contact;
    			_txtEmail.Text    = propertyContact.ContactMethods.Email.Address;


    			// Setting the combo text below raises SelectedIndexChanged, so GetPhoneData fills
    			// the boxes for that type before the following lines set them explicitly.
    			if(propertyContact.ContactMethods.GetPrimaryPhone(out phoneDoc))
    			{
    				DbUIList phoneTypeList = (new PhoneDoc()).PhoneTypeList;
    				_cmbPhone.Text = phoneTypeList.GetDisplayText(phoneDoc.Type);
    				string phoneUnformatted;
    				_txtPhone.PhoneUnformatted = phoneUnformatted = phoneDoc.PhoneUnformatted;
    				_txtPhoneExt.Text = phoneDoc.Extension;
    				if(phoneDoc.Primary == true)
    				{
    					_chkPrimaryPhone.Checked = true;
    				}
    				else
    				{
    					_chkPrimaryPhone.Checked = false;
    				}
    			}
    			else
    			{
    				DbUIList dbUIList = (new PhoneDoc()).PhoneTypeList;
    				
    				// With no primary phone, the combo shows the Home type and the phone boxes
    				// start empty.
    				_cmbPhone.Text             = dbUIList.GetDisplayText("Home");
    				_txtPhone.PhoneUnformatted = string.Empty;
    				_txtPhoneExt.Text          = string.Empty;
    				_chkPrimaryPhone.Checked   = false;
    			}

    			// Records that this section has been shown, under the ID given to Initialize.
    			_pXVData.PutUISectionSeen(_uiSectionID, true);

    			if (_pXVWrit.IsReadOnly)
    				this.SetEnabled(false);
    			else
    				this.SetEnabled(true);
            }
            
			_onLoad = false;
		}


		/// <summary>
		/// Writes the controls into the shared estimate data. The first save clears _firstTime, so
		/// from then on empty required fields show their icons at once.
		/// </summary>
		public void SaveData(bool clearPicklists)
		{
            using (WaitIndicator waitIndicator = new WaitIndicator())
            {
                PropertyContactDoc propertyContact = _pXVData.EstData.Contacts.PropertyContact;

                propertyContact.Name = _txtName.Text;

                SaveAddressData();

                propertyContact.BuildingNumber = _txtBuildingNumber.Text;
                propertyContact.Contact = _txtContact.Text;
                propertyContact.ContactMethods.Email.Address = _txtEmail.Text;

                SavePhoneData();

                if (_firstTime)
                    _firstTime = false;
            }
		}

		/// <summary>
		/// Rebuilds the "Property" address from the controls and normalises the masked postal text.
		/// A blank USA mask "     -    " trims to "-" and becomes empty. "12345-    " trims to
		/// "12345-" and loses the hyphen, giving "12345". "12345-6789" is kept as typed.
		/// </summary>
		private void SaveAddressData()
		{
			ClientDoc client = _pXVData.EstData.Client;
			AddressesDoc addresses = client.Addresses;
		
			AddressDoc addressDoc = new AddressDoc();
			addressDoc.Type = "Property";
			//Fill out Address
			addressDoc.Street     = _txtStreet.Text;
			addressDoc.City       = _txtCity.Text;
			string state          = _inputState.Text.Trim();
			addressDoc.State      = state;
	
			string postal         = _txtZip.Text;
			string tempPostal     = postal.Trim();			
			
			if (tempPostal.CompareTo("-") == 0)
			{
				postal = string.Empty;
			}
			else if ((tempPostal.Length > 0) && (tempPostal[tempPostal.Length-1] == '-'))
			{
				char[] trimChars = {'-'};
				postal = tempPostal.Trim(trimChars);
			}
			else
			{
				postal = tempPostal;
			}

			addressDoc.Postal     = postal;
			addressDoc.Country    = Country.GetFromName(_cmbCountry.Text);
			
			// An address whose street, city, state and postal are all empty is removed, whatever
			// country is selected. The removal key is the upper-cased type.
			if(addressDoc.Street.Length == 0 && addressDoc.City.Length == 0 && 
				state.Length == 0 && postal.Length == 0)
			{
				addresses.Remove("Property".ToUpper());
			}
			else
			{
				addresses.Add(addressDoc);
			}
		}

		/// <summary>
		/// Stores the number under the type key currently in the combo. When both number and
		/// extension are blank after trimming, the entry for that type is removed instead. The
		/// blank mask's PhoneUnformatted is all spaces, so trimming treats an untouched box as
		/// empty.
		/// </summary>
		private void SavePhoneData()
		{
			string phoneUnformatted = _txtPhone.PhoneUnformatted.Trim();
			string extension = _txtPhoneExt.Text.Trim();

			PropertyContactDoc propertyContact = _pXVData.EstData.Contacts.PropertyContact;
			
			if(phoneUnformatted.Length > 0 || extension.Length > 0)
			{
				PhoneDoc phoneDoc = new PhoneDoc();
				phoneDoc.Type = CoreForm.GetComboDbValue(_cmbPhone);
				phoneDoc.PhoneUnformatted = _txtPhone.PhoneUnformatted;
				phoneDoc.Extension =  _txtPhoneExt.Text.Trim();
				phoneDoc.Primary = _chkPrimaryPhone.Checked;

				propertyContact.ContactMethods.AddPhone(phoneDoc);
			}
			else
			{
                string key = CoreForm.GetComboDbValue(_cmbPhone);
				propertyContact.ContactMethods.RemovePhone(key);
			}
		}

		/// <summary>
		/// Checks the saved estimate, so SaveData should run first for the current edits to count.
		/// Each failure adds an entry naming the control to focus. Icons follow the same
		/// results-page or after-first-save gate as the text handlers. Returns null when nothing
		/// fails.
		/// </summary>
		public PageErrorInfo ValidatePage(int pageID)
		{
			PageErrorInfo pageErrorInfo = null;
			
			//Defining objects to data access of each respective section
			ClientDoc client = _pXVData.EstData.Client;
			AddressesDoc addresses = client.Addresses;
			PropertyContactDoc propertyContact = _pXVData.EstData.Contacts.PropertyContact;
            AdmDoc admin = _pXVData.EstData.Adm;

			//Validate Name
            if (_pXVData.EstData.Xm8State.CompanyType != (CompanyTypeEnum)9)
            {
    			if (propertyContact.Name.Length == 0)
    			{
    				string errorMessage = ERROR_MESSAGE_NAME;
    				pageErrorInfo = this.AddPageErrorInfo(pageErrorInfo, pageID, _txtName, XVRS.ERROR_MESSAGE_PROPERTY_NAME);
					if(_pXVWrit.GetResultsPageSeen() || !_firstTime)
					{					
						_epName.SetError(_txtName, errorMessage);					
					}	
    			}
    			else if (propertyContact.Name.Length > 0)
    			{				
    				_epName.SetError(_txtName, string.Empty);
    			}
            }

			//Validate Address
			AddressDoc propertyAddress = new AddressDoc();
			string propAddressType = string.Empty;

			// With no stored address, that company type gets one combined state-and-postal error.
			// Every other type gets street, city, state and postal errors, with icons shown only
			// on street and city.
			if (!addresses.Get("Property", out propertyAddress))
			{
                if (_pXVData.EstData.Xm8State.CompanyType == (CompanyTypeEnum)9)
                {
                    //Setting Errors for Street, City, and then State/Zip Code providers.
                    string errorMessage = ERROR_MESSAGE_STATE_AND_ZIP;
                    pageErrorInfo = this.AddPageErrorInfo(pageErrorInfo, pageID, _inputState, errorMessage);
                    //Set City field because it will always be available and StateZip is not a separate field but is meged with city.
                    if (_pXVWrit.GetResultsPageSeen() || !_firstTime)
                    {
                        _epName.SetError(_txtCity, errorMessage);
                    }
                }
                else
                {
                    //Setting Errors for Street, City, and then State/Zip Code providers.
                    string errorMessage = ERROR_MESSAGE_ADDRESS;
                    pageErrorInfo = this.AddPageErrorInfo(pageErrorInfo, pageID, _txtStreet, errorMessage);
                    if (_pXVWrit.GetResultsPageSeen() || !_firstTime)
                    {
                        _epName.SetError(_txtStreet, errorMessage);
                    }
                    errorMessage = ERROR_MESSAGE_CITY;
                    pageErrorInfo = this.AddPageErrorInfo(pageErrorInfo, pageID, _txtCity, errorMessage);
                    if (_pXVWrit.GetResultsPageSeen() || !_firstTime)
                    {
                        _epName.SetError(_txtCity, errorMessage);
                    }
                    pageErrorInfo = this.AddPageErrorInfo(pageErrorInfo, pageID, _inputState, ERROR_MESSAGE_STATE);
                    pageErrorInfo = this.AddPageErrorInfo(pageErrorInfo, pageID, _txtZip, ERROR_MESSAGE_ZIP);
                }
			}
			else
			{
				propAddressType = "Property";
			}

			// Non-empty only when the stored address was found, so propertyAddress holds its data.
			if (propAddressType.Length != 0)
			{
                if (_pXVData.EstData.Xm8State.CompanyType != (CompanyTypeEnum)9)
                {
    				if (propertyAddress.Street.Length == 0)
    				{
    					string errorMessage = ERROR_MESSAGE_ADDRESS;
    					pageErrorInfo = this.AddPageErrorInfo(pageErrorInfo, pageID, _txtStreet, errorMessage);
						
						if(_pXVWrit.GetResultsPageSeen() || !_firstTime)
						{					
							_epName.SetError(_txtStreet, errorMessage);					
						}	
						else
						{
							_epName.SetError(_txtStreet, string.Empty);
						}
    				}
    				if (propertyAddress.City.Length == 0)
    				{
    					string errorMessage = ERROR_MESSAGE_CITY;
    					pageErrorInfo = this.AddPageErrorInfo(pageErrorInfo, pageID, _txtCity, errorMessage);
						
						if(_pXVWrit.GetResultsPageSeen() || !_firstTime)
						{					
							_epName.SetError(_txtCity, errorMessage);					
						}	
						else
						{
							_epName.SetError(_txtCity, string.Empty);
						}
    				}
                }
				// The state and postal checks apply to every company type, and their icons go on
				// the city box.
				if (propertyAddress.State.Length == 0)
				{
					string errorMessage = ERROR_MESSAGE_STATE;
					pageErrorInfo = this.AddPageErrorInfo(pageErrorInfo, pageID, _inputState, errorMessage);
					
					if(_pXVWrit.GetResultsPageSeen() || !_firstTime)
					{					
						//State and zip code not 2 separate provider controls
						_epName.SetError(_txtCity, errorMessage);					
					}	
					else
					{
						//State and zip code not 2 separate provider controls
						_epName.SetError(_txtCity, string.Empty);
					}
				}
				if(!AddressDoc.IsPostalCodeValidForXV(propertyAddress.Postal, propertyAddress.Country))
				{
					string errorMessage = ERROR_MESSAGE_ZIP;
					pageErrorInfo = this.AddPageErrorInfo(pageErrorInfo, pageID, _txtZip, errorMessage);
					
					if(_pXVWrit.GetResultsPageSeen() || !_firstTime)
					{					
						//State and Postal Code are combined with city in one provider
						_epName.SetError(_txtCity, errorMessage);					
					}						
				}
				else
				{
					//Viewing provider for StateZip is so error will disappear.
					_epName.SetError(_txtCity, string.Empty);
				}
			}

			return pageErrorInfo;
		}

		/// <summary>
		/// Creates the result on the first error and appends later ones, so callers always reassign
		/// the returned value.
		/// </summary>
		private PageErrorInfo AddPageErrorInfo(PageErrorInfo info, int pageID, Control focusControl, string message)
		{
			if( info == null )
			{
				PageErrorInfo newInfo = new PageErrorInfo(pageID, focusControl, message);
				info = newInfo;
			}
			else
			{
				info.AddToList(pageID, focusControl, message);
			}

			return info;
		
		}

		/// <summary>
		/// Relies on the card being this control's only child. Only the card's direct children are
		/// searched by the name the writer stored. When no name matches, focus is left unchanged.
		/// </summary>
		public void SetFocusControl()
		{
			string controlName = _pXVWrit.GetFocusControlName();
			Control focusControl = null;
			int numControlsOnCard;

			Control[] controlsOnCard = new Control[1];
			this.Controls.CopyTo(controlsOnCard,0);
			Control card = controlsOnCard[0];
			numControlsOnCard = card.Controls.Count;
			Control[] controlsOnGroupBox = new Control[numControlsOnCard];
			card.Controls.CopyTo(controlsOnGroupBox,0);

			for (int ctlIdx = 0; ctlIdx < numControlsOnCard; ctlIdx++)
			{
				focusControl = controlsOnGroupBox[ctlIdx];
				string name = focusControl.Name;
				if( name == controlName )
				{
					focusControl.Focus();
					return;
				}
			}
		}
		/// <summary>
		/// Copies another estimate's property contact into the controls without touching the bound
		/// data. Because _onLoad is false, each write marks the writer changed. The country is set
		/// before the postal text, since a country change empties the postal box. Without a
		/// "Property" address, the address boxes keep their current values.
		/// </summary>
		public void ImportInfoFromEstimate(EstimateDoc doc)
		{
			PropertyContactDoc propertyContact = doc.Contacts.PropertyContact;
			
			_txtName.Text = propertyContact.Name;

			AddressDoc addressDoc = new AddressDoc();
			ClientDoc clientDoc = doc.Client;

			if(clientDoc.Addresses.Get("Property", out addressDoc))
			{
				_txtStreet.Text   = addressDoc.Street;
				_txtCity.Text     = addressDoc.City;
				_inputState.Text  = addressDoc.State;
				_cmbCountry.Text  = Country.GetName(addressDoc.Country);
				_txtZip.Text      = addressDoc.Postal;
			}
			
			_txtBuildingNumber.Text     = doc.Contacts.PropertyContact.BuildingNumber;
			_txtContact.Text  = doc.Contacts.PropertyContact.Contact;
			_txtEmail.Text    = doc.Contacts.PropertyContact.ContactMethods.Email.Address;
			PhoneDoc phoneDoc = new PhoneDoc();
			if(propertyContact.ContactMethods.GetPrimaryPhone(out phoneDoc))
			{
				string phoneUnformatted;
				phoneUnformatted = phoneDoc.PhoneUnformatted;
				phoneDoc.PhoneUnformatted = phoneUnformatted;
				// Selecting the type runs GetPhoneData against the bound estimate first, and the
				// lines below then overwrite the boxes with the imported phone.
				_cmbPhone.Text = (new PhoneDoc()).PhoneTypeList.GetDisplayText(phoneDoc.Type);
				_txtPhone.PhoneUnformatted = phoneDoc.PhoneUnformatted;
				_txtPhoneExt.Text = phoneDoc.Extension;
				if(phoneDoc.Primary == true)
				{
					_chkPrimaryPhone.Checked = true;
				}
				else
				{
					_chkPrimaryPhone.Checked = false;
				}
			}
		}
		#region State SmartList
		/// <summary>
		/// Collects the state abbreviations of every country known to the XV product into one
		/// sorted autocomplete list. Entries that repeat across countries are kept. Upper-case
		/// entry matches the stored abbreviations.
		/// </summary>
		private void SetupStateField()
            {
                CountryProductType xvCountryProductType = CountryProductType.XV;
                Countries pCountries = Core.Data.State.GetCountries(xvCountryProductType);
                List<string> pStateList = new List<string>();
                foreach (CountryInfo pCountryInfo in pCountries.Values)
                {
                    foreach (StateInfo pStateInfo in pCountryInfo.Values)
                    {
                        pStateList.Add(pStateInfo.Abbreviation);
                    }
                }
                pStateList.Sort();
                string[] autoValues = pStateList.ToArray();
                _inputState.AutoCompleteValues = autoValues;
                _inputState.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            }

		/// <summary>
		/// Clears _clearStateField for the duration of an explicit lookup, so cancelling keeps the
		/// typed text. The flag is restored afterwards and the icon refreshed.
		/// </summary>
		private void _inputState_SmartListButtonClick(object sender, System.EventArgs e)
		{
			_clearStateField = false;
			StateSmartList();
			_clearStateField = true;
			SetCityStateZipErrorProviders();
		}

		private void _inputState_TextChanged(object sender, EventArgs e)
		{
			if(!_onLoad)
			{
				SetChanged();
			}

			SetCityStateZipErrorProviders();
		}
		#endregion

		/// <summary>
		/// ValidateState runs only when _clearStateField is true, so a Leave raised during a
		/// button-started lookup skips it. The icon is refreshed either way.
		/// </summary>
		private void _inputState_Leave(object sender, EventArgs e)
		{
			//Check for user hitting shift TAB to get to this field
			this.TestForShiftTabPressed();
			
			if (_clearStateField)
			{
				//We do not want to display the state smart list if the user has hit shift TAB
				this.ValidateState();
			}

			SetCityStateZipErrorProviders();
		}

		/// <summary>
		/// The state editor has no GotFocus subscription, so entering it only marks the section as
		/// focused and does not record its name for SetFocusControl.
		/// </summary>
		private void _inputState_Enter(object sender, EventArgs e)
		{
			PropertyInfoSectionGotFocus(sender, e);
		}

	}
}
