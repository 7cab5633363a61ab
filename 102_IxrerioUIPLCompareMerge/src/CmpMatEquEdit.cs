/*
 * Shows a dialog that lays out the source and target versions of one material or equipment
 * component side by side, with each side's unit price, unit and tax or contractor attributes. A
 * caller creates the form and then calls one of the two Initialize overloads. That overload stores
 * the matching pair of documents and calls SetFormInfo, which passes each non-null document to
 * FillSourceData or FillTargetData. Only the source price can be edited. When the user presses OK,
 * SaveNewPrice writes that price back into the source document; Cancel leaves the documents
 * untouched.
 */
#region Using Directives

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.Res;
using Core.MP;

using Ixrerio.Interface.ITables;
using Ixrerio.UI.Low;
using Core.UI;
using Core.Interface.ITables;
using Core.UI.Extended;
	
#endregion

namespace Ixrerio.UI.PLCompareMerge
{
	/// <summary>
	/// Summary description for CmpMatEquEdit.
	/// </summary>
	public class CmpMatEquEdit : Xm8Form
	{
		/// <summary>
		/// Each Initialize overload sets only one of these two pairs, so the other pair stays null
		/// and is skipped by the null checks in SetFormInfo and SaveNewPrice.
		/// </summary>
		private Ixrerio.Data.PLDoc.MaterialComponentDoc			_matCmpDocSource;
		private Ixrerio.Data.PLDoc.MaterialComponentDoc			_matCmpDocTarget;
		private Ixrerio.Data.PLDoc.EquipmentComponentDoc		_equCmpDocSource;
		private Ixrerio.Data.PLDoc.EquipmentComponentDoc		_equCmpDocTarget;

		private Line				_horizontalLine;
		private System.Windows.Forms.Panel _buttonPanel;
		private System.Windows.Forms.Button _cancelButton;
		private System.Windows.Forms.Button _okButton;
		private System.Windows.Forms.Panel _panelLeft;
		private System.Windows.Forms.Panel _panelRight;
		private Core.UI.Line line1;
		private System.Windows.Forms.Label _sourceLabel;
		private System.Windows.Forms.Label _targetLabel;
		private System.Windows.Forms.Label _labelPriceSource;
		private Core.UI.Extended.CalcBox _calcBoxSourcePrice;
		private Core.UI.Extended.CalcBox _calcBoxTargetPrice;
		private System.Windows.Forms.Label _labelPriceTarget;
		private System.Windows.Forms.Label _labelAttrSource;
		private System.Windows.Forms.Label _labelAttrTarget;
		private System.Windows.Forms.Label _labelUnitSource;
		private System.Windows.Forms.Label _labelUnitTarget;
		private System.Windows.Forms.Label _labelAttrValSource;
		private System.Windows.Forms.Label _labelAttrValTarget;
		private System.ComponentModel.Container components = null;

