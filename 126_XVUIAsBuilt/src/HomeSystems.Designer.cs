using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


using Ixrerio.Data.ProjDoc;
using Core.Sys;
using Ixrerio.Busi.PL;
using Core.Data;
using XV.UI.Residential;

namespace XV.UI.AsBuilt
{
  partial class HomeSystems
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose( bool disposing )
    {
      if( disposing && ( components != null ) )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HomeSystems));
      this._labelReplacedWith = new System.Windows.Forms.Label();
      this._labelQuantityReplaced = new System.Windows.Forms.Label();
      this._labelOriginalItem = new System.Windows.Forms.Label();
      this._irgControlFireplace = new XV.UI.AsBuilt.ItemReplacementGroupControl();
      this._irgControlSpecialty = new XV.UI.AsBuilt.ItemReplacementGroupControl();
      this._irgControlAC = new XV.UI.AsBuilt.ItemReplacementGroupControl();
      this._irgControlHeating = new XV.UI.AsBuilt.ItemReplacementGroupControl();
      this.SuspendLayout();
      // 
      // _labelReplacedWith
      // 
      this._labelReplacedWith.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this._labelReplacedWith.Location = new System.Drawing.Point(467, 7);
      this._labelReplacedWith.Name = "_labelReplacedWith";
      this._labelReplacedWith.Size = new System.Drawing.Size(140, 23);
      this._labelReplacedWith.TabIndex = 2;
      this._labelReplacedWith.Text = "Replaced With";
      this._labelReplacedWith.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
      // 
      // _labelQuantityReplaced
      // 
      this._labelQuantityReplaced.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this._labelQuantityReplaced.Location = new System.Drawing.Point(392, 2);
      this._labelQuantityReplaced.Name = "_labelQuantityReplaced";
      this._labelQuantityReplaced.Size = new System.Drawing.Size(72, 28);
      this._labelQuantityReplaced.TabIndex = 1;
      this._labelQuantityReplaced.Text = "Quantity Replaced";
      this._labelQuantityReplaced.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      // 
      // _labelOriginalItem
      // 
      this._labelOriginalItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this._labelOriginalItem.Location = new System.Drawing.Point(160, 7);
      this._labelOriginalItem.Name = "_labelOriginalItem";
      this._labelOriginalItem.Size = new System.Drawing.Size(116, 23);
      this._labelOriginalItem.TabIndex = 0;
      this._labelOriginalItem.Text = "Original Item";
      this._labelOriginalItem.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
      // 
      // _irgControlFireplace
      // 
      this._irgControlFireplace.CheckBoxText = "";
      this._irgControlFireplace.DisplayText = "Fireplaces:";
      this._irgControlFireplace.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this._irgControlFireplace.LabelWidth = 150;
      this._irgControlFireplace.Location = new System.Drawing.Point(8, 116);
      this._irgControlFireplace.MaxQuantity = 100;
      this._irgControlFireplace.Name = "_irgControlFireplace";
      this._irgControlFireplace.OriginalItemWidth = 235;
      this._irgControlFireplace.PercentVisible = false;
      this._irgControlFireplace.QualityVisible = false;
      this._irgControlFireplace.QuantityVisible = true;
      this._irgControlFireplace.ReplacementItemVisible = true;
      this._irgControlFireplace.ReplacementItemWidth = 235;
      this._irgControlFireplace.ShowErrorIcons = false;
      this._irgControlFireplace.Size = new System.Drawing.Size(764, 29);
      this._irgControlFireplace.TabIndex = 6;
      this._irgControlFireplace.SizeChanged += new System.EventHandler(this.ItemReplacementControl_SizeChanged);
      // 
      // _irgControlSpecialty
      // 
      this._irgControlSpecialty.CheckBoxText = "";
      this._irgControlSpecialty.DisplayText = "Specialty Systems:";
      this._irgControlSpecialty.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this._irgControlSpecialty.LabelWidth = 150;
      this._irgControlSpecialty.Location = new System.Drawing.Point(8, 88);
      this._irgControlSpecialty.MaxQuantity = 100;
      this._irgControlSpecialty.Name = "_irgControlSpecialty";
      this._irgControlSpecialty.OriginalItemWidth = 235;
      this._irgControlSpecialty.PercentVisible = false;
      this._irgControlSpecialty.QualityVisible = false;
      this._irgControlSpecialty.QuantityVisible = true;
      this._irgControlSpecialty.ReplacementItemVisible = true;
      this._irgControlSpecialty.ReplacementItemWidth = 235;
      this._irgControlSpecialty.ShowErrorIcons = false;
      this._irgControlSpecialty.Size = new System.Drawing.Size(764, 29);
      this._irgControlSpecialty.TabIndex = 5;
      this._irgControlSpecialty.SizeChanged += new System.EventHandler(this.ItemReplacementControl_SizeChanged);
      // 
      // _irgControlAC
      // 
      this._irgControlAC.CheckBoxText = "";
      this._irgControlAC.DisplayText = "Air Conditioning:";
      this._irgControlAC.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this._irgControlAC.LabelWidth = 150;
      this._irgControlAC.Location = new System.Drawing.Point(8, 60);
      this._irgControlAC.MaxQuantity = 100;
      this._irgControlAC.Name = "_irgControlAC";
      this._irgControlAC.OriginalItemWidth = 235;
      this._irgControlAC.PercentVisible = false;
      this._irgControlAC.QualityVisible = false;
      this._irgControlAC.QuantityVisible = true;
      this._irgControlAC.ReplacementItemVisible = true;
      this._irgControlAC.ReplacementItemWidth = 235;
      this._irgControlAC.ShowErrorIcons = false;
      this._irgControlAC.Size = new System.Drawing.Size(764, 29);
      this._irgControlAC.TabIndex = 4;
      this._irgControlAC.SizeChanged += new System.EventHandler(this.ItemReplacementControl_SizeChanged);
      // 
      // _irgControlHeating
      // 
      this._irgControlHeating.CheckBoxText = "";
      this._irgControlHeating.DisplayText = "Heating:";
      this._irgControlHeating.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this._irgControlHeating.LabelWidth = 150;
      this._irgControlHeating.Location = new System.Drawing.Point(8, 32);
      this._irgControlHeating.MaxQuantity = 100;
      this._irgControlHeating.Name = "_irgControlHeating";
      this._irgControlHeating.OriginalItemWidth = 235;
      this._irgControlHeating.PercentVisible = false;
      this._irgControlHeating.QualityVisible = false;
      this._irgControlHeating.QuantityVisible = true;
      this._irgControlHeating.ReplacementItemVisible = true;
      this._irgControlHeating.ReplacementItemWidth = 235;
      this._irgControlHeating.ShowErrorIcons = false;
      this._irgControlHeating.Size = new System.Drawing.Size(764, 29);
      this._irgControlHeating.TabIndex = 3;
      this._irgControlHeating.SizeChanged += new System.EventHandler(this.ItemReplacementControl_SizeChanged);
      // 
      // HomeSystems
      // 
      this.Controls.Add(this._irgControlFireplace);      
      this.Controls.Add(this._irgControlSpecialty);
      this.Controls.Add(this._irgControlAC);
      this.Controls.Add(this._irgControlHeating);
      this.Controls.Add(this._labelReplacedWith);
      this.Controls.Add(this._labelQuantityReplaced);
      this.Controls.Add(this._labelOriginalItem);
      this.Name = "HomeSystems";
      this.Size = new System.Drawing.Size(772, 148);
      this.ResumeLayout(false);
    }

    #endregion

    private void ItemReplacementControl_SizeChanged(object sender, EventArgs e)
    {
      LayoutControls();
    }

    private Label _labelReplacedWith;
    private Label _labelQuantityReplaced;
    private Label _labelOriginalItem;
    private ItemReplacementGroupControl _irgControlFireplace;
    private ItemReplacementGroupControl _irgControlSpecialty;
    private ItemReplacementGroupControl _irgControlAC;
    private ItemReplacementGroupControl _irgControlHeating;
  }
}
