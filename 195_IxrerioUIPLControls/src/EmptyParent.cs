/*
 * Shows a message that the chosen tree node has no data of its own, and lists one link per child
 * node. Initialize passes the data module, path and delegates to the base, then GetFreshData
 * rebuilds the text and links from the destination node. Each link carries a PLPath for its child,
 * and clicking it hands that path to the Navigate delegate.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Ixrerio.Data.Res;
using Ixrerio.Busi.PLData;
using Ixrerio.Interface.ITables;
using Core.UI;

namespace Ixrerio.UI.PLControls
{
    public class EmptyParent : PLScreen
    {
        #region Constructors

        public EmptyParent() {
            InitializeComponent();

            //do langauge replacements
            LanguageReplacer.Replace((Object)this);
        }
        #endregion Constructors

        #region Methods - Initialization

        public void Initialize(PL_Data2 plDataMod, PLPath plPath, PLDelegates plDelegates, IXm8State xm8State) {
            base.Initialize(plDataMod, plPath, plDelegates, xm8State);
            // Builds the links at once, so the screen is filled as soon as it is initialized.
            GetFreshData();
        }
        #endregion Methods - Initialization

        #region Methods - Overrides

        private Font _linkFont = new Font(FontFamily.GenericSansSerif, 14.0F);
        protected override void Dispose(bool disposing) {
            if (disposing && _linkFont != null) {
                _linkFont.Dispose();
                _linkFont = null;
            }
            base.Dispose(disposing);

        }
    
        #region Methods - GetFreshData
        private Label _explanation;
        private Panel _links;

        #endregion Methods - GetFreshData
        
        #endregion Methods - Overrides

        private void InitializeComponent() {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(EmptyParent));
            this._explanation = new System.Windows.Forms.Label();
            this._links = new System.Windows.Forms.Panel();
            this._textEdit.BeginInit();
            this._rateEdit.BeginInit();
            this._dollarEdit.BeginInit();
            this._textROEdit.BeginInit();
            this._checkEdit.BeginInit();
            this._timer.BeginInit();
            this.SuspendLayout();
            // 
            // _textEdit
            // 
            this._textEdit.Properties.AllowFocused = false;
            this._textEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._textEdit.Properties.ContextMenuStrip = this._textBoxMenu;
            // 
            // _rateEdit
            // 
            this._rateEdit.Properties.AllowFocused = false;
            this._rateEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._rateEdit.Properties.ContextMenuStrip = this._textBoxMenu;
            this._rateEdit.Properties.Format = ((System.IFormatProvider)(resources.GetObject("_rateEdit.Properties.Format")));
            this._rateEdit.Properties.FormatString = "0.000";
            // 
            // _dollarEdit
            // 
            this._dollarEdit.Properties.AllowFocused = false;
            this._dollarEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._dollarEdit.Properties.ContextMenuStrip = this._textBoxMenu;
            this._dollarEdit.Properties.Format = ((System.IFormatProvider)(resources.GetObject("_dollarEdit.Properties.Format")));
            this._dollarEdit.Properties.FormatString = "0.00";
            // 
            // _textROEdit
            // 
            this._textROEdit.Properties.AllowFocused = false;
            this._textROEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._textROEdit.Properties.ContextMenuStrip = this._textBoxMenu;
            this._textROEdit.Properties.ReadOnly = true;
            // 
            // _checkEdit
            // 
            this._checkEdit.Properties.AllowFocused = false;
            this._checkEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._checkEdit.Properties.CheckAlign = DevExpress.XtraEditors.Controls.CheckAlignStyles.Center;
            this._checkEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Style3D;
            this._checkEdit.Properties.ContextMenu = this._emptyMenu;
            this._timer.Enabled = false;
            // 
            // _placeHolder
            // 
            this._placeHolder.Location = new System.Drawing.Point(344, 272);
            this._placeHolder.Name = "_placeHolder";
            // 
            // _explanation
            // 
            this._explanation.ContextMenu = this._emptyMenu;
            this._explanation.Dock = System.Windows.Forms.DockStyle.Top;
            this._explanation.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._explanation.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._explanation.Location = new System.Drawing.Point(5, 5);
            this._explanation.Name = "_explanation";
            this._explanation.Size = new System.Drawing.Size(590, 91);
            this._explanation.TabIndex = 0;
            this._explanation.Text = "\'This element\' has no specific data applied to it.  In order to view or edit data" +
                " related to \'this element\', please choose from the following:";
            // 
            // _links
            // 
            this._links.ContextMenu = this._emptyMenu;
            this._links.Dock = System.Windows.Forms.DockStyle.Fill;
            this._links.Location = new System.Drawing.Point(5, 96);
            this._links.Name = "_links";
            this._links.Size = new System.Drawing.Size(590, 339);
            this._links.TabIndex = 1;
            // 
            // EmptyParent
            // 
            this.AutoScroll = true;
            this.ContextMenu = this._emptyMenu;
            this.Controls.Add(this._links);
            this.Controls.Add(this._explanation);
            this.DockPadding.All = 5;
            this.Name = "EmptyParent";
            this.Controls.SetChildIndex(this._explanation, 0);
            this.Controls.SetChildIndex(this._links, 0);
            this.Controls.SetChildIndex(this._placeHolder, 0);
            this._textEdit.EndInit();
            this._rateEdit.EndInit();
            this._dollarEdit.EndInit();
            this._textROEdit.EndInit();
            this._checkEdit.EndInit();
            this._timer.EndInit();
            this.ResumeLayout(false);

        }

        public override void GetFreshData()
        {
             _explanation.Text = RS.PL_CONTROLS__HAS_NO_DATA(_plPath.DestNode.Text);
             //clear the links
             for (int i = _links.Controls.Count - 1; i >= 0; i--) {
                 // Runs backwards because disposing a child also removes it from the collection,
                 // which would shift the later indexes.
                 _links.Controls[i].Dispose();
             }
             _links.Controls.Clear();
             
            LinkLabel lnk;

            //for each node in the screen, add a link
            int nCnt = _plPath.DestNode.Nodes.Count;
            for (int i = 0; i < nCnt; i++) {
                lnk = new LinkLabel();
                lnk.AutoSize = true;
                // Links stack 40 pixels apart, so the third child (i = 2) sits at Top 80.
                lnk.Top = i * LNK_HEIGHT;
                lnk.Left = LNK_LEFT;
                lnk.Font = _linkFont;
                lnk.Text = _plPath.DestNode.Nodes[i].Text;
                // The link spans the whole text and carries the target path. The child's Tag is
                // cast to ScreenType, so every child node's Tag must hold one.
                lnk.Links.Add(0, lnk.Text.Length, new PLPath(_plDataMod, _plPath.DestNode.Nodes[i].FullPath, (ScreenType)_plPath.DestNode.Nodes[i].Tag));
                lnk.LinkClicked += new LinkLabelLinkClickedEventHandler(LnkClicked);
                _links.Controls.Add(lnk);
            }
        }

        private void LnkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            //instruct Navigate
            _plDelegates.Navigate((PLPath)e.Link.LinkData);
        }

        private const int LNK_HEIGHT = 40;
        private const int LNK_LEFT = 40;
    }
}
