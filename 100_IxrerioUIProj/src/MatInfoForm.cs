/*
 * Shows the contractor-supplied, non-contractor-supplied and total material amounts of a
 * TransferItemActivityDoc and writes two of them back when the dialog closes. Initialize must run
 * before the form is shown, to set the read-only state and fill the boxes. The close button calls
 * SaveFormInfo and then closes the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Ixrerio.Busi.Transfer;
using Core.UI;

namespace Ixrerio.UI.Proj
{
	public class MatInfoForm : FormBase
	{
		/// <summary>
		/// Null until Initialize assigns it. SetFormInfo and SaveFormInfo both dereference it.
		/// </summary>
		private Ixrerio.Busi.Transfer.TransferItemActivityDoc _trActDoc;
        private System.Windows.Forms.Button _buttonClose;
        private Core.UI.Line _line;
        private System.Windows.Forms.Label _labelTotal;
        private System.Windows.Forms.TextBox _textBoxTotal;
        private System.Windows.Forms.TextBox _textBoxNCS;
        private System.Windows.Forms.TextBox _textBoxCS;
        private System.Windows.Forms.Label _labelNCS;
        private System.Windows.Forms.Label _labelCS;

		public MatInfoForm()
		{
			InitializeComponent();

			// Substitute Language
			ReplaceLanguage();
		}

		public void Initialize( bool readOnly, TransferItemActivityDoc trActDoc )
		{
			// Initialize the fields
			_textBoxCS.ReadOnly = readOnly;
			_textBoxNCS.ReadOnly = readOnly;
			_textBoxTotal.ReadOnly = readOnly;

			// Initialize the Transfer Activity
			_trActDoc = trActDoc;

			// Set the Form Information
			SetFormInfo();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this._buttonClose = new System.Windows.Forms.Button();
            this._line = new Core.UI.Line();
            this._labelTotal = new System.Windows.Forms.Label();
            this._textBoxTotal = new System.Windows.Forms.TextBox();
            this._textBoxNCS = new System.Windows.Forms.TextBox();
            this._textBoxCS = new System.Windows.Forms.TextBox();
            this._labelNCS = new System.Windows.Forms.Label();
            this._labelCS = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _buttonClose
            // 
            this._buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._buttonClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._buttonClose.Location = new System.Drawing.Point(92, 112);
            this._buttonClose.Name = "_buttonClose";
            this._buttonClose.Size = new System.Drawing.Size(75, 23);
            this._buttonClose.TabIndex = 1;
            this._buttonClose.Text = "&Close";
            this._buttonClose.Click += new System.EventHandler(this.OnCloseClick);
            // 
            // _line
            // 
            this._line.LineColor = System.Drawing.SystemColors.ControlText;
            this._line.Location = new System.Drawing.Point(152, 64);
            this._line.Name = "_line";
            this._line.Size = new System.Drawing.Size(88, 2);
            this._line.TabIndex = 13;
            // 
            // _labelTotal
            // 
            this._labelTotal.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelTotal.Location = new System.Drawing.Point(8, 80);
            this._labelTotal.Name = "_labelTotal";
            this._labelTotal.Size = new System.Drawing.Size(144, 23);
            this._labelTotal.TabIndex = 11;
            this._labelTotal.Text = "&Total Material:";
            this._labelTotal.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _textBoxTotal
            // 
            this._textBoxTotal.Location = new System.Drawing.Point(152, 80);
            this._textBoxTotal.Name = "_textBoxTotal";
            this._textBoxTotal.Size = new System.Drawing.Size(88, 20);
            this._textBoxTotal.TabIndex = 12;
            this._textBoxTotal.Text = "0.00";
            this._textBoxTotal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _textBoxNCS
            // 
            this._textBoxNCS.Location = new System.Drawing.Point(152, 40);
            this._textBoxNCS.Name = "_textBoxNCS";
            this._textBoxNCS.Size = new System.Drawing.Size(88, 20);
            this._textBoxNCS.TabIndex = 10;
            this._textBoxNCS.Text = "0.00";
            this._textBoxNCS.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _textBoxCS
            // 
            this._textBoxCS.Location = new System.Drawing.Point(152, 8);
            this._textBoxCS.Name = "_textBoxCS";
            this._textBoxCS.Size = new System.Drawing.Size(88, 20);
            this._textBoxCS.TabIndex = 8;
            this._textBoxCS.Text = "231.55";
            this._textBoxCS.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _labelNCS
            // 
            this._labelNCS.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelNCS.Location = new System.Drawing.Point(8, 40);
            this._labelNCS.Name = "_labelNCS";
            this._labelNCS.Size = new System.Drawing.Size(144, 26);
            this._labelNCS.TabIndex = 9;
            this._labelNCS.Text = "&Non Contractor Supplied:";
            this._labelNCS.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _labelCS
            // 
            this._labelCS.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._labelCS.Location = new System.Drawing.Point(8, 8);
            this._labelCS.Name = "_labelCS";
            this._labelCS.Size = new System.Drawing.Size(144, 23);
            this._labelCS.TabIndex = 7;
            this._labelCS.Text = "&Contractor Supplied:";
            this._labelCS.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // MatInfoForm
            // 
            this.AcceptButton = this._buttonClose;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this._buttonClose;
            this.ClientSize = new System.Drawing.Size(250, 143);
            this.Controls.Add(this._line);
            this.Controls.Add(this._labelTotal);
            this.Controls.Add(this._textBoxTotal);
            this.Controls.Add(this._textBoxNCS);
            this.Controls.Add(this._textBoxCS);
            this.Controls.Add(this._labelNCS);
            this.Controls.Add(this._labelCS);
            this.Controls.Add(this._buttonClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MatInfoForm";
            this.Text = "Material Information";
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Set the Form Information
		/// </summary>
		private void SetFormInfo()
		{
			// Set the Material CS
			_textBoxCS.Text = _trActDoc.MatCS.ToString( "n2" );

			// Set the Material NCS
			_textBoxNCS.Text = _trActDoc.MatNCS.ToString( "n2" );

			// Set the Material Total
			_textBoxTotal.Text = _trActDoc.MatTotal.ToString( "n2" );
		}

		/// <summary>
		/// Save the Form Information
		/// </summary>
		private void SaveFormInfo()
		{
			// Only MatCS and MatNCS are written back, and the total box is not read. There is no
			// read-only or change check, so each box that parses is stored even if it was not
			// edited. It is stored at the two-decimal value it was shown with, so 1.004 shown as
			// "1.00" is saved as 1.0.
			double m;

			// Save the Material CS
			if( double.TryParse( _textBoxCS.Text, out m ) )
				_trActDoc.MatCS = m;

			// Save the Material NCS
			if( double.TryParse( _textBoxNCS.Text, out m ) )
				_trActDoc.MatNCS = m;
		}

		private void OnCloseClick(object sender, System.EventArgs e)
		{
			// Save Form Information
			SaveFormInfo();

			// Close the form
			this.Close();
		}
	}
}
