/*
 * Blank screen: Initialize hands the state to the base class, then stores the screen type in Tag.
 */
using System;
using Ixrerio.Interface.ITables;

namespace Ixrerio.UI.PLControls
{
    public class Empty : PLScreen
    {
        public Empty() {
            InitializeComponent();
        }

        public void Initialize(ScreenType scrType, IXm8State xm8State) {
            base.Initialize(xm8State);

            Tag = scrType; 
        }
        
        private void InitializeComponent() {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Empty));
            this._textEdit.BeginInit();
            this._rateEdit.BeginInit();
            this._dollarEdit.BeginInit();
            this._textROEdit.BeginInit();
            this._checkEdit.BeginInit();
            this._timer.BeginInit();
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
            this._placeHolder.Name = "_placeHolder";
            
            // 
            // Empty
            // 
            this.ContextMenu = this._emptyMenu;
            this.DockPadding.All = 5;
            this.Name = "Empty";
            this.Size = new System.Drawing.Size(1, 1);
            
            this._textEdit.EndInit();
            this._rateEdit.EndInit();
            this._dollarEdit.EndInit();
            this._textROEdit.EndInit();
            this._checkEdit.EndInit();
            this._timer.EndInit();
        }
    }
}
