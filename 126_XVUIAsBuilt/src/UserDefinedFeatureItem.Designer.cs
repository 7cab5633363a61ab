using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Core.UI;

namespace XV.UI.AsBuilt {
	public class UserDefinedFeatureItem : UserControl {
		private EventHandler _dataChanged;
		private EventHandler _removeClicked;
		private bool _showErrorIcons;
		private string _errorText;
		private TextBox _textBoxOriginal;
		private ErrorProvider _errorProvider;
		private Label label1;
		private TextBox _textBoxReplacement;
		private LinkLabel _linkLabelRemove;
		private NumberBox _numericUpDownOriginalCost2;
		private NumberBox _numericUpDownReplacementCost2;

		private System.ComponentModel.IContainer components;
		
		public event EventHandler DataChanged {
			add {
				_dataChanged += value;
			}
			remove {
				_dataChanged -= value;
			}
		}

		[System.ComponentModel.Category("Action")]
		public event EventHandler RemoveClicked {
			add {
				_removeClicked += value;
			}
			remove {
				_removeClicked -= value;
			}
		}

		public UserDefinedFeatureItem() {
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			InitializeComponent();
			LanguageReplacer.Replace(this);

			_errorProvider.ContainerControl = (ContainerControl)Parent;
			_errorProvider.SetIconAlignment(this, ErrorIconAlignment.MiddleLeft);
		}
		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this._textBoxOriginal = new System.Windows.Forms.TextBox();
			this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.label1 = new System.Windows.Forms.Label();
			this._textBoxReplacement = new System.Windows.Forms.TextBox();
			this._linkLabelRemove = new System.Windows.Forms.LinkLabel();
			this._numericUpDownOriginalCost2 = new Core.UI.NumberBox();
			this._numericUpDownReplacementCost2 = new Core.UI.NumberBox();
			((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._numericUpDownOriginalCost2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._numericUpDownReplacementCost2)).BeginInit();
			this.SuspendLayout();
			// 
			// _textBoxOriginal
			// 
			this._textBoxOriginal.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._textBoxOriginal.Location = new System.Drawing.Point(0, 0);
			this._textBoxOriginal.MaxLength = 50;
			this._textBoxOriginal.Name = "_textBoxOriginal";
			this._textBoxOriginal.Size = new System.Drawing.Size(176, 21);
			this._textBoxOriginal.TabIndex = 0;
			this._textBoxOriginal.TextChanged += new System.EventHandler(this._textBoxOriginal_TextChanged);
			// 
			// _errorProvider
			// 
			this._errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this._errorProvider.ContainerControl = this;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(280, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(8, 21);
			this.label1.TabIndex = 15;
			// 
			// _textBoxReplacement
			// 
			this._textBoxReplacement.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._textBoxReplacement.Location = new System.Drawing.Point(284, 0);
			this._textBoxReplacement.MaxLength = 50;
			this._textBoxReplacement.Name = "_textBoxReplacement";
			this._textBoxReplacement.Size = new System.Drawing.Size(176, 21);
			this._textBoxReplacement.TabIndex = 16;
			this._textBoxReplacement.TextChanged += new System.EventHandler(this._textBoxReplacement_TextChanged);
			// 
			// _linkLabelRemove
			// 
			this._linkLabelRemove.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._linkLabelRemove.Location = new System.Drawing.Point(568, 0);
			this._linkLabelRemove.Name = "_linkLabelRemove";
			this._linkLabelRemove.Size = new System.Drawing.Size(52, 21);
			this._linkLabelRemove.TabIndex = 19;
			this._linkLabelRemove.TabStop = true;
			this._linkLabelRemove.Text = "Remove";
			this._linkLabelRemove.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._linkLabelRemove.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._linkLabelRemove_LinkClicked);
			// 
			// _numericUpDownOriginalCost2
			// 
			this._numericUpDownOriginalCost2.DecVal = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this._numericUpDownOriginalCost2.Format = Core.UI.OldNBFormat.Number;
			this._numericUpDownOriginalCost2.Location = new System.Drawing.Point(180, 0);
			this._numericUpDownOriginalCost2.MaxValue = new decimal(new int[] {
            999999999,
            0,
            0,
            131072});
			this._numericUpDownOriginalCost2.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this._numericUpDownOriginalCost2.Name = "_numericUpDownOriginalCost2";
			this._numericUpDownOriginalCost2.NumDecPlaces = 2;
			this._numericUpDownOriginalCost2.NumDigits = 10;
			this._numericUpDownOriginalCost2.ShowStartingZero = true;
			this._numericUpDownOriginalCost2.Size = new System.Drawing.Size(100, 20);
			this._numericUpDownOriginalCost2.TabIndex = 10;
			this._numericUpDownOriginalCost2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._numericUpDownOriginalCost2.ValueChanged += new System.EventHandler(this._numericUpDownOriginalCost2_ValueChanged);
			// 
			// _numericUpDownReplacementCost2
			// 
			this._numericUpDownReplacementCost2.DecVal = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this._numericUpDownReplacementCost2.Format = Core.UI.OldNBFormat.Number;
			this._numericUpDownReplacementCost2.Location = new System.Drawing.Point(464, 0);
			this._numericUpDownReplacementCost2.MaxLength = 10;
			this._numericUpDownReplacementCost2.MaxValue = new decimal(new int[] {
            999999999,
            0,
            0,
            131072});
			this._numericUpDownReplacementCost2.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this._numericUpDownReplacementCost2.Name = "_numericUpDownReplacementCost2";
			this._numericUpDownReplacementCost2.NumDecPlaces = 2;
			this._numericUpDownReplacementCost2.NumDigits = 10;
			this._numericUpDownReplacementCost2.ShowStartingZero = true;
			this._numericUpDownReplacementCost2.Size = new System.Drawing.Size(100, 20);
			this._numericUpDownReplacementCost2.TabIndex = 18;
			this._numericUpDownReplacementCost2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._numericUpDownReplacementCost2.ValueChanged += new System.EventHandler(this._numericUpDownReplacementCost2_ValueChanged);
			// 
			// UserDefinedFeatureItem
			// 
			this.Controls.Add(this._numericUpDownReplacementCost2);
			this.Controls.Add(this._numericUpDownOriginalCost2);
			this.Controls.Add(this._linkLabelRemove);
			this.Controls.Add(this._textBoxReplacement);
			this.Controls.Add(this.label1);
			this.Controls.Add(this._textBoxOriginal);
			this.Name = "UserDefinedFeatureItem";
			this.Size = new System.Drawing.Size(624, 21);
			((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._numericUpDownOriginalCost2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._numericUpDownReplacementCost2)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private void _linkLabelRemove_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e) {
			if (_removeClicked != null) _removeClicked(this, new EventArgs());
		}

