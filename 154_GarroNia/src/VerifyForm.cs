using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarroNia
{
	/// <summary>
	/// Asks for the server, and the database when the action needs one, before a database is
	/// attached, detached, dropped or listed. The caller reads ServerName and DBName after OK.
	/// </summary>
	public class VerifyForm : SupportForm
	{
		private bool _showDB;

		private Label _lblAction;
		private Label _lblServer;
		private TextBox _tbServer;
		private Label _lblDB;
		private TextBox _tbDB;
		private Button _btnOK;
		private Button _btnCancel;

		public VerifyForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Without showDB only the server is asked for. An empty actionDesc keeps the plain title.
		/// </summary>
		public void Initialize( bool showDB, string actionDesc )
		{
			_showDB = showDB;
			_lblDB.Visible = showDB;
			_tbDB.Visible = showDB;
			if ( !string.IsNullOrEmpty( actionDesc ) )
			{
				Text = actionDesc;
				_lblAction.Text = string.Format( "{0}: check the server and database names before continuing.", actionDesc );
			}
			EnableOK();
		}

		public string ServerName
		{
			get { return _tbServer.Text; }
		}

		public string DBName
		{
			get { return _tbDB.Text; }
		}

		/// <summary>
		/// OK needs a server, and a database name when one is asked for.
		/// </summary>
		private void EnableOK()
		{
			_btnOK.Enabled = _tbServer.Text.Length > 0 && ( !_showDB || _tbDB.Text.Length > 0 );
		}

		private void _tb_TextChanged( object sender, EventArgs e )
		{
			EnableOK();
		}

		private void InitializeComponent()
		{
			_lblAction = new Label();
			_lblServer = new Label();
			_tbServer = new TextBox();
			_lblDB = new Label();
			_tbDB = new TextBox();
			_btnOK = new Button();
			_btnCancel = new Button();
			SuspendLayout();
			// 
			// _lblAction
			// 
			_lblAction.Location = new Point( 8, 8 );
			_lblAction.Name = "_lblAction";
			_lblAction.Size = new Size( 276, 32 );
			_lblAction.Text = "Enter the database server.";
			// 
			// _lblServer
			// 
			_lblServer.Location = new Point( 8, 48 );
			_lblServer.Name = "_lblServer";
			_lblServer.Size = new Size( 72, 16 );
			_lblServer.Text = "Server:";
			// 
			// _tbServer
			// 
			_tbServer.Location = new Point( 84, 44 );
			_tbServer.Name = "_tbServer";
			_tbServer.Size = new Size( 200, 20 );
			_tbServer.TabIndex = 0;
			_tbServer.TextChanged += _tb_TextChanged;
			// 
			// _lblDB
			// 
			_lblDB.Location = new Point( 8, 74 );
			_lblDB.Name = "_lblDB";
			_lblDB.Size = new Size( 72, 16 );
			_lblDB.Text = "Database:";
			// 
			// _tbDB
			// 
			_tbDB.Location = new Point( 84, 70 );
			_tbDB.Name = "_tbDB";
			_tbDB.Size = new Size( 200, 20 );
			_tbDB.TabIndex = 1;
			_tbDB.TextChanged += _tb_TextChanged;
			// 
			// _btnOK
			// 
			_btnOK.DialogResult = DialogResult.OK;
			_btnOK.Enabled = false;
			_btnOK.FlatStyle = FlatStyle.System;
			_btnOK.Location = new Point( 128, 104 );
			_btnOK.Name = "_btnOK";
			_btnOK.Size = new Size( 75, 23 );
			_btnOK.TabIndex = 2;
			_btnOK.Text = "OK";
			// 
			// _btnCancel
			// 
			_btnCancel.DialogResult = DialogResult.Cancel;
			_btnCancel.FlatStyle = FlatStyle.System;
			_btnCancel.Location = new Point( 209, 104 );
			_btnCancel.Name = "_btnCancel";
			_btnCancel.Size = new Size( 75, 23 );
			_btnCancel.TabIndex = 3;
			_btnCancel.Text = "Cancel";
			// 
			// VerifyForm
			// 
			AcceptButton = _btnOK;
			AutoScaleBaseSize = new Size( 5, 13 );
			CancelButton = _btnCancel;
			ClientSize = new Size( 292, 136 );
			Controls.Add( _lblAction );
			Controls.Add( _lblServer );
			Controls.Add( _tbServer );
			Controls.Add( _lblDB );
			Controls.Add( _tbDB );
			Controls.Add( _btnOK );
			Controls.Add( _btnCancel );
			FormBorderStyle = FormBorderStyle.FixedDialog;
			Name = "VerifyForm";
			Text = "Database Server";
			ResumeLayout( false );
			PerformLayout();
		}
	}
}