		public CmpMatEquEdit()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			ReplaceLanguage(); 
		}
		/// <summary>
		/// base.Initialize runs before SetFormInfo, and the fill methods then read
		/// Xm8State.Translator. The code is appended to the designer caption, giving "Component
		/// Information for" followed by a space and the code.
		/// </summary>
		public void Initialize( string sourceName, string targetName, string code,  EquipmentComponentDoc source, EquipmentComponentDoc target, IXm8State xm8State )
		{
			base.Initialize( xm8State );
			this.Text = this.Text + " " + code;
			_sourceLabel.Text =  sourceName;
			_targetLabel.Text =  targetName;
			
			
			_equCmpDocSource = source;
			_equCmpDocTarget = target;

			//fill in fields in form
			SetFormInfo();
		}
		/// <summary>
		/// Unlike the equipment overload, this one leads to the contractor-supplied marker being
		/// shown when the material has that flag set.
		/// </summary>
		public void Initialize( string sourceName, string targetName, string code, MaterialComponentDoc source, MaterialComponentDoc target, IXm8State xm8State )
		{
			base.Initialize( xm8State );
			this.Text = this.Text + " " + code;
			_sourceLabel.Text =  sourceName;
			_targetLabel.Text =  targetName;
			
			
			_matCmpDocSource = source;
			_matCmpDocTarget = target;

			//fill in fields in form
			SetFormInfo();

		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CmpMatEquEdit));
			this._horizontalLine = new Core.UI.Line();
			this._buttonPanel = new System.Windows.Forms.Panel();
			this._cancelButton = new System.Windows.Forms.Button();
			this._okButton = new System.Windows.Forms.Button();
			this._panelLeft = new System.Windows.Forms.Panel();
			this._labelAttrValSource = new System.Windows.Forms.Label();
			this._labelUnitSource = new System.Windows.Forms.Label();
			this._labelAttrSource = new System.Windows.Forms.Label();
			this._calcBoxSourcePrice = new Core.UI.Extended.CalcBox();
			this._labelPriceSource = new System.Windows.Forms.Label();
			this._sourceLabel = new System.Windows.Forms.Label();
			this._panelRight = new System.Windows.Forms.Panel();
			this._labelAttrValTarget = new System.Windows.Forms.Label();
			this._labelUnitTarget = new System.Windows.Forms.Label();
			this._labelAttrTarget = new System.Windows.Forms.Label();
			this._labelPriceTarget = new System.Windows.Forms.Label();
			this._calcBoxTargetPrice = new Core.UI.Extended.CalcBox();
			this._targetLabel = new System.Windows.Forms.Label();
			this.line1 = new Core.UI.Line();
			this._buttonPanel.SuspendLayout();
			this._panelLeft.SuspendLayout();
			this._panelRight.SuspendLayout();
			this.SuspendLayout();
			// 
			// _horizontalLine
			// 
			this._horizontalLine.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._horizontalLine.LineColor = System.Drawing.SystemColors.ControlText;
			this._horizontalLine.Location = new System.Drawing.Point(0, 92);
			this._horizontalLine.Name = "_horizontalLine";
			this._horizontalLine.Size = new System.Drawing.Size(400, 2);
			this._horizontalLine.TabIndex = 8;
			// 
			// _buttonPanel
			// 
			this._buttonPanel.Controls.Add(this._cancelButton);
			this._buttonPanel.Controls.Add(this._okButton);
			this._buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._buttonPanel.Location = new System.Drawing.Point(0, 94);
			this._buttonPanel.Name = "_buttonPanel";
			this._buttonPanel.Size = new System.Drawing.Size(400, 32);
			this._buttonPanel.TabIndex = 7;
			// 
			// _cancelButton
			// 
			this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cancelButton.Location = new System.Drawing.Point(317, 4);
			this._cancelButton.Name = "_cancelButton";
			this._cancelButton.Size = new System.Drawing.Size(75, 23);
			this._cancelButton.TabIndex = 2;
			this._cancelButton.Text = "&Cancel";
			// 
			// _okButton
			// 
			this._okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._okButton.Location = new System.Drawing.Point(237, 4);
			this._okButton.Name = "_okButton";
			this._okButton.Size = new System.Drawing.Size(75, 23);
			this._okButton.TabIndex = 1;
			this._okButton.Text = "&OK";
			this._okButton.Click += new System.EventHandler(this._okButton_Click);
			// 
			// _panelLeft
			// 
			this._panelLeft.Controls.Add(this._labelAttrValSource);
			this._panelLeft.Controls.Add(this._labelUnitSource);
			this._panelLeft.Controls.Add(this._labelAttrSource);
			this._panelLeft.Controls.Add(this._calcBoxSourcePrice);
			this._panelLeft.Controls.Add(this._labelPriceSource);
			this._panelLeft.Controls.Add(this._sourceLabel);
			this._panelLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this._panelLeft.Location = new System.Drawing.Point(0, 0);
			this._panelLeft.Name = "_panelLeft";
			this._panelLeft.Size = new System.Drawing.Size(200, 92);
			this._panelLeft.TabIndex = 9;
			// 
			// _labelAttrValSource
			// 
			this._labelAttrValSource.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._labelAttrValSource.Location = new System.Drawing.Point(64, 56);
			this._labelAttrValSource.Name = "_labelAttrValSource";
			this._labelAttrValSource.Size = new System.Drawing.Size(128, 32);
			this._labelAttrValSource.TabIndex = 6;
			this._labelAttrValSource.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _labelUnitSource
			// 
			this._labelUnitSource.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._labelUnitSource.Location = new System.Drawing.Point(160, 30);
			this._labelUnitSource.Name = "_labelUnitSource";
			this._labelUnitSource.Size = new System.Drawing.Size(32, 16);
			this._labelUnitSource.TabIndex = 5;
			this._labelUnitSource.Text = "/EA";
			this._labelUnitSource.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _labelAttrSource
			// 
			this._labelAttrSource.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._labelAttrSource.Location = new System.Drawing.Point(8, 56);
			this._labelAttrSource.Name = "_labelAttrSource";
			this._labelAttrSource.Size = new System.Drawing.Size(56, 23);
			this._labelAttrSource.TabIndex = 4;
			this._labelAttrSource.Text = "Attributes:";
			this._labelAttrSource.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _calcBoxSourcePrice
			// 
			this._calcBoxSourcePrice.Enabled = false;
			this._calcBoxSourcePrice.Format = Core.MP.Model.CalcBoxFormat.MasterFormat;
			this._calcBoxSourcePrice.Location = new System.Drawing.Point(48, 24);
			this._calcBoxSourcePrice.MaxLength = 32767;
			this._calcBoxSourcePrice.MaxValue = new System.Decimal(new int[] {
																				 276447231,
																				 23283,
																				 0,
																				 131072});
			this._calcBoxSourcePrice.MinValue = new System.Decimal(new int[] {
																				 0,
																				 0,
																				 0,
																				 0});
			this._calcBoxSourcePrice.Name = "_calcBoxSourcePrice";
			this._calcBoxSourcePrice.NumDecPlaces = 3;
			this._calcBoxSourcePrice.NumDigits = 10;
			this._calcBoxSourcePrice.Size = new System.Drawing.Size(112, 24);
			this._calcBoxSourcePrice.TabIndex = 0;
			this._calcBoxSourcePrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// _labelPriceSource
			// 
			this._labelPriceSource.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._labelPriceSource.Location = new System.Drawing.Point(8, 28);
			this._labelPriceSource.Name = "_labelPriceSource";
			this._labelPriceSource.Size = new System.Drawing.Size(40, 16);
			this._labelPriceSource.TabIndex = 2;
			this._labelPriceSource.Text = "Price:";
			this._labelPriceSource.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _panelRight
			// 
			this._panelRight.Controls.Add(this._labelAttrValTarget);
			this._panelRight.Controls.Add(this._labelUnitTarget);
			this._panelRight.Controls.Add(this._labelAttrTarget);
			this._panelRight.Controls.Add(this._labelPriceTarget);
			this._panelRight.Controls.Add(this._calcBoxTargetPrice);
			this._panelRight.Controls.Add(this._targetLabel);
			this._panelRight.Dock = System.Windows.Forms.DockStyle.Fill;
			this._panelRight.Location = new System.Drawing.Point(200, 0);
			this._panelRight.Name = "_panelRight";
			this._panelRight.Size = new System.Drawing.Size(200, 92);
			this._panelRight.TabIndex = 11;
			// 
			// _labelAttrValTarget
			// 
			this._labelAttrValTarget.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._labelAttrValTarget.Location = new System.Drawing.Point(64, 56);
			this._labelAttrValTarget.Name = "_labelAttrValTarget";
			this._labelAttrValTarget.Size = new System.Drawing.Size(128, 32);
			this._labelAttrValTarget.TabIndex = 8;
			this._labelAttrValTarget.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _labelUnitTarget
			// 
			this._labelUnitTarget.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._labelUnitTarget.Location = new System.Drawing.Point(160, 30);
			this._labelUnitTarget.Name = "_labelUnitTarget";
			this._labelUnitTarget.Size = new System.Drawing.Size(32, 16);
			this._labelUnitTarget.TabIndex = 7;
			this._labelUnitTarget.Text = "/EA";
			this._labelUnitTarget.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _labelAttrTarget
			// 
			this._labelAttrTarget.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._labelAttrTarget.Location = new System.Drawing.Point(8, 56);
			this._labelAttrTarget.Name = "_labelAttrTarget";
			this._labelAttrTarget.Size = new System.Drawing.Size(56, 23);
			this._labelAttrTarget.TabIndex = 6;
			this._labelAttrTarget.Text = "Attributes:";
			this._labelAttrTarget.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _labelPriceTarget
			// 
			this._labelPriceTarget.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._labelPriceTarget.Location = new System.Drawing.Point(8, 28);
			this._labelPriceTarget.Name = "_labelPriceTarget";
			this._labelPriceTarget.Size = new System.Drawing.Size(40, 16);
			this._labelPriceTarget.TabIndex = 5;
			this._labelPriceTarget.Text = "Price:";
			this._labelPriceTarget.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _calcBoxTargetPrice
			// 
			this._calcBoxTargetPrice.CalcColor = System.Drawing.SystemColors.Control;
			this._calcBoxTargetPrice.Format = Core.MP.Model.CalcBoxFormat.MasterFormat;
			this._calcBoxTargetPrice.Location = new System.Drawing.Point(48, 24);
			this._calcBoxTargetPrice.MaxLength = 32767;
			this._calcBoxTargetPrice.MaxValue = new System.Decimal(new int[] {
																				 276447231,
																				 23283,
																				 0,
																				 131072});
			this._calcBoxTargetPrice.MinValue = new System.Decimal(new int[] {
																				 0,
																				 0,
																				 0,
																				 0});
			this._calcBoxTargetPrice.Name = "_calcBoxTargetPrice";
			this._calcBoxTargetPrice.NumDecPlaces = 3;
			this._calcBoxTargetPrice.NumDigits = 10;
			this._calcBoxTargetPrice.ReadOnly = true;
			this._calcBoxTargetPrice.Size = new System.Drawing.Size(112, 24);
			this._calcBoxTargetPrice.TabIndex = 4;
			this._calcBoxTargetPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// line1
			// 
			this.line1.Dock = System.Windows.Forms.DockStyle.Left;
			this.line1.LineColor = System.Drawing.SystemColors.ControlText;
			this.line1.Location = new System.Drawing.Point(200, 0);
			this.line1.Name = "line1";
			this.line1.Size = new System.Drawing.Size(2, 92);
			this.line1.TabIndex = 12;
			// 
			// CmpMatEquEdit
			// 
			this.AcceptButton = this._okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this._cancelButton;
			this.ClientSize = new System.Drawing.Size(400, 126);
			this.Controls.Add(this.line1);
			this.Controls.Add(this._panelRight);
			this.Controls.Add(this._panelLeft);
			this.Controls.Add(this._horizontalLine);
			this.Controls.Add(this._buttonPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "CmpMatEquEdit";
			this.Text = "Component Information for";
			this._buttonPanel.ResumeLayout(false);
			this._panelLeft.ResumeLayout(false);
			this._panelRight.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


		

		/// <summary>
		/// Equipment documents pass false for both contractor arguments, so their attribute text
		/// only ever reads taxable or exempt. If both pairs were set, the equipment fill runs last
		/// and overwrites the material values.
		/// </summary>
		private void SetFormInfo()
		{

			if (_matCmpDocSource!=null)
			{
				FillSourceData(_matCmpDocSource.UnitPrice, _matCmpDocSource.Unit, _matCmpDocSource.Taxable, _matCmpDocSource.ContractorSupplied, true);
			}

			if(_matCmpDocTarget!=null)
			{
				FillTargetData(_matCmpDocTarget.UnitPrice, _matCmpDocTarget.Unit, _matCmpDocTarget.Taxable, _matCmpDocTarget.ContractorSupplied, true);
			}

			if (_equCmpDocSource!=null)
			{
				FillSourceData(_equCmpDocSource.UnitPrice, _equCmpDocSource.Unit, _equCmpDocSource.Taxable, false, false);
			}
			if(_equCmpDocTarget!=null)
			{
				FillTargetData(_equCmpDocTarget.UnitPrice, _equCmpDocTarget.Unit, _equCmpDocTarget.Taxable, false, false);
			}		
		}
		private void FillSourceData(double unitPrice, string unit, bool taxable, bool contractorSupp, bool showContractorSupp)
		{
			// The designer leaves the source price box disabled, so it becomes editable only once
			// a source document has been filled in.
			_calcBoxSourcePrice.Enabled = true;
			_calcBoxSourcePrice.DecimalVal = (decimal)unitPrice;
			string unitCode = unit;
			
			// The translated unit text replaces the designer's "/EA" placeholder.
			_labelUnitSource.Text = ((Ixrerio.Interface.ITables.Translator)Xm8State.Translator).UnitCodeToDisplay(unitCode);

			if ( taxable )
			{
				_labelAttrValSource.Text = RS.PL_COMP_MERGE_TAXABLE;
			}
			else
			{
				_labelAttrValSource.Text = RS.PL_COMP_MERGE_EXEMPT;
			}

			// The attribute text is set to taxable or exempt first, then the contractor marker is
			// appended. For example, a taxable, contractor-supplied material shows the taxable
			// text followed by the contractor text.
			if (showContractorSupp)
			{
				if (contractorSupp )
				{
					_labelAttrValSource.Text += RS.PL_COMP_MERGE_CONT_SUP;
				}
			}
		}

		private void FillTargetData(double unitPrice, string unit, bool taxable, bool contractorSupp, bool showContractorSupp)
		{

			// The target box is read-only from the designer, so this value is shown for comparison
			// and never saved.
			_calcBoxTargetPrice.DecimalVal = (decimal)unitPrice;
			string unitCode = unit;
			

			_labelUnitTarget.Text = ((Ixrerio.Interface.ITables.Translator)Xm8State.Translator).UnitCodeToDisplay(unitCode);

			if ( taxable )
			{
				_labelAttrValTarget.Text = RS.PL_COMP_MERGE_TAXABLE;
			}
			else
			{
				_labelAttrValTarget.Text = RS.PL_COMP_MERGE_EXEMPT;
			}
			if (showContractorSupp)
			{

				if (contractorSupp )
				{
					_labelAttrValTarget.Text += RS.PL_COMP_MERGE_CONT_SUP;
				}
			}
		}
		
		/// <summary>
		/// The material source is checked before the equipment source. If neither is set, nothing
		/// is written, and the decimal value is converted back to double.
		/// </summary>
		private void SaveNewPrice()
		{
			if (_matCmpDocSource!=null)
			{
				_matCmpDocSource.UnitPrice = (double)_calcBoxSourcePrice.DecimalVal;
			}
			else if (_equCmpDocSource!=null)
			{
				_equCmpDocSource.UnitPrice = (double)_calcBoxSourcePrice.DecimalVal;
			}
		}

		/// <summary>
		/// OK has DialogResult.OK, so the price is saved here before the dialog closes. The cancel
		/// button has no handler and saves nothing.
		/// </summary>
		private void _okButton_Click(object sender, System.EventArgs e)
		{
			SaveNewPrice();		
		}

	}
}
