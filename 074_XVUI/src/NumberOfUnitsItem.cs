/*
 * One row holding a description label, a spinner for a unit count, and an error provider that can
 * mark the spinner. The row is identified by the UseTag and ID set in Initialize, and it reports
 * each spinner change through NumberOfUnitsItemChanged. It shows its stored error message only
 * when errors are switched on and the count is zero.
 */
using System;
using System.Windows.Forms;
using Core.UI;

namespace XV.UI {

	public class NumberOfUnitsItem : UserControl {

        public event EventHandler NumberOfUnitsItemChanged;

		public string UseTag { get; private set; }
		public int ID { get; private set; }
		private string _errorMsg;

		private bool _showError;
        public bool ShowError {
            get { return _showError; }
            set {
				_showError = value;
                UpdateError();
            }
        }

		/// <summary>
		/// Read straight from the spinner, whose designer settings cap it at 10000.
		/// </summary>
		public int Count {
			get { return _upDownNumUnits.Value; }
		}

		public NumberOfUnitsItem() {
			InitializeComponent();
			LanguageReplacer.Replace(this);
		}

		/// <summary>
		/// Sets _showError directly, bypassing UpdateError, so no error icon appears until
		/// ShowError is assigned or SetError is called; the icon is placed to the left of the
		/// spinner.
		/// </summary>
		public void Initialize(string tag, string desc, int id, int count, bool showError, string errorMsg) {
			UseTag = tag;
			ID = id;
			_lblUseDesc.Text = desc;
			_upDownNumUnits.Value = count;
			_showError = showError;
			_errorMsg = errorMsg;
			_epNumUnits.SetIconAlignment(_upDownNumUnits, ErrorIconAlignment.MiddleLeft);
		}

		public void SetError(string errorMsg){
			_epNumUnits.SetError(_upDownNumUnits, errorMsg);
		}

		public void SetEnabled(bool enabled) {
			this.Enabled = enabled;
        }

		/// <summary>
		/// Example: with errors on and a count of 0, the stored message is shown; a count of 3, or
		/// errors off, clears it, because an empty message removes the provider's icon.
		/// </summary>
		private void UpdateError() {
			if(_showError && _upDownNumUnits.Value == 0) {
				SetError(_errorMsg);
			}
			else {
				SetError("");
			}
		}

        #region Event Generation and Handling

		private void OnNumberOfUnitsItemChanged() {
			EventHandler handler = NumberOfUnitsItemChanged;
			if (handler != null) {
				handler( this, System.EventArgs.Empty );
			}
		}

		/// <summary>
		/// Every spinner change is reported, whatever the new value, and UpdateError is not rerun
		/// here.
		/// </summary>
		private void _upDownNumUnits_Spinner2ValueChanged(object sender, System.EventArgs e) {
			OnNumberOfUnitsItemChanged();
		}
		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null){
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this._lblUseDesc = new System.Windows.Forms.Label();
            this._upDownNumUnits = new Core.UI.AsymSpinner2();
            this._epNumUnits = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._epNumUnits)).BeginInit();
            this.SuspendLayout();
            // 
            // _lblUseDesc
            // 
            this._lblUseDesc.AutoSize = true;
            this._lblUseDesc.Location = new System.Drawing.Point(0, 3);
            this._lblUseDesc.Name = "_lblUseDesc";
            this._lblUseDesc.Size = new System.Drawing.Size(73, 13);
            this._lblUseDesc.TabIndex = 0;
            this._lblUseDesc.Text = "___________";
            // 
            // _upDownNumUnits
            // 
            this._upDownNumUnits.Increment = 1;
            this._upDownNumUnits.Location = new System.Drawing.Point(219, 2);
            this._upDownNumUnits.MaximumSize = new System.Drawing.Size(100, 23);
            this._upDownNumUnits.MaxLength = 5;
            this._upDownNumUnits.MaxValue = 10000;
            this._upDownNumUnits.Name = "_upDownNumUnits";
            this._upDownNumUnits.Size = new System.Drawing.Size(100, 23);
            this._upDownNumUnits.TabIndex = 1;
            this._upDownNumUnits.Spinner2ValueChanged += new Core.UI.Spinner2ValueChangedEventHandler(this._upDownNumUnits_Spinner2ValueChanged);
            // 
            // _epNumUnits
            // 
            this._epNumUnits.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this._epNumUnits.ContainerControl = this;
            // 
            // NumberOfUnitsItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._upDownNumUnits);
            this.Controls.Add(this._lblUseDesc);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "NumberOfUnitsItem";
            this.Size = new System.Drawing.Size(350, 25);
            ((System.ComponentModel.ISupportInitialize)(this._epNumUnits)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		#endregion

		private System.Windows.Forms.Label _lblUseDesc;
		private Core.UI.AsymSpinner2 _upDownNumUnits;
		private System.Windows.Forms.ErrorProvider _epNumUnits;
		private System.ComponentModel.IContainer components;
	}
}
