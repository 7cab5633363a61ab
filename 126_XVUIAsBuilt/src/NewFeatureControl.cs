/*
 * Presents one feature row made of a check box, a quantity spinner and an optional quality
 * drop-down, and raises DataChanged when any of them changes. The check box and spinner are kept
 * in step through a re-entry flag, so a change in one updates the other without looping back.
 * Validation applies only to checked rows and reports a missing quantity or a missing quality. The
 * message is shown as an error icon only while ShowErrorIcons is on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Core.UI;
using Ixrerio.Data.XVRes;

namespace XV.UI.AsBuilt
{
  public partial class NewFeatureControl : UserControl
  {
    #region " Fields "

    private const int LABEL_RIGHT_MARGIN = 8;
    private const int CHECK_BOX_SIZE_BEFORE_TEXT = 12;

    #endregion " Fields "

    public NewFeatureControl()
    {
      this.SetStyle(ControlStyles.DoubleBuffer, true);
      this.SetStyle(ControlStyles.UserPaint, true);
      this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
      InitializeComponent();
      LanguageReplacer.Replace(this);
      this._errorProvider.ContainerControl = (ContainerControl)this.Parent;
      this._errorProvider.SetIconAlignment(this, ErrorIconAlignment.MiddleLeft);
    }

    #region " Event Wire Up "

    /// <summary>
    /// The control's width follows the spinner's right edge, so the control spans the check box and
    /// the spinner.
    /// </summary>
    private void _numericUpDown_LocationChanged(object sender, EventArgs e)
    {
      this.Width = this._numericUpDown.Right;
    }

    public event EventHandler DataChanged;

    private void OnDataChanged()
    {
      EventHandler ae = DataChanged;
      if (ae != null)
      {
        ae(this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// Set while one sync handler updates the other control, so the change event that this update
    /// fires is ignored instead of syncing back.
    /// </summary>
    private bool _handlingEvent = false;

    private void _checkBox_CheckedChanged(object sender, EventArgs e)
    {
      if (!_handlingEvent)
      {
        _handlingEvent = true;

        // Checking the box while the quantity is 0 sets it to 1, and unchecking the box resets it
        // to 0.
        if (this._checkBox.Checked && this._numericUpDown.Value == 0)
          this._numericUpDown.Value = 1;
        else
          this._numericUpDown.Value = 0;

        if (_showErrorIcons)
          ValidateData();

        OnDataChanged();

        _handlingEvent = false;
      }
    }

    private void _numericUpDown_ValueChanged(object sender, EventArgs e)
    {
      if (!_handlingEvent)
      {
        _handlingEvent = true;

        // Any positive quantity checks the box, and a quantity of 0 unchecks it.
        this._checkBox.Checked = this._numericUpDown.Value > 0;

        if (_showErrorIcons)
          ValidateData();

        OnDataChanged();

        _handlingEvent = false;
      }
    }

    private void _comboBoxQuality_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (_showErrorIcons)
        ValidateData();

      OnDataChanged();
    }

    #endregion " Event Wire Up "

    #region " Properties "

    [Browsable(true)]
    [Category("Appearance")]
    public string DisplayText
    {
      get
      {
        return this._checkBox.Text;
      }
      set
      {
        this._checkBox.Text = value;
      }
    }

    [Browsable(false)]
    public int CheckBoxWidth
    {
      get
      {
        return this._checkBox.Width;
      }
      set
      {
        this._checkBox.Width = value;
      }
    }

    private bool _showQuality = false;
    private bool _showQuantity = false;

    [Category("Behavior")]
    public bool Checked
    {
      get
      {
        return this._checkBox.Checked;
      }
      set
      {
        this._checkBox.Checked = value;
      }
    }

    [Category("Behavior")]
    public int Quantity
    {
      get
      {
        return this._numericUpDown.Value;
      }
      set
      {
        this._numericUpDown.Value = value;
      }
    }

    /// <summary>
    /// Maps between the combo's visible description and the item tag through _availableQualities.
    /// An unmatched description reads as null, and an unmatched tag clears the selection.
    /// </summary>
    [Browsable(false)]
    public string Quality
    {
      get
      {
        foreach (ItemReplPair pair in _availableQualities)
        {
          if (pair.Desc == this._comboBoxQuality.Text)
            return pair.Tag;
        }

        return null;
      }
      set
      {
        foreach (ItemReplPair pair in _availableQualities)
        {
          if (pair.Tag == value)
          {
            this._comboBoxQuality.SelectedItem = pair.Desc;
            return;
          }
        }

        this._comboBoxQuality.SelectedIndex = -1;
      }
    }

    [Category("Behavior")]
    public bool ShowSpinner
    {
      get
      {
        return this._showQuantity;
      }
      set
      {
        this._showQuantity = value;

        this._numericUpDown.Visible = value;
      }
    }

    [Category("Behavior")]
    public bool ShowQuality
    {
      get
      {
        return this._showQuality;
      }
      set
      {
        this._showQuality = value;

        this._comboBoxQuality.Visible = value;
      }
    }

    private List<ItemReplPair> _availableQualities = new List<ItemReplPair>();

    private string _errorText = null;

    [Browsable(false)]
    public string ErrorIconText
    {
      get { return _errorText; }
      // The text is always stored but is shown only when error icons are on. Turning
      // ShowErrorIcons on later displays the stored text.
      set
      {
        _errorText = value;
        if (_showErrorIcons)
          _errorProvider.SetError(this, _errorText);
      }
    }

    [Browsable(false)]
    public bool HasData
    {
      get
      {
        // The spinner counts as data only while it is shown, and index 0 of the quality list is
        // not counted as data.
        if (Checked == true)
          return true;

        if (ShowSpinner == true && this._numericUpDown.Value > 0)
          return true;

        if (ShowQuality == true && this._comboBoxQuality.SelectedIndex > 0)
          return true;
      

        return false;
      }
    }

    private bool _showErrorIcons;
    public bool ShowErrorIcons
    {
      get { return _showErrorIcons; }
      set
      {
        _showErrorIcons = value;
        if (_showErrorIcons && _errorText != null)
          _errorProvider.SetError(this, _errorText);
        else
          _errorProvider.SetError(this, null);
      }
    }

    #endregion

    /// <summary>
    /// Resetting the controls fires their change handlers, which can raise DataChanged.
    /// </summary>
    public void Clear()
    {
      this._checkBox.Checked = false;
      this._numericUpDown.Value = 0;
      this._comboBoxQuality.SelectedIndex = -1;
    }

    /// <summary>
    /// Only checked rows are validated. The quantity check runs before the quality check, so a row
    /// missing both reports only the quantity message. The message is also stored in ErrorIconText,
    /// and a valid row clears it.
    /// </summary>
    public string ValidateData()
    {
      bool isChecked = this._checkBox.Checked;
      bool qtyGtZero = this._numericUpDown.Value > 0;
      bool qualitySelected = this._comboBoxQuality.SelectedIndex > 0;

      if (isChecked)
      {
        if (ShowSpinner && !qtyGtZero)
        {
          ErrorIconText = XVRS.NO_QUANTITY_ENTEREDDOT;
          return ErrorIconText;
        }

        if (ShowQuality && !qualitySelected)
        {
          ErrorIconText = XVRS.NO_ITEM_QUALITY_ENTEREDDOT;
          return ErrorIconText;
        }
      }

      ErrorIconText = null;
      return null;
    }

    public void SetEnabled(bool enabled)
    {
      this._checkBox.Enabled = enabled;
      this._numericUpDown.Enabled = enabled;
      this._comboBoxQuality.Enabled = enabled;
    }
  }
}
