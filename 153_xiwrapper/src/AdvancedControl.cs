namespace xiwrapper
{
   using System;
   using System.Windows.Forms;
   using System.Data.Odbc;
   using System.ComponentModel;
   using System.Drawing;
   using Core.Sys;
   using XiWrapper.Res;

   internal class AdvancedControl : UserControl
   {
      private const string HIDDEN_TAG = "Hidden";
      private const string USE_ENCRYPTED_PASSWORD = "Use Encrypted Password";

      private InstallWrapperBusi _busi;
      private SetErrorHandler    _setErrorFunction;
      private ClearErrorHandler  _clearErrorFunction;
      private string             _encryptedPassword;

      internal AdvancedControl()
      {
         InitializeComponent();
      }

      internal void Initialize( [NotNull] InstallWrapperBusi busi,
                                [CanBeNull] SetErrorHandler  setErrorFunction,
                                [CanBeNull] ClearErrorHandler clearErrorFunction
                               )
      {
         // Initialize does nothing at all when busi is null, so every later method that
         // dereferences _busi assumes Initialize ran with a non-null busi first.
         if( busi == null ) return;

         InstallWrapper.SetControlColors( this );

         _busi             = busi;
         _setErrorFunction = setErrorFunction;
         _clearErrorFunction = clearErrorFunction;

         _labelLicenses.Text        = RC.GetStr( "LICENCES"        );
         _labelServer.Text          = RC.GetStr( "SQL_SERVER"      );
         _labelUser.Text            = RC.GetStr( "SQL_USER"        );
         _labelPassword.Text        = RC.GetStr( "SQL_PASSWORD"    );
         _checkBoxDatabaseNames.Text= RC.GetStr( "MODIFY_DATABASE_PREFIX" );
         _labelDatabasePrefix.Text  = RC.GetStr( "DATABASE_PREFIX" );

         Settings defaultSettings = InstallWrapperBusi.DefaultSettings;
         string   server          = defaultSettings.Server;

         //The db server info is always available. We want an allow this even if the local machine
         //has no db server so that manual configuration editing can be used in the future in the
         //event that the machine someday ends up with a sql server, or to be flexible to allow the
         //user to configure use of nonlocal server
         bool showServerFields = true;
         switch( _busi.InstallType )
         {
            case InstallTypeEnum.Local:
            {
               showServerFields = false;
               break;
            }
            case InstallTypeEnum.Network:
            {
               //If user is installing server (no existing server install), the server URL
               //is unknown.
               if( !_busi.HasExisting )
               {
                  server                  = String.Empty;
                  // A new server install can hand out only the licenses that are not yet assigned.
                  // Setting Maximum lower than the current Value makes NumericUpDown clamp the
                  // Value down.
                  _numericUpDownLicenses.Maximum = _busi.SelectedVersions.UnassignedLicenses;
               }
               break;
            }
            case InstallTypeEnum.Both:
            {
               showServerFields = false;
               break;
            }
         }//switch
         if( showServerFields == false )
         {
            //hide the licenses
            ShowControl( false, _labelLicenses        );
            ShowControl( false, _numericUpDownLicenses);
         }

         //Update UI based on existing install
         if( _busi.HasExisting )
         {
            _textBoxServer.Text      = _busi.ExistingInstall.Settings.Server;
            _textBoxUser.Text        = _busi.ExistingInstall.Settings.User;
            // The password box never shows the stored password; it shows this marker text, and
            // ValidateServer swaps the marker back for _encryptedPassword. Any other text in the
            // box is treated as a new plain password and is encrypted.
            _textBoxPassword.Text    = USE_ENCRYPTED_PASSWORD;
            _encryptedPassword       = _busi.ExistingInstall.Settings.EncryptedPassword;
            ShowControl( false, _labelLicenses        );
            ShowControl( false, _numericUpDownLicenses);
            _labelServer.Enabled     = false;
            _textBoxServer.Enabled   = false;
            _labelUser.Enabled       = false;
            _textBoxUser.Enabled     = false;
            _labelPassword.Enabled   = false;
            _textBoxPassword.Enabled = false;
         }
         else
         {
            _textBoxServer.Text      = server;
            _textBoxUser.Text        = defaultSettings.User;
            _textBoxPassword.Text    = USE_ENCRYPTED_PASSWORD;
            _encryptedPassword       = defaultSettings.EncryptedPassword;
         }

         _textBoxDatabasePrefix.Text = _busi.DefaultDatabasePrefix;

         // This is called to sync the visibility of the prefix controls with the checkbox's
         // starting state. The Checked event only fires on a change.
         DatabaseNamesCheckChanged();
      }

      /// <summary>
      /// ShowControl sets the control's Visible and Tag properties in unison.
      /// </summary>
      /// <param name="show">Whether or not the control should be shown on the dialog.</param>
      /// <param name="control">Control to show or hide.</param>
      private static void ShowControl( bool show, [NotNull] System.Windows.Forms.Control control )
      {
         if( control == null ) return;

         control.Visible = show;
         // Visibility alone is not used as the hidden check, because Visible reads false whenever
         // the control or a parent is not shown. The validators test Tag for HIDDEN_TAG, so
         // Visible and Tag must always be set together through this method.
         control.Tag     = ( show ? null : HIDDEN_TAG );
      }

      /// <summary>
      /// Called when user changes an input field that would invalidate the
      /// server configuration (Server, User, Password)
      /// </summary>
      private void ServerInfoChanged()
      {
         OnClearError( _inputErr, _labelServer );
         // Passing null drops any settings the busi already accepted. A later DoNext must then
         // validate the server again instead of reusing a stale connection.
         _busi.SetSettings( null );
      }

      /// <summary>
      /// Called when user checks or unchecks Database Name checkbox.
      /// </summary>
      private void DatabaseNamesCheckChanged()
      {
         ShowControl( _checkBoxDatabaseNames.Checked, _labelDatabasePrefix   );
         ShowControl( _checkBoxDatabaseNames.Checked, _textBoxDatabasePrefix );
         OnClearError( _inputErr, _checkBoxDatabaseNames );
         OnClearError( _inputErr, _labelDatabasePrefix   );
      }

      /// <summary>
      /// Validates the user selected license count. This must be done before
      /// validating Server and Database Prefix.
      /// </summary>
      /// <returns>True if valid license count has been selected; otherwise false.</returns>
      private bool ValidateLicenses( out string reason )
      {
         int licensesWanted; //value to pass to busi

         //hidden means existing install, don't try to set it
         if( _numericUpDownLicenses.Tag as string != HIDDEN_TAG )
         {
            // NumericUpDown.Value is a decimal. The cast keeps only the whole number, which holds
            // as long as the control keeps its default of no decimal places.
            licensesWanted = (int) _numericUpDownLicenses.Value;
         }
         else
         {
            //a negative value indicates we will not be changing server license count
            licensesWanted = -1;
         }

         // The count is stored in the busi before it is validated, so a failed validation still
         // leaves the new count set.
         _busi.SetLicenses( licensesWanted );

         if( !_busi.ValidateLicenses( out reason ) ) return false;

         reason = null;
         return true;
      }

      /// <summary>
      /// Validates the server and sql information. This must be done before validating
      /// the database name connectability.
      /// </summary>
      /// <returns>True if the sql server can be connected to and manipulated.</returns>
      private bool ValidateServer( out string reason )
      {
         //hidden means existing install, don't try to set it
         Settings serverSettings;
         // Nothing in this control ever sets a HIDDEN_TAG on the server box, so this branch always
         // runs. An existing install is still handled, because its fields are disabled and keep
         // the stored values and the marker password.
         if( _textBoxServer.Tag as string != HIDDEN_TAG )
         {
            //semicolons are not allowed in the password
            string password = _textBoxPassword.Text;
            // The semicolon check runs on the raw text before encryption. When the box still holds
            // the marker, the stored encrypted password is used as is.
            if( password.IndexOf( ';' ) != -1 )
            {
               reason = RC.GetStr( "CDB_UI_SEMICOLON_NOT_ALLOWED" );
               return false;
            }

            serverSettings = new Settings()
            {
               Driver =  "SQL Server",
               Server = _textBoxServer.Text,
               User   = _textBoxUser.Text,
               EncryptedPassword = ( password == USE_ENCRYPTED_PASSWORD ? _encryptedPassword : SqlServer.EncryptPassword( password ) ),  
            };
         }
         else
         {
            serverSettings = InstallWrapperBusi.DefaultSettings;
         }

         _busi.SetSettings( serverSettings );

         // _labelServer.Text is passed in, likely for use in messages. It is the localized
         // "SQL_SERVER" string set in Initialize.
         if( !_busi.ValidateSettings( _labelServer.Text, out reason ) ) return false;

         reason = null;
         return true;
      }

      /// <summary>
      /// Validates the user entered database name syntax for use.
      /// </summary>
      /// <returns>True if name syntax is acceptable; otherwise false.</returns>
      private bool ValidateDatabasePrefixSyntax( out string reason )
      {
         SetDatabasePrefix();

         if( _busi != null && _labelDatabasePrefix != null )
         {
            // The busi gets the label's caption, not the prefix itself. The prefix was already
            // stored by SetDatabasePrefix just above.
            if( !_busi.ValidateDatabasePrefixSyntax( _labelDatabasePrefix.Text, out reason ) ) return false;
         }

         reason = null;
         return true;
      }

      /// <summary>
      /// Validates the user entered database name obtaining 
      /// non-existence on the sql server.
      /// </summary>
      /// <returns>True if name is syntactically valid and
      /// is not in use on the sql server.</returns>
      private bool ValidateDatabasePrefixConnectability( out string reason )
      {
         SetDatabasePrefix();

         if( _busi != null && _labelDatabasePrefix != null )
         {
            if( !_busi.ValidateDatabasePrefixConnectability( _labelDatabasePrefix.Text, out reason ) ) return false;
         }

         reason = null;
         return true;
      }

      /// <summary>
      /// Sets the Database Prefix value in the busi without validating
      /// the input. 
      /// </summary>
      private void SetDatabasePrefix()
      {
         string databasePrefix;

         //hidden means existing install, don't try to set it
         if( _textBoxDatabasePrefix.Tag as string != HIDDEN_TAG )
         {
            // A hidden prefix box means the checkbox is unchecked. In that case the busi default
            // is used, not whatever text is left in the box.
            databasePrefix = _textBoxDatabasePrefix.Text;
         }
         else
         {
            databasePrefix = _busi.DefaultDatabasePrefix;
         }

         _busi.SetDatabasePrefix( databasePrefix );
      }

      /// <summary>
      /// Validates all input fields.  It's important that the license count be
      /// validated first, then database prefix syntax, then server info and lastly prefix
      /// connectability check.
      /// </summary>
      /// <param name="errorControl">If one or more input fields are invalid, errorControl
      /// will have the control that should see the error decoration.</param>
      /// <param name="focusControl">If one or more input fields are invalid, focusControl
      /// will have the control that should receive focus.</param>
      /// <param name="reason">Reason for first invalid input.</param>
      /// <returns>True if all fields validate; otherwise false.</returns>
      private bool ValidateAllFields( out Control errorControl, out Control focusControl, out string reason )
      {
         // The order matters. Licenses come first, then prefix syntax, which needs no server. The
         // server settings must be in place before the connectability check can look for the
         // prefix on that server. The first failure stops the chain, so reason always describes
         // one field.
         if( !ValidateLicenses( out reason ) )
         {
            errorControl = _labelLicenses;
            focusControl = _numericUpDownLicenses;
            return false;
         }
         if( !ValidateDatabasePrefixSyntax( out reason ) )
         {
            if( _checkBoxDatabaseNames.Checked )
            {
               errorControl = _labelDatabasePrefix;
               focusControl = _textBoxDatabasePrefix;
            }
            else
            {
               // When the prefix box is hidden, the default prefix failed. The error is then shown
               // on the checkbox, so the user knows to enable it and enter a prefix.
               errorControl = _checkBoxDatabaseNames;
               focusControl = _checkBoxDatabaseNames;
            }
            return false;
         }
         if( !ValidateServer( out reason ) )
         {
            errorControl = _labelServer;
            focusControl = _textBoxServer;
            return false;
         }
         if( !ValidateDatabasePrefixConnectability( out reason ) )
         {
            if( _checkBoxDatabaseNames.Checked )
            {
               errorControl = _labelDatabasePrefix;
               focusControl = _textBoxDatabasePrefix;
            }
            else
            {
               errorControl = _checkBoxDatabaseNames;
               focusControl = _checkBoxDatabaseNames;
            }
            return false;
         }
         reason       = null;
         errorControl = null;
         focusControl = null;
         return true;
      }

      /// <summary>
      /// Called when our parent is wanting to move onto the next dialog.
      /// Validates the input fields.
      /// </summary>
      /// <returns>True to advance.</returns>
      internal bool DoNext()
      {
         Control errControl;
         Control focusControl;
         string  reason;
         if( !ValidateAllFields( out errControl, out focusControl, out reason ) )
         {
            // Only the first failing field is marked. Errors are cleared again as the user edits
            // each field.
            OnSetError( _inputErr, errControl, reason, focusControl );
            return false;
         }
         return true;
      }

      #region set and clear error helpers

      private void OnSetError( ErrorProvider provider, Control control, string error, Control focusControl )
      {
         if( _setErrorFunction != null )
         {
            _setErrorFunction( provider, control, error, focusControl );
         }
      }

      private void OnClearError( ErrorProvider provider, Control control )
      {
         if( _clearErrorFunction != null )
         {
            _clearErrorFunction( provider, control );
         }
      }

      #endregion

      #region event handlers from the dialog designer

      private void _numericUpDownLicenses_ValueChanged( object sender, EventArgs e )
      {
         OnClearError( _inputErr, _labelLicenses );
      }

      /// <summary>
      /// Handles the various input fields that change the server.
      /// This makes it so any change in server info causes us to consider the
      /// server invalidated from a previous configuration.
      /// </summary>
      private void _textBoxServer_TextChanged( object sender, EventArgs e )
      {
         ServerInfoChanged();
         // Changing the server can change whether the prefix is already in use, so stale prefix
         // errors are cleared too.
         OnClearError( _inputErr, _checkBoxDatabaseNames );
         OnClearError( _inputErr, _labelDatabasePrefix   );
      }

      private void _textBoxUser_TextChanged( object sender, EventArgs e )
      {
         ServerInfoChanged();
      }

      private void _textBoxPassword_TextChanged( object sender, EventArgs e )
      {
         ServerInfoChanged();
      }

      private void _checkBoxDatabaseNames_CheckedChanged( object sender, EventArgs e )
      {
         DatabaseNamesCheckChanged();
      }

      private void _textBoxDatabasePrefix_TextChanged( object sender, EventArgs e )
      {
         if( _busi == null ) return;
         // A null prefix drops the value the busi last validated, so the prefix is validated again
         // on the next DoNext.
         _busi.SetDatabasePrefix( null ); //force the busi to reset.
         OnClearError( _inputErr, _labelDatabasePrefix );
      }

      #endregion

      #region designer code

      private System.ComponentModel.IContainer components;
      private System.Windows.Forms.Label _labelLicenses;
      private System.Windows.Forms.NumericUpDown _numericUpDownLicenses;
      private System.Windows.Forms.TextBox _textBoxServer;
      private System.Windows.Forms.Label _labelServer;
      private System.Windows.Forms.TextBox _textBoxUser;
      private System.Windows.Forms.Label _labelUser;
      private System.Windows.Forms.TextBox _textBoxPassword;
      private System.Windows.Forms.Label _labelPassword;
      private System.Windows.Forms.TextBox _textBoxDatabasePrefix;
      private System.Windows.Forms.Label _labelDatabasePrefix;
      private System.Windows.Forms.CheckBox _checkBoxDatabaseNames;
      private System.Windows.Forms.ErrorProvider _inputErr;

      protected override void Dispose( bool disposing )
      {
         if( disposing )
         {
            if( components != null ) components.Dispose();
            // This control disposes the busi it was given in Initialize. The busi must not be used
            // after this page is disposed.
            if( _busi != null ) _busi.Dispose();
         }
         base.Dispose( disposing );
      }

      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         this._labelLicenses = new System.Windows.Forms.Label();
         this._numericUpDownLicenses = new System.Windows.Forms.NumericUpDown();
         this._textBoxServer = new System.Windows.Forms.TextBox();
         this._labelServer = new System.Windows.Forms.Label();
         this._textBoxUser = new System.Windows.Forms.TextBox();
         this._labelUser = new System.Windows.Forms.Label();
         this._textBoxPassword = new System.Windows.Forms.TextBox();
         this._labelPassword = new System.Windows.Forms.Label();
         this._textBoxDatabasePrefix = new System.Windows.Forms.TextBox();
         this._labelDatabasePrefix = new System.Windows.Forms.Label();
         this._checkBoxDatabaseNames = new System.Windows.Forms.CheckBox();
         this._inputErr = new System.Windows.Forms.ErrorProvider(this.components);
         ((System.ComponentModel.ISupportInitialize)(this._numericUpDownLicenses)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this._inputErr)).BeginInit();
         this.SuspendLayout();
         // 
         // _labelLicenses
         // 
         this._labelLicenses.AutoSize = true;
         this._labelLicenses.Location = new System.Drawing.Point(14, 12);
         this._labelLicenses.Name = "_labelLicenses";
         this._labelLicenses.Size = new System.Drawing.Size(52, 13);
         this._labelLicenses.TabIndex = 3;
         this._labelLicenses.Text = "Licenses:";
         // 
         // _numericUpDownLicenses
         // 
         this._numericUpDownLicenses.Location = new System.Drawing.Point(132, 10);
         this._numericUpDownLicenses.Name = "_numericUpDownLicenses";
         this._numericUpDownLicenses.Size = new System.Drawing.Size(39, 20);
         this._numericUpDownLicenses.TabIndex = 4;
         this._numericUpDownLicenses.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
         this._numericUpDownLicenses.ValueChanged += new System.EventHandler(this._numericUpDownLicenses_ValueChanged);
         // 
         // _textBoxServer
         // 
         this._textBoxServer.Location = new System.Drawing.Point(132, 36);
         this._textBoxServer.Name = "_textBoxServer";
         this._textBoxServer.Size = new System.Drawing.Size(149, 20);
         this._textBoxServer.TabIndex = 6;
         this._textBoxServer.Text = "<machine_name>\\fendanex";
         this._textBoxServer.TextChanged += new System.EventHandler(this._textBoxServer_TextChanged);
         // 
         // _labelServer
         // 
         this._labelServer.AutoSize = true;
         this._labelServer.Location = new System.Drawing.Point(14, 39);
         this._labelServer.Name = "_labelServer";
         this._labelServer.Size = new System.Drawing.Size(65, 13);
         this._labelServer.TabIndex = 5;
         this._labelServer.Text = "SQL Server:";
         // 
         // _textBoxUser
         // 
         this._textBoxUser.Location = new System.Drawing.Point(132, 62);
         this._textBoxUser.Name = "_textBoxUser";
         this._textBoxUser.Size = new System.Drawing.Size(149, 20);
         this._textBoxUser.TabIndex = 8;
         this._textBoxUser.Text = "sa";
         this._textBoxUser.TextChanged += new System.EventHandler(this._textBoxUser_TextChanged);
         // 
         // _labelUser
         // 
         this._labelUser.AutoSize = true;
         this._labelUser.Location = new System.Drawing.Point(14, 65);
         this._labelUser.Name = "_labelUser";
         this._labelUser.Size = new System.Drawing.Size(56, 13);
         this._labelUser.TabIndex = 7;
         this._labelUser.Text = "SQL User:";
         // 
         // _textBoxPassword
         // 
         this._textBoxPassword.Location = new System.Drawing.Point(132, 88);
         this._textBoxPassword.Name = "_textBoxPassword";
         this._textBoxPassword.PasswordChar = '*';
         this._textBoxPassword.Size = new System.Drawing.Size(149, 20);
         this._textBoxPassword.TabIndex = 10;
         this._textBoxPassword.Text = "<sql_password>";
         this._textBoxPassword.TextChanged += new System.EventHandler(this._textBoxPassword_TextChanged);
         // 
         // _labelPassword
         // 
         this._labelPassword.AutoSize = true;
         this._labelPassword.Location = new System.Drawing.Point(14, 91);
         this._labelPassword.Name = "_labelPassword";
         this._labelPassword.Size = new System.Drawing.Size(80, 13);
         this._labelPassword.TabIndex = 9;
         this._labelPassword.Text = "SQL Password:";
         // 
         // _textBoxDatabasePrefix
         // 
         this._textBoxDatabasePrefix.Location = new System.Drawing.Point(310, 137);
         this._textBoxDatabasePrefix.Name = "_textBoxDatabasePrefix";
         this._textBoxDatabasePrefix.Size = new System.Drawing.Size(45, 20);
         this._textBoxDatabasePrefix.TabIndex = 13;
         this._textBoxDatabasePrefix.TextChanged += new System.EventHandler(this._textBoxDatabasePrefix_TextChanged);
         // 
         // _labelDatabasePrefix
         // 
         this._labelDatabasePrefix.AutoSize = true;
         this._labelDatabasePrefix.Location = new System.Drawing.Point(149, 140);
         this._labelDatabasePrefix.Name = "_labelDatabasePrefix";
         this._labelDatabasePrefix.Size = new System.Drawing.Size(85, 13);
         this._labelDatabasePrefix.TabIndex = 12;
         this._labelDatabasePrefix.Text = "Database Prefix:";
         // 
         // _checkBoxDatabaseNames
         // 
         this._checkBoxDatabaseNames.AutoSize = true;
         this._checkBoxDatabaseNames.Location = new System.Drawing.Point(132, 114);
         this._checkBoxDatabaseNames.Name = "_checkBoxDatabaseNames";
         this._checkBoxDatabaseNames.Size = new System.Drawing.Size(142, 17);
         this._checkBoxDatabaseNames.TabIndex = 11;
         this._checkBoxDatabaseNames.Text = "Modify Database Names";
         this._checkBoxDatabaseNames.UseVisualStyleBackColor = true;
         this._checkBoxDatabaseNames.CheckedChanged += new System.EventHandler(this._checkBoxDatabaseNames_CheckedChanged);
         // 
         // ErrorProvider
         // 
         this._inputErr.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
         this._inputErr.ContainerControl = this;
         // 
         // AdvancedControl
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.BackColor = System.Drawing.Color.Transparent;
         this.Controls.Add(this._checkBoxDatabaseNames);
         this.Controls.Add(this._textBoxDatabasePrefix);
         this.Controls.Add(this._labelDatabasePrefix);
         this.Controls.Add(this._textBoxPassword);
         this.Controls.Add(this._labelPassword);
         this.Controls.Add(this._textBoxUser);
         this.Controls.Add(this._labelUser);
         this.Controls.Add(this._textBoxServer);
         this.Controls.Add(this._labelServer);
         this.Controls.Add(this._numericUpDownLicenses);
         this.Controls.Add(this._labelLicenses);
         this.Name = "AdvancedControl";
         this.Size = new System.Drawing.Size(462, 224);
         ((System.ComponentModel.ISupportInitialize)(this._numericUpDownLicenses)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this._inputErr)).EndInit();
         this.ResumeLayout(false);
         this.PerformLayout();

      }
      #endregion Region:Designer_Code

   }

}
