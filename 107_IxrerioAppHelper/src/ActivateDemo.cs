/*
 * Modal Windows Forms dialog that tells a demo user how to activate and shows the formatted
 * product key read from the core tables. The caller constructs it, calls Initialize to fill the
 * placeholder labels, and then reads DialogResult: OK from Connect Now, or Cancel from the Cancel
 * button.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Core.Data;
using Core.UI;
using Core.Interface.ITables;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.Res;

namespace Ixrerio.App.Helper
{
    public class ActivateDemo : FormBase
    {
        private IContainer components;
        private GroupBox _infoGB;
        private Button _cancelBtn;
        private Label _info2;
        private Label _info1;
        private Button _connectBtn;
        private Label _productKey;
        private Label _productKeyLbl;

        public ActivateDemo()
        {
            InitializeComponent();
            ReplaceLanguage();
        }

        public void Initialize(IXm8State xm8State)
        {
            _info1.Text = RS.DEMO_ACTIVATE_INFO1(ApplicationData.GetApplicationForDisplay());
            // The second message embeds the connect button's caption, so its text matches whatever
            // the button shows once the form is built.
            _info2.Text = RS.DEMO_ACTIVATE_INFO2(ApplicationData.SalesPhoneNumber, _connectBtn.Text);
            _productKey.Text = IniFileRecord.FormatCDKey(IniFileRecord.GetCDKey(xm8State.CoreTables));
        }

        private void _connectBtn_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            _infoGB = new GroupBox();
            _productKey = new Label();
            _productKeyLbl = new Label();
            _info2 = new Label();
            _info1 = new Label();
            _connectBtn = new Button();
            _cancelBtn = new Button();
            _infoGB.SuspendLayout();
            SuspendLayout();
            _infoGB.Controls.Add(_productKey);
            _infoGB.Controls.Add(_productKeyLbl);
            _infoGB.Controls.Add(_info2);
            _infoGB.Controls.Add(_info1);
            _infoGB.Location = new System.Drawing.Point(12, 12);
            _infoGB.Name = "_infoGB";
            _infoGB.Size = new System.Drawing.Size(441, 146);
            _infoGB.TabIndex = 0;
            _infoGB.TabStop = false;
            _infoGB.Text = "Information";
            _productKey.AutoSize = true;
            _productKey.Location = new System.Drawing.Point(156, 112);
            _productKey.Name = "_productKey";
            _productKey.Size = new System.Drawing.Size(37, 13);
            _productKey.TabIndex = 3;
            _productKey.Text = "_____";
            _productKeyLbl.AutoSize = true;
            _productKeyLbl.Location = new System.Drawing.Point(18, 112);
            _productKeyLbl.Name = "_productKeyLbl";
            _productKeyLbl.Size = new System.Drawing.Size(68, 13);
            _productKeyLbl.TabIndex = 2;
            _productKeyLbl.Text = "Product Key Code:";
            _info2.Location = new System.Drawing.Point(16, 59);
            _info2.Name = "_info2";
            _info2.Size = new System.Drawing.Size(419, 45);
            _info2.TabIndex = 1;
            _info2.Text = "_____";
            _info1.AutoSize = true;
            _info1.Location = new System.Drawing.Point(16, 28);
            _info1.Name = "_info1";
            _info1.Size = new System.Drawing.Size(37, 13);
            _info1.TabIndex = 0;
            _info1.Text = "_____";
            _connectBtn.AutoSize = true;
            _connectBtn.Location = new System.Drawing.Point(223, 164);
            _connectBtn.Name = "_connectBtn";
            _connectBtn.Size = new System.Drawing.Size(107, 23);
            _connectBtn.TabIndex = 1;
            _connectBtn.Text = "Connect Now";
            _connectBtn.UseVisualStyleBackColor = true;
            _connectBtn.Click += _connectBtn_Click;
            _cancelBtn.DialogResult = DialogResult.Cancel;
            _cancelBtn.Location = new System.Drawing.Point(378, 164);
            _cancelBtn.Name = "_cancelBtn";
            _cancelBtn.Size = new System.Drawing.Size(75, 23);
            _cancelBtn.TabIndex = 2;
            _cancelBtn.Text = "Cancel";
            _cancelBtn.UseVisualStyleBackColor = true;
            AcceptButton = _connectBtn;
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = _cancelBtn;
            ClientSize = new System.Drawing.Size(471, 193);
            Controls.Add(_cancelBtn);
            Controls.Add(_connectBtn);
            Controls.Add(_infoGB);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ActivateDemo";
            Text = "Activate";
            _infoGB.ResumeLayout(false);
            _infoGB.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
