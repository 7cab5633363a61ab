/*
 * Provides the fixed ground-level row of a square-footage breakdown: a label, a bordered panel and
 * one spinner whose value is exposed as SFTotal. Every Spinner2ValueChanged from that spinner is
 * passed on as SFDetailGroundItemSFChanged, with no Updating guard like the one SFDetailItem uses.
 * The static PercentTotal, Level and CalcType return constants, so every instance reports percent
 * 0, level 1 and calc type SF. The constructor builds the controls before handing the control to
 * LanguageReplacer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Core.UI;
using Ixrerio.Data.XV;

namespace XV.UI {
  public class SFDetailGroundItem : UserControl {
    #region Event Definitions
    public event SFDetailGroundItemSFChangedEvenHandler SFDetailGroundItemSFChanged;
  
    public delegate void SFDetailGroundItemSFChangedEvenHandler(object sender, EventArgs e);
    #endregion

    #region Properties
    public int SFTotal {
      get { return _upDownSF.Value; }
      set { _upDownSF.Value = value; }
    }
    #endregion

    #region Constants
    const int PERCENT_AMOUNT = 0;
    const int LEVEL_NUMBER = 1;
    const XVSqFtUtil.CalcType CALC_TYPE = XVSqFtUtil.CalcType.SF;
    #endregion

    #region Class Constructors
    public SFDetailGroundItem() {
      InitializeComponent();
      LanguageReplacer.Replace(this);
    }
    #endregion

    #region Properties
    /// <summary>
    /// These are static and backed by constants, so callers can read the ground row's values
    /// without an instance.
    /// </summary>
    public static int PercentTotal {
      get { return PERCENT_AMOUNT; }
    }

    public static int Level {
      get { return LEVEL_NUMBER; }
    }

    public static XVSqFtUtil.CalcType CalcType {
      get { return CALC_TYPE; }
    }
    #endregion

    #region Event Firing Helpers
    /// <summary>
    /// Copying the delegate to a local first means a handler unsubscribing between the null check
    /// and the call cannot cause a null invocation.
    /// </summary>
    void OnSFDetailGroundItemSFChanged() {
      SFDetailGroundItemSFChangedEvenHandler handlers = this.SFDetailGroundItemSFChanged;
      if (handlers != null) {
        handlers(this, EventArgs.Empty);
      }
    }
    #endregion

    #region Event Handlers
    private void _upDownSF_Spinner2ValueChanged(object sender, EventArgs e) {
      OnSFDetailGroundItemSFChanged();
    }
    #endregion

    #region Internal Calls
    /// <summary>
    /// Only the inner panel is recolored, so the border panel's ControlText colour still shows
    /// through its 2-pixel padding as a frame.
    /// </summary>
    public void SetBackColor(Color backColor) {
      _pnlControls.BackColor = backColor;
    }
    #endregion

    #region Windows Form Designer generated code
    private IContainer components = null;
    private Panel _pnlBorder;
    private Panel _pnlControls;
    private AsymSpinner2 _upDownSF;
    private Label _lblGroundLevel;
    private Label _lblSF;

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      this._pnlBorder = new Panel();
      this._pnlControls = new Panel();
      this._lblSF = new Label();
      this._upDownSF = new AsymSpinner2();
      this._lblGroundLevel = new Label();
      this._pnlBorder.SuspendLayout();
      this._pnlControls.SuspendLayout();
      this.SuspendLayout();
      // 
      // _pnlBorder
      // 
      this._pnlBorder.BackColor = SystemColors.ControlText;
      this._pnlBorder.Controls.Add(this._pnlControls);
      this._pnlBorder.Dock = DockStyle.Fill;
      this._pnlBorder.Location = new Point(0, 0);
      this._pnlBorder.Name = "_pnlBorder";
      this._pnlBorder.Padding = new Padding(2);
      this._pnlBorder.Size = new Size(620, 31);
      this._pnlBorder.TabIndex = 1;
      // 
      // _pnlControls
      // 
      this._pnlControls.BackColor = SystemColors.Control;
      this._pnlControls.Controls.Add(this._lblSF);
      this._pnlControls.Controls.Add(this._upDownSF);
      this._pnlControls.Controls.Add(this._lblGroundLevel);
      this._pnlControls.Dock = DockStyle.Fill;
      this._pnlControls.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this._pnlControls.Location = new Point(2, 2);
      this._pnlControls.Name = "_pnlControls";
      this._pnlControls.Size = new Size(616, 27);
      this._pnlControls.TabIndex = 0;
      // 
      // _lblSF
      // 
      this._lblSF.AutoSize = true;
      this._lblSF.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this._lblSF.Location = new Point(244, 5);
      this._lblSF.Name = "_lblSF";
      this._lblSF.Size = new Size(35, 13);
      this._lblSF.TabIndex = 4;
      this._lblSF.Text = "Sq.ft.";
      // 
      // _upDownSF
      // 
      this._upDownSF.Location = new Point(175, 3);
      this._upDownSF.MaxLength = 6;
      this._upDownSF.MaxValue = 999999;
      this._upDownSF.Name = "_upDownSF";
      this._upDownSF.RightToLeft = RightToLeft.Yes;
      this._upDownSF.Size = new Size(63, 23);
      this._upDownSF.TabIndex = 1;
      this._upDownSF.UseCommas = true;
      this._upDownSF.Spinner2ValueChanged += new Spinner2ValueChangedEventHandler(this._upDownSF_Spinner2ValueChanged);
      // 
      // _lblGroundLevel
      // 
      this._lblGroundLevel.Location = new Point(14, 5);
      this._lblGroundLevel.Name = "_lblGroundLevel";
      this._lblGroundLevel.Size = new Size(151, 13);
      this._lblGroundLevel.TabIndex = 0;
      this._lblGroundLevel.Text = "Ground Level:";
      this._lblGroundLevel.TextAlign = ContentAlignment.TopRight;
      // 
      // SFDetailGroundItem
      // 
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this._pnlBorder);
      this.Name = "SFDetailGroundItem";
      this.Size = new Size(620, 31);
      this._pnlBorder.ResumeLayout(false);
      this._pnlControls.ResumeLayout(false);
      this._pnlControls.PerformLayout();
      this.ResumeLayout(false);
    }
    #endregion
  }
}
