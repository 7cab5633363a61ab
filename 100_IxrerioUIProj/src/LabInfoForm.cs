/*
 * Shows the labor figures of a TransferItemActivityDoc in a fixed dialog and writes edits back
 * when the dialog closes. Initialize must run before the form is shown: it sets the read-only
 * state and fills the boxes through SetFormInfo, which formats base, burden and markup with "n2"
 * and shows their sum as retail labor. Closing through the button calls SaveFormInfo, which stores
 * base and markup from their boxes and then works out burden from the retail labor box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Ixrerio.Busi.Transfer;
using Core.UI;

namespace Ixrerio.UI.Proj
{
	public class LabInfoForm : FormBase
	{
		/// <summary>
		/// Document that SetFormInfo reads and SaveFormInfo writes; it is null until Initialize
		/// assigns it.
		/// </summary>
		private Ixrerio.Busi.Transfer.TransferItemActivityDoc _trActDoc;
		private System.Windows.Forms.Button _buttonClose;
		private System.Windows.Forms.Label _labelLO;
		private System.Windows.Forms.Label _labelWW;
		private System.Windows.Forms.Label _labelLBDisplay;
		private System.Windows.Forms.TextBox _textBoxRL;
		private System.Windows.Forms.Label _labelLB;
		private System.Windows.Forms.Label _labelRL;
		private System.Windows.Forms.TextBox _textBoxWW;
		private System.Windows.Forms.TextBox _textBoxLO;
		private Core.UI.Line _line;
		private System.ComponentModel.Container components = null;

		public LabInfoForm()
		{
			InitializeComponent();

			// Substitute Language
			ReplaceLanguage();
		}

		/// <summary>
		/// The readOnly flag also controls saving, because SaveFormInfo checks only the wage box's
		/// ReadOnly, which is set here together with the other two.
		/// </summary>
		public void Initialize( bool readOnly, TransferItemActivityDoc trActDoc )
		{
			// Initialize the fields
			_textBoxLO.ReadOnly = readOnly;
			_textBoxRL.ReadOnly = readOnly;
			_textBoxWW.ReadOnly = readOnly;

			// Initialize the Transfer Activity
			_trActDoc = trActDoc;

			// Set the Form Information
			SetFormInfo();
		}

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
			this._buttonClose = new System.Windows.Forms.Button();
			this._labelLO = new System.Windows.Forms.Label();
			this._labelWW = new System.Windows.Forms.Label();
			this._labelLBDisplay = new System.Windows.Forms.Label();
			this._textBoxRL = new System.Windows.Forms.TextBox();
			this._labelLB = new System.Windows.Forms.Label();
			this._labelRL = new System.Windows.Forms.Label();
			this._textBoxWW = new System.Windows.Forms.TextBox();
			this._textBoxLO = new System.Windows.Forms.TextBox();
			this._line = new Core.UI.Line();
			this.SuspendLayout();
			// 
			// _buttonClose
			// 
			this._buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._buttonClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._buttonClose.Location = new System.Drawing.Point(121, 152);
			this._buttonClose.Name = "_buttonClose";
			this._buttonClose.Size = new System.Drawing.Size(75, 23);
			this._buttonClose.TabIndex = 8;
			this._buttonClose.Text = "&Close";
			this._buttonClose.Click += new System.EventHandler(this.OnCloseClicked);
			// 
			// _labelLO
			// 
			this._labelLO.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._labelLO.Location = new System.Drawing.Point(12, 72);
			this._labelLO.Name = "_labelLO";
			this._labelLO.Size = new System.Drawing.Size(96, 28);
			this._labelLO.TabIndex = 14;
			this._labelLO.Text = "Labor &Overhead:";
			this._labelLO.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _labelWW
			// 
			this._labelWW.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._labelWW.Location = new System.Drawing.Point(12, 8);
			this._labelWW.Name = "_labelWW";
			this._labelWW.Size = new System.Drawing.Size(96, 28);
			this._labelWW.TabIndex = 10;
			this._labelWW.Text = "&Worker\'s Wage:";
			this._labelWW.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _labelLBDisplay
			// 
			this._labelLBDisplay.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._labelLBDisplay.Location = new System.Drawing.Point(119, 40);
			this._labelLBDisplay.Name = "_labelLBDisplay";
			this._labelLBDisplay.Size = new System.Drawing.Size(76, 23);
			this._labelLBDisplay.TabIndex = 17;
			this._labelLBDisplay.Text = "7.91";
			this._labelLBDisplay.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _textBoxRL
			// 
			this._textBoxRL.Location = new System.Drawing.Point(108, 118);
			this._textBoxRL.Name = "_textBoxRL";
			this._textBoxRL.Size = new System.Drawing.Size(88, 20);
			this._textBoxRL.TabIndex = 16;
			this._textBoxRL.Text = "49.69";
			this._textBoxRL.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// _labelLB
			// 
			this._labelLB.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._labelLB.Location = new System.Drawing.Point(12, 40);
			this._labelLB.Name = "_labelLB";
			this._labelLB.Size = new System.Drawing.Size(105, 26);
			this._labelLB.TabIndex = 11;
			this._labelLB.Text = "Labor Burden:";
			this._labelLB.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _labelRL
			// 
			this._labelRL.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._labelRL.Location = new System.Drawing.Point(12, 118);
			this._labelRL.Name = "_labelRL";
			this._labelRL.Size = new System.Drawing.Size(96, 30);
			this._labelRL.TabIndex = 13;
			this._labelRL.Text = "Retail Labor:";
			this._labelRL.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _textBoxWW
			// 
			this._textBoxWW.Location = new System.Drawing.Point(108, 8);
			this._textBoxWW.Name = "_textBoxWW";
			this._textBoxWW.Size = new System.Drawing.Size(88, 20);
			this._textBoxWW.TabIndex = 12;
			this._textBoxWW.Text = "18.27";
			this._textBoxWW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// _textBoxLO
			// 
			this._textBoxLO.Location = new System.Drawing.Point(108, 72);
			this._textBoxLO.Name = "_textBoxLO";
			this._textBoxLO.Size = new System.Drawing.Size(88, 20);
			this._textBoxLO.TabIndex = 15;
			this._textBoxLO.Text = "23.51";
			this._textBoxLO.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// _line
			// 
			this._line.LineColor = System.Drawing.SystemColors.ControlText;
			this._line.Location = new System.Drawing.Point(107, 104);
			this._line.Name = "_line";
			this._line.Size = new System.Drawing.Size(90, 3);
			this._line.TabIndex = 18;
			// 
			// LabInfoForm
			// 
			this.AcceptButton = this._buttonClose;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this._buttonClose;
			this.ClientSize = new System.Drawing.Size(208, 183);
			this.Controls.Add(this._line);
			this.Controls.Add(this._labelLO);
			this.Controls.Add(this._labelWW);
			this.Controls.Add(this._labelLBDisplay);
			this.Controls.Add(this._textBoxRL);
			this.Controls.Add(this._labelLB);
			this.Controls.Add(this._labelRL);
			this.Controls.Add(this._textBoxWW);
			this.Controls.Add(this._textBoxLO);
			this.Controls.Add(this._buttonClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LabInfoForm";
			this.Text = "Labor Information";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// Set the Form Information
		/// </summary>
		private void SetFormInfo()
		{
			// Set the Labor Base (Worker's Wage)
			_textBoxWW.Text = _trActDoc.LabBase.ToString( "n2" );

			// Set the Labor Burden
			_labelLBDisplay.Text = _trActDoc.LabBurden.ToString( "n2" );

			// Set the Labor Markup (Labor Overhead)
			_textBoxLO.Text = _trActDoc.LabMarkup.ToString( "n2" );

			// Recompute the Retail Labor
			double rl = _trActDoc.LabBase + _trActDoc.LabBurden + _trActDoc.LabMarkup;
			_textBoxRL.Text = rl.ToString( "n2" );
		}

		/// <summary>
		/// Save the Form Information
		/// </summary>
		private void SaveFormInfo()
		{
			double m;
			string ww = _trActDoc.LabBase.ToString( "n2" );
			string lo = _trActDoc.LabMarkup.ToString( "n2" );
			// These baseline strings use the same "n2" formatting as SetFormInfo, so a box the
			// user has not edited compares equal to its baseline.
			string rl = (_trActDoc.LabBase + _trActDoc.LabBurden + _trActDoc.LabMarkup).ToString( "n2" );
			// Burden is solved last, from the retail total, after the new base and markup are
			// stored: with base 18.27, markup 23.51 and retail 49.69, burden becomes 49.69 -
			// (23.51 + 18.27) = 7.91. A box that fails to parse keeps its old document value, and
			// burden is still recomputed from whatever values the document then holds.
			if( _textBoxWW.ReadOnly || (_textBoxWW.Text == ww && _textBoxLO.Text == lo && _textBoxRL.Text == rl) )
				return;

			// Save the LAbor Base (Worker's Wage)
			if( _textBoxWW.Text != ww && double.TryParse( _textBoxWW.Text, out m ) )
				_trActDoc.LabBase = m;

			// The Labor Burden "cannot" be changed

			// Save the Labor Markup (Labor Overhead)
			if( _textBoxLO.Text != lo && double.TryParse( _textBoxLO.Text, out m ) )
				_trActDoc.LabMarkup = m;

			// Save the Labor Burden based on the Retail Labor
			if( double.TryParse( _textBoxRL.Text, out m ) )
				_trActDoc.LabBurden = m - (_trActDoc.LabMarkup + _trActDoc.LabBase);
		}

		private void OnCloseClicked(object sender, System.EventArgs e)
		{
			// Save Form Information
			SaveFormInfo();

			// Close the form
			this.Close();
		}
	}
}
