namespace XV.UI.AsBuilt
{
  partial class Kitchens
  {
    private System.Windows.Forms.Panel _panelKitchens;
    private KitchenItem _kitchenControl;
    private System.Windows.Forms.Panel _panelAddLink;
    private System.Windows.Forms.LinkLabel _linkLabelAddKitchen;

    private System.ComponentModel.Container components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    private void InitializeComponent()
    {
      this._panelKitchens = new System.Windows.Forms.Panel();
      this._panelAddLink = new System.Windows.Forms.Panel();
      this._linkLabelAddKitchen = new System.Windows.Forms.LinkLabel();
      this._kitchenControl = new KitchenItem();
      this._panelKitchens.SuspendLayout();
      this._panelAddLink.SuspendLayout();
      this.SuspendLayout();
      // 
      // _panelKitchens
      // 
      this._panelKitchens.Controls.Add(this._kitchenControl);
      this._panelKitchens.Dock = System.Windows.Forms.DockStyle.Top;
      this._panelKitchens.Location = new System.Drawing.Point(0, 0);
      this._panelKitchens.Name = "_panelKitchens";
      this._panelKitchens.Size = new System.Drawing.Size(624, 344);
      this._panelKitchens.TabIndex = 0;
      // 
      // _panelAddLink
      // 
      this._panelAddLink.Controls.Add(this._linkLabelAddKitchen);
      this._panelAddLink.Dock = System.Windows.Forms.DockStyle.Top;
      this._panelAddLink.Location = new System.Drawing.Point(0, 344);
      this._panelAddLink.Name = "_panelAddLink";
      this._panelAddLink.Size = new System.Drawing.Size(624, 24);
      this._panelAddLink.TabIndex = 1;
      // 
      // _linkLabelAddKitchen
      // 
      this._linkLabelAddKitchen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this._linkLabelAddKitchen.AutoSize = true;
      this._linkLabelAddKitchen.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this._linkLabelAddKitchen.Location = new System.Drawing.Point(137, 3);
      this._linkLabelAddKitchen.Name = "_linkLabelAddKitchen";
      this._linkLabelAddKitchen.Size = new System.Drawing.Size(157, 13);
      this._linkLabelAddKitchen.TabIndex = 0;
      this._linkLabelAddKitchen.TabStop = true;
      this._linkLabelAddKitchen.Text = "Click here to add a new Kitchen";
      // 
      // _kitchenControl
      // 
      this._kitchenControl.Dock = System.Windows.Forms.DockStyle.Top;
      this._kitchenControl.Location = new System.Drawing.Point(0, 0);
      this._kitchenControl.Name = "_kitchenControl";
      this._kitchenControl.RemoveLinkVisible = false;
      this._kitchenControl.SelectedQualityTag = null;
      this._kitchenControl.ShowErrorIcons = false;
      this._kitchenControl.Size = new System.Drawing.Size(624, 344);
      this._kitchenControl.TabIndex = 0;
      // 
      // Kitchens
      // 
      this.Controls.Add(this._panelAddLink);
      this.Controls.Add(this._panelKitchens);
      this.Name = "Kitchens";
      this.Size = new System.Drawing.Size(624, 376);
      this._panelKitchens.ResumeLayout(false);
      this._panelAddLink.ResumeLayout(false);
      this._panelAddLink.PerformLayout();
      this.ResumeLayout(false);
    }

    #endregion
  }
}
