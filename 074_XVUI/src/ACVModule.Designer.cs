using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Core.UI;

namespace XV.UI
{
	/// <summary>
	/// Summary description for ACVModule.
	/// </summary>
	public class ACVModule : FormBase
	{
		enum DepreciationType
		{
			MaterialsOnly,
			OverheadAndProfit
		}

		private System.Windows.Forms.Button _btnOK;
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.RadioButton _rbDepreciateMaterialsOnly;
		private System.Windows.Forms.RadioButton _rbDepreciateOverheadAndProfit;
		private System.ComponentModel.Container components = null;
		private List<ACVItemInfo> _acvItemInfos = new List<ACVItemInfo>();
		private List<ACVItem> _acvItems = new List<ACVItem>();
		private bool _updatingRadioButtons = false;

		private bool _readOnly = false;
		private bool UpdatingRadioButtons
		{
			get { return _updatingRadioButtons; }
			set { _updatingRadioButtons = value; }
		}

		private bool ReadOnly
		{
			get { return _readOnly; }
			set { _readOnly = value; }
		}

		private double _maxDepreciation = 0.0;

		public ACVModule()
		{
			InitializeComponent();
			Init();
			ReplaceLanguage();
		}

		private void Init()
		{
			_rbDepreciateMaterialsOnly.AutoCheck = false;
			_rbDepreciateOverheadAndProfit.AutoCheck = false;
		}

		private void SetupACVItems(bool useStraightLineDepreciation)
		{
			Control lastVisibleACVItem = new Control();
			int numACVItems = _acvItemInfos.Count;
			_acvItems.Clear();

			for (int i = 0; i < numACVItems; i++)
			{
				ACVItemInfo acvItemInfo = _acvItemInfos[i];
				ACVItem acvItem = new ACVItem();
				acvItem.Initialize(acvItemInfo.UseCondition, acvItemInfo.UseEffectiveAge, acvItemInfo.UsePercentage, this.ReadOnly);
				acvItem.ActualAge = acvItemInfo.ActualAge;
				acvItem.ACVBasedOn = acvItemInfo.ACVBasedOn;
				//If useStraightLineDepreciation is true, all of the acvItems use DepreciationBasis.AgeOfStructure
				if (useStraightLineDepreciation)
					acvItem.ACVBasedOn = ACVType.AgeOfStructure;
				acvItem.ACVCondition = acvItemInfo.ACVCondition;
				acvItem.EffectiveAge = acvItemInfo.EffectiveAge;
				acvItem.IsAgricultural = acvItemInfo.IsAgricultural;
				acvItem.IsCommercial = acvItemInfo.IsCommercial;
				acvItem.IsCondoBareWallsIn = acvItemInfo.IsCondoBareWallsIn;
				acvItem.IsResidential = acvItemInfo.IsResidential;
				acvItem.IsPrimary = acvItemInfo.IsPrimary;
				acvItem.Nth = acvItemInfo.Nth;
				if (!useStraightLineDepreciation)
					acvItem.Percentage = acvItemInfo.Percentage;
				acvItem.MaxDepreciation = _maxDepreciation;
				acvItem.PurposeUse = acvItemInfo.PurposeUse;
				acvItem.YearBuilt = acvItemInfo.YearBuilt;
				acvItem.Top = i * acvItem.Height;

				_acvItems.Add(acvItem);
				this.Controls.Add(acvItem);

				//This is so the vertical scroll bar won't overlap the Radio Buttons
				this.Width = acvItem.Width + 40;

				_btnCancel.Left = acvItem.Right - _btnCancel.Width - 10;
				_btnOK.Left = _btnCancel.Left - _btnOK.Width - 20;
				_rbDepreciateMaterialsOnly.Top = acvItem.Bottom + 20;
				_rbDepreciateOverheadAndProfit.Top = _rbDepreciateMaterialsOnly.Bottom;
				_btnOK.Top = _rbDepreciateOverheadAndProfit.Bottom + 20;
				_btnCancel.Top = _btnOK.Top;
				this.Height = _btnOK.Bottom + 40;

				//Limit the size to 3 ACVItems so that it doesn't look silly
				if (i < 3)
					this.MaximumSize = this.Size;

				//If it's the first...
				if (i == 0)
					lastVisibleACVItem = acvItem;
			}

			// 'Select' the first one so it can be scrolled into view
			lastVisibleACVItem.Select();
		}

