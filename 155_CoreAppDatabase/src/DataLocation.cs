/*
 * Runs a wizard that chooses where application data is stored and saves that choice to the
 * settings XML. DatabaseSetupValues holds preset answers, which can be read from a first-time INI
 * file; a page's Init can accept them, and the wizard then moves on by itself. DataLocation
 * creates one page per step when first needed. The order is Method, then Driver, then Path or
 * Server followed by Database, or Driver then File. On each step the page is validated, and its
 * ValidatePage writes the driver, server or database into shared fields by ref. After the last
 * page is validated, Save runs and the form closes with OK. Because this whole chain can finish
 * inside Initialize, ShowIfNeeded then skips showing the form.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using System.Reflection;

using Core.Data;
using Core.Sys;
using Core.UI;
using Core.Db.Database;
using Core.Data.Res;
using Core.Interface.IDatabase;

namespace Core.App.Database
{
	#region Database Setup Method Values
    /// <summary>
    /// Preset answers for the wizard pages. Any field left null or empty makes the matching page
    /// wait for user input.
    /// </summary>
    public class DatabaseSetupValues
	{
		public string Method;
		public string Driver;
		private string _server;
		/// <summary>
		/// Returns the last non-null value given to Server, even after Server was later set to
		/// null.
		/// </summary>
		internal string ServerCopy
		{
			get
			{
				return _serverCopy;
			}
		}
		public string Server
		{
			get
			{
				return _server;
			}
			set
			{
				_server = value;
				// Only non-null values are copied, so clearing Server keeps the earlier value in
				// ServerCopy.
				if(value != null)
					_serverCopy = value;
			}
		}
		public int MaxMemory;
		public string User;
		private string _database;
		internal string DatabaseCopy
		{
			get
			{
				return _databaseCopy;
			}
		}
		public string Database
		{
			get
			{
				return _database;
			}
			set
			{
				_database = value;
				// Only non-null values are copied, so clearing Database keeps the earlier value in
				// DatabaseCopy.
				if(value != null)
					_databaseCopy = value;
			}
		}

		public string Owner;
		public string IfDatabaseExists;
		public string Drop;
		public string Clear;
		public string Load;
		public string Export;
		public ExportStyleEnum ExportStyle;
		public string Backup;
		public string Restore;
		public string RestorePath;
		public bool Shared;

		private string _serverCopy;
		private string _databaseCopy;

		private byte[] _encryptedPassword;
		public byte[] EncryptedPassword
		{
			get
			{
				return _encryptedPassword;
			}
			set
			{
				_encryptedPassword = value;
			}
		}
        		/// <summary>
        		/// When encrypted is true the string must be Base64 and is decoded to the stored
        		/// bytes; otherwise the plain text is encrypted by Server.Encrypt.
        		/// </summary>
        		public void SetPassword(string password, bool encrypted)
		{
            _encryptedPassword = encrypted
                ? Convert.FromBase64String(password)
                : global::Core.Db.Database.Server.Encrypt(password);
		}

		/// <summary>
		/// Gives the Base64 text that SetPassword(text, true) turns back into the same encrypted
		/// bytes.
		/// </summary>
		public string EncryptPassword(string password)
		{
            return Convert.ToBase64String(global::Core.Db.Database.Server.Encrypt(password));
		}

        /// <summary>
        /// Returns false with the loader's reason if the INI cannot be loaded, leaving every field
        /// untouched. Otherwise each value is read for the given shared/remote pair.
        /// </summary>
        public bool LoadFromFirstTimeIni(bool shared, bool remote, out string reason)
        {
            FirstTimeIni firstTime = new FirstTimeIni();
            if (!firstTime.Load(out reason))
                return false;

            Method = firstTime.GetDatabaseSetupMethod(shared, remote);
            Driver = firstTime.GetDatabaseDriver(shared, remote);

            Server = firstTime.GetDatabaseServer(shared, remote);
            User = firstTime.GetDatabaseUser(shared, remote);
            Database = firstTime.GetDatabaseName(shared, remote);
            Owner = firstTime.GetDatabaseOwner(shared, remote);
            IfDatabaseExists = firstTime.GetIfDatabaseExists(shared, remote);
            // MaxMemory keeps its old value when the INI entry is empty; a non-numeric entry makes
            // Convert.ToInt32 throw FormatException.
            if (firstTime.GetDatabaseMaxMemory(shared, remote).Length > 0)
                this.MaxMemory = Convert.ToInt32(firstTime.GetDatabaseMaxMemory(shared, remote));
            if (firstTime.GetDatabasePassword(shared, remote).Length > 0)
                SetPassword(firstTime.GetDatabasePassword(shared, remote), false);
            // This runs after the plain password, so when both entries are present the encrypted
            // one is kept.
            if (firstTime.GetDatabaseEncryptedPassword(shared, remote).Length > 0)
                SetPassword(firstTime.GetDatabaseEncryptedPassword(shared, remote), true);

            return true;
        }
	}
	#endregion

    /// <summary>
    /// Wizard form. Call Initialize before ShowIfNeeded, because Initialize already starts the page
    /// chain.
    /// </summary>
    public class DataLocation : FormBase
	{
		#region Member Variables
        private MethodPage _pageMethod;
		private DriverPage _pageDriver;
		private ServerPage _pageServer;
		private PathPage _pagePath;
		private DatabasePage _pageDatabase;
		private FilePage _pageFile;

		/// <summary>
		/// The page being validated or shown. Auto-advance sets it directly, without showing the
		/// page.
		/// </summary>
		private UserControl _currentPage;

		private IDynamicProgress _prog;

		private RtfMessageBox _guideMeDialog;
		private bool _allowStandard;
		private ExistingDatabaseEnum _existingDatabaseAction;
        private DriverEnum _driver;
        private DriverEnum[] _allowedDrivers;
		/// <summary>
		/// While true, every Show*Page method validates and advances without waiting for the user.
		/// Any failed validation resets it to false.
		/// </summary>
		private bool _methodStandard;
		/// <summary>
		/// Filled by ref from the Server, Path or File page validation and passed to
		/// DatabasePage.Init.
		/// </summary>
		private Server _server;
		/// <summary>
		/// Filled by ref from the Path, File or Database page validation; Save writes it to the
		/// settings.
		/// </summary>
		private global::Core.Db.Database.Database _database;
		/// <summary>
		/// Set whenever the wizard closes itself, so ShowIfNeeded can return the stored
		/// DialogResult.
		/// </summary>
		private bool _closed;
		private global::Core.Sys.Settings _settings;
		private DatabaseSetupValues _setupValues;
		#endregion
		#region Controls
		private System.Windows.Forms.Button _buttonBack;
		private System.Windows.Forms.Button _buttonNext;
		private System.Windows.Forms.Button _buttonCancel;
		private System.Windows.Forms.Button _buttonFinish;
		private System.Windows.Forms.Panel _panelPages;
		private System.Windows.Forms.TextBox _textBoxInfo;
		private System.Windows.Forms.LinkLabel _linkLabelGuideMe;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion

		public DataLocation()
		{
			InitializeComponent();

			this.ReplaceLanguage();
		}

		/// <summary>
		/// Sets up state and starts the page chain, which may close the form before it is shown. If
		/// no settings XML can be loaded, the connection fields are copied from defaultSettings. If
		/// it loads and the presets have no Method, Method becomes "custom".
		/// </summary>
		public void Initialize(string dataPath, bool remote, bool allowStandard, ExistingDatabaseEnum existingDatabaseAction, global::Core.Sys.Settings defaultSettings, 
                                DatabaseSetupValues setupValues, DriverEnum[] allowedDrivers, IDynamicProgress prog)
		{
			if(setupValues != null && setupValues.Shared)
				this.Text += String.Format(" [{0}]", RS.CDB_UI_SHARED);

			// Starting driver, which the SQL Server check after the Method page reads before the
			// Driver page has been validated.
			_driver = Server.GetDefaultDriver();

			_textBoxInfo.Hide();

			_allowStandard = allowStandard;
			_existingDatabaseAction = existingDatabaseAction;
			_allowedDrivers = allowedDrivers;
			_setupValues = setupValues;
			_prog = prog;

			_settings = new global::Core.Sys.Settings(dataPath, remote);
			if(!_settings.LoadFromXml())
			{
				_settings.Driver = defaultSettings.Driver;
				_settings.Server = defaultSettings.Server;
				_settings.User = defaultSettings.User;
				_settings.Password = defaultSettings.Password;
				_settings.Database = defaultSettings.Database;
				_settings.Owner = defaultSettings.Owner;
			}
			else if(_setupValues != null && String.IsNullOrEmpty(_setupValues.Method))
				_setupValues.Method = "custom";

			// The panel only gives the position and size for each page (see NewPage), so it stays
			// hidden.
			_panelPages.Hide();
			ShowMethodPage(true);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}	

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this._panelPages = new System.Windows.Forms.Panel();
            this._buttonBack = new System.Windows.Forms.Button();
            this._buttonNext = new System.Windows.Forms.Button();
            this._buttonCancel = new System.Windows.Forms.Button();
            this._buttonFinish = new System.Windows.Forms.Button();
            this._textBoxInfo = new System.Windows.Forms.TextBox();
            this._linkLabelGuideMe = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // _panelPages
            // 
            this._panelPages.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._panelPages.Location = new System.Drawing.Point(8, 22);
            this._panelPages.Name = "_panelPages";
            this._panelPages.Size = new System.Drawing.Size(330, 136);
            this._panelPages.TabIndex = 0;
            // 
            // _buttonBack
            // 
            this._buttonBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._buttonBack.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._buttonBack.Location = new System.Drawing.Point(18, 168);
            this._buttonBack.Name = "_buttonBack";
            this._buttonBack.Size = new System.Drawing.Size(75, 23);
            this._buttonBack.TabIndex = 1;
            this._buttonBack.Text = "<< &Back";
            this._buttonBack.Click += new System.EventHandler(this._buttonBack_Click);
            // 
            // _buttonNext
            // 
            this._buttonNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._buttonNext.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._buttonNext.Location = new System.Drawing.Point(98, 168);
            this._buttonNext.Name = "_buttonNext";
            this._buttonNext.Size = new System.Drawing.Size(75, 23);
            this._buttonNext.TabIndex = 2;
            this._buttonNext.Text = "&Next >>";
            this._buttonNext.Click += new System.EventHandler(this._buttonNext_Click);
            // 
            // _buttonCancel
            // 
            this._buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._buttonCancel.Location = new System.Drawing.Point(258, 168);
            this._buttonCancel.Name = "_buttonCancel";
            this._buttonCancel.Size = new System.Drawing.Size(75, 23);
            this._buttonCancel.TabIndex = 4;
            this._buttonCancel.Text = "Cancel";
            this._buttonCancel.Click += new System.EventHandler(this._buttonCancel_Click);
            // 
            // _buttonFinish
            // 
            this._buttonFinish.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._buttonFinish.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._buttonFinish.Location = new System.Drawing.Point(178, 168);
            this._buttonFinish.Name = "_buttonFinish";
            this._buttonFinish.Size = new System.Drawing.Size(75, 23);
            this._buttonFinish.TabIndex = 3;
            this._buttonFinish.Text = "&Finish";
            this._buttonFinish.Click += new System.EventHandler(this._buttonFinish_Click);
            // 
            // _textBoxInfo
            // 
            this._textBoxInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._textBoxInfo.Location = new System.Drawing.Point(16, 200);
            this._textBoxInfo.Multiline = true;
            this._textBoxInfo.Name = "_textBoxInfo";
            this._textBoxInfo.ReadOnly = true;
            this._textBoxInfo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this._textBoxInfo.Size = new System.Drawing.Size(314, 48);
            this._textBoxInfo.TabIndex = 5;
            // 
            // _linkLabelGuideMe
            // 
            this._linkLabelGuideMe.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._linkLabelGuideMe.Location = new System.Drawing.Point(244, 6);
            this._linkLabelGuideMe.Name = "_linkLabelGuideMe";
            this._linkLabelGuideMe.Size = new System.Drawing.Size(94, 13);
            this._linkLabelGuideMe.TabIndex = 0;
            this._linkLabelGuideMe.TabStop = true;
            this._linkLabelGuideMe.Text = "Guide me";
            this._linkLabelGuideMe.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this._linkLabelGuideMe.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._linkLabelGuideMe_LinkClicked);
            // 
            // DataLocation
            // 
            this.AcceptButton = this._buttonNext;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this._buttonCancel;
            this.ClientSize = new System.Drawing.Size(346, 261);
            this.Controls.Add(this._linkLabelGuideMe);
            this.Controls.Add(this._textBoxInfo);
            this.Controls.Add(this._buttonFinish);
            this.Controls.Add(this._buttonCancel);
            this.Controls.Add(this._buttonNext);
            this.Controls.Add(this._buttonBack);
            this.Controls.Add(this._panelPages);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(352, 216);
            this.Name = "DataLocation";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Database Location Wizard";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DataLocation_FormClosing);
            this.Shown += new System.EventHandler(this.OnShown);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// False when the Database page was never created, for example when the File page ended the
		/// wizard.
		/// </summary>
		public bool CreatedDatabase
		{
			get
			{
				bool createdDatabase = false;
				if(_pageDatabase != null)
					createdDatabase = _pageDatabase.CreatedDatabase;

				return createdDatabase;
			}
		}

		public bool RestoredDatabase
		{
			get
			{
				bool restoredDatabase = false;
				if(_pageDatabase != null)
					restoredDatabase = _pageDatabase.RestoredDatabase;

				return restoredDatabase;
			}
		}

		/// <summary>
		/// If Initialize already finished or aborted the wizard, the result is returned without
		/// showing the form.
		/// </summary>
		public DialogResult ShowIfNeeded(IWin32Window owner)
		{
			if(_closed)
				return this.DialogResult;

			return this.ShowDialog(owner);
		}

		#region Pages

		/// <summary>
		/// Places the page over the hidden panel's bounds and forces its handle to be created so
		/// Init can use its controls.
		/// </summary>
		private void NewPage(UserControl page)
		{
			page.Parent = this;
			page.Location = _panelPages.Location;
			page.Size = _panelPages.Size;

			page.CreateControl();

			page.Show();

			page.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

			this.Controls.Add(page);
		}

		/// <summary>
		/// Null pages are ones not yet created and are skipped.
		/// </summary>
		private static void ForceHide(UserControl page, UserControl dontHideMe)
		{
			if(page != dontHideMe && page != null)
				page.Hide();
		}


		/// <summary>
		/// Hides every other page. The Guide me link is shown only on the Server and Database
		/// pages.
		/// </summary>
		private void GotoPage(UserControl page)
		{
			ForceHide(_pageDatabase, page);
			ForceHide(_pageDriver, page);
			ForceHide(_pageFile, page);
			ForceHide(_pageMethod, page);
			ForceHide(_pagePath, page);
			ForceHide(_pageServer, page);

			_currentPage = page;

			_linkLabelGuideMe.Visible = _currentPage is ServerPage || _currentPage is DatabasePage;

			_currentPage.Show();
			_currentPage.Focus();
		}

		private void FlipPage(UserControl page)
		{
			GotoPage(page);
		}

		/// <summary>
		/// Pattern shared by every Show*Page: create the page once, call Init only when init is
		/// true, then either auto-advance or show the page and set the buttons. Back passes false
		/// so that presets are not reapplied.
		/// </summary>
		private void ShowMethodPage(bool init)
		{
			if(_pageMethod == null)
			{
				_pageMethod = new MethodPage();
				this.NewPage(_pageMethod);
			}

			bool accepted = false;
			bool pageEnabled = true;
			if(init)
				accepted = _pageMethod.Init(_setupValues, _allowStandard, ref pageEnabled);


			// A disabled or accepted Method page is validated and skipped at once through DoNext.
			if(!pageEnabled || accepted)
			{
				_currentPage = _pageMethod;
				DoNext();
			}
			else
			{
				FlipPage(_pageMethod);

				_buttonBack.Enabled = false;
				_buttonNext.Enabled = true;
				_buttonFinish.Enabled = false;

				this.AcceptButton = _buttonNext;
			}
		}

		private void ShowDriverPage(bool init)
		{
			if(_pageDriver == null)
			{
				_pageDriver = new DriverPage();
				this.NewPage(_pageDriver);
			}

			bool accepted = false;
			bool pageEnabled = true;
			if(init)
				accepted = _pageDriver.Init(_settings, _setupValues, _allowedDrivers, ref pageEnabled);


			// Unlike the Method page, standard mode also skips the Driver page.
			if(!pageEnabled || _methodStandard || accepted)
			{
				_currentPage = _pageDriver;
				DoNext();
			}
			else
			{
				FlipPage(_pageDriver);

				_buttonBack.Enabled = true;
				_buttonNext.Enabled = true;
				_buttonFinish.Enabled = false;

				this.AcceptButton = _buttonNext;
			}

		}

		private void ShowServerPage(bool init)
		{
			if(_pageServer == null)
			{
				_pageServer = new ServerPage();
				this.NewPage(_pageServer);
			}

			bool accepted = false;
			if(init)
				accepted = _pageServer.Init(_settings, _setupValues, _driver);

			if(_methodStandard || accepted)
			{
				_currentPage = _pageServer;
				DoNext();
			}
			else
			{
				FlipPage(_pageServer);

				_buttonBack.Enabled = true;
				_buttonNext.Enabled = true;
				_buttonFinish.Enabled = false;

				this.AcceptButton = _buttonNext;
			}
		}

		private void ShowPathPage(bool init)
		{
			if(_pagePath == null)
			{
				_pagePath = new PathPage();
				this.NewPage(_pagePath);
			}

			bool accepted = false;
			if(init)
				accepted = _pagePath.Init(_settings, _setupValues, _driver);

			if(_methodStandard || accepted)
			{
				_currentPage = _pagePath;
				DoNext();
			}
			else
			{
				FlipPage(_pagePath);

				_buttonBack.Enabled = true;
				_buttonNext.Enabled = true;
				_buttonFinish.Enabled = false;

				this.AcceptButton = _buttonNext;
			}
		}

		private void ShowDatabasePage(bool init)
		{
			if(_pageDatabase == null)
			{
				_pageDatabase = new DatabasePage();
				// Progress and delete-status wiring is done once, when the page is created. Delete
				// results are reported through SetInfo.
				_pageDatabase.Initialize(_prog);
				_pageDatabase.DatabaseDeleteStatus += new DatabasePage.DatabaseDeleteStatusHandler(this.DatabaseDeleteStatus);
				this.NewPage(_pageDatabase);
			}

			bool accepted = false;
			if(init)
				accepted = _pageDatabase.Init(_settings, _setupValues, _server, _existingDatabaseAction);


			// This is a last page, so auto-advance goes straight to DoFinish, which validates and
			// saves.
			if(_methodStandard || accepted)
			{
				_currentPage = _pageDatabase;
				DoFinish();
			}
			else
			{
				FlipPage(_pageDatabase);

				_buttonBack.Enabled = true;
				_buttonNext.Enabled = false;
				_buttonFinish.Enabled = true;

				this.AcceptButton = _buttonFinish;
			}
		}

		private void ShowFilePage(bool init)
		{
			if(_pageFile == null)
			{
				_pageFile = new FilePage();
				this.NewPage(_pageFile);
			}

			bool accepted = false;
			if(init)
				accepted = _pageFile.Init(_settings, _setupValues, _driver);

			if(_methodStandard || accepted)
			{
				_currentPage = _pageFile;
				DoFinish();
			}
			else
			{
				FlipPage(_pageFile);

				_buttonBack.Enabled = true;
				_buttonNext.Enabled = false;
				_buttonFinish.Enabled = true;

				this.AcceptButton = _buttonFinish;
			}
		}

		/// <summary>
		/// Back mirrors the forward routing. The Database page returns to Path for file-style
		/// drivers and otherwise to Server, and the File page returns to Driver.
		/// </summary>
		private void PrevPage()
		{
			if(_currentPage != null)
			{
				if(_currentPage is MethodPage)
					throw new Exception(RS.YOU_SHOULD_HAVE_DISABLED_THE_BACK_BUTTON);

				if(_currentPage is DriverPage)
					ShowMethodPage(false);
				else if(_currentPage is ServerPage)
					ShowDriverPage(false);
				else if(_currentPage is PathPage)
					ShowDriverPage(false);
				else if(_currentPage is DatabasePage)
				{
					if(Settings.DriverStyle(_driver) == ServerStyle.Files)
						ShowPathPage(false);
					else
						ShowServerPage(false);
				}
				else if(_currentPage is FilePage)
					ShowDriverPage(false);


				// Refreshes an open Guide me window so it shows help for the page just reached.
				UpdateGuideMe();
			}
		}

		private void NextPage()
		{
			if(_currentPage != null)
			{
				if(_currentPage is MethodPage)
				{
                    // If SQL Server is the driver and MSDE is not installed, the wizard aborts and
                    // closes instead of going on.
                    if (_driver == DriverEnum.SQLServer && !MSDE.IsInstalled())
                    {
                        InstallMSDE();
                        return;
                    }
                    else
						ShowDriverPage(true);
				}
				else if(_currentPage is DriverPage)
				{
					// A Container-style driver goes to the file page, and a DBMS-style driver goes
					// to the server page. Any other style matches no case, so the wizard stays on
					// the driver page.
					switch(Settings.DriverStyle(_driver))
					{
						case ServerStyle.Files:
							ShowPathPage(true);
							break;

						case ServerStyle.DBMS:
							ShowServerPage(true);
							break;

						case ServerStyle.Container:
							ShowFilePage(true);
							break;
					}
				}
				else if(_currentPage is ServerPage)
					ShowDatabasePage(true);
				else if(_currentPage is PathPage)
					ShowDatabasePage(true);
				else if(_currentPage is DatabasePage)
					throw new Exception(RS.YOU_SHOULD_HAVE_DISABLED_THE_NEXT_BUTTON);
				else if(_currentPage is FilePage)
					throw new Exception(RS.YOU_SHOULD_HAVE_DISABLED_THE_NEXT_BUTTON);


				UpdateGuideMe();
			}
		}
		#endregion

		#region Validation

		/// <summary>
		/// The page reports its flag by ref, and the negation is stored as _methodStandard; for
		/// example, a reported false turns auto-advance on.
		/// </summary>
		private bool ValidateMethodPage(ref string reason)
		{
			// May change methodStandard;
			bool methodStandard = false;
			bool valid = _pageMethod.ValidatePage(ref methodStandard, ref reason);
			_methodStandard = !methodStandard;

			return valid;
		}
		private bool ValidateDriverPage(ref string reason)
		{
			return _pageDriver.ValidatePage(ref _driver, ref reason);
		}

		private bool ValidateServerPage(ref string reason)
		{
			// May set server to standard
			return _pageServer.ValidatePage(ref _server, _allowStandard, ref reason);
		}

		private bool ValidatePathPage(ref string reason)
		{
			return _pagePath.ValidatePage(ref _server, ref _database, ref reason);
		}

		private bool ValidateDatabasePage(ref string reason)
		{
			return _pageDatabase.ValidatePage(ref _database, ref reason);
		}

		private bool ValidateFilePage(ref string reason)
		{
			return _pageFile.ValidatePage(ref _server, ref _database, ref reason);
		}

		/// <summary>
		/// Dispatches validation by page type. The reason starts as a generic application error for
		/// an unknown or null page.
		/// </summary>
		private bool PageValid(UserControl page)
		{
			bool valid = false;
			string reason = RS.APPLICATION_ERROR;
			if(page != null)
			{
				if(page is MethodPage)
				{
					valid = ValidateMethodPage(ref reason);

					// Resetting _methodStandard before redisplaying matters: with it still true,
					// the Show*Page call would run DoNext again on the same invalid page.
					if(!valid) // Force recalculation of _methodStandard on custom
					{
						_methodStandard = false;
						ShowMethodPage(false);
					}
				}
				else if(page is DriverPage)
				{
					valid = ValidateDriverPage(ref reason);

					if(!valid) // Force recalculation of _methodStandard on custom
					{
						_methodStandard = false;
						ShowDriverPage(false);
					}
				}
				else if(page is ServerPage)
				{
					valid = ValidateServerPage(ref reason);

					if(!valid) // Force recalculation of _methodStandard on custom
					{
						_methodStandard = false;
						ShowServerPage(false);
					}
				}
				else if(page is PathPage)
				{
					valid = ValidatePathPage(ref reason);

					if(!valid) // Force recalculation of _methodStandard on custom
					{
						_methodStandard = false;
						ShowPathPage(false);
					}
				}
				else if(page is DatabasePage)
				{
					valid = ValidateDatabasePage(ref reason);

					if(!valid) // Force recalculation of _methodStandard on custom
					{
						_methodStandard = false;
						ShowDatabasePage(false);
					}
				}
				else if(page is FilePage)
				{
					valid = ValidateFilePage(ref reason);

					if(!valid) // Force recalculation of _methodStandard on custom
					{
						_methodStandard = false;
						ShowFilePage(false);
					}
				}
			}
			// Shows the reason when validation fails and hides the info box when it passes.
			SetInfo(!valid, reason);
			return valid;
		}
		#endregion

		#region User Interface
		/// <summary>
		/// True at start because the designer layout already includes room for the info box.
		/// </summary>
		private bool _expanded = true;
		private void SetInfo(bool show, string reason)
		{
			int delta;
			// Height the info box adds below the buttons. With the designer layout, 200+48 minus
			// 168+23 gives 57 pixels.
			delta = _textBoxInfo.Location.Y + _textBoxInfo.Size.Height - (_buttonCancel.Location.Y + _buttonCancel.Size.Height);

			if(show)
			{
				_textBoxInfo.Text = reason;
				_textBoxInfo.Show();

				if(!_expanded)
				{
					// The form grows before the bottom anchor is set, so the box keeps its height
					// instead of stretching.
					this.Size = new Size(this.Size.Width, this.Size.Height + delta);
					_textBoxInfo.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

					_expanded = true;
				}
			}
			else
			{
				_textBoxInfo.Text = "";
				// The bottom anchor is removed before shrinking so the hidden box is not squeezed.
				_textBoxInfo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
				_textBoxInfo.Hide();

				if(_expanded)
				{
					this.Size = new Size(this.Size.Width, this.Size.Height - delta);
					_expanded = false;
				}
			}
		}
		#endregion

		#region Tasks
		/// <summary>
		/// Always returns true after aborting, so DialogResult is Abort when ShowIfNeeded returns.
		/// </summary>
		private bool InstallMSDE()
		{
			MessageBoxOld.SeriousError(this, RS.REQUIRES_MICROSOFT_SQL_SERVER("Jalterel", "Jalterel", "Jalterel"));
			DialogResult = DialogResult.Abort;
			Close();
			_closed = true;
			return true;
		}

		private bool Save(ref string reason)
		{
			// Reloads the stored settings so that Set applies the chosen database on top of them.
			// The load result is ignored.
			_settings.LoadFromXml();
			_settings.Set(_database);
			return _settings.SaveToXml(out reason);
		}
		#endregion

        [DllImport("User32.dll")]
        public static extern int SetForegroundWindow(int hWnd);

        private void OnShown(object sender, EventArgs e)
        {
            // Brings the wizard to the front when it first appears.
            SetForegroundWindow(this.Handle.ToInt32());
        }

		#region Control Messages
		/// <summary>
		/// Moves forward only when the current page is valid; a failed check leaves the wizard on
		/// that page with the reason shown.
		/// </summary>
		private void DoNext()
		{
			if(PageValid(_currentPage))
				NextPage();
		}

		/// <summary>
		/// On a failed save the form stays open with an error box, so the user can change values
		/// and try Finish again.
		/// </summary>
		private void DoFinish()
		{
			if(PageValid(_currentPage))
			{
				string reason = "";
				if(Save(ref reason))
				{
					DialogResult = DialogResult.OK;
					this.Close();
					_closed = true;
				}
				else
					MessageBoxOld.SeriousError(this, reason);
			}
		}

		/// <summary>
		/// A successful delete hides the info box and ignores the text.
		/// </summary>
		private void DatabaseDeleteStatus(bool succeeded, string text)
		{
			SetInfo(!succeeded, text);
		}

		/// <summary>
		/// Loads the help RTF for the current page from an embedded resource. For example, the
		/// Server page, minor version "7" and culture de-DE give
		/// Help.DataLocation_Server_007_de-DE.rtf.
		/// </summary>
		private string GetGuideMeRtf()
		{
			Sys.ResourceBase baseResource = new ResourceBase("Core.App.Database", typeof(DataLocation).Assembly);
			string whatPage = "Unknown";
			if(_currentPage != null)
			{
				if(_currentPage is MethodPage)
					whatPage = "Method";
				else if(_currentPage is DriverPage)
					whatPage = "Driver";
				else if(_currentPage is ServerPage)
					whatPage = "Server";
				else if(_currentPage is PathPage)
					whatPage = "Path";
				else if(_currentPage is DatabasePage)
					whatPage = "Database";
				else if(_currentPage is FilePage)
					whatPage = "File";
			}

			string name = String.Format("Help.DataLocation_{0}_{1}_{2}.rtf", whatPage, BuildNo.BASE_MINOR_VERSION.PadLeft(3, '0'), CultureInfo.CurrentUICulture.Name);

			Stream stream;
			try
			{
				stream = baseResource.GetResourceStream(name);
			}
			catch
			{
				// Falls back to the en-US help, then to a message naming the form and the page.
				try
				{
					name = String.Format("Help.DataLocation_{0}_{1}_{2}.rtf", whatPage, BuildNo.BASE_MINOR_VERSION.PadLeft(3, '0'), "en-US");
					stream = baseResource.GetResourceStream(name);
				}
				catch
				{
					return RS.COULD_NOT_HELP_FOR_X_Y_PAGE(this.Text, whatPage);
				}
			}

			Byte[] buffer = new Byte[stream.Length];
			// The stream is read in one call; a short read returns the fallback message instead of
			// partial RTF.
			if(stream.Read(buffer, 0, buffer.Length) != stream.Length)
				return RS.COULD_NOT_HELP_FOR_X_Y_PAGE(this.Text, whatPage);

			return SysConvert.ByteArrayToString(buffer);
		}

		/// <summary>
		/// Reuses one help window and refreshes its text each time. Position and size are set only
		/// when it is created, so a moved window stays where the user put it.
		/// </summary>
		private void ShowGuideMe()
		{
			bool exists = _guideMeDialog != null && !_guideMeDialog.IsDisposed;

			if(!exists)
			{
				_guideMeDialog = new RtfMessageBox();
			}
			_guideMeDialog.Initialize(_linkLabelGuideMe.Text + " - " + this.Text, GetGuideMeRtf());
			_guideMeDialog.Show();

			if(!exists)
			{
				Size size;
				Point point;
				Rectangle screenSize = SystemInformation.WorkingArea;

				// Half the working area's right edge wide and as tall as the space below the form;
				// for example, a right edge of 1920 gives width 960 placed at x 480.
				size = new Size(screenSize.Right/2, SystemInformation.WorkingArea.Bottom - this.Bottom - SystemInformation.Border3DSize.Height*2);
				point = new Point((SystemInformation.WorkingArea.Right - size.Width)/2, this.Bottom + SystemInformation.Border3DSize.Height*2);
				_guideMeDialog.Location = point;
				_guideMeDialog.Size = size;
			}
		}

		private void UpdateGuideMe()
		{
			bool exists = _guideMeDialog != null && !_guideMeDialog.IsDisposed;
			if(!exists)
				return;

			ShowGuideMe();
		}

		private void _linkLabelGuideMe_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			ShowGuideMe();
		}

		private void _buttonBack_Click(object sender, System.EventArgs e)
		{
			PrevPage();
		}

		private void _buttonNext_Click(object sender, System.EventArgs e)
		{
			DoNext();
		}

		private void _buttonFinish_Click(object sender, System.EventArgs e)
		{
			// The form is disabled while validation and save run, so clicks cannot start a second
			// finish.
			this.Enabled = false;
			DoFinish();
			this.Enabled = true;
		}

		private void _buttonCancel_Click(object sender, System.EventArgs e)
		{
			// DialogResult is Cancel because the designer sets it on this button.
			this.Close();
			_closed = true;
		}

		private void DataLocation_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// The help window is separate from this form, so it is closed here rather than left
			// open.
			if(_guideMeDialog != null)
			{
				_guideMeDialog.Close();
				_guideMeDialog = null;
			}
		}
		#endregion
	}
}
