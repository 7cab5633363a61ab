namespace Core.UI.Extended
{
    partial class ManageProfiles
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManageProfiles));
            this._gridPanel = new System.Windows.Forms.Panel();
            this._infoPnl = new System.Windows.Forms.Panel();
            this._noVersionMovePnl = new System.Windows.Forms.Panel();
            this._noVersionLbl = new System.Windows.Forms.Label();
            this._noVersionMovePict = new System.Windows.Forms.PictureBox();
            this._movePnl = new System.Windows.Forms.Panel();
            this._moveLbl = new System.Windows.Forms.Label();
            this._movePict = new System.Windows.Forms.PictureBox();
            this._stayPnl = new System.Windows.Forms.Panel();
            this._stayPict = new System.Windows.Forms.PictureBox();
            this._stayLbl = new System.Windows.Forms.Label();
            this._okBtn = new System.Windows.Forms.Button();
            this._cancelBtn = new System.Windows.Forms.Button();
            this._imageList = new System.Windows.Forms.ImageList(this.components);
            this._labelMessage = new System.Windows.Forms.Label();
            this._infoPnl.SuspendLayout();
            this._noVersionMovePnl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._noVersionMovePict)).BeginInit();
            this._movePnl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._movePict)).BeginInit();
            this._stayPnl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._stayPict)).BeginInit();
            this.SuspendLayout();
            // 
            // _gridPanel
            // 
            this._gridPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._gridPanel.Location = new System.Drawing.Point(12, 51);
            this._gridPanel.Name = "_gridPanel";
            this._gridPanel.Size = new System.Drawing.Size(558, 125);
            this._gridPanel.TabIndex = 0;
            // 
            // _infoPnl
            // 
            this._infoPnl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._infoPnl.Controls.Add(this._noVersionMovePnl);
            this._infoPnl.Controls.Add(this._movePnl);
            this._infoPnl.Controls.Add(this._stayPnl);
            this._infoPnl.Location = new System.Drawing.Point(12, 182);
            this._infoPnl.Name = "_infoPnl";
            this._infoPnl.Size = new System.Drawing.Size(558, 93);
            this._infoPnl.TabIndex = 0;
            // 
            // _noVersionMovePnl
            // 
            this._noVersionMovePnl.Controls.Add(this._noVersionLbl);
            this._noVersionMovePnl.Controls.Add(this._noVersionMovePict);
            this._noVersionMovePnl.Dock = System.Windows.Forms.DockStyle.Top;
            this._noVersionMovePnl.Location = new System.Drawing.Point(0, 60);
            this._noVersionMovePnl.Name = "_noVersionMovePnl";
            this._noVersionMovePnl.Size = new System.Drawing.Size(558, 30);
            this._noVersionMovePnl.TabIndex = 2;
            // 
            // _noVersionLbl
            // 
            this._noVersionLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._noVersionLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._noVersionLbl.Location = new System.Drawing.Point(25, 0);
            this._noVersionLbl.Name = "_noVersionLbl";
            this._noVersionLbl.Size = new System.Drawing.Size(533, 30);
            this._noVersionLbl.TabIndex = 0;
            this._noVersionLbl.Text = "Profile will become available when the specified target version is installed.  No" +
                " version will be able to work in this profile until then.  Any existing data will" +
                " be migrated at that time.";
            // 
            // _noVersionMovePict
            // 
            this._noVersionMovePict.Image = ((System.Drawing.Image)(resources.GetObject("_noVersionMovePict.Image")));
            this._noVersionMovePict.Location = new System.Drawing.Point(3, 3);
            this._noVersionMovePict.Name = "_noVersionMovePict";
            this._noVersionMovePict.Size = new System.Drawing.Size(16, 16);
            this._noVersionMovePict.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this._noVersionMovePict.TabIndex = 4;
            this._noVersionMovePict.TabStop = false;
            // 
            // _movePnl
            // 
            this._movePnl.Controls.Add(this._moveLbl);
            this._movePnl.Controls.Add(this._movePict);
            this._movePnl.Dock = System.Windows.Forms.DockStyle.Top;
            this._movePnl.Location = new System.Drawing.Point(0, 30);
            this._movePnl.Name = "_movePnl";
            this._movePnl.Size = new System.Drawing.Size(558, 30);
            this._movePnl.TabIndex = 0;
            // 
            // _moveLbl
            // 
            this._moveLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._moveLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._moveLbl.Location = new System.Drawing.Point(25, 0);
            this._moveLbl.Name = "_moveLbl";
            this._moveLbl.Size = new System.Drawing.Size(533, 30);
            this._moveLbl.TabIndex = 0;
            this._moveLbl.Text = "Profile will be migrated to the specified target version.  Other versions will no" +
                " longer be able to work in this profile.";
            // 
            // _movePict
            // 
            this._movePict.Image = ((System.Drawing.Image)(resources.GetObject("_movePict.Image")));
            this._movePict.Location = new System.Drawing.Point(3, 3);
            this._movePict.Name = "_movePict";
            this._movePict.Size = new System.Drawing.Size(16, 16);
            this._movePict.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this._movePict.TabIndex = 5;
            this._movePict.TabStop = false;
            // 
            // _stayPnl
            // 
            this._stayPnl.Controls.Add(this._stayPict);
            this._stayPnl.Controls.Add(this._stayLbl);
            this._stayPnl.Dock = System.Windows.Forms.DockStyle.Top;
            this._stayPnl.Location = new System.Drawing.Point(0, 0);
            this._stayPnl.Name = "_stayPnl";
            this._stayPnl.Size = new System.Drawing.Size(558, 30);
            this._stayPnl.TabIndex = 1;
            // 
            // _stayPict
            // 
            this._stayPict.Image = ((System.Drawing.Image)(resources.GetObject("_stayPict.Image")));
            this._stayPict.Location = new System.Drawing.Point(3, 3);
            this._stayPict.Name = "_stayPict";
            this._stayPict.Size = new System.Drawing.Size(16, 16);
            this._stayPict.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this._stayPict.TabIndex = 3;
            this._stayPict.TabStop = false;
            // 
            // _stayLbl
            // 
            this._stayLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._stayLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._stayLbl.Location = new System.Drawing.Point(25, 0);
            this._stayLbl.Name = "_stayLbl";
            this._stayLbl.Size = new System.Drawing.Size(533, 30);
            this._stayLbl.TabIndex = 0;
            this._stayLbl.Text = "Profile will remain in the current version.";
            // 
            // _okBtn
            // 
            this._okBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._okBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._okBtn.Location = new System.Drawing.Point(414, 281);
            this._okBtn.Name = "_okBtn";
            this._okBtn.Size = new System.Drawing.Size(75, 23);
            this._okBtn.TabIndex = 1;
            this._okBtn.Text = "OK";
            this._okBtn.UseVisualStyleBackColor = true;
            this._okBtn.Click += new System.EventHandler(this._okBtn_Click);
            // 
            // _cancelBtn
            // 
            this._cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cancelBtn.Location = new System.Drawing.Point(495, 281);
            this._cancelBtn.Name = "_cancelBtn";
            this._cancelBtn.Size = new System.Drawing.Size(75, 23);
            this._cancelBtn.TabIndex = 2;
            this._cancelBtn.Text = "Cancel";
            this._cancelBtn.UseVisualStyleBackColor = true;
            // 
            // _imageList
            // 
            this._imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imageList.ImageStream")));
            this._imageList.TransparentColor = System.Drawing.Color.Transparent;
            this._imageList.Images.SetKeyName(0, "vers_na.ico");
            this._imageList.Images.SetKeyName(1, "vers_transfer.ico");
            this._imageList.Images.SetKeyName(2, "vers_current.ico");
            // 
            // _labelMessage
            // 
            this._labelMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._labelMessage.Location = new System.Drawing.Point(12, 9);
            this._labelMessage.Name = "_labelMessage";
            this._labelMessage.Size = new System.Drawing.Size(558, 39);
            this._labelMessage.TabIndex = 4;
            this._labelMessage.Text = resources.GetString("_labelMessage.Text");
            // 
            // ManageProfiles
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(582, 313);
            this.Controls.Add(this._labelMessage);
            this.Controls.Add(this._infoPnl);
            this.Controls.Add(this._gridPanel);
            this.Controls.Add(this._cancelBtn);
            this.Controls.Add(this._okBtn);
            this.MinimumSize = new System.Drawing.Size(590, 340);
            this.Name = "ManageProfiles";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Profile Version Manager";
            this._infoPnl.ResumeLayout(false);
            this._noVersionMovePnl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._noVersionMovePict)).EndInit();
            this._movePnl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._movePict)).EndInit();
            this._stayPnl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._stayPict)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        protected Xceed.Grid.GridControl _gridControl;
        private System.Windows.Forms.Panel _gridPanel;
        private System.Windows.Forms.ImageList _imageList;
        private System.Windows.Forms.PictureBox _stayPict;
        private System.Windows.Forms.PictureBox _movePict;
        private System.Windows.Forms.PictureBox _noVersionMovePict;
        private System.Windows.Forms.Label _noVersionLbl;
        private System.Windows.Forms.Label _moveLbl;
        private System.Windows.Forms.Label _stayLbl;
        private System.Windows.Forms.Panel _stayPnl;
        private System.Windows.Forms.Panel _movePnl;
        private System.Windows.Forms.Panel _noVersionMovePnl;
        private System.Windows.Forms.Panel _infoPnl;
        private System.Windows.Forms.Button _okBtn;
        private System.Windows.Forms.Button _cancelBtn;
        private System.Windows.Forms.Label _labelMessage;
        private Xceed.Grid.ColumnManagerRow _cmRow;
        private Xceed.Grid.Column _colID;
        private Xceed.Grid.Column _colImage;
        private Xceed.Grid.Column _colProfile;
        private Xceed.Grid.Column _colCurrentVerison;
        private Xceed.Grid.Column _colMoveToVersion;
        private Xceed.Grid.Column _colVersionLink;
    }
}