		private void _textBoxOriginal_TextChanged(object sender, EventArgs e) {
			HandleChange();
		}
		private void _textBoxReplacement_TextChanged(object sender, EventArgs e) {
			HandleChange();
		}

		private void HandleChange()
		{
			if (_showErrorIcons)
				ValidateData();
			if (_dataChanged != null)
				_dataChanged(this, EventArgs.Empty);
		}

		public int OriginalDescWidth {
			get { return _textBoxOriginal.Width; }
			set { _textBoxOriginal.Width = value; }
		}
		public int OriginalCostWidth {
			get { return _numericUpDownOriginalCost2.Width; }
			set { _numericUpDownOriginalCost2.Width = value; }
		}
		public int ReplacementDescWidth {
			get { return _textBoxReplacement.Width; }
			set { _textBoxReplacement.Width = value; }
		}
		public int ReplacementCostWidth {
			get { return _numericUpDownReplacementCost2.Width; }
			set { _numericUpDownReplacementCost2.Width = value; }
		}

		public string OriginalDesc {
			get { return _textBoxOriginal.Text; }
			set { _textBoxOriginal.Text = value; }
		}
		public decimal OriginalCost {
			get { return (decimal)_numericUpDownOriginalCost2.DoubleVal; }
			set { _numericUpDownOriginalCost2.DoubleVal = (double)value; }
		}
		public string ReplacementDesc {
			get { return _textBoxReplacement.Text; }
			set { _textBoxReplacement.Text = value; }
		}
		public decimal ReplacementCost {
			get { return (decimal)_numericUpDownReplacementCost2.DoubleVal; }
			set { _numericUpDownReplacementCost2.DoubleVal = (double)value; }
		}

		[Browsable(false)]
		public string ErrorIconText { 
			get { return _errorText; } 
			set { 
				_errorText = value;
				if (_showErrorIcons)
					_errorProvider.SetError(this, _errorText);
			}
		}
		public bool ShowErrorIcons {
			get { return _showErrorIcons; }
			set {
				_showErrorIcons = value;
				if (_showErrorIcons && _errorText != null) 
					_errorProvider.SetError(this, _errorText);
				else
					_errorProvider.SetError(this, null);
			}
		}
		[Browsable(false)]
		public bool HasData {
			get { return _textBoxOriginal.Text.Length > 0 || _textBoxReplacement.Text.Length > 0; }
		}

		public string ValidateData()
		{
			bool hasName = _textBoxOriginal.Text.Length > 0;
			bool hasFirm = _textBoxReplacement.Text.Length > 0;

			if (hasName) {
				if (!hasFirm) {
					ErrorIconText = Ixrerio.Data.XVRes.XVRS.NO_REPLACEMENT_ITEM_ENTEREDDOT; 
					return ErrorIconText;
				}
			}
			else {
				if (hasFirm) {
					ErrorIconText = Ixrerio.Data.XVRes.XVRS.NO_ORIGINAL_ITEM_ENTEREDDOT; 
					return ErrorIconText;
				}
			}
			ErrorIconText = null;
			return ErrorIconText;
		}

		private void _numericUpDownOriginalCost2_ValueChanged(object sender, EventArgs e)
		{
			HandleChange();
		}

		private void _numericUpDownReplacementCost2_ValueChanged(object sender, EventArgs e)
		{
			HandleChange();
		}
	}
}
