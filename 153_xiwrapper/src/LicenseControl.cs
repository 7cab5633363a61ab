/*
 * Shows an agreement as a wizard page. The RTF is loaded from embedded resources and chosen by the
 * current UI culture. Whether the Next step is allowed is reported through EnableNext, once by
 * Initialize and again on every change of the accept button. Initialize must run after
 * construction. EnableNext is raised without a null check, so a handler must be attached before
 * Initialize.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Forms;
using Core.Data;
using XiWrapper.Res;

namespace xiwrapper {
    internal delegate void EnableNextHandler(bool enable);

    internal class LicenseControl : UserControl {

        private IContainer components;
        private RadioButton _rbAccept;
        private RadioButton _rbNotAccept;
        private RichTextBox _rtbxLicense;

        internal event EnableNextHandler EnableNext;

        internal LicenseControl() {
            InitializeComponent();
        }

        internal void Initialize() {
            // initialize control colors
            InstallWrapper.SetControlColors(this);

            // adjust the control a little if this is the adex wrapper
            if (Program.Product == BuildProductEnum.AdEx) {
                // For AdEx the text box moves down 50 pixels and shrinks 50 in height and 250 in
                // width, leaving room beside and above it.
                _rtbxLicense.Top += 50;
                _rtbxLicense.Height -= 50;
                _rtbxLicense.Width -= 250;
            }

            // initialize language
            InitLanguage();

            // load the license
            LoadAgreement();

            // check to see if the license has been accepted
            EnableNext(_rbAccept.Checked);
        }

        private void InitLanguage() {
            _rbAccept.Text = RC.GetStr("LICENSE_ACCEPT");
            _rbNotAccept.Text = RC.GetStr("LICENSE_NOT_ACCEPT");
        }

        private void LoadAgreement() {
            string resourceName = "xiwrapper.license.rtf";
            // Only these exact culture names switch the file. Any other culture, including other
            // Spanish or French regions, keeps the default resource.
            switch (CultureInfo.CurrentUICulture.Name) {
                case "es-MX":
                case "es-ES":
                    resourceName = "xiwrapper.license-spanish.rtf";
                    break;
                case "fr-CA":
                case "fr-FR":
                    resourceName = "xiwrapper.license-french.rtf";
                    break;
                case "nl-NL":
                    resourceName = "xiwrapper.license-dutch.rtf";
                    break;
            }

            // Resource names are case-sensitive and must match the embedded file names exactly.
            Stream stream = GetType().Assembly.GetManifestResourceStream(resourceName);
            _rtbxLicense.LoadFile(stream, RichTextBoxStreamType.RichText);
        }

        private void _rbAccept_CheckedChanged(object sender, EventArgs e) {
            // The not-accept button needs no handler: both buttons share a container, so choosing
            // it unchecks accept and fires this event.
            EnableNext(_rbAccept.Checked);
        }

        private void _rtbxLicense_LinkClicked(object sender, LinkClickedEventArgs e) {
            // Hands the link text to the shell, which opens it with the associated program.
            Process.Start(e.LinkText); 
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            _rbAccept = new RadioButton();
            _rbNotAccept = new RadioButton();
            _rtbxLicense = new RichTextBox();
            SuspendLayout();
            // 
            // _rbAccept
            // 
            _rbAccept.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            _rbAccept.AutoSize = true;
            _rbAccept.Location = new Point(3, 267);
            _rbAccept.Name = "_rbAccept";
            _rbAccept.Size = new Size(64, 17);
            _rbAccept.TabIndex = 1;
            _rbAccept.TabStop = true;
            _rbAccept.Text = "I accept";
            _rbAccept.UseVisualStyleBackColor = true;
            _rbAccept.CheckedChanged += new EventHandler(_rbAccept_CheckedChanged);
            // 
            // _rbNotAccept
            // 
            _rbNotAccept.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            _rbNotAccept.AutoSize = true;
            _rbNotAccept.Location = new Point(3, 290);
            _rbNotAccept.Name = "_rbNotAccept";
            _rbNotAccept.Size = new Size(97, 17);
            _rbNotAccept.TabIndex = 2;
            _rbNotAccept.TabStop = true;
            _rbNotAccept.Text = "I do not accept";
            _rbNotAccept.UseVisualStyleBackColor = true;
            // 
            // _rtbxLicense
            // 
            _rtbxLicense.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _rtbxLicense.BackColor = Color.White;
            _rtbxLicense.Location = new Point(3, 3);
            _rtbxLicense.Name = "_rtbxLicense";
            _rtbxLicense.ReadOnly = true;
            _rtbxLicense.ScrollBars = RichTextBoxScrollBars.Vertical;
            _rtbxLicense.Size = new Size(651, 258);
            _rtbxLicense.TabIndex = 0;
            _rtbxLicense.Text = "";
            _rtbxLicense.LinkClicked += new LinkClickedEventHandler(_rtbxLicense_LinkClicked);
            // 
            // LicenseControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Transparent;
            Controls.Add(_rtbxLicense);
            Controls.Add(_rbNotAccept);
            Controls.Add(_rbAccept);
            Name = "LicenseControl";
            Size = new Size(657, 313);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
