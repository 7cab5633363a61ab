/*
 * A user control for choosing or creating a database on a chosen server. Init lists the server's
 * databases and then fills in the name and owner from the setup values or the saved settings.
 * ValidatePage checks the input, applies the existing-database policy (which may drop or restore a
 * database), creates the database when it is missing, and records CreatedDatabase and
 * RestoredDatabase. A hidden Delete button can be shown with Ctrl+F11 after validation rejects an
 * existing database, and deleting raises DatabaseDeleteStatus.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

using Core.Interface.IDatabase;
using Core.Data.Res;
using Core.Db.Database;
using Core.Sys;
using Core.UI;

namespace Core.App.Database
{	
	using Database = Core.Db.Database.Database;
	using DriverEnum = Core.Sys.DriverEnum;

	public class DatabasePage : XactUserControl
	{		
		Settings _settings;
		DatabaseSetupValues _setupValues;
		Server _server;

		ExistingDatabaseEnum _existingDatabaseAction;
		bool _createdDatabase;
		bool _restoredDatabase;
		bool _canShowDeleteButton;
		private IDynamicProgress _prog;

		public delegate void DatabaseDeleteStatusHandler(bool succeeded, string text);
		/// <summary>
		/// Raised after each delete attempt with the outcome and either the error text or the
		/// deleted message.
		/// </summary>
		public event DatabaseDeleteStatusHandler DatabaseDeleteStatus;

		public DatabasePage()
		{	
			InitializeComponent();

			LanguageReplacer.Replace(this);
		}

		public void Initialize(IDynamicProgress prog)
		{
			_prog = prog;
	    }
		
		protected override void Dispose(bool disposing)
		{		
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Implementation
		
		/// <summary>
		/// PopulateDatabases must run before SelectDefault, because its fallback selects the first
		/// listed database. Returns whether both the name and the owner came from setupValues.
		/// </summary>
		internal bool Init(Settings settings, DatabaseSetupValues setupValues, Server server, ExistingDatabaseEnum existingDatabaseAction)
		{
			_settings = settings;
			_setupValues = setupValues;
			_server = server;
			_existingDatabaseAction = existingDatabaseAction;

			PopulateDatabases();

			return SelectDefault(setupValues);
		}

		/// <summary>
		/// usedDefault stays true only when setupValues has a non-empty Database and a non-null
		/// Owner; an empty Owner still counts. Each value is cleared once used, so a later Init
		/// falls back to the settings. In the fallback, if the driver matches and the server name
		/// matches or is blank, blank fields are filled from the settings; otherwise the first
		/// listed database is selected, or the fields are left blank.
		/// </summary>
		bool SelectDefault(DatabaseSetupValues setupValues)
		{			
			bool usedDefault = false;
			
			_comboBoxDatabase.Text = "";
			_textBoxOwner.Text = "";

			if (setupValues != null)
			{
				usedDefault = true;

				if (!String.IsNullOrEmpty(setupValues.Database))
				{
					_comboBoxDatabase.Text = setupValues.Database;
					setupValues.Database = null; // prevents race condition
				}
				else
				{
					usedDefault = false;
				}

				if (setupValues.Owner != null)
				{
					_textBoxOwner.Text = setupValues.Owner;
					setupValues.Owner = null; // prevents race condition
				}
				else
				{
					usedDefault = false;
				}
			}

			if (!usedDefault)
			{
				if (_server.Driver == _settings.Driver)
				{
					// The server name comparison ignores case.
					if (String.Compare(_server.GetName(NameStyleEnum.Short), _settings.Server, true) == 0
						|| _settings.Server.Length == 0)
					{
						if (_comboBoxDatabase.Text.Length == 0)
						{
							_comboBoxDatabase.Text = _settings.Database;
						}

						if (_textBoxOwner.Text.Length == 0)
						{
							_textBoxOwner.Text = _settings.Owner;
						}
					}
					else if(_comboBoxDatabase.Items.Count > 0)
					{
						_comboBoxDatabase.SelectedIndex = 0;
						_textBoxOwner.Text = "";
					}
					else
					{
						_comboBoxDatabase.Text = "";
						_textBoxOwner.Text = "";
					}
				}
				else if(_comboBoxDatabase.Items.Count > 0)
				{
					_comboBoxDatabase.SelectedIndex = 0;
					_textBoxOwner.Text = "";
				}
				else
				{
					_comboBoxDatabase.Text = "";
					_textBoxOwner.Text = "";
				}

			}

			return usedDefault;
		}

		void PopulateDatabases()
		{
			_comboBoxDatabase.BeginUpdate();

			_comboBoxDatabase.Items.Clear();

			var databases = _server.GetDatabases();
			var max = databases.Length;
			for (int i = 0; i < max; ++i)
			{
				_comboBoxDatabase.Items.Add(databases[i]);
			}

			_comboBoxDatabase.EndUpdate();
		}
		#endregion
		
		#region Windows Form Designer generated code

		private Label _labelDatabase;
		private ComboBox _comboBoxDatabase;
		private Label _labelOwner;
		private TextBox _textBoxOwner;
		private GroupBox _groupBoxDatabase;
		private Button _buttonDelete;
		private readonly Container components = null;

		private void InitializeComponent()
		{
			_labelDatabase = new Label();
			_comboBoxDatabase = new ComboBox();
			_labelOwner = new Label();
			_textBoxOwner = new TextBox();
			_groupBoxDatabase = new GroupBox();
			_buttonDelete = new Button();
			_groupBoxDatabase.SuspendLayout();
			SuspendLayout();
			_labelDatabase.FlatStyle = FlatStyle.System;
			_labelDatabase.Location = new Point(16, 24);
			_labelDatabase.Name = "_labelDatabase";
			_labelDatabase.Size = new Size(88, 23);
			_labelDatabase.TabIndex = 0;
			_labelDatabase.Text = "&Database:";
			_comboBoxDatabase.Location = new Point(104, 24);
			_comboBoxDatabase.Name = "_comboBoxDatabase";
			_comboBoxDatabase.Size = new Size(120, 21);
			_comboBoxDatabase.TabIndex = 1;
			_comboBoxDatabase.KeyUp += new KeyEventHandler(_textBoxOwner_KeyUp);
			_labelOwner.FlatStyle = FlatStyle.System;
			_labelOwner.Location = new Point(16, 48);
			_labelOwner.Name = "_labelOwner";
			_labelOwner.Size = new Size(88, 23);
			_labelOwner.TabIndex = 2;
			_labelOwner.Text = "&Owner:";
			_textBoxOwner.Location = new Point(104, 48);
			_textBoxOwner.Name = "_textBoxOwner";
			_textBoxOwner.Size = new Size(120, 20);
			_textBoxOwner.TabIndex = 3;
			_textBoxOwner.KeyUp += new System.Windows.Forms.KeyEventHandler(_textBoxOwner_KeyUp);
			_groupBoxDatabase.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			_groupBoxDatabase.Controls.Add(_buttonDelete);
			_groupBoxDatabase.FlatStyle = FlatStyle.System;
			_groupBoxDatabase.Location = new Point(0, 0);
			_groupBoxDatabase.Name = "_groupBoxDatabase";
			_groupBoxDatabase.Size = new Size(324, 132);
			_groupBoxDatabase.TabIndex = 4;
			_groupBoxDatabase.TabStop = false;
			_groupBoxDatabase.Text = "Database";
			_buttonDelete.FlatStyle = FlatStyle.System;
			_buttonDelete.Location = new Point(232, 24);
			_buttonDelete.Name = "_buttonDelete";
			_buttonDelete.Size = new Size(75, 23);
			_buttonDelete.TabIndex = 0;
			_buttonDelete.Text = "Delete";
			_buttonDelete.Visible = false;
			_buttonDelete.Click += new System.EventHandler(_buttonDelete_Click);
			Controls.Add(_labelOwner);
			Controls.Add(_textBoxOwner);
			Controls.Add(_labelDatabase);
			Controls.Add(_comboBoxDatabase);
			Controls.Add(_groupBoxDatabase);
			Name = "DatabasePage";
			Size = new Size(328, 136);
			_groupBoxDatabase.ResumeLayout(false);
			ResumeLayout(false);
			PerformLayout();
		}
		#endregion

		#region Data Members
		internal bool CreatedDatabase => _createdDatabase;

		internal bool RestoredDatabase => _restoredDatabase;
		#endregion

		/// <summary>
		/// Rejects an empty name or a semicolon in the name or owner. It then applies the policy:
		/// under NotAllowed, an existing non-Oracle database is rejected unless IfDatabaseExists is
		/// "Delete" and the drop succeeds; under Required, a missing database is rejected. A
		/// missing database is then restored or created, and the method fails if it still does not
		/// exist.
		/// </summary>
		internal bool ValidatePage(ref Database database, ref string reason)
		{
			if (_comboBoxDatabase.Text.Length == 0)
			{
				reason = RS.DATABASE_NAME_MAY_NOT_BE_EMPTY;

				return false;
			}
			else if
				(
				_comboBoxDatabase.Text.IndexOf(';') != -1
				|| _textBoxOwner.Text.IndexOf(';') != -1
				)
			{
				reason = RS.CDB_UI_SEMICOLON_NOT_ALLOWED;

				return false;
			}
			else
			{
				database = new Database(_server, _comboBoxDatabase.Text, _textBoxOwner.Text, _settings.UncBase);

				bool exists = database.Exists();

				switch (_existingDatabaseAction)
				{
					case ExistingDatabaseEnum.NotAllowed:
						{
							if(exists && _server.Driver != DriverEnum.Oracle
								&& _setupValues != null
								&& _setupValues.IfDatabaseExists == "Delete")
							{								
								// If the drop fails, its reason is replaced by the
								// can't-use-existing message below.
								if(DropDatabase(out reason))
								{
									exists = false;
								}
							}

							if (exists && _server.Driver != DriverEnum.Oracle)
							{
								reason = RS.CDB_UI_SAME_CANT_USE_EXISTING(_comboBoxDatabase.Text);

								// This lets Ctrl+F11 show the Delete button for the rejected
								// database.
								_canShowDeleteButton = true;
								database = null;
								return false;
							}
						}
						break;
					case ExistingDatabaseEnum.Required:
						{
							if (!exists)
							{
								reason = RS.CDB_UI_MUST_USE_EXISTING;

								_canShowDeleteButton = false;
								database = null;
								return false;
							}
						}
						break;
					case ExistingDatabaseEnum.Allowed: break;
				}

				// Existence is checked again because a drop above may have changed it.
				if (!database.Exists())
				{
					ProgressHelpers.Begin(_prog, RS.CDB_UI_CREATING_DB, int.MaxValue);
					try
					{
						ProgressHelpers.CurrentItem(_prog, database.GetName(NameStyleEnum.Database));

						// An empty owner counts as the normal owner, and so does "dbo" on DB2.
						bool normalOwner = String.IsNullOrEmpty(_textBoxOwner.Text);

						if(!normalOwner)
						{
							// treat "dbo" as the default owner
							if (_server.Driver == DriverEnum.DB2)
							{
								normalOwner = String.Compare(_textBoxOwner.Text, "dbo", true) == 0;
							}
						}

						if (_setupValues != null && !String.IsNullOrEmpty(_setupValues.RestorePath))
						{
							// don't try to restore unless we're creating the db, we won't have an owner
							if (normalOwner)
							{
								_restoredDatabase = RestoreDatabase(database);
							}
						}

						// When a restore succeeds, Create is not called, and either path marks the
						// database as created.
						_createdDatabase = _restoredDatabase || database.Create();
					}
					finally
					{
						ProgressHelpers.End(_prog);
					}
				}

				if (!database.Exists())
				{
					reason = RS.DATABASE_DOESNT_EXIST_AND_COULDNT_BE_CREATED;

					database = null;
					return false;
				}

				return true;
			}
		}

		/// <summary>
		/// Returns true both when the database was already absent (with a message in reason) and
		/// when it was dropped (reason null). Returns false only when Drop fails.
		/// </summary>
		bool DropDatabase(out string reason)
		{
			using (var wi = new WaitIndicator())
			{
				var database = new Database(_server, _comboBoxDatabase.Text, _textBoxOwner.Text, _settings.UncBase);

				if (!database.Exists())
				{
					reason = RS.DATABASE_DOES_NOT_EXIST(_comboBoxDatabase.Text);

					return true;
				}

				if (!database.Drop())
				{
					reason = RS.COULD_NOT_DELETE_DATABASE(_comboBoxDatabase.Text);

					return false;
				}

				reason = null;

				return true;
			}
		}

		bool RestoreDatabase(Database database)
		{
			var path = _setupValues.RestorePath;

			// The backup file is the default database name for the shared flag plus ".bak", looked
			// up in RestorePath. The restore's own reason is discarded.
			var file = Database.GetDefaultDatabaseName(_setupValues.Shared, false) + ".bak";

			string reason;

			return database.Restore(path, file, out reason);
		}

		//
		// Event Handlers
		//
		
		private void _buttonDelete_Click(object sender, EventArgs e)
		{
			string text;

			// The button is disabled while the drop runs so repeated clicks cannot start another
			// one, and re-enabled afterwards.
			_buttonDelete.Enabled = false;

			bool ok = DropDatabase(out text);

			if(!ok)
			{
				MessageBoxOld.SeriousError(this, text);	
			}
			else
			{
				_buttonDelete.Hide();
				_canShowDeleteButton = false;

				text = RS.CDB_UI_DB_DELETED;
			}
			
			if(this.DatabaseDeleteStatus != null)
			{
				this.DatabaseDeleteStatus(ok, text);
			}

			_buttonDelete.Enabled = true;
		}

		/// <summary>
		/// Shared by the database combo box and the owner text box. Ctrl+F11 shows the Delete
		/// button only after validation has rejected an existing database.
		/// </summary>
		private void _textBoxOwner_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.Control && e.KeyCode == Keys.F11)
			{

				if (_canShowDeleteButton)
				{
					_buttonDelete.Show();
				}

				e.Handled = true;
			}
			e.Handled = false;
		}
	}
}
