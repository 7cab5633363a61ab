/*
 * A fixed tool-window dialog that gathers a resource ID, its English text, optional French,
 * Spanish, United Kingdom and Dutch translations, and a "no translation" flag. The caller creates
 * it, calls Initialize to prefill the ID, shows it, and on an OK result reads the values through
 * read-only properties that return the live text of each box. OK starts disabled and is enabled
 * only while the English box holds text. Both buttons set DialogResult and then close the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Core.UI;

using Ixrerio.UI.Global;

namespace Ixrerio.UI.Reporting
{
	/// <summary>
	/// Dialog for adding a resource string and its translations.
	/// </summary>
	public class FrmResAdd : CoreForm
	{
		
		#region form window designer generated code

        /// <summary>
        /// componentes
        /// </summary>
		private System.ComponentModel.IContainer components;

        /// <summary>
        /// _btnOK
        /// </summary>
        private System.Windows.Forms.Button _btnOK;
        /// <summary>
        /// _txtResID
        /// </summary>
        private System.Windows.Forms.TextBox _txtResID;
        /// <summary>
        /// _txtEnglishValue
        /// </summary>
        private System.Windows.Forms.TextBox _txtEnglishValue;
        /// <summary>
        /// _txtFrenchValue
        /// </summary>
        private System.Windows.Forms.TextBox _txtFrenchValue;
        /// <summary>
        /// _txtSpanishValue
        /// </summary>
        private System.Windows.Forms.TextBox _txtSpanishValue;
        /// <summary>
        /// _btnCancel
        /// </summary>
        private System.Windows.Forms.Button _btnCancel;

        /// <summary>
        /// _lblResID
        /// </summary>
        private System.Windows.Forms.Label _lblResID;
        /// <summary>
        /// _lblEnglishValue
        /// </summary>
        private System.Windows.Forms.Label _lblEnglishValue;
        /// <summary>
        /// _lblFrench
        /// </summary>
        private System.Windows.Forms.Label _lblFrench;
        /// <summary>
        /// _lblSpanish
        /// </summary>
        private System.Windows.Forms.Label _lblSpanish;
        /// <summary>
        /// _lblNote
        /// </summary>
        private System.Windows.Forms.Label _lblNote;
        /// <summary>
        /// _cbNoTrans
        /// </summary>
        private System.Windows.Forms.CheckBox _cbNoTrans;
        /// <summary>
        /// label2
        /// </summary>
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// _tbUK
        /// </summary>
        private System.Windows.Forms.TextBox _tbUK;
        /// <summary>
        /// _lblUK
        /// </summary>
        private System.Windows.Forms.Label _lblUK;
        /// <summary>
        /// _tbDutch
        /// </summary>
        private System.Windows.Forms.TextBox _tbDutch;
        /// <summary>
        /// _lblDutch
        /// </summary>
        private System.Windows.Forms.Label _lblDutch;

		/// <summary>
		/// Constructor.
		/// </summary>
		public FrmResAdd()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

        /// <summary>
        /// Initialize
        /// </summary>
        /// <param name="resID"></param>
		public void Initialize(string resID)
		{
			// Only fills the ID box; OK stays disabled until English text is entered, so call this
			// before showing the dialog.
			_txtResID.Text = resID;
		}

		private void _btnCancel_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult before Close makes a modal ShowDialog return Cancel, telling
			// the caller to ignore the property values.
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void _btnOK_Click(object sender, System.EventArgs e)
		{
			// An OK result tells the caller to read ResID, English and the translation properties
			// next.
			DialogResult = DialogResult.OK;
			Close();
		}

        /// <summary>
        /// ResID
        /// </summary>
		public string ResID
		{
			// Returns the box's current text, which the user may have changed from the Initialize
			// value or left empty.
			get { return _txtResID.Text; }
		}

        /// <summary>
        /// English
        /// </summary>
		public string English
		{
			get { return _txtEnglishValue.Text; }
		}
		
		/// <summary>
        /// Spanish
		/// </summary>
		public string Spanish
		{
			// Returns an empty string when left blank; the on-form note asks users to leave
			// missing translations blank.
			get { return _txtSpanishValue.Text; }
		}

        /// <summary>
        /// French
        /// </summary>
		public string French
		{
			get { return _txtFrenchValue.Text; }
		}

        /// <summary>
        /// UK
        /// </summary>
        public string UK
        {
            get { return _tbUK.Text; }
        }

        /// <summary>
        /// Dutch
        /// </summary>
        public string Dutch
        {
            get { return _tbDutch.Text; }
        }

        /// <summary>
        /// NoTranslation
        /// </summary>
		public bool NoTranslation
		{
			// Only reports the checkbox; checking it does not clear or disable any translation
			// box.
			get { return _cbNoTrans.Checked; }
		}

		private void _txtEnglishValue_TextChanged(object sender, System.EventArgs e)
		{
			// Typing "Save" gives length 4 and enables OK; deleting back to "" disables it, so OK
			// is clickable only with non-empty English text.
			_btnOK.Enabled = _txtEnglishValue.Text.Length != 0;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// InitializeComponent never assigns components, so it stays null and this check
				// skips disposing it.
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion

        /// <summary>
        /// InitializeComponent
        /// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmResAdd));
            this._btnOK = new System.Windows.Forms.Button();
            this._txtResID = new System.Windows.Forms.TextBox();
            this._txtEnglishValue = new System.Windows.Forms.TextBox();
            this._txtFrenchValue = new System.Windows.Forms.TextBox();
            this._txtSpanishValue = new System.Windows.Forms.TextBox();
            this._btnCancel = new System.Windows.Forms.Button();
            this._lblResID = new System.Windows.Forms.Label();
            this._lblEnglishValue = new System.Windows.Forms.Label();
            this._lblFrench = new System.Windows.Forms.Label();
            this._lblSpanish = new System.Windows.Forms.Label();
            this._lblNote = new System.Windows.Forms.Label();
            this._cbNoTrans = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this._tbUK = new System.Windows.Forms.TextBox();
            this._lblUK = new System.Windows.Forms.Label();
            this._tbDutch = new System.Windows.Forms.TextBox();
            this._lblDutch = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnOK.Enabled = false;
            this._btnOK.Location = new System.Drawing.Point(955, 111);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(75, 23);
            this._btnOK.TabIndex = 16;
            this._btnOK.Text = "OK";
            this._btnOK.UseVisualStyleBackColor = true;
            this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
            // 
            // _txtResID
            // 
            this._txtResID.Location = new System.Drawing.Point(12, 26);
            this._txtResID.Name = "_txtResID";
            this._txtResID.Size = new System.Drawing.Size(100, 20);
            this._txtResID.TabIndex = 1;
            // 
            // _txtEnglishValue
            // 
            this._txtEnglishValue.Location = new System.Drawing.Point(121, 26);
            this._txtEnglishValue.Name = "_txtEnglishValue";
            this._txtEnglishValue.Size = new System.Drawing.Size(192, 20);
            this._txtEnglishValue.TabIndex = 3;
            this._txtEnglishValue.TextChanged += new System.EventHandler(this._txtEnglishValue_TextChanged);
            // 
            // _txtFrenchValue
            // 
            this._txtFrenchValue.Location = new System.Drawing.Point(321, 26);
            this._txtFrenchValue.Name = "_txtFrenchValue";
            this._txtFrenchValue.Size = new System.Drawing.Size(192, 20);
            this._txtFrenchValue.TabIndex = 5;
            // 
            // _txtSpanishValue
            // 
            this._txtSpanishValue.Location = new System.Drawing.Point(521, 26);
            this._txtSpanishValue.Name = "_txtSpanishValue";
            this._txtSpanishValue.Size = new System.Drawing.Size(192, 20);
            this._txtSpanishValue.TabIndex = 7;
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.Location = new System.Drawing.Point(1034, 111);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 17;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
            // 
            // _lblResID
            // 
            this._lblResID.AutoSize = true;
            this._lblResID.Location = new System.Drawing.Point(12, 9);
            this._lblResID.Name = "_lblResID";
            this._lblResID.Size = new System.Drawing.Size(40, 13);
            this._lblResID.TabIndex = 0;
            this._lblResID.Text = "Res ID";
            // 
            // _lblEnglishValue
            // 
            this._lblEnglishValue.AutoSize = true;
            this._lblEnglishValue.Location = new System.Drawing.Point(118, 9);
            this._lblEnglishValue.Name = "_lblEnglishValue";
            this._lblEnglishValue.Size = new System.Drawing.Size(41, 13);
            this._lblEnglishValue.TabIndex = 2;
            this._lblEnglishValue.Text = "English";
            // 
            // _lblFrench
            // 
            this._lblFrench.AutoSize = true;
            this._lblFrench.Location = new System.Drawing.Point(318, 9);
            this._lblFrench.Name = "_lblFrench";
            this._lblFrench.Size = new System.Drawing.Size(40, 13);
            this._lblFrench.TabIndex = 4;
            this._lblFrench.Text = "French";
            // 
            // _lblSpanish
            // 
            this._lblSpanish.AutoSize = true;
            this._lblSpanish.Location = new System.Drawing.Point(518, 9);
            this._lblSpanish.Name = "_lblSpanish";
            this._lblSpanish.Size = new System.Drawing.Size(45, 13);
            this._lblSpanish.TabIndex = 6;
            this._lblSpanish.Text = "Spanish";
            // 
            // _lblNote
            // 
            this._lblNote.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._lblNote.AutoSize = true;
            this._lblNote.ForeColor = System.Drawing.Color.Red;
            this._lblNote.Location = new System.Drawing.Point(12, 87);
            this._lblNote.Name = "_lblNote";
            this._lblNote.Size = new System.Drawing.Size(806, 13);
            this._lblNote.TabIndex = 14;
            this._lblNote.Text = "Important!  If you don\'t have a translation for one of the non-English languages" +
                ", leave it blank!  This will make it easier to generate a list of strings to sen" +
                "d to the translators.";
            // 
            // _cbNoTrans
            // 
            this._cbNoTrans.AutoSize = true;
            this._cbNoTrans.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbNoTrans.Location = new System.Drawing.Point(12, 52);
            this._cbNoTrans.Name = "_cbNoTrans";
            this._cbNoTrans.Size = new System.Drawing.Size(101, 18);
            this._cbNoTrans.TabIndex = 12;
            this._cbNoTrans.Text = "No Translation";
            this._cbNoTrans.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label2.Location = new System.Drawing.Point(104, 54);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(1005, 29);
            this.label2.TabIndex = 13;
            this.label2.Text = resources.GetString("label2.Text");
            // 
            // _tbUK
            // 
            this._tbUK.Location = new System.Drawing.Point(719, 26);
            this._tbUK.Name = "_tbUK";
            this._tbUK.Size = new System.Drawing.Size(192, 20);
            this._tbUK.TabIndex = 9;
            // 
            // _lblUK
            // 
            this._lblUK.AutoSize = true;
            this._lblUK.Location = new System.Drawing.Point(716, 9);
            this._lblUK.Name = "_lblUK";
            this._lblUK.Size = new System.Drawing.Size(82, 13);
            this._lblUK.TabIndex = 8;
            this._lblUK.Text = "United Kingdom";
            // 
            // _tbDutch
            // 
            this._tbDutch.Location = new System.Drawing.Point(917, 26);
            this._tbDutch.Name = "_tbDutch";
            this._tbDutch.Size = new System.Drawing.Size(192, 20);
            this._tbDutch.TabIndex = 11;
            // 
            // _lblDutch
            // 
            this._lblDutch.AutoSize = true;
            this._lblDutch.Location = new System.Drawing.Point(914, 9);
            this._lblDutch.Name = "_lblDutch";
            this._lblDutch.Size = new System.Drawing.Size(36, 13);
            this._lblDutch.TabIndex = 10;
            this._lblDutch.Text = "Dutch";
            // 
            // FrmResAdd
            // 
            this.AcceptButton = this._btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(1123, 146);
            this.Controls.Add(this._lblDutch);
            this.Controls.Add(this._tbDutch);
            this.Controls.Add(this._lblUK);
            this.Controls.Add(this._tbUK);
            this.Controls.Add(this.label2);
            this.Controls.Add(this._cbNoTrans);
            this.Controls.Add(this._lblNote);
            this.Controls.Add(this._lblSpanish);
            this.Controls.Add(this._lblFrench);
            this.Controls.Add(this._lblEnglishValue);
            this.Controls.Add(this._lblResID);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._txtSpanishValue);
            this.Controls.Add(this._txtFrenchValue);
            this.Controls.Add(this._txtEnglishValue);
            this.Controls.Add(this._txtResID);
            this.Controls.Add(this._btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FrmResAdd";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
