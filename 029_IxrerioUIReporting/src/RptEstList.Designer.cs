namespace Ixrerio.UI.Reporting
{
    public partial class RptEstList
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.sl = new Core.UI.WinForms.SmartList3();
            this.smartListColumn1 = new Core.UI.WinForms.SmartListColumn();
            this.smartListColumn2 = new Core.UI.WinForms.SmartListColumn();
            this.smartListColumn3 = new Core.UI.WinForms.SmartListColumn();
            this.smartListColumn4 = new Core.UI.WinForms.SmartListColumn();
            this.EstName = new Core.UI.WinForms.SmartListColumn();
            this.Insured = new Core.UI.WinForms.SmartListColumn();
            this.Type = new Core.UI.WinForms.SmartListColumn();
            this.SuspendLayout();
            // 
            // sl
            // 
            this.sl.AddButtonEnabled = false;
            this.sl.AddButtonVisible = false;
            this.sl.AddKeyEnabled = false;
            this.sl.AlwaysExportColumns = null;
            this.sl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sl.ButtonDockSide = Core.UI.WinForms.ButtonListDockSide.Right;
            this.sl.CancelButtonEnabled = true;
            this.sl.ColumnHeadSel = Core.UI.WinForms.ColumnHeaderSelection.NoSelection;
            this.sl.Columns = new Core.UI.WinForms.SmartListColumn[] {
        this.smartListColumn1,
        this.smartListColumn2,
        this.smartListColumn3,
        this.smartListColumn4};
            this.sl.ComboBoxDataSource = null;
            this.sl.ComboBoxDisplayMember = "";
            this.sl.ComboBoxSelectedIndex = -1;
            this.sl.ComboBoxSelectedValue = null;
            this.sl.ComboBoxValueMember = "";
            this.sl.ComboBoxVisible = false;
            this.sl.ControlGroups = new Core.UI.WinForms.ControlGroupEnum[] {
        Core.UI.WinForms.ControlGroupEnum.none,
        Core.UI.WinForms.ControlGroupEnum.esti};
            this.sl.DataTable = null;
            this.sl.DeleteButtonEnabled = false;
            this.sl.DeleteKeyEnabled = false;
            this.sl.DownButtonEnabled = false;
            this.sl.EditButtonEnabled = false;
            this.sl.Flags = Core.MP.Model.SmartListModel.SLFlags.SL_NONE;
            this.sl.ID = Core.UI.WinForms.SmartListIDEnum.RptList;
            this.sl.Keys = new int[] {
        0};
            this.sl.Location = new System.Drawing.Point(8, 8);
            this.sl.MenuCopyEnabled = true;
            this.sl.MenuCutEnabled = true;
            this.sl.MenuDuplicateEnabled = true;
            this.sl.MenuPasteEnabled = true;
            this.sl.MenuSelectAllEnabled = true;
            this.sl.Name = "sl";
            this.sl.NeverExportColumns = null;
            this.sl.NoneItemText = "";
            this.sl.NoReloadFromOrigState = false;
            this.sl.OKButtonEnabled = true;
            this.sl.OptionsButtonEnabled = true;
            this.sl.PrintColScaling = Core.UI.Reporting.GridColScaleTypes.moderate;
            this.sl.RenamedButtons = new Core.UI.ButtonNameEnum[0];
            this.sl.SelectAllButtonEnabled = false;
            this.sl.Size = new System.Drawing.Size(456, 327);
            this.sl.SkipStandardDeleteValidation = false;
            this.sl.SmartListPrintTitle = "";
            this.sl.SmartSize = new System.Drawing.Size(456, 327);
            this.sl.TabIndex = 0;
            this.sl.UpButtonEnabled = false;
            this.sl.UseNewMenuStrips = false;
            this.sl.SLOkButtonClick += new System.EventHandler(this.sl_SLOkButtonClick);
            // 
            // smartListColumn1
            // 
            this.smartListColumn1.CannotHide = false;
            this.smartListColumn1.ColumnBorderColor = System.Drawing.Color.DarkGray;
            this.smartListColumn1.ColumnStyles = new Core.UI.Extended.ColumnStyleEnum[0];
            this.smartListColumn1.DisplayName = "name";
            this.smartListColumn1.FieldName = "col1";
            this.smartListColumn1.FormatString = "";
            this.smartListColumn1.NoneStandard = false;
            this.smartListColumn1.Type = Core.UI.WinForms.DataType.String;
            this.smartListColumn1.Unique = true;
            this.smartListColumn1.Width = 150;
            // 
            // smartListColumn2
            // 
            this.smartListColumn2.CannotHide = false;
            this.smartListColumn2.ColumnBorderColor = System.Drawing.Color.DarkGray;
            this.smartListColumn2.ColumnStyles = new Core.UI.Extended.ColumnStyleEnum[0];
            this.smartListColumn2.DisplayName = "description";
            this.smartListColumn2.FieldName = "col2";
            this.smartListColumn2.FormatString = "";
            this.smartListColumn2.NoneStandard = false;
            this.smartListColumn2.Type = Core.UI.WinForms.DataType.String;
            this.smartListColumn2.Unique = false;
            this.smartListColumn2.Width = 210;
            // 
            // smartListColumn3
            // 
            this.smartListColumn3.CannotHide = false;
            this.smartListColumn3.ColumnBorderColor = System.Drawing.Color.DarkGray;
            this.smartListColumn3.ColumnStyles = new Core.UI.Extended.ColumnStyleEnum[] {
        Core.UI.Extended.ColumnStyleEnum.NoPrefCtl,
        Core.UI.Extended.ColumnStyleEnum.None};
            this.smartListColumn3.DisplayName = "est_type";
            this.smartListColumn3.FieldName = "col3";
            this.smartListColumn3.FormatString = "";
            this.smartListColumn3.NoneStandard = false;
            this.smartListColumn3.Type = Core.UI.WinForms.DataType.String;
            this.smartListColumn3.Unique = false;
            this.smartListColumn3.Width = 150;
            // 
            // smartListColumn4
            // 
            this.smartListColumn4.CannotHide = false;
            this.smartListColumn4.ColumnBorderColor = System.Drawing.Color.DarkGray;
            this.smartListColumn4.ColumnStyles = new Core.UI.Extended.ColumnStyleEnum[] {
        Core.UI.Extended.ColumnStyleEnum.NoPrefCtl,
        Core.UI.Extended.ColumnStyleEnum.XML};
            this.smartListColumn4.DisplayName = "profile_code";
            this.smartListColumn4.FieldName = "col4";
            this.smartListColumn4.FormatString = "";
            this.smartListColumn4.NoneStandard = false;
            this.smartListColumn4.Type = Core.UI.WinForms.DataType.String;
            this.smartListColumn4.Unique = false;
            this.smartListColumn4.Width = 150;
            // 
            // EstName
            // 
            this.EstName.CannotHide = false;
            this.EstName.ColumnBorderColor = System.Drawing.Color.DarkGray;
            this.EstName.ColumnStyles = new Core.UI.Extended.ColumnStyleEnum[0];
            this.EstName.DisplayName = "";
            this.EstName.FieldName = "";
            this.EstName.FormatString = "";
            this.EstName.NoneStandard = false;
            this.EstName.Type = Core.UI.WinForms.DataType.String;
            this.EstName.Unique = true;
            this.EstName.Width = 100;
            // 
            // Insured
            // 
            this.Insured.CannotHide = false;
            this.Insured.ColumnBorderColor = System.Drawing.Color.DarkGray;
            this.Insured.ColumnStyles = new Core.UI.Extended.ColumnStyleEnum[0];
            this.Insured.DisplayName = "";
            this.Insured.FieldName = "";
            this.Insured.FormatString = "";
            this.Insured.NoneStandard = false;
            this.Insured.Type = Core.UI.WinForms.DataType.String;
            this.Insured.Unique = false;
            this.Insured.Width = 100;
            // 
            // Type
            // 
            this.Type.CannotHide = false;
            this.Type.ColumnBorderColor = System.Drawing.Color.DarkGray;
            this.Type.ColumnStyles = new Core.UI.Extended.ColumnStyleEnum[0];
            this.Type.DisplayName = "";
            this.Type.FieldName = "";
            this.Type.FormatString = "";
            this.Type.NoneStandard = false;
            this.Type.Type = Core.UI.WinForms.DataType.String;
            this.Type.Unique = false;
            this.Type.Width = 100;
            // 
            // RptEstList
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(472, 341);
            this.Controls.Add(this.sl);
            this.MinimumSize = new System.Drawing.Size(0, 200);
            this.Name = "RptEstList";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Estimates";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RptEstList_KeyDown);
            this.ResumeLayout(false);
        }
        #endregion

        private Core.UI.WinForms.SmartListColumn smartListColumn1;
        private Core.UI.WinForms.SmartListColumn smartListColumn2;
        private Core.UI.WinForms.SmartListColumn smartListColumn3;
        private Core.UI.WinForms.SmartListColumn EstName;
        private Core.UI.WinForms.SmartListColumn Insured;
        private Core.UI.WinForms.SmartListColumn Type;
        private Core.UI.WinForms.SmartListColumn smartListColumn4;
        private System.ComponentModel.Container components = null;
    }
}
