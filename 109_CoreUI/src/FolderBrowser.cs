/*
 * Pairs a borderless path text box with a Browse button inside a sunken panel and fills the text
 * box from a FolderBrowserDialog. Dialog settings pass straight through the properties, and both
 * the button and the Enter key open the dialog, seeded with the typed path when that folder
 * exists.
 */
namespace Core.UI
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    
    public class FolderBrowser : UserControl
    {
        private FolderBrowserDialog _browserDlg;
        private TextBox _txtPath;
        private ThemableButton _btnBrowse;
        private Panel _panel;
        
        #region Properties
        public override string Text 
        {
            get { return _txtPath.Text; }
            set { _txtPath.Text = value; }
        }
        
        public TextBox TextBox
        {
            get { return _txtPath; }
        }

        /// <summary>
        /// Reads the dialog's path, which can differ from Text until a browse ends with OK.
        /// </summary>
        public string SelectedPath
        {
            get { return _browserDlg.SelectedPath; }
            set { _browserDlg.SelectedPath = value; }
        }
        
        public string Description 
        {
            get { return _browserDlg.Description; }
            set { _browserDlg.Description = value; }
        }
    
        public Environment.SpecialFolder RootFolder 
        {
            get { return _browserDlg.RootFolder; }
            set { _browserDlg.RootFolder = value; }
        }
        
        public bool ShowNewFolderButton
        {
            get { return _browserDlg.ShowNewFolderButton; }
            set { _browserDlg.ShowNewFolderButton = value; }
        }
        
        public bool ButtonEnabled
        {
            get { return _btnBrowse.Enabled; }
            set { _btnBrowse.Enabled = value; }
        }
        #endregion
        
        #region Construction
        public FolderBrowser()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the child controls already exist when
            // LanguageReplacer.Replace is applied.
            LanguageReplacer.Replace(this);
        }

        private void InitializeComponent()
        {
            this._txtPath = new TextBox();
            this._btnBrowse = new ThemableButton();
            this._browserDlg = new FolderBrowserDialog();
            this._panel = new Panel();
            this._panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _txtPath
            // 
            this._txtPath.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this._txtPath.AutoSize = false;
            this._txtPath.BorderStyle = BorderStyle.None;
            this._txtPath.Location = new System.Drawing.Point(0, 0);
            this._txtPath.MaxLength = 256;
            this._txtPath.Name = "_txtPath";
            this._txtPath.Size = new System.Drawing.Size(122, 19);
            this._txtPath.TabIndex = 1;
            this._txtPath.Text = "";
            this._txtPath.WordWrap = false;
            this._txtPath.KeyPress += new KeyPressEventHandler(_txtPath_KeyPress);
            // 
            // _btnBrowse
            // 
            this._btnBrowse.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            this._btnBrowse.BackColor = SystemColors.Control;
            this._btnBrowse.FlatStyle = FlatStyle.System;
            this._btnBrowse.Location = new System.Drawing.Point(122, 0);
            this._btnBrowse.Name = "_btnBrowse";
            this._btnBrowse.Size = new System.Drawing.Size(53, 19);
            this._btnBrowse.TabIndex = 2;
            this._btnBrowse.Text = "Browse";
            this._btnBrowse.Click += new EventHandler(_btnBrowse_Click);
            // 
            // _browserDlg
            // 
            this._browserDlg.ShowNewFolderButton = false;
            // 
            // _panel
            // 
            this._panel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this._panel.BackColor = Color.White;
            this._panel.BorderStyle = BorderStyle.Fixed3D;
            this._panel.Controls.Add(this._btnBrowse);
            this._panel.Controls.Add(this._txtPath);
            this._panel.Location = new Point(0, 0);
            this._panel.Name = "_panel";
            this._panel.Size = new Size(179, 23);
            this._panel.TabIndex = 0;
            // 
            // FolderBrowser
            // 
            this.Controls.Add(this._panel);
            this.Name = "FolderBrowser";
            this.Size = new Size(177, 23);
            this._panel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
        
        #region Event Handlers
        /// <summary>
        /// A typed path that does not exist leaves the dialog's previous SelectedPath; Cancel
        /// leaves the text unchanged.
        /// </summary>
        private void _btnBrowse_Click(object sender, EventArgs e)
        {
            if (Directory.Exists(_txtPath.Text))
                _browserDlg.SelectedPath = _txtPath.Text;
            if (_browserDlg.ShowDialog(this) == DialogResult.OK)
                _txtPath.Text = _browserDlg.SelectedPath;
        }
        
        /// <summary>
        /// Enter (character 13) acts like clicking Browse.
        /// </summary>
        private void _txtPath_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)13)
            {
                _btnBrowse_Click(sender, new EventArgs());
            }
        }
        #endregion
    }
}