		public DialogResult ShowDialog(IWin32Window owner, 
										List<ACVItemInfo> acvItemInfos, 
										ref bool depreciateMaterialsOnly,
										ref bool depreciateOverheadAndProfit,
										bool useStraightLineDepreciation,
										double maxDepreciation,
										bool readOnly)
		{
			ReadOnly = readOnly;
			_acvItemInfos = acvItemInfos;
			_maxDepreciation = maxDepreciation;
			SetupACVItems(useStraightLineDepreciation);

			_rbDepreciateMaterialsOnly.Checked = depreciateMaterialsOnly;
			_rbDepreciateOverheadAndProfit.Checked = depreciateOverheadAndProfit;

			_rbDepreciateMaterialsOnly.Enabled = !ReadOnly;
			_rbDepreciateOverheadAndProfit.Enabled = !ReadOnly;
			_btnOK.Visible = !ReadOnly;

			//Show the Modal dialog
			DialogResult dr = base.ShowDialog(owner);

			//If user clicked OK
			if (dr == DialogResult.OK)
			{
				int count = _acvItems.Count;
				for (int i = 0; i < count; i++)
				{
					ACVItem acvItem = _acvItems[i];
					ACVItemInfo acvItemInfo = acvItemInfos[i];

					//Copy changes
					acvItemInfo.ActualAge = acvItem.ActualAge;
					acvItemInfo.ACVBasedOn = acvItem.ACVBasedOn;
					acvItemInfo.ACVCondition = acvItem.ACVCondition;
					acvItemInfo.EffectiveAge = acvItem.EffectiveAge;
					acvItemInfo.EffectiveAgeEdited = acvItem.EffectiveAgeEdited;
					acvItemInfo.Percentage = acvItem.Percentage;
					acvItemInfo.YearBuilt = acvItem.YearBuilt;
				}
				depreciateMaterialsOnly = _rbDepreciateMaterialsOnly.Checked;
				depreciateOverheadAndProfit = _rbDepreciateOverheadAndProfit.Checked;
			}
			return dr;
		}
		
		private void UpdateRadioButtons(DepreciationType depreciationType)
		{
			//Only update the appropriate radio buttons otherwise we won't toggle one way or the other... 
			//This is because we can't allow the radio buttons to auto check, because all radio buttons in the
			//modal dialog are grouped together
			switch(depreciationType)
			{
				case DepreciationType.MaterialsOnly:
					_rbDepreciateMaterialsOnly.Checked = !_rbDepreciateMaterialsOnly.Checked;
					if (_rbDepreciateMaterialsOnly.Checked)
						_rbDepreciateOverheadAndProfit.Checked = false;
					break;
				case DepreciationType.OverheadAndProfit:
					_rbDepreciateOverheadAndProfit.Checked = !_rbDepreciateOverheadAndProfit.Checked;
					if (_rbDepreciateOverheadAndProfit.Checked)
						_rbDepreciateMaterialsOnly.Checked = false;
					break;
			}
		}

		private void _btnCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void _btnOK_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void _rbDepreciateMaterialsOnly_Click(object sender, System.EventArgs e)
		{
			if (UpdatingRadioButtons)
				return;

			UpdatingRadioButtons = true;
			UpdateRadioButtons(DepreciationType.MaterialsOnly);
			UpdatingRadioButtons = false;
		}

		private void _rbDepreciateOverheadAndProfit_Click(object sender, System.EventArgs e)
		{
			if (UpdatingRadioButtons)
				return;

			UpdatingRadioButtons = true;
			UpdateRadioButtons(DepreciationType.OverheadAndProfit);
			UpdatingRadioButtons = false;
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ACVModule));
            this._btnOK = new System.Windows.Forms.Button();
            this._btnCancel = new System.Windows.Forms.Button();
            this._rbDepreciateMaterialsOnly = new System.Windows.Forms.RadioButton();
            this._rbDepreciateOverheadAndProfit = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // _btnOK
            // 
            this._btnOK.AutoSize = true;
            this._btnOK.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnOK.Location = new System.Drawing.Point(8, 72);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(76, 22);
            this._btnOK.TabIndex = 2;
            this._btnOK.Text = "Submit ACV";
            this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
            // 
            // _btnCancel
            // 
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnCancel.Location = new System.Drawing.Point(96, 72);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 3;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
            // 
            // _rbDepreciateMaterialsOnly
            // 
            this._rbDepreciateMaterialsOnly.Location = new System.Drawing.Point(8, 8);
            this._rbDepreciateMaterialsOnly.Name = "_rbDepreciateMaterialsOnly";
            this._rbDepreciateMaterialsOnly.Size = new System.Drawing.Size(232, 24);
            this._rbDepreciateMaterialsOnly.TabIndex = 0;
            this._rbDepreciateMaterialsOnly.TabStop = true;
            this._rbDepreciateMaterialsOnly.Text = "Depreciate Materials Only";
            this._rbDepreciateMaterialsOnly.UseVisualStyleBackColor = true;
            this._rbDepreciateMaterialsOnly.Click += new System.EventHandler(this._rbDepreciateMaterialsOnly_Click);
            // 
            // _rbDepreciateOverheadAndProfit
            // 
            this._rbDepreciateOverheadAndProfit.Location = new System.Drawing.Point(8, 32);
            this._rbDepreciateOverheadAndProfit.Name = "_rbDepreciateOverheadAndProfit";
            this._rbDepreciateOverheadAndProfit.Size = new System.Drawing.Size(232, 24);
            this._rbDepreciateOverheadAndProfit.TabIndex = 1;
            this._rbDepreciateOverheadAndProfit.TabStop = true;
            this._rbDepreciateOverheadAndProfit.Text = "Depreciate Overhead and Profit";
            this._rbDepreciateOverheadAndProfit.UseVisualStyleBackColor = true;
            this._rbDepreciateOverheadAndProfit.Click += new System.EventHandler(this._rbDepreciateOverheadAndProfit_Click);
            // 
            // ACVModule
            // 
            this.AcceptButton = this._btnOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.AutoScroll = true;
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(250, 104);
            this.Controls.Add(this._rbDepreciateOverheadAndProfit);
            this.Controls.Add(this._rbDepreciateMaterialsOnly);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._btnOK);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ACVModule";
            this.Text = "ACV Module";
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
	}
}
