/*
 * Shows one editable level row with a header label, a square-footage spinner, a percent spinner
 * and a Remove link. Initialize loads the header, percent cap, level, both values and both type
 * values in one call. When a user edits a spinner while Updating is false, CalcType records which
 * field drove the row, SF or Percent, and the matching changed event is raised. While Updating is
 * true, spinner changes are ignored. The Remove link only raises SFDetailItemRemoveClicked and
 * leaves the actual removal to the subscriber.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Core.UI;
using Ixrerio.Data.XV;

namespace XV.UI {
  public class SFDetailItem : UserControl {
    #region Event Definitions
    public event SquareFootageDetailItemRemoveClickedEventHandler SFDetailItemRemoveClicked;
    public event SquareFootageDetailItemSFChangedEventHandler SFDetailItemSFChanged;
    public event SquareFootageDetailItemPercentChangedEventHandler SFDetailItemPercentChanged;
  
    public delegate void SquareFootageDetailItemRemoveClickedEventHandler(object sender, EventArgs e);
    public delegate void SquareFootageDetailItemSFChangedEventHandler(object sender, EventArgs e);
    public delegate void SquareFootageDetailItemPercentChangedEventHandler(object sender, EventArgs e);
	  #endregion

	  #region Fields (1) 

    string _headerText;

	  #endregion Fields 

    #region Properties (7)
    /// <summary>
    /// While this is true, both spinner handlers return early, so CalcType keeps its value and no
    /// changed event is raised.
    /// </summary>
    public bool Updating { get; set; }
    public int Level { get; set; }

    /// <summary>
    /// The private setters mean only Initialize and the two spinner handlers can change these
    /// values.
    /// </summary>
    public XVSqFtUtil.GradeType GradeType { get; private set; }
    public XVSqFtUtil.CalcType CalcType { get; private set; }

    public int SFTotal {
      get { return _upDownSF.Value; }
      set { _upDownSF.Value = value; }
    }

    public int PercentTotal {
      get { return _upDownPercent.Value; }
      set { _upDownPercent.Value = value; }
    }

    public int MaxPercent {
      get { return _upDownPercent.MaxValue; }
      set { _upDownPercent.MaxValue = value; }
    }

    #endregion Properties 

    #region Class Constructors
    public SFDetailItem() {
      InitializeComponent();
      LanguageReplacer.Replace(this);
    }

    /// <summary>
    /// MaxPercent is set before PercentTotal so the percent lands under the new cap. CalcType is
    /// assigned last, so if the spinner setters trigger the change handlers, the value passed in
    /// here replaces whatever those handlers recorded.
    /// </summary>
    public void Initialize(string headerText, int maxPercent, int level, int sf, int percent, XVSqFtUtil.GradeType gradeType, XVSqFtUtil.CalcType calcType) {
      UpdateHeaderText(headerText);
      this.MaxPercent = maxPercent;
      this.Level = level;
      this.SFTotal = sf;
      this.PercentTotal = percent;
      this.GradeType = gradeType;
      this.CalcType = calcType;
    }
    #endregion

    /// <summary>
    /// This can be called after Initialize to relabel the row without touching any values.
    /// </summary>
    public void UpdateHeaderText(string headerText) {
      _headerText = headerText;
      _lblLevel.Text = _headerText;
    }

    #region Event Handlers
    /// <summary>
    /// The control does not remove itself; it only notifies its subscribers.
    /// </summary>
    private void _lnkLblRemove_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
      OnSFDetailItemRemoveClicked();
    }
    #endregion

    #region Event Handlers
    /// <summary>
    /// The early return comes before the CalcType assignment, so a guarded programmatic change
    /// cannot switch the row between SF and Percent mode.
    /// </summary>
    private void _upDownSF_Spinner2ValueChanged(object sender, EventArgs e) {
		    if (this.Updating) { return; }

      this.CalcType = XVSqFtUtil.CalcType.SF;
      OnSFDetailItemSFChanged();
    }

    private void _upDownPercent_Spinner2ValueChanged(object sender, EventArgs e) {
		    if (this.Updating) { return; }

      this.CalcType = XVSqFtUtil.CalcType.Percent;
      OnSFDetailItemPercentChanged();
    }


    #endregion

    #region Event Firing Helpers
    /// <summary>
    /// Each firing helper copies the delegate to a local before the null check, so an unsubscribe
    /// between the check and the call cannot cause a null invocation.
    /// </summary>
    void OnSFDetailItemRemoveClicked() {
      SquareFootageDetailItemRemoveClickedEventHandler handlers = this.SFDetailItemRemoveClicked;
      if (handlers != null) {
        handlers(this, EventArgs.Empty);
      }
    }

    void OnSFDetailItemSFChanged() {
      SquareFootageDetailItemSFChangedEventHandler handlers = this.SFDetailItemSFChanged;
      if (handlers != null) {
        handlers(this, EventArgs.Empty);
      }
    }

    void OnSFDetailItemPercentChanged() {
      SquareFootageDetailItemPercentChangedEventHandler handlers = this.SFDetailItemPercentChanged;
      if (handlers != null) {
        handlers(this, EventArgs.Empty);
      }
    }
    #endregion

    #region Windows Form Designer generated code
    private IContainer components = null;
    private Panel _pnlcontrols;
    private AsymSpinner2 _upDownSF;
    private Label _lblLevel;
    private AsymSpinner2 _upDownPercent;
    private Label _lblSF;
    private Label _lblPercent;
    private LinkLabel _lnkLblRemove;

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// The percent spinner's designer MaxValue of 999999 only holds until Initialize or MaxPercent
    /// sets the real cap.
    /// </summary>
    private void InitializeComponent() {
      this._pnlcontrols = new Panel();
      this._lnkLblRemove = new LinkLabel();
      this._lblPercent = new Label();
      this._lblSF = new Label();
      this._upDownPercent = new AsymSpinner2();
      this._upDownSF = new AsymSpinner2();
      this._lblLevel = new Label();
      this._pnlcontrols.SuspendLayout();
      this.SuspendLayout();
      // 
      // _pnlcontrols
      // 
      this._pnlcontrols.Controls.Add(this._lnkLblRemove);
      this._pnlcontrols.Controls.Add(this._lblPercent);
      this._pnlcontrols.Controls.Add(this._lblSF);
      this._pnlcontrols.Controls.Add(this._upDownPercent);
      this._pnlcontrols.Controls.Add(this._upDownSF);
      this._pnlcontrols.Controls.Add(this._lblLevel);
      this._pnlcontrols.Dock = DockStyle.Fill;
      this._pnlcontrols.Location = new Point(0, 0);
      this._pnlcontrols.Name = "_pnlcontrols";
      this._pnlcontrols.Size = new Size(620, 26);
      this._pnlcontrols.TabIndex = 0;
      // 
      // _lnkLblRemove
      // 
      this._lnkLblRemove.AutoSize = true;
      this._lnkLblRemove.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this._lnkLblRemove.Location = new Point(525, 5);
      this._lnkLblRemove.Name = "_lnkLblRemove";
      this._lnkLblRemove.Size = new Size(46, 13);
      this._lnkLblRemove.TabIndex = 5;
      this._lnkLblRemove.TabStop = true;
      this._lnkLblRemove.Text = "Remove";
      this._lnkLblRemove.LinkClicked += new LinkLabelLinkClickedEventHandler(this._lnkLblRemove_LinkClicked);
      // 
      // _lblPercent
      // 
      this._lblPercent.AutoSize = true;
      this._lblPercent.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this._lblPercent.Location = new Point(367, 5);
      this._lblPercent.Name = "_lblPercent";
      this._lblPercent.Size = new Size(119, 13);
      this._lblPercent.TabIndex = 4;
      this._lblPercent.Text = "Percent of ground level";
      // 
      // _lblSF
      // 
      this._lblSF.AutoSize = true;
      this._lblSF.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this._lblSF.Location = new Point(246, 5);
      this._lblSF.Name = "_lblSF";
      this._lblSF.Size = new Size(35, 13);
      this._lblSF.TabIndex = 3;
      this._lblSF.Text = "Sq.ft.";
      // 
      // _upDownPercent
      // 
      this._upDownPercent.Location = new Point(301, 3);
      this._upDownPercent.MaxLength = 6;
      this._upDownPercent.MaxValue = 999999;
      this._upDownPercent.Name = "_upDownPercent";
      this._upDownPercent.RightToLeft = RightToLeft.Yes;
      this._upDownPercent.Size = new Size(63, 23);
      this._upDownPercent.TabIndex = 2;
      this._upDownPercent.Spinner2ValueChanged += new Spinner2ValueChangedEventHandler(this._upDownPercent_Spinner2ValueChanged);
      // 
      // _upDownSF
      // 
      this._upDownSF.Location = new Point(177, 3);
      this._upDownSF.MaxLength = 6;
      this._upDownSF.MaxValue = 999999;
      this._upDownSF.Name = "_upDownSF";
      this._upDownSF.RightToLeft = RightToLeft.Yes;
      this._upDownSF.Size = new Size(63, 23);
      this._upDownSF.TabIndex = 1;
      this._upDownSF.UseCommas = true;
      this._upDownSF.Spinner2ValueChanged += new Spinner2ValueChangedEventHandler(this._upDownSF_Spinner2ValueChanged);
      // 
      // _lblLevel
      // 
      this._lblLevel.Location = new Point(11, 5);
      this._lblLevel.Name = "_lblLevel";
      this._lblLevel.Size = new Size(157, 13);
      this._lblLevel.TabIndex = 0;
      this._lblLevel.Text = "___________";
      this._lblLevel.TextAlign = ContentAlignment.TopRight;
      // 
      // SFDetailItem
      // 
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this._pnlcontrols);
      this.Name = "SFDetailItem";
      this.Size = new Size(620, 26);
      this._pnlcontrols.ResumeLayout(false);
      this._pnlcontrols.PerformLayout();
      this.ResumeLayout(false);
    }
    #endregion

  }
}
