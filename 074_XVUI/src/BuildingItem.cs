/*
 * Provides a WinForms control for one building: a header with an add/remove link, a row of
 * dimension spinners, and a UseContainer stacked below it that holds the building's uses. The
 * layout mode (UseDimensionedBy) decides which dimension panels are visible and where they sit.
 * After every layout change the control's height is reset to end at the container's bottom.
 * AddUseContainer must run after ShowErrorIcons, IsPrimaryBuildingItem and UseDimensions are set,
 * because it copies them into a new container and wires its events. Dimensions are read from, and
 * written back to, the first UseDataToSave of the list. In diameter/bushel/height mode, entering
 * two values computes the third and locks its spinner.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Core.UI;
using Core.UI.Extended;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.XVRes;

namespace XV.UI
{
  /// <summary>
  /// Spinner, link and container events are all funnelled into BuildingItemChanged, so a host can
  /// listen to a single event for any edit in the building or its uses.
  /// </summary>
  public class BuildingItem : UserControl
  {
    #region Events

    /// <summary>
    /// Raised from the Add/Remove link before BuildingItemChanged fires for the same click.
    /// </summary>
    public event EventHandler AddRemoveClicked;

    /// <summary>
    /// Edits made on this control itself pass (false, false, null); only changes forwarded from the
    /// UseContainer carry real purpose, quality and occupancy values.
    /// </summary>
    public delegate void BuildingItemChangedEventHandler(bool purposeChanged, bool qualityChanged, XVSecondaryOccupancyDoc secondaryOccupancyDoc);
    public event BuildingItemChangedEventHandler BuildingItemChanged;

    /// <summary>
    /// Re-raised from the container with the container as sender, not this control.
    /// </summary>
    public event EventHandler SquareFootageChanged;

    /// <summary>
    /// The container's handler also supplies a UseDimensionedBy; this control uses it to switch its
    /// layout and drops it before re-raising.
    /// </summary>
    public delegate void UseComboBoxSelectedIndexChangedEventHandler(bool isPrimaryUseUseItem, string imageName);
    public event UseComboBoxSelectedIndexChangedEventHandler UseComboBoxSelectedIndexChanged;

    #endregion

		#region Controls

    private Label _lblBuilding;
		private LinkLabel _lblAddRemove;
    private Label label1;
    private Panel _pnlBuilding;
    private Label _lblTonnageAmount;
    private Label _lblTonnage;
    private Panel _pnlTonnage;
    private Panel _pnlLength;
    public AsymSpinner2 _upDownLength;
    private Label _lblLength;
    private Panel _pnlWidth;
    public AsymSpinner2 _upDownWidth;
    private Label _lblWidth;
    private Panel _pnlDiameter;
    private ThemableButton _btnCalcDiameter;
    public AsymSpinner2 _upDownDiameter;
    private Label _lblDiameter;
    private Panel _pnlHeight;
    private LinkLabel _lnkTonnage;
    public AsymSpinner2 _upDownHeight;
    private Label _lblHeight;
    private Panel _pnlBushelCapacity;
    private Label _lblBushelCapacity;
    public AsymSpinner2 _upDownBushelCapacity;
    /// <summary>
    /// There is one ErrorProvider per dimension spinner, all set to NeverBlink. Their icons sit
    /// MiddleLeft of the spinner, and each Update*ErrorIcon method reapplies that alignment.
    /// </summary>
    private ErrorProvider _epLength;
    private ErrorProvider _epWidth;
    private ErrorProvider _epDiameter;
    private ErrorProvider _epHeight;
    private ErrorProvider _epBushelCapacity;
    private System.ComponentModel.IContainer components;

		#endregion
    
		#region Member Variables

    /// <summary>
    /// This initial instance is never added to Controls. Layout code that runs before
    /// AddUseContainer only moves this detached object, and AddUseContainer replaces it.
    /// </summary>
    private UseContainer _useContainer = new UseContainer();
    /// <summary>
    /// The setter only stores the mode. Layout follows the mode only when the value comes through
    /// ChangeUseDimensionedBy.
    /// </summary>
    private UseDimensionedBy                    _useDimensionedBy = UseDimensionedBy.LengthWidth;
    private bool                                _showErrorIcons;
    private bool                                _useDimensions;

    /// <summary>
    /// The three edited flags mark which of diameter, height and bushel capacity hold a supplied
    /// value. A derived value is only written into a spinner whose flag is false.
    /// </summary>
    private bool _diameterEdited;
    private bool _heightEdited;
    private bool _bushelEdited;
    /// <summary>
    /// Records which of the three diameter/bushel/height spinners holds the computed value. It is
    /// saved only in the DiameterBushelCapacityHeight mode.
    /// </summary>
    private DBCHDisabledControl _disabledControl;

		#endregion

		#region Constructors

		/// <summary>
		/// Lays out the control in the LengthWidth shape: the building panel ends at the length
		/// row, and the container and the control's height follow it.
		/// </summary>
		public BuildingItem()
		{
			InitializeComponent();
      Core.UI.LanguageReplacer.Replace("XV.UI.BuildingItem", this);

      _pnlBuilding.Height = _pnlLength.Bottom;
      _useContainer.Top   = _pnlBuilding.Bottom;

      this.Height = _useContainer.Bottom;

      // UseDimensions is still false here, so this call sets no alignment. The per-spinner update
      // methods set the alignment themselves later.
      SetErrorIconAlignments();
    }

		#endregion

		#region Dispose

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				if (components != null)
					components.Dispose();

			base.Dispose(disposing);
		}

    #endregion
    
    #region InitializeComponent

    /// <summary>
    /// Designer layout. All dimension panels start hidden, and label1 at y=128 is a placeholder
    /// that AddUseContainer removes.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BuildingItem));
      this._lblBuilding = new System.Windows.Forms.Label();
      this._lblAddRemove = new System.Windows.Forms.LinkLabel();
      this._pnlBuilding = new System.Windows.Forms.Panel();
      this._pnlBushelCapacity = new System.Windows.Forms.Panel();
      this._lblBushelCapacity = new System.Windows.Forms.Label();
      this._upDownBushelCapacity = new Core.UI.AsymSpinner2();
      this._pnlHeight = new System.Windows.Forms.Panel();
      this._lnkTonnage = new System.Windows.Forms.LinkLabel();
      this._upDownHeight = new Core.UI.AsymSpinner2();
      this._lblHeight = new System.Windows.Forms.Label();
      this._pnlDiameter = new System.Windows.Forms.Panel();
      this._btnCalcDiameter = new Core.UI.ThemableButton();
      this._upDownDiameter = new Core.UI.AsymSpinner2();
      this._lblDiameter = new System.Windows.Forms.Label();
      this._pnlWidth = new System.Windows.Forms.Panel();
      this._upDownWidth = new Core.UI.AsymSpinner2();
      this._lblWidth = new System.Windows.Forms.Label();
      this._pnlLength = new System.Windows.Forms.Panel();
      this._upDownLength = new Core.UI.AsymSpinner2();
      this._lblLength = new System.Windows.Forms.Label();
      this._pnlTonnage = new System.Windows.Forms.Panel();
      this._lblTonnageAmount = new System.Windows.Forms.Label();
      this._lblTonnage = new System.Windows.Forms.Label();
      this.label1 = new System.Windows.Forms.Label();
      this._epLength = new System.Windows.Forms.ErrorProvider(this.components);
      this._epWidth = new System.Windows.Forms.ErrorProvider(this.components);
      this._epDiameter = new System.Windows.Forms.ErrorProvider(this.components);
      this._epHeight = new System.Windows.Forms.ErrorProvider(this.components);
      this._epBushelCapacity = new System.Windows.Forms.ErrorProvider(this.components);
      this._pnlBuilding.SuspendLayout();
      this._pnlBushelCapacity.SuspendLayout();
      this._pnlHeight.SuspendLayout();
      this._pnlDiameter.SuspendLayout();
      this._pnlWidth.SuspendLayout();
      this._pnlLength.SuspendLayout();
      this._pnlTonnage.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this._epLength)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._epWidth)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._epDiameter)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._epHeight)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._epBushelCapacity)).BeginInit();
      this.SuspendLayout();
      // 
      // _lblBuilding
      // 
      this._lblBuilding.AutoSize = true;
      this._lblBuilding.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this._lblBuilding.Location = new System.Drawing.Point(8, 8);
      this._lblBuilding.Name = "_lblBuilding";
      this._lblBuilding.Size = new System.Drawing.Size(99, 13);
      this._lblBuilding.TabIndex = 0;
      this._lblBuilding.Text = "Primary Building";
      // 
      // _lblAddRemove
      // 
      this._lblAddRemove.Location = new System.Drawing.Point(148, 8);
      this._lblAddRemove.Name = "_lblAddRemove";
      this._lblAddRemove.Size = new System.Drawing.Size(56, 16);
      this._lblAddRemove.TabIndex = 0;
      this._lblAddRemove.TabStop = true;
      this._lblAddRemove.Text = "Add";
      this._lblAddRemove.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._lblAddRemove_LinkClicked);
      // 
      // _pnlBuilding
      // 
      this._pnlBuilding.Controls.Add(this._pnlBushelCapacity);
      this._pnlBuilding.Controls.Add(this._pnlHeight);
      this._pnlBuilding.Controls.Add(this._pnlDiameter);
      this._pnlBuilding.Controls.Add(this._pnlWidth);
      this._pnlBuilding.Controls.Add(this._pnlLength);
      this._pnlBuilding.Controls.Add(this._lblBuilding);
      this._pnlBuilding.Controls.Add(this._lblAddRemove);
      this._pnlBuilding.Controls.Add(this._pnlTonnage);
      this._pnlBuilding.Location = new System.Drawing.Point(0, 0);
      this._pnlBuilding.Name = "_pnlBuilding";
      this._pnlBuilding.Size = new System.Drawing.Size(776, 104);
      this._pnlBuilding.TabIndex = 1;
      // 
      // _pnlBushelCapacity
      // 
      this._pnlBushelCapacity.Controls.Add(this._lblBushelCapacity);
      this._pnlBushelCapacity.Controls.Add(this._upDownBushelCapacity);
      this._pnlBushelCapacity.Location = new System.Drawing.Point(390, 32);
      this._pnlBushelCapacity.Name = "_pnlBushelCapacity";
      this._pnlBushelCapacity.Size = new System.Drawing.Size(184, 32);
      this._pnlBushelCapacity.TabIndex = 5;
      this._pnlBushelCapacity.Visible = false;
      // 
      // _lblBushelCapacity
      // 
      this._lblBushelCapacity.Location = new System.Drawing.Point(8, 8);
      this._lblBushelCapacity.Name = "_lblBushelCapacity";
      this._lblBushelCapacity.Size = new System.Drawing.Size(91, 16);
      this._lblBushelCapacity.TabIndex = 42;
      this._lblBushelCapacity.Text = "Bushel Capacity:";
      // 
      // _upDownBushelCapacity
      // 
      this._upDownBushelCapacity.Increment = 1;
      this._upDownBushelCapacity.Location = new System.Drawing.Point(104, 5);
      this._upDownBushelCapacity.MaxLength = 9;
      this._upDownBushelCapacity.MaxValue = 1000000;
      this._upDownBushelCapacity.Name = "_upDownBushelCapacity";
      this._upDownBushelCapacity.Size = new System.Drawing.Size(72, 23);
      this._upDownBushelCapacity.TabIndex = 5;
      this._upDownBushelCapacity.UseCommas = true;
      this._upDownBushelCapacity.Spinner2ValueChanged += new Core.UI.Spinner2ValueChangedEventHandler(this._upDownBushelCapacity_Spinner2ValueChanged);
      // 
      // _pnlHeight
      // 
      this._pnlHeight.Controls.Add(this._lnkTonnage);
      this._pnlHeight.Controls.Add(this._upDownHeight);
      this._pnlHeight.Controls.Add(this._lblHeight);
      this._pnlHeight.Location = new System.Drawing.Point(574, 32);
      this._pnlHeight.Name = "_pnlHeight";
      this._pnlHeight.Size = new System.Drawing.Size(200, 32);
      this._pnlHeight.TabIndex = 6;
      this._pnlHeight.Visible = false;
      // 
      // _lnkTonnage
      // 
      this._lnkTonnage.Location = new System.Drawing.Point(136, 8);
      this._lnkTonnage.Name = "_lnkTonnage";
      this._lnkTonnage.Size = new System.Drawing.Size(56, 16);
      this._lnkTonnage.TabIndex = 7;
      this._lnkTonnage.TabStop = true;
      this._lnkTonnage.Text = "Tonnage";
      this._lnkTonnage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._lnkTonnage_LinkClicked);
      // 
      // _upDownHeight
      // 
      this._upDownHeight.Increment = 1;
      this._upDownHeight.Location = new System.Drawing.Point(64, 5);
      this._upDownHeight.MaxValue = 200;
      this._upDownHeight.Name = "_upDownHeight";
      this._upDownHeight.Size = new System.Drawing.Size(64, 23);
      this._upDownHeight.TabIndex = 6;
      this._upDownHeight.UseCommas = true;
      this._upDownHeight.Spinner2ValueChanged += new Core.UI.Spinner2ValueChangedEventHandler(this._upDownHeight_Spinner2ValueChanged);
      // 
      // _lblHeight
      // 
      this._lblHeight.Location = new System.Drawing.Point(8, 8);
      this._lblHeight.Name = "_lblHeight";
      this._lblHeight.Size = new System.Drawing.Size(51, 16);
      this._lblHeight.TabIndex = 40;
      this._lblHeight.Text = "Height:";
      // 
      // _pnlDiameter
      // 
      this._pnlDiameter.Controls.Add(this._btnCalcDiameter);
      this._pnlDiameter.Controls.Add(this._upDownDiameter);
      this._pnlDiameter.Controls.Add(this._lblDiameter);
      this._pnlDiameter.Location = new System.Drawing.Point(206, 32);
      this._pnlDiameter.Name = "_pnlDiameter";
      this._pnlDiameter.Size = new System.Drawing.Size(184, 32);
      this._pnlDiameter.TabIndex = 4;
      this._pnlDiameter.Visible = false;
      // 
      // _btnCalcDiameter
      // 
      this._btnCalcDiameter.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._btnCalcDiameter.Image = ((System.Drawing.Image)(resources.GetObject("_btnCalcDiameter.Image")));
      this._btnCalcDiameter.Location = new System.Drawing.Point(144, 5);
      this._btnCalcDiameter.Name = "_btnCalcDiameter";
      this._btnCalcDiameter.Size = new System.Drawing.Size(24, 23);
      this._btnCalcDiameter.TabIndex = 4;
      this._btnCalcDiameter.Click += new System.EventHandler(this._btnCalcDiameter_Click);
      // 
      // _upDownDiameter
      // 
      this._upDownDiameter.Increment = 1;
      this._upDownDiameter.Location = new System.Drawing.Point(72, 5);
      this._upDownDiameter.MaxValue = 200;
      this._upDownDiameter.Name = "_upDownDiameter";
      this._upDownDiameter.Size = new System.Drawing.Size(64, 23);
      this._upDownDiameter.TabIndex = 3;
      this._upDownDiameter.Spinner2ValueChanged += new Core.UI.Spinner2ValueChangedEventHandler(this._upDownDiameter_Spinner2ValueChanged);
      // 
      // _lblDiameter
      // 
      this._lblDiameter.Location = new System.Drawing.Point(6, 8);
      this._lblDiameter.Name = "_lblDiameter";
      this._lblDiameter.Size = new System.Drawing.Size(61, 16);
      this._lblDiameter.TabIndex = 37;
      this._lblDiameter.Text = "Diameter:";
      // 
      // _pnlWidth
      // 
      this._pnlWidth.Controls.Add(this._upDownWidth);
      this._pnlWidth.Controls.Add(this._lblWidth);
      this._pnlWidth.Location = new System.Drawing.Point(346, 0);
      this._pnlWidth.Name = "_pnlWidth";
      this._pnlWidth.Size = new System.Drawing.Size(144, 32);
      this._pnlWidth.TabIndex = 3;
      this._pnlWidth.Visible = false;
      // 
      // _upDownWidth
      // 
      this._upDownWidth.Decrement = 100;
      this._upDownWidth.Increment = 100;
      this._upDownWidth.Location = new System.Drawing.Point(72, 5);
      this._upDownWidth.MaxValue = 999;
      this._upDownWidth.Name = "_upDownWidth";
      this._upDownWidth.Size = new System.Drawing.Size(64, 23);
      this._upDownWidth.TabIndex = 2;
      this._upDownWidth.Spinner2ValueChanged += new Core.UI.Spinner2ValueChangedEventHandler(this._upDownWidth_Spinner2ValueChanged);
      // 
      // _lblWidth
      // 
      this._lblWidth.Location = new System.Drawing.Point(12, 8);
      this._lblWidth.Name = "_lblWidth";
      this._lblWidth.Size = new System.Drawing.Size(56, 16);
      this._lblWidth.TabIndex = 31;
      this._lblWidth.Text = "Width:";
      // 
      // _pnlLength
      // 
      this._pnlLength.Controls.Add(this._upDownLength);
      this._pnlLength.Controls.Add(this._lblLength);
      this._pnlLength.Location = new System.Drawing.Point(206, 0);
      this._pnlLength.Name = "_pnlLength";
      this._pnlLength.Size = new System.Drawing.Size(144, 32);
      this._pnlLength.TabIndex = 2;
      this._pnlLength.Visible = false;
      // 
      // _upDownLength
      // 
      this._upDownLength.Decrement = 100;
      this._upDownLength.Increment = 100;
      this._upDownLength.Location = new System.Drawing.Point(72, 5);
      this._upDownLength.MaxValue = 999;
      this._upDownLength.Name = "_upDownLength";
      this._upDownLength.Size = new System.Drawing.Size(64, 23);
      this._upDownLength.TabIndex = 1;
      this._upDownLength.Spinner2ValueChanged += new Core.UI.Spinner2ValueChangedEventHandler(this._upDownLength_Spinner2ValueChanged);
      // 
      // _lblLength
      // 
      this._lblLength.Location = new System.Drawing.Point(6, 8);
      this._lblLength.Name = "_lblLength";
      this._lblLength.Size = new System.Drawing.Size(62, 16);
      this._lblLength.TabIndex = 29;
      this._lblLength.Text = "Length:";
      // 
      // _pnlTonnage
      // 
      this._pnlTonnage.Controls.Add(this._lblTonnageAmount);
      this._pnlTonnage.Controls.Add(this._lblTonnage);
      this._pnlTonnage.Location = new System.Drawing.Point(390, 64);
      this._pnlTonnage.Name = "_pnlTonnage";
      this._pnlTonnage.Size = new System.Drawing.Size(296, 24);
      this._pnlTonnage.TabIndex = 33;
      this._pnlTonnage.Visible = false;
      // 
      // _lblTonnageAmount
      // 
      this._lblTonnageAmount.Location = new System.Drawing.Point(64, 0);
      this._lblTonnageAmount.Name = "_lblTonnageAmount";
      this._lblTonnageAmount.Size = new System.Drawing.Size(224, 16);
      this._lblTonnageAmount.TabIndex = 50;
      this._lblTonnageAmount.Text = "0.00  (based on shelled corn)";
      // 
      // _lblTonnage
      // 
      this._lblTonnage.Location = new System.Drawing.Point(8, 0);
      this._lblTonnage.Name = "_lblTonnage";
      this._lblTonnage.Size = new System.Drawing.Size(56, 16);
      this._lblTonnage.TabIndex = 49;
      this._lblTonnage.Text = "Tonnage:";
      // 
      // label1
      // 
      this.label1.Location = new System.Drawing.Point(8, 128);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(192, 23);
      this.label1.TabIndex = 1;
      this.label1.Text = "Add Use Container Here";
      // 
      // _epLength
      // 
      this._epLength.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
      this._epLength.ContainerControl = this;
      // 
      // _epWidth
      // 
      this._epWidth.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
      this._epWidth.ContainerControl = this;
      // 
      // _epDiameter
      // 
      this._epDiameter.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
      this._epDiameter.ContainerControl = this;
      // 
      // _epHeight
      // 
      this._epHeight.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
      this._epHeight.ContainerControl = this;
      // 
      // _epBushelCapacity
      // 
      this._epBushelCapacity.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
      this._epBushelCapacity.ContainerControl = this;
      // 
      // BuildingItem
      // 
      this.Controls.Add(this.label1);
      this.Controls.Add(this._pnlBuilding);
      this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.Name = "BuildingItem";
      this.Size = new System.Drawing.Size(784, 160);
      this._pnlBuilding.ResumeLayout(false);
      this._pnlBuilding.PerformLayout();
      this._pnlBushelCapacity.ResumeLayout(false);
      this._pnlHeight.ResumeLayout(false);
      this._pnlDiameter.ResumeLayout(false);
      this._pnlWidth.ResumeLayout(false);
      this._pnlLength.ResumeLayout(false);
      this._pnlTonnage.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this._epLength)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._epWidth)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._epDiameter)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._epHeight)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._epBushelCapacity)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Write-only. The null check lets it be set even before the designer controls exist.
    /// </summary>
    public bool AddRemoveIsVisible
    {
      set
      {
        if (_lblAddRemove != null)
          _lblAddRemove.Visible = value;
      }
    }

    public string AddRemoveText
    {
      get
      {
        return _lblAddRemove.Text;
      }
      set
      {
        _lblAddRemove.Text = value;
      }
    }

    public string BuildingText
    {
      get
      {
        return _lblBuilding.Text;
      }
      set
      {
        _lblBuilding.Text = value;
      }
    }

    public bool IsAddItem { get; set; }

    /// <summary>
    /// Read only by AddUseContainer. Changing it afterwards does not reach the current container.
    /// </summary>
    public bool IsPrimaryBuildingItem { get; set; }

    public bool ShowErrorIcons
    {
      get
      {
        return _showErrorIcons;
      }
      // Error icons are refreshed here before the flag is passed to the container, so this
      // control's icons reflect the new setting first.
      set
      {
        _showErrorIcons = value;
        UpdateErrorIcons();
        _useContainer.ShowErrorIcons = _showErrorIcons;
	    }
    }

    /// <summary>
    /// Backed entirely by the container; this control stores no footage of its own.
    /// </summary>
    public int TotalSquareFootage
    {
      get
      {
        return _useContainer.TotalSquareFootage;
      }
      set
      {
        _useContainer.TotalSquareFootage = value;
      }
    }

    public UseDimensionedBy UseDimensionedBy
    {
      get
      {
        return _useDimensionedBy;
      }
      set
      {
        _useDimensionedBy = value;
      }
    }

    /// <summary>
    /// Setting true makes all dimension panels visible, then always resets the mode to LengthWidth,
    /// which hides every panel except length and width. Setting false hides everything.
    /// ChangeUseDimensionedBy then does nothing, so the stored mode and the control height stay as
    /// they were.
    /// </summary>
    public bool UseDimensions
    {
      get
      {
        return _useDimensions;
      }
      set
      {
        _useDimensions = value;
        _pnlLength.Visible = value;
        _pnlWidth.Visible = value;
        _pnlDiameter.Visible = value;
        _pnlHeight.Visible = value;
        _pnlBushelCapacity.Visible = value;
        _pnlTonnage.Visible = value;
        ChangeUseDimensionedBy(UseDimensionedBy.LengthWidth);
      }
    }
    #endregion

    #region Public Methods

    /// <summary>
    /// Replaces the container with a new one configured from the current settings. The placeholder
    /// label is removed from Controls and the new container is added in its place.
    /// </summary>
    public void AddUseContainer()
    {
      this.Controls.Remove(label1);

      _useContainer = new UseContainer()
      { 
        ShowErrorIcons = this.ShowErrorIcons,
        IsPrimaryUseContainer = this.IsPrimaryBuildingItem,
        UseDimensions = this.UseDimensions
      };

      // Use items are set up before the container is placed and before its events are wired, so
      // setup does not raise events into this control.
      _useContainer.SetupUseItems();

      this.Controls.Add(_useContainer);
      _useContainer.Top = _pnlBuilding.Bottom;

      _useContainer.SizeChanged += new System.EventHandler(this._useContainer_SizeChanged);
      _useContainer.SquareFootageChanged += new System.EventHandler(this._useContainer_SquareFootageChanged);
      _useContainer.UseComboBoxSelectedIndexChanged += new XV.UI.UseContainer.UseComboBoxSelectedIndexChangedEventHandler(this._useContainer_UseComboBoxSelectedIndexChanged);
      _useContainer.UseContainerChanged += new XV.UI.UseContainer.UseContainerChangedEventHandler(this._useContainer_UseContainerChanged);

      // The height is set once here, and _useContainer_SizeChanged keeps it in step afterwards.
      this.Height = _useContainer.Bottom;

    }

    /// <summary>
    /// Only the first entry supplies the building dimensions. An empty list leaves the spinners
    /// untouched but is still passed on to the container.
    /// </summary>
    public void AddUseItems(List<UseDataToSave> useDatas)
    {
      if (useDatas.Count > 0)
      {
        // Get the info. from the first and only building item for the BuildingItem control itself.
        UseDataToSave ud = useDatas[0];
        SetDimensions(ud);
      }

      _useContainer.AddUseItems(useDatas);

    }

    public bool AnySquareFootagesApply()
    {
      return _useContainer.AnySquareFootagesApply;
    }

    /// <summary>
    /// Does nothing unless UseDimensions is true; in that case the mode is not stored either. Only
    /// LengthWidth and any unlisted mode, LengthWidthProfile included, get the length/width layout
    /// and tell the container that square footage applies. Every diameter or bushel mode tells it
    /// that square footage does not apply.
    /// </summary>
    private void ChangeUseDimensionedBy(UseDimensionedBy useDimensionedBy)
    {
      if (this.UseDimensions)
      {
      switch (useDimensionedBy)
      {
        case UseDimensionedBy.DiameterBushelCapacityHeight:
          ChangeUseDimensionedByToDiameterBushelCapacityHeight();
          SetupForSquareFootageApplies(false);
          break;
        case UseDimensionedBy.DiameterHeight:
          ChangeUseDimensionedByToDiameterHeight();
          SetupForSquareFootageApplies(false);
          break;
        case UseDimensionedBy.HeightBushelCapacity:
          ChangeUseDimensionedByToHeightBushelCapacity();
          SetupForSquareFootageApplies(false);
          break;
        case UseDimensionedBy.LengthWidth:
        default:
          ChangeUseDimensionedByToLengthWidth();
          SetupForSquareFootageApplies(true);
          break;
      }
        this.UseDimensionedBy = useDimensionedBy;
        UpdateErrorIcons();
      }
    }

    /// <summary>
    /// Diameter takes the length row's position (left 206, top 0). Bushel capacity then sits at
    /// 206+184=390 and height at 390+184=574. Tonnage goes under bushel capacity at top 32, so the
    /// building panel ends at 32+24=56.
    /// </summary>
    private void ChangeUseDimensionedByToDiameterBushelCapacityHeight()
    {
      _pnlLength.Visible = false;
      _pnlWidth.Visible = false;

      _pnlDiameter.Visible = true;
      _pnlDiameter.Top = _pnlLength.Top;

      _pnlBushelCapacity.Visible = true;
      _pnlBushelCapacity.Top = _pnlDiameter.Top;
      _pnlBushelCapacity.Left = _pnlDiameter.Right;

      _pnlHeight.Visible = true;
      _pnlHeight.Top = _pnlBushelCapacity.Top;
      _pnlHeight.Left = _pnlBushelCapacity.Right;

      _lnkTonnage.Visible = true;

      _pnlTonnage.Visible = true;
      _pnlTonnage.Left = _pnlBushelCapacity.Left;
      _pnlTonnage.Top = _pnlBushelCapacity.Bottom;

      _pnlBuilding.Height = _pnlTonnage.Bottom;
      _useContainer.Top = _pnlBuilding.Bottom;

      this.Height = _useContainer.Bottom;
    }

    /// <summary>
    /// Height moves right of diameter, to left 390. Bushel capacity and tonnage are hidden, so the
    /// building panel ends at the height row's bottom, 32.
    /// </summary>
    private void ChangeUseDimensionedByToDiameterHeight()
    {
      _pnlLength.Visible = false;
      _pnlWidth.Visible = false;

      _pnlDiameter.Visible = true;
      _pnlDiameter.Top = _pnlLength.Top;

      _pnlHeight.Visible = true;
      _pnlHeight.Top = _pnlDiameter.Top;
      _pnlHeight.Left = _pnlDiameter.Right;

      _lnkTonnage.Visible = true;

      _pnlBushelCapacity.Visible = false;
      _pnlTonnage.Visible = false;

      _pnlBuilding.Height = _pnlHeight.Bottom;
      _useContainer.Top = _pnlBuilding.Bottom;

      this.Height = _useContainer.Bottom;
    }

    /// <summary>
    /// Bushel capacity takes the length position (left 206), height sits right of it at 390, and
    /// tonnage sits below it. The tonnage calculator link is hidden because no diameter is shown in
    /// this mode.
    /// </summary>
    private void ChangeUseDimensionedByToHeightBushelCapacity()
    {
      _pnlLength.Visible = false;
      _pnlWidth.Visible = false;

      _pnlDiameter.Visible = false;

      _pnlBushelCapacity.Visible = true;
      _pnlBushelCapacity.Top = _pnlLength.Top;
      _pnlBushelCapacity.Left = _pnlLength.Left;

      _pnlTonnage.Visible = true;
      _pnlTonnage.Left = _pnlBushelCapacity.Left;
      _pnlTonnage.Top = _pnlBushelCapacity.Bottom;

      _pnlHeight.Visible = true;
      _pnlHeight.Top = _pnlBushelCapacity.Top;
      _pnlHeight.Left = _pnlBushelCapacity.Right;

      _lnkTonnage.Visible = false;

      _pnlBuilding.Height = _pnlTonnage.Bottom;
      _useContainer.Top = _pnlBuilding.Bottom;

      this.Height = _useContainer.Bottom;
    }

    /// <summary>
    /// Only length and width are visible. The building panel shrinks back to the length row's
    /// bottom (32).
    /// </summary>
    private void ChangeUseDimensionedByToLengthWidth()
    {
      _pnlLength.Visible = true;
      _pnlWidth.Visible = true;

      _pnlDiameter.Visible = false;
      _pnlHeight.Visible = false;
      _pnlBushelCapacity.Visible = false;

      _pnlTonnage.Visible = false;

      _pnlBuilding.Height = _pnlLength.Bottom;
      _useContainer.Top = _pnlBuilding.Bottom;

      this.Height = _useContainer.Bottom;
    }

    public void ClearUses()
    {
      _useContainer.ClearUses();
    }

    public double GetTotalSquareFootage()
    {
      return _useContainer.GetTotalSquareFootage();
    }

    /// <summary>
    /// Computes height as 1.244 × bushels / (π r²), rounded to a whole number; Math.Round sends
    /// halves to the even value. Example: diameter 30 gives r²=225 and π·225≈706.86, and 10,000
    /// bushels gives 12,440/706.86≈17.6, so the result is 18. A zero diameter returns 0.
    /// </summary>
    private int GetHeightFromDBC()
    {
      double height = 0; // in whole feet
      double radius = _upDownDiameter.Value / 2.0;
      double radiusSq = radius * radius;
      double volume = _upDownBushelCapacity.Value;

      if (radius != 0)
        height = Math.Round((1.244 * volume) / (Math.PI * radiusSq));

      return (int)height;
    }

    /// <summary>
    /// Computes diameter as 2·√(1.244 × bushels / (π h)), rounded. Example: height 18 and 10,000
    /// bushels give 12,440/56.55≈219.98, whose square root is ≈14.83, doubled to ≈29.66, so the
    /// result is 30. A zero height returns 0.
    /// </summary>
    private int GetDiameterFromHBC()
    {
      double diameter = 0; // in whole feet
      double height = _upDownHeight.Value;
      double volume = _upDownBushelCapacity.Value;

      if (height != 0)
        diameter = Math.Round((Math.Sqrt((1.244 * volume) / (Math.PI * height))) * 2);

      return (int)diameter;
    }

    /// <summary>
    /// The inverse of the two methods above: π r² h / 1.244, rounded. Example: diameter 30 and
    /// height 18 give 706.86·18/1.244≈10,228. A zero diameter or height yields 0 without any guard.
    /// </summary>
    private int GetBushelCapacityFromHD()
    {
      double radius = _upDownDiameter.Value / 2.0;
      double height = _upDownHeight.Value;

      double bc = Math.Round(Math.PI * radius * radius * height / 1.244);

      return (int)bc;
    }

    /// <summary>
    /// The first entry always receives all five spinner values and the mode, whether or not
    /// dimensions are in use. Calculated square footage is only filled in when UseDimensions is
    /// true.
    /// </summary>
    public List<UseDataToSave> GetUseDataToSave()
    {
      List<UseDataToSave> useDatas = _useContainer.GetUseDataToSave();

      if (useDatas.Count > 0)
      {
        UseDataToSave ud = useDatas[0];

        ud.Length = _upDownLength.Value;
        ud.Width = _upDownWidth.Value;
        ud.Height = _upDownHeight.Value;
        ud.Diameter = _upDownDiameter.Value;
        ud.BushelCapacity = _upDownBushelCapacity.Value;

        ud.DimensionedBy = this.UseDimensionedBy;
        if (this.UseDimensionedBy == XV.UI.UseDimensionedBy.DiameterBushelCapacityHeight)
          ud.DisabledControl = _disabledControl;
      }

      if (UseDimensions)
      {
        int index = 0;
        foreach (UseDataToSave ud in useDatas)
        {
          if (index == 0)
          {
            switch (this.UseDimensionedBy)
            {
              // The footprint is the circle area rounded up, and it also overwrites the entered
              // SF. Example: diameter 30 gives ≈706.86, so the value is 707.
              case XV.UI.UseDimensionedBy.DiameterBushelCapacityHeight:
                int diam = _upDownDiameter.Value;
                double radius = diam / 2.0;
                double sf = Math.PI * radius * radius * 1;
                int sfInt = Convert.ToInt32(Math.Ceiling(sf));

                ud.CalculatedSF = sfInt;
                ud.SF = sfInt;
                break;
              case XV.UI.UseDimensionedBy.DiameterHeight:

                int areaDiam = _upDownDiameter.Value;
                double radiusDiam = areaDiam / 2.0;
                double sfDiam = Math.PI * radiusDiam * radiusDiam * 1;
                int sfIntDiam = Convert.ToInt32(Math.Ceiling(sfDiam));

                ud.CalculatedSF = sfIntDiam;
                ud.SF = sfIntDiam;
                break;
              // SF is left as entered; only CalculatedSF is zeroed.
              case XV.UI.UseDimensionedBy.HeightBushelCapacity:
                ud.CalculatedSF = 0; // primary use can't be disabled in this case
                break;
              // Length × width, with SF left as the user entered it. Ceiling has no effect on an
              // integer product, and 999×999 still fits in an int.
              case XV.UI.UseDimensionedBy.LengthWidthProfile:
                int lapL = _upDownLength.Value;
                int lapW = _upDownWidth.Value;
                double lapSF = lapL * lapW;
                int lapSFInt = Convert.ToInt32(Math.Ceiling(lapSF));
                ud.CalculatedSF = lapSFInt;
                break;
              default:
                int areaL = _upDownLength.Value;
                int areaW = _upDownWidth.Value;
                double sf2 = areaL * areaW;
                int sfInt2 = Convert.ToInt32(Math.Ceiling(sf2));
                ud.CalculatedSF = sfInt2;
                break;
            }
          }
          else
          {
            ud.CalculatedSF = (int)ud.SF; // ud.SF is set by the database so CalculatedSF here is set to that.
          }
          // Every entry, not only the first, is stamped with the building's mode.
          ud.DimensionedBy = this.UseDimensionedBy;
          index++;
        }

      }

      return useDatas;
    }

    /// <summary>
    /// Passes the new dimensions to the container only in dimension mode. Otherwise the spinners
    /// are hidden and ignored.
    /// </summary>
    private void HandleLengthWidthChanged()
    {
      if (UseDimensions)
      {
        int l = _upDownLength.Value;
        int w = _upDownWidth.Value;

        _useContainer.HandleLengthWidthChanged(l, w);
      }
    }

    /// <summary>
    /// Compares L×W exactly with the container's total. Example: 40×50=2,000 matches a total of
    /// 2,000. The method also stores the result on the container, so calling it changes container
    /// state and is not only a query.
    /// </summary>
    private bool LengthWidthEqualsTotalSF()
    {
      int l = _upDownLength.Value;
      int w = _upDownWidth.Value;

      double sf = l * w;

      double totalSF = this.GetTotalSquareFootage();

      bool equals = sf == totalSF;
      _useContainer.LengthWidthEqualsTotalSF = equals;
      return equals;
    }

    private void OnBuildingItemChanged(bool purposeChanged, bool qualityChanged, XVSecondaryOccupancyDoc secondaryOccupancyDoc)
    {
      if (this.BuildingItemChanged != null)
        this.BuildingItemChanged(purposeChanged, qualityChanged, secondaryOccupancyDoc);
    }

    /// <summary>
    /// Each setter truncates the stored value to int and repeats the UseDimensions guard so it can
    /// also be called on its own.
    /// </summary>
    private void SetBushelCapacity(UseDataToSave primaryUseData)
    {
      if (this.UseDimensions)
      {
        _upDownBushelCapacity.Value = (int)primaryUseData.BushelCapacity;
      }
    }

    private void SetDiameter(UseDataToSave primaryUseData)
    {
      if (this.UseDimensions)
      {
        _upDownDiameter.Value = (int)primaryUseData.Diameter;
      }
    }

    /// <summary>
    /// Restores which spinner was the derived one by disabling it. The other two are marked as
    /// edited so later changes won't overwrite them. An unmatched value changes neither the flags
    /// nor any Enabled state.
    /// </summary>
    private void SetDisabledControl(UseDataToSave primaryUseData)
    {
      if (this.UseDimensions)
      {
       _disabledControl = primaryUseData.DisabledControl;
        switch (_disabledControl)
        {
          case DBCHDisabledControl.Diameter:
            _upDownDiameter.Enabled = false;
            _btnCalcDiameter.Enabled = _upDownDiameter.Enabled;
            _diameterEdited = false;
            _bushelEdited = true;
            _heightEdited = true;
            break;
          case DBCHDisabledControl.BushelCapacity:
            _upDownBushelCapacity.Enabled = false;
            _diameterEdited = true;
            _bushelEdited = false;
            _heightEdited = true;
            break;
          case DBCHDisabledControl.Height:
            _upDownHeight.Enabled = false;
            _diameterEdited = true;
            _bushelEdited = true;
            _heightEdited = false;
            break;
        }
      }
    }

    /// <summary>
    /// All values are written before the disabled control is restored.
    /// </summary>
    private void SetDimensions(UseDataToSave primaryUseData)
    {
      if (this.UseDimensions)
      {
        this.SetBushelCapacity(primaryUseData);
        this.SetDiameter(primaryUseData);
        this.SetHeight(primaryUseData);
        this.SetLength(primaryUseData);
        this.SetWidth(primaryUseData);
        this.SetDisabledControl(primaryUseData);
      }
    }

    private void SetErrorIconAlignments() 
    {
      if (UseDimensions) 
      {
        _epLength.SetIconAlignment(_upDownLength, ErrorIconAlignment.MiddleLeft);
        _epWidth.SetIconAlignment(_upDownWidth, ErrorIconAlignment.MiddleLeft);

        _epDiameter.SetIconAlignment(_upDownDiameter, ErrorIconAlignment.MiddleLeft);
        _epHeight.SetIconAlignment(_upDownHeight, ErrorIconAlignment.MiddleLeft);
        _epBushelCapacity.SetIconAlignment(_upDownBushelCapacity, ErrorIconAlignment.MiddleLeft);
      }
    }

    public bool SetFocus(int useID, int controlID)
    {
      return _useContainer.SetFocus(useID, controlID);
    }

    /// <summary>
    /// The int is cast to BuildingItemControlID. True is returned as soon as a case matches,
    /// whatever Focus itself reports. An unknown ID returns false.
    /// </summary>
    public bool SetFocusToDimension(int controlID)
    {
      switch ((BuildingItemControlID)controlID)
      {
        case BuildingItemControlID.Length:
          _upDownLength.Focus();
          return true;
        case BuildingItemControlID.Width:
          _upDownWidth.Focus();
          return true;
        case BuildingItemControlID.Height:
          _upDownHeight.Focus();
          return true;
        case BuildingItemControlID.Diameter:
          _upDownDiameter.Focus();
          return true;
        case BuildingItemControlID.BushelCapacity:
          _upDownBushelCapacity.Focus();
          return true;
        default:
          return false;
      }
    }

    private void SetHeight(UseDataToSave primaryUseData)
    {
      if (this.UseDimensions)
      {
        _upDownHeight.Value = (int)primaryUseData.Height;
      }
    }

    private void SetLength(UseDataToSave primaryUseData)
    {
      if (this.UseDimensions)
      {
        _upDownLength.Value = (int)primaryUseData.Length;
      }
    }

    private void SetWidth(UseDataToSave primaryUseData)
    {
      if (this.UseDimensions)
      {
        _upDownWidth.Value = (int)primaryUseData.Width;
      }
    }

    public void SetAddEnabled(bool enabled)
    {
      _lblAddRemove.Enabled = enabled;
    }

    public void SetPrimaryUseSelectedIndex(int index)
    {
      _useContainer.SetPrimaryUseSelectedIndex(index);
    }

    private void SetupForSquareFootageApplies(bool squareFootageApplies)
    {
      _useContainer.SetupForSquareFootageApplies(squareFootageApplies);
    }

    public void SetUseDatas(List<UseData> useDatasIPUorIAU, List<UseData> useDatasIBU, bool insertBlank)
    {
      _useContainer.SetUseDatas(useDatasIPUorIAU, useDatasIBU, insertBlank);
    }

    public void SetDataForSFDetail(
      bool isCommercial,
      bool isReadOnly,
      Dictionary<string, string> useInfo, 
      Dictionary<string, int> aboveGradeLimits, 
      int belowGradeLimit, 
      List<string> belowGradeInclusions, 
      List<string> belowGradeExclusions, 
      int minAboveGradeLevelsRequired)
    {
      _useContainer.SetDataForSFDetail(isCommercial, isReadOnly, useInfo, aboveGradeLimits, belowGradeLimit, belowGradeInclusions, belowGradeExclusions, minAboveGradeLevelsRequired);
    }

    /// <summary>
    /// True when the container holds any square-footage detail entries.
    /// </summary>
    public bool ShowSFEditLabel()
    {
      return _useContainer.SFDetails.Count > 0;
    }

    /// <summary>
    /// An empty message clears the icon. The zero check runs only when error icons are shown, so
    /// turning them off clears every icon on the next refresh.
    /// </summary>
    private void UpdateBushelCapacityErrorIcon()
    {
      string message = "";

      if (ShowErrorIcons)
      {
        if (_upDownBushelCapacity.Value == 0) // shouldn't be zero
          message = XVRS.BUSHEL_CAPACITY_IS_INVALID;
      }

      _epBushelCapacity.SetIconAlignment(_upDownBushelCapacity, ErrorIconAlignment.MiddleLeft);
      _epBushelCapacity.SetError(_upDownBushelCapacity, message);
    }

    private void UpdateDiameterErrorIcon()
    {
      string message = "";

      if (ShowErrorIcons)
      {
        if (_upDownDiameter.Value == 0) // shouldn't be zero
          message = XVRS.DIAMETER_IS_INVALID;
      }

      _epDiameter.SetIconAlignment(_upDownDiameter, ErrorIconAlignment.MiddleLeft);
      _epDiameter.SetError(_upDownDiameter, message);
    }

    private void UpdateErrorIcons()
    {
      UpdateLengthErrorIcon();
      UpdateWidthErrorIcon();
      UpdateDiameterErrorIcon();
      UpdateBushelCapacityErrorIcon();
    }

    private void UpdateHeightErrorIcon()
    {
      string message = "";

      if (ShowErrorIcons)
      {
        if (_upDownHeight.Value == 0) // shouldn't be zero
          message = XVRS.HEIGHT_IS_INVALID;
      }

      _epHeight.SetIconAlignment(_upDownHeight, ErrorIconAlignment.MiddleLeft);
      _epHeight.SetError(_upDownHeight, message);
    }

    /// <summary>
    /// The mismatch test runs first and the zero test second, so a zero length replaces the
    /// mismatch message. Because the test is skipped when icons are hidden, the container's match
    /// flag is only refreshed while icons are shown.
    /// </summary>
    private void UpdateLengthErrorIcon()
    {
      string message = "";

      if (ShowErrorIcons)
      {
        if (!LengthWidthEqualsTotalSF())
          message = XVRS.THE_LENGTH_AND_WIDTH_DO_NOT_MATCH_THE_GIVEN_SQUARE_FOOTAGE;

        if (_upDownLength.Value == 0) // shouldn't be zero
          message = XVRS.LENGTH_IS_INVALID;
      }

      _epLength.SetIconAlignment(_upDownLength, ErrorIconAlignment.MiddleLeft);
      _epLength.SetError(_upDownLength, message);
    }

    /// <summary>
    /// Tonnage is bushels × 0.028 formatted with two decimals. Example: 10,000 bushels gives
    /// 280.00.
    /// </summary>
    private void UpdateTonnage()
    {
      double bc = _upDownBushelCapacity.Value;
      double tonnage = bc * 0.028;
      _lblTonnageAmount.Text = tonnage.ToString("N2") + "  " + XVRS.BASED_ON_SHELLED_CORN;
    }

    private void UpdateWidthErrorIcon()
    {
      string message = "";

      if (ShowErrorIcons)
      {
        if (!LengthWidthEqualsTotalSF())
          message = XVRS.THE_LENGTH_AND_WIDTH_DO_NOT_MATCH_THE_GIVEN_SQUARE_FOOTAGE;

        if (_upDownWidth.Value == 0) // shouldn't be zero
          message = XVRS.WIDTH_IS_INVALID;
      }

      _epWidth.SetIconAlignment(_upDownWidth, ErrorIconAlignment.MiddleLeft);
      _epWidth.SetError(_upDownWidth, message);
    }

    /// <summary>
    /// Used when one of the three values is cleared to zero: all three spinners and the calculator
    /// button become editable again. Only the caller's own edited flag is reset here;
    /// _disabledControl is unchanged.
    /// </summary>
    private void EnableDBCH()
    {
      _upDownBushelCapacity.Enabled = true;
      _upDownDiameter.Enabled = true;
      _btnCalcDiameter.Enabled = _upDownDiameter.Enabled;
      _upDownHeight.Enabled = true;
    }

    #endregion


    #region Event Handlers

    /// <summary>
    /// Opens the calculator seeded with the current diameter. On OK the result replaces the
    /// diameter and focus moves to its spinner; otherwise focus returns to the button. The using
    /// block disposes the dialog.
    /// </summary>
    private void _btnCalcDiameter_Click(object sender, System.EventArgs e)
    {
      double radWithPerim = (double)_upDownDiameter.Value;
      int newDiam = 0;

      using (var bin = new DiameterCalculator())
      {
        bin.Initialize(radWithPerim);

        if (bin.ShowDialog(ref newDiam) == DialogResult.OK)
        {
          _upDownDiameter.Value = newDiam;
          _upDownDiameter.Focus();
        }
        else
        {
          _btnCalcDiameter.Focus();
        }
      }
    }

    /// <summary>
    /// Raises the add/remove event first and then the general change event.
    /// </summary>
    private void _lblAddRemove_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
    {
      if (this.AddRemoveClicked != null)
        this.AddRemoveClicked(this, e);

      OnBuildingItemChanged(false, false, null);
    }

    /// <summary>
    /// Shows the tonnage calculator seeded with diameter and height. Nothing is read back from it.
    /// </summary>
    private void _lnkTonnage_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
    {
      double radWithPerim = (double)_upDownDiameter.Value;
      double height = (double)_upDownHeight.Value;

      using (var bin = new TonnageCalculator())
      {
        bin.Initialize(radWithPerim, height);
        bin.ShowDialog();
      }

      _lnkTonnage.Focus();
    }
    
    /// <summary>
    /// Derivation runs only in DiameterBushelCapacityHeight mode and only while this spinner is
    /// enabled. A spinner is disabled before its derived value is assigned, so a handler raised by
    /// that assignment skips derivation. Example: with height 18 entered and diameter untouched,
    /// typing 10,000 bushels computes and locks diameter 30. The second test then sees the disabled
    /// diameter and leaves height alone.
    /// </summary>
    private void _upDownBushelCapacity_Spinner2ValueChanged(object sender, EventArgs e)
    {
      UpdateBushelCapacityErrorIcon();
      UpdateTonnage();

      if (this.UseDimensionedBy == XV.UI.UseDimensionedBy.DiameterBushelCapacityHeight && _upDownBushelCapacity.Enabled)
      {
        if (_upDownBushelCapacity.Value != 0)
        {
          if (_upDownHeight.Enabled && _upDownHeight.Value != 0 && !_diameterEdited)
          {
            _upDownDiameter.Enabled = false;
            _btnCalcDiameter.Enabled = _upDownDiameter.Enabled;
            _upDownDiameter.Value = GetDiameterFromHBC();
            _disabledControl = DBCHDisabledControl.Diameter;
          }

          if (_upDownDiameter.Enabled && _upDownDiameter.Value != 0 && !_heightEdited)
          {
            _upDownHeight.Enabled = false;
            _upDownHeight.Value = GetHeightFromDBC();
            _disabledControl = DBCHDisabledControl.Height;
          }

          _bushelEdited = true;
        }
        else // value was set to 0
        {
          // Zero means the value was removed, so all three become editable and this one is
          // eligible for derivation again.
          EnableDBCH();
          _bushelEdited = false;
        }
      }

      OnBuildingItemChanged(false, false, null);
    }

    /// <summary>
    /// Same scheme as bushel capacity: with height set and bushels not edited, bushels are derived;
    /// otherwise, with bushels set and height not edited, height is derived.
    /// </summary>
    private void _upDownDiameter_Spinner2ValueChanged(object sender, EventArgs e)
    {
      UpdateDiameterErrorIcon();

      if (this.UseDimensionedBy == XV.UI.UseDimensionedBy.DiameterBushelCapacityHeight && _upDownDiameter.Enabled)
      {
        if (_upDownDiameter.Value != 0)
        {
          if (_upDownHeight.Enabled && _upDownHeight.Value != 0 && !_bushelEdited)
          {
            _upDownBushelCapacity.Enabled = false;
            _upDownBushelCapacity.Value = GetBushelCapacityFromHD();
            _disabledControl = DBCHDisabledControl.BushelCapacity;
          }

          if (_upDownBushelCapacity.Enabled && _upDownBushelCapacity.Value != 0 && !_heightEdited)
          {
            _upDownHeight.Enabled = false;
            _upDownHeight.Value = GetHeightFromDBC();
            _disabledControl = DBCHDisabledControl.Height;
          }

          _diameterEdited = true;
        }
        else // value was set to 0
        {
          EnableDBCH();
          _diameterEdited = false;
        }
      }

      OnBuildingItemChanged(false, false, null);
    }
    
    /// <summary>
    /// With diameter set and bushels not edited, bushels are derived; otherwise, with bushels set
    /// and diameter not edited, diameter is derived.
    /// </summary>
    private void _upDownHeight_Spinner2ValueChanged(object sender, EventArgs e)
    {
      UpdateHeightErrorIcon();

      if (this.UseDimensionedBy == XV.UI.UseDimensionedBy.DiameterBushelCapacityHeight && _upDownHeight.Enabled)
      {
        if (_upDownHeight.Value != 0)
        {
          if (_upDownDiameter.Enabled && _upDownDiameter.Value != 0 && !_bushelEdited)
          {
            _upDownBushelCapacity.Enabled = false;
            _upDownBushelCapacity.Value = GetBushelCapacityFromHD();
            _disabledControl = DBCHDisabledControl.BushelCapacity;
          }

          if (_upDownBushelCapacity.Enabled && _upDownBushelCapacity.Value != 0 && !_diameterEdited)
          {
            _upDownDiameter.Enabled = false;
            _btnCalcDiameter.Enabled = _upDownDiameter.Enabled;
            _upDownDiameter.Value = GetDiameterFromHBC();
            _disabledControl = DBCHDisabledControl.Diameter;
          }

          _heightEdited = true;
        }
        else // value was set to 0
        {
          EnableDBCH();
          _heightEdited = false;
        }
     }

      OnBuildingItemChanged(false, false, null);
    }

    /// <summary>
    /// Both icons are refreshed because the length/width-versus-total match depends on both values.
    /// </summary>
    private void _upDownLength_Spinner2ValueChanged(object sender, System.EventArgs e)
    {
      HandleLengthWidthChanged();
      UpdateLengthErrorIcon();
      UpdateWidthErrorIcon();

      OnBuildingItemChanged(false, false, null);
    }

    private void _upDownWidth_Spinner2ValueChanged(object sender, System.EventArgs e)
    {
      HandleLengthWidthChanged();
      UpdateWidthErrorIcon();
      UpdateLengthErrorIcon();

      OnBuildingItemChanged(false, false, null);
    }

    /// <summary>
    /// Keeps this control's height ending at the container's bottom as uses are added or removed.
    /// </summary>
    private void _useContainer_SizeChanged(object sender, System.EventArgs e)
    {
      this.Height = _useContainer.Bottom;
    }

    /// <summary>
    /// A new total can make or break the L×W match, so the length and width icons are refreshed
    /// after forwarding the event.
    /// </summary>
    private void _useContainer_SquareFootageChanged(object sender, System.EventArgs e)
    {
      if (this.SquareFootageChanged != null)
        this.SquareFootageChanged(sender, e);

      UpdateWidthErrorIcon();
      UpdateLengthErrorIcon();

      OnBuildingItemChanged(false, false, null);
    }

    /// <summary>
    /// The layout switches to the mode of the newly selected use before the host hears about the
    /// change.
    /// </summary>
    private void _useContainer_UseComboBoxSelectedIndexChanged(bool isPrimaryUseUseItem, string imageName, UseDimensionedBy useDimensionedBy)
    {
      ChangeUseDimensionedBy(useDimensionedBy);

      if (this.UseComboBoxSelectedIndexChanged != null)
        this.UseComboBoxSelectedIndexChanged(isPrimaryUseUseItem, imageName);
    }

    private void _useContainer_UseContainerChanged(bool purposeChanged, bool qualityChanged, XVSecondaryOccupancyDoc secondaryOccupancyDoc)
    {
      OnBuildingItemChanged(purposeChanged, qualityChanged, secondaryOccupancyDoc);
    }

		#endregion

  }
}
