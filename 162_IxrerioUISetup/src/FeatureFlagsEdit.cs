/*
 * A dialog for ticking feature flags in a sorted checked list, with each flag's long description
 * shown beside it. Initialize fills the list from Features.FeatureFlags, so CheckedFeatures can
 * only report or check items after that call. The CheckedFeatures property converts between the
 * list's check marks and a FeaturesDoc in both directions. OK and Cancel close the dialog with the
 * matching DialogResult.
 */
namespace Ixrerio.UI.Setup
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    using System.Drawing;
    using System.Windows.Forms;

    using Core.Data;
        using Ixrerio.Interface.ITables;
    using Ixrerio.UI.Low;

	/// <summary>
	/// Summary description for FeatureFlagsEdit
	/// </summary>
	public class FeatureFlagsEdit : Xm8Form
	{
		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button _buttonCancel;
        private System.Windows.Forms.Button _buttonOK;
        private System.Windows.Forms.CheckedListBox _checkedListBoxFeatures;
        private System.Windows.Forms.TextBox _textBoxDesc;

		public FeatureFlagsEdit()
		{
			InitializeComponent();
            ReplaceLanguage();

		}

        public override void Initialize(IXm8State xm8State)
        {
            base.Initialize(xm8State);
            // The list is filled here, after base initialization. Until then Items is empty and
            // the CheckedFeatures setter has nothing to check.
            LoadFeatures();
        }

        /// <summary>
        /// Reading builds a new FeaturesDoc from the checked items. Writing checks exactly the
        /// items whose Feature is in the given document and unchecks the rest. Features in the
        /// document that have no list item are ignored.
        /// </summary>
        public FeaturesDoc CheckedFeatures
        {
            get
            {
                List<Core.Data.Enums.Feature> checkedFeatures =
                    new List<Core.Data.Enums.Feature>(_checkedListBoxFeatures.CheckedItems.Count);
                foreach (FeatureFlag f in _checkedListBoxFeatures.CheckedItems)
                {
                    checkedFeatures.Add(f.Feature);
                }

                FeaturesDoc doc = new FeaturesDoc();
                doc.SetAllFeatures(checkedFeatures.ToArray());
                return doc;
            }
            set
            {
                // The value must not be null. Copying its features into a List lets each item be
                // tested with Contains.
                List<Core.Data.Enums.Feature> features = new List<Core.Data.Enums.Feature>(value.GetAllFeatures());
                // The loop goes by index because SetItemChecked takes an index. Because the list
                // is Sorted, indices follow display order, not the order of Features.FeatureFlags.
                for (int i = 0; i < _checkedListBoxFeatures.Items.Count; i++)
                {
                    FeatureFlag flag = _checkedListBoxFeatures.Items[i] as FeatureFlag;
                    _checkedListBoxFeatures.SetItemChecked(i, features.Contains(flag.Feature));
                }
            }
        }

        private void LoadFeatures()
        {
            _checkedListBoxFeatures.BeginUpdate();
            _checkedListBoxFeatures.Items.Clear();

            foreach (FeatureFlag flag in Features.FeatureFlags)
            {
                _checkedListBoxFeatures.Items.Add(flag);
            }

            // Each FeatureFlag's ShortDesc is the text shown in the list. BeginUpdate and
            // EndUpdate hold off redrawing while all the items are added.
            _checkedListBoxFeatures.DisplayMember = "ShortDesc";
            _checkedListBoxFeatures.EndUpdate();
        }

        private void SelectedItemChanged()
        {
            // With no selection (index -1), the text box keeps whatever description it showed
            // before.
            if (_checkedListBoxFeatures.SelectedIndex >= 0)
            {
                string m = string.Empty;
                FeatureFlag flag = (FeatureFlag)_checkedListBoxFeatures.SelectedItem;
                
                m += Features.FeatureToLongDesc(flag.Feature);

                _textBoxDesc.Text = m;
            }
        }

        private void _checkedListBoxFeatures_SelectedIndexChanged(object sender, EventArgs e)
        {
            SelectedItemChanged();
        }

        private void _buttonOK_Click(object sender, EventArgs e)
        {
            // The OK button has no DialogResult set in the designer, so the result is set here
            // before closing.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void _buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
            // Child components are released only on an explicit Dispose, not on the finalizer
            // path.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this._buttonCancel = new System.Windows.Forms.Button();
            this._buttonOK = new System.Windows.Forms.Button();
            this._checkedListBoxFeatures = new System.Windows.Forms.CheckedListBox();
            this._textBoxDesc = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // _buttonCancel
            // 
            this._buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._buttonCancel.Location = new System.Drawing.Point(582, 517);
            this._buttonCancel.Name = "_buttonCancel";
            this._buttonCancel.Size = new System.Drawing.Size(75, 23);
            this._buttonCancel.TabIndex = 6;
            this._buttonCancel.Text = "Cancel";
            this._buttonCancel.UseVisualStyleBackColor = true;
            this._buttonCancel.Click += new System.EventHandler(this._buttonCancel_Click);
            // 
            // _buttonOK
            // 
            this._buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._buttonOK.Location = new System.Drawing.Point(501, 517);
            this._buttonOK.Name = "_buttonOK";
            this._buttonOK.Size = new System.Drawing.Size(75, 23);
            this._buttonOK.TabIndex = 5;
            this._buttonOK.Text = "OK";
            this._buttonOK.UseVisualStyleBackColor = true;
            this._buttonOK.Click += new System.EventHandler(this._buttonOK_Click);
            // 
            // _checkedListBoxFeatures
            // 
            this._checkedListBoxFeatures.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left))));
            this._checkedListBoxFeatures.FormattingEnabled = true;
            this._checkedListBoxFeatures.Location = new System.Drawing.Point(12, 12);
            this._checkedListBoxFeatures.Name = "_checkedListBoxFeatures";
            this._checkedListBoxFeatures.Size = new System.Drawing.Size(306, 499);
            this._checkedListBoxFeatures.Sorted = true;
            this._checkedListBoxFeatures.TabIndex = 0;
            this._checkedListBoxFeatures.SelectedIndexChanged += new System.EventHandler(this._checkedListBoxFeatures_SelectedIndexChanged);
            // 
            // _textBoxDesc
            // 
            this._textBoxDesc.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._textBoxDesc.Location = new System.Drawing.Point(324, 12);
            this._textBoxDesc.Multiline = true;
            this._textBoxDesc.Name = "_textBoxDesc";
            this._textBoxDesc.ReadOnly = true;
            this._textBoxDesc.Size = new System.Drawing.Size(333, 499);
            this._textBoxDesc.TabIndex = 1;
            // 
            // FeatureFlagsEdit
            // 
            this.AcceptButton = this._buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._buttonCancel;
            this.ClientSize = new System.Drawing.Size(669, 552);
            this.Controls.Add(this._textBoxDesc);
            this.Controls.Add(this._checkedListBoxFeatures);
            this.Controls.Add(this._buttonOK);
            this.Controls.Add(this._buttonCancel);
            this.MinimumSize = new System.Drawing.Size(580, 316);
            this.Name = "FeatureFlagsEdit";
            this.Text = "Edit Feature Flags";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
	}

}
