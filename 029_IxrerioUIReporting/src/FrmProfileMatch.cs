/*
 * Shows a small dialog where the user picks a source and a target profile, then copies the profile
 * setting of a report definition from the source to the target. The caller must call the empty
 * constructor, then Initialize, before showing the form. Initialize fills both combo boxes from
 * the same profile list and keeps the definition. The OK handler checks the choices, asks for
 * confirmation, writes to that definition and closes with an OK result.
 */
#region Using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Core.MP;
using Core.Rpt.Data;
using Core.Sys.ScaledXML;
using Core.UI;
using Ixrerio.Data.Res;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.UI.Low;
using Ixrerio.UI;
using Core.UI;

#endregion

namespace Ixrerio.UI.Reporting
{
    /// <summary>
    /// Form for changing the profile setting on a definition
    /// </summary>
    public class FrmProfileMatch : Xm8Form
    {
        #region Controls

        private ComboBox srcComboBox;
        private ComboBox trgComboBox;
        private Label srcLabel;
        private Label trgLabel;
        private Button okButton;
        private Button cancelButton;
        private System.ComponentModel.Container components;

        #endregion  // Controls Declaration

        #region Propertys

        /// <summary>
        /// Stays null until Initialize runs, and okButton_Click dereferences it, so the form must
        /// not be confirmed before Initialize.
        /// </summary>
        private ReportDocExt _definitionDocExt;

        #endregion // Propertys Declaration

        #region Constructors

        /// <summary>
        /// We have a function "Init" to replace the usual constructor because we
        /// must have an instance of this form created before calling commands
        /// like "ShowDialog" etc. So this intialization method is needed for member
        /// initializing after the default form constructor is called.
        /// </summary>
        public FrmProfileMatch()
        {
            InitializeComponent();
            ReplaceLanguage();
        }

        /// <summary>
        /// This function should be called immediately after the empty constructor
        /// <see cref="FrmProfileMatch"/> is called.
        /// </summary>
        /// <param name="xm8State">Xm8State object</param>
        /// <param name="definitionDocExt">Report definition to modify</param>
        public void Initialize(IXm8State xm8State, ReportDocExt definitionDocExt)
        {
            // Setup the form
            base.Initialize(xm8State);

            // Setup the profile combo boxes
            List<KeyValuePair<string, string>> source = FrmMain.GetProfiles(xm8State, false);
            // The target box gets its own copy of the list because WinForms shares one position
            // across controls bound to the same list object, so picking a source would also move
            // the target.
            srcComboBox.DataSource = source;
            trgComboBox.DataSource = new List<KeyValuePair<string, string>>(source);

            // Save interface parameters
            _definitionDocExt = definitionDocExt;           
        }
        #endregion // Constructors

        #region Methods

        /// <summary> 
        /// Clean up any resources being used.
        /// <param name="disposing">True to dispose</param>
        /// </summary> 
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        #endregion  // Methods

        #region Initialize

        /// <summary>
        /// Both combo boxes show each pair's Value and use its Key as the value, and the OK handler
        /// passes those Keys to the copy.
        /// </summary>
        private void InitializeComponent()
        {
            this.srcComboBox = new System.Windows.Forms.ComboBox();
            this.trgComboBox = new System.Windows.Forms.ComboBox();
            this.srcLabel = new System.Windows.Forms.Label();
            this.trgLabel = new System.Windows.Forms.Label();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // srcComboBox
            // 
            this.srcComboBox.DisplayMember = "Value";
            this.srcComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.srcComboBox.DropDownWidth = 200;
            this.srcComboBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.srcComboBox.Location = new System.Drawing.Point(104, 16);
            this.srcComboBox.MaxDropDownItems = 30;
            this.srcComboBox.Name = "srcComboBox";
            this.srcComboBox.Size = new System.Drawing.Size(184, 21);
            this.srcComboBox.TabIndex = 2;
            this.srcComboBox.ValueMember = "Key";
            // 
            // trgComboBox
            // 
            this.trgComboBox.DisplayMember = "Value";
            this.trgComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.trgComboBox.DropDownWidth = 200;
            this.trgComboBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.trgComboBox.Location = new System.Drawing.Point(104, 48);
            this.trgComboBox.MaxDropDownItems = 30;
            this.trgComboBox.Name = "trgComboBox";
            this.trgComboBox.Size = new System.Drawing.Size(184, 21);
            this.trgComboBox.TabIndex = 3;
            this.trgComboBox.ValueMember = "Key";
            this.trgComboBox.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // srcLabel
            // 
            this.srcLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.srcLabel.Location = new System.Drawing.Point(8, 20);
            this.srcLabel.Name = "srcLabel";
            this.srcLabel.Size = new System.Drawing.Size(80, 16);
            this.srcLabel.TabIndex = 4;
            this.srcLabel.Text = "Source Profile:";
            // 
            // trgLabel
            // 
            this.trgLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.trgLabel.Location = new System.Drawing.Point(8, 50);
            this.trgLabel.Name = "trgLabel";
            this.trgLabel.Size = new System.Drawing.Size(80, 16);
            this.trgLabel.TabIndex = 5;
            this.trgLabel.Text = "Target Profile:";
            // 
            // okButton
            // 
            this.okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.okButton.Location = new System.Drawing.Point(128, 96);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 6;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cancelButton.Location = new System.Drawing.Point(208, 96);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 7;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // FrmProfileMatch
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(320, 134);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.trgLabel);
            this.Controls.Add(this.srcLabel);
            this.Controls.Add(this.trgComboBox);
            this.Controls.Add(this.srcComboBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FrmProfileMatch";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Setting Profiles to Match on Definition";
            this.Load += new System.EventHandler(this.FrmProfileMatch_Load);
            this.ResumeLayout(false);

        }
        #endregion  // Initialize

        #region Events

        private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }

        private void okButton_Click(object sender, System.EventArgs e)
        {
            // Compares the displayed Values, not the Keys: if both boxes show "Default", the user
            // gets a hint and the dialog stays open for another choice.
            if (srcComboBox.Text.Length == 0 ||
                trgComboBox.Text.Length == 0 ||
                srcComboBox.Text == trgComboBox.Text)
            {
                MessageBoxOld.Info(this, RS.REP_UI_SELECT_SOURCE_AND_TARGET_PROFILE);
                return;
            }

            // Button2 makes No the default answer, and answering No returns with the form still
            // open and nothing changed.
            if (MessageBoxOld.YesNoQuestion(
                this,
                RS.REP_UI_CHANGE_DEF_SETTINGS,
                MessageBoxDefaultButton.Button2) == DialogResult.No)
            {
                return;
            }

            // The cast holds because every item bound in Initialize is a KeyValuePair of two
            // strings.
            KeyValuePair<string,string> srcProfile = (KeyValuePair<string, string>)srcComboBox.SelectedItem;
            KeyValuePair<string,string> trgProfile = (KeyValuePair<string, string>)trgComboBox.SelectedItem;
            
            // Doc is cast to Document only to reach its head element, which is where the setting
            // is copied.
            _definitionDocExt.Doc.CopyProfileSetting(((Document)_definitionDocExt.Doc).HeadElement, srcProfile.Key, trgProfile.Key);
            MessageBoxOld.Info(this, RS.REP_UI_PROFILE_SETTING_CHANGED);
            // Setting OK lets the code that called ShowDialog tell that the definition was
            // changed.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void cancelButton_Click(object sender, System.EventArgs e)
        {
            // Closes without setting a result, so the definition stays untouched.
            Close();
        }

        private void FrmProfileMatch_Load(object sender, System.EventArgs e)
        {
        }
        #endregion  // Events
    }
}
