using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Core.UI;

namespace XV.UI
{
  /// <summary>
  ///   Single item used to set balcony material, size, railing/wall type, and count. Used in the
  ///   BalconyList control.
  /// </summary>
  public class BalconyItem : UserControl
  {
    /// <summary>
    /// Extra pixels added to a measured item width when the drop-down list will show a scroll bar.
    /// </summary>
    const int SCROLL_BAR_ADJUST = 20;

    /// <summary>
    ///   Raised when the add/remove link has been clicked.
    /// </summary>
    public event System.EventHandler AddRemoveClicked;

    /// <summary>
    ///   Raised when the settings change for this balcony item (if <see cref="_allowChangedEvent"/> is true).
    /// </summary>
    public event System.EventHandler BalconyItemChanged;

    /// <summary>
    ///   If true, the balcony changed state is allowed to propogate to the container.
    /// </summary>
    public bool _allowChangedEvent = false;


    CheckBox _chkBalcony;
    Label    _lblSize;
    Label    _lblRailingWallType;
    ComboBox _cmbMaterial;
    ComboBox _cmbRailingWallType;
    ComboBox _cmbSize;
    AsymSpinner2 _upDownCount;
    LinkLabel _lblAddRemove;

    /// <summary>
    ///   Constructor
    /// </summary>
    public BalconyItem()
    {
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();
      // This runs after InitializeComponent so that the designer text, such as "Balcony:" and
      // "Add", already exists to be replaced.
      LanguageReplacer.Replace( this );
    }

    /// <summary>
    ///   Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      base.Dispose( disposing );
    }

    // NOTE: The following procedure is required by the Windows.Forms Designer.
    // It can be modified using the Windows.Forms Designer.  Do not modify it
    // using the code editor.
    private void InitializeComponent()
    {
      this._chkBalcony = new System.Windows.Forms.CheckBox();
      this._lblSize = new System.Windows.Forms.Label();
      this._lblRailingWallType = new System.Windows.Forms.Label();
      this._cmbMaterial = new System.Windows.Forms.ComboBox();
      this._cmbRailingWallType = new System.Windows.Forms.ComboBox();
      this._cmbSize = new System.Windows.Forms.ComboBox();
      this._upDownCount = new Core.UI.AsymSpinner2();
      this._lblAddRemove = new System.Windows.Forms.LinkLabel();
      this.SuspendLayout();
      // 
      // _chkBalcony
      // 
      this._chkBalcony.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._chkBalcony.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
      this._chkBalcony.Location = new System.Drawing.Point( 26, 4 );
      this._chkBalcony.Name = "_chkBalcony";
      this._chkBalcony.Size = new System.Drawing.Size( 62, 16 );
      this._chkBalcony.TabIndex = 0;
      this._chkBalcony.Text = "Balcony:";
      this._chkBalcony.CheckedChanged += new System.EventHandler( this._chkBalcony_CheckedChanged );
      // 
      // _lblSize
      // 
      this._lblSize.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._lblSize.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
      this._lblSize.Location = new System.Drawing.Point( 238, 6 );
      this._lblSize.Name = "_lblSize";
      this._lblSize.Size = new System.Drawing.Size( 50, 13 );
      this._lblSize.TabIndex = 1;
      this._lblSize.Text = "Size:";
      this._lblSize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // _lblRailingWallType
      // 
      this._lblRailingWallType.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._lblRailingWallType.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
      this._lblRailingWallType.Location = new System.Drawing.Point( 380, 6 );
      this._lblRailingWallType.Name = "_lblRailingWallType";
      this._lblRailingWallType.Size = new System.Drawing.Size( 117, 13 );
      this._lblRailingWallType.TabIndex = 2;
      this._lblRailingWallType.Text = "Railing/Wall Type:";
      this._lblRailingWallType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // _cmbMaterial
      // 
      this._cmbMaterial.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this._cmbMaterial.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
      this._cmbMaterial.Location = new System.Drawing.Point( 89, 2 );
      this._cmbMaterial.Name = "_cmbMaterial";
      this._cmbMaterial.Size = new System.Drawing.Size( 145, 21 );
      this._cmbMaterial.TabIndex = 1;
      this._cmbMaterial.SelectedIndexChanged += new System.EventHandler( this._cmbMaterial_SelectedIndexChanged );
      // 
      // _cmbRailingWallType
      // 
      this._cmbRailingWallType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this._cmbRailingWallType.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
      this._cmbRailingWallType.Location = new System.Drawing.Point( 501, 2 );
      this._cmbRailingWallType.Name = "_cmbRailingWallType";
      this._cmbRailingWallType.Size = new System.Drawing.Size( 128, 21 );
      this._cmbRailingWallType.TabIndex = 3;
      this._cmbRailingWallType.SelectedIndexChanged += new System.EventHandler( this._cmbRailingWallType_SelectedIndexChanged );
      // 
      // _cmbSize
      // 
      this._cmbSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this._cmbSize.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
      this._cmbSize.Location = new System.Drawing.Point( 291, 2 );
      this._cmbSize.Name = "_cmbSize";
      this._cmbSize.Size = new System.Drawing.Size( 80, 21 );
      this._cmbSize.TabIndex = 2;
      this._cmbSize.SelectedIndexChanged += new System.EventHandler( this._cmbSize_SelectedIndexChanged );
      // 
      // _upDownCount
      // 
      this._upDownCount.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
      this._upDownCount.Increment = 1;
      this._upDownCount.Location = new System.Drawing.Point( 641, 2 );
      this._upDownCount.MaxValue = 9999;
      this._upDownCount.Name = "_upDownCount";
      this._upDownCount.Size = new System.Drawing.Size( 65, 23 );
      this._upDownCount.TabIndex = 4;
      this._upDownCount.Spinner2ValueChanged += new Core.UI.Spinner2ValueChangedEventHandler( this._upDownCount_Spinner2ValueChanged );
      // 
      // _lblAddRemove
      // 
      this._lblAddRemove.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._lblAddRemove.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
      this._lblAddRemove.Location = new System.Drawing.Point( 738, 4 );
      this._lblAddRemove.Name = "_lblAddRemove";
      this._lblAddRemove.Size = new System.Drawing.Size( 79, 16 );
      this._lblAddRemove.TabIndex = 5;
      this._lblAddRemove.TabStop = true;
      this._lblAddRemove.Text = "Add";
      this._lblAddRemove.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler( this._lblAddRemove_LinkClicked );
      // 
      // BalconyItem
      // 
      this.Controls.Add( this._lblAddRemove );
      this.Controls.Add( this._upDownCount );
      this.Controls.Add( this._cmbSize );
      this.Controls.Add( this._cmbRailingWallType );
      this.Controls.Add( this._cmbMaterial );
      this.Controls.Add( this._lblRailingWallType );
      this.Controls.Add( this._lblSize );
      this.Controls.Add( this._chkBalcony );
      this.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
      this.Name = "BalconyItem";
      this.Size = new System.Drawing.Size( 833, 25 );
      this.ResumeLayout( false );

    }

    /// <summary>
    ///   Adds a list of items to the Material combobox. Then adjusts the drop-down width of the combobox
    ///   to fit the width of all items in the list.
    /// </summary>
    /// <param name="items">The list of items to add.</param>
    public void AddMaterialItems( string[] items )
    {
      // The list is cleared first, so each call replaces the previous items rather than appending
      // to them.
      _cmbMaterial.Items.Clear();
      _cmbMaterial.Items.AddRange( items );
      AdjustDropdownWidth( _cmbMaterial );
    }

    public List<string> GetMaterialItems()
    {
      List<string> items = new List<string>();
      // This cast throws if an item that is not a string was ever added to the combo box.
      foreach ( string item in _cmbMaterial.Items )
        items.Add( item );

      return items;
    }

    /// <summary>
    ///   Adds a list of items to the Size combobox. Then adjusts the drop-down width of the combobox
    ///   to fit the width of all items in the list.
    /// </summary>
    /// <param name="items">The list of items to add.</param>
    public void AddSizeItems( string[] items )
    {
      _cmbSize.Items.Clear();
      _cmbSize.Items.AddRange( items );
      AdjustDropdownWidth( _cmbSize );
    }

    private static void AdjustDropdownWidth( ComboBox cb )
    {
      int maxWidth = 0;
      string itemText;
      int itemWidth;

      foreach ( object item in cb.Items )
      {
        itemText = item.ToString();
        // Empty strings are skipped so they cannot affect the width.
        if ( itemText.Length > 0 )
        {
          itemWidth = TextRenderer.MeasureText( itemText, cb.Font ).Width;
          // Every item gets the same extra width once the list holds more items than the drop-down
          // can show, because a scroll bar will then take up part of the drop-down.
          if ( cb.Items.Count > cb.MaxDropDownItems )
            itemWidth += SCROLL_BAR_ADJUST;
          // The drop-down only ever widens, never narrows. It is never set below the combo's own
          // width or below its current DropDownWidth, so loading a shorter list after a longer one
          // keeps the wider drop-down.
          if ( itemWidth > maxWidth && itemWidth > cb.Width && itemWidth > cb.DropDownWidth )
          {
            cb.DropDownWidth = itemWidth;
            maxWidth = itemWidth;
          }
        }
      }
    } 

    public List<string> GetSizeItems()
    {
      List<string> items = new List<string>();
      foreach ( string item in _cmbSize.Items )
        items.Add( item );

      return items;       
    }

    /// <summary>
    ///   Adds a list of items to the Railing/Wall type combobox. Then adjusts the drop-down width of the combobox
    ///   to fit the width of all items in the list.
    /// </summary>
    /// <param name="items">The list of items to add.</param>
    public void AddRailingWallTypeItems( string[] items )
    {
      _cmbRailingWallType.Items.Clear();
      _cmbRailingWallType.Items.AddRange( items );
      AdjustDropdownWidth( _cmbRailingWallType );
    }

    public List<string> GetRailingWallTypeItems()
    {
      List<string> items = new List<string>();
      foreach ( string item in _cmbRailingWallType.Items )
        items.Add( item );

      return items;
    }

    /// <summary>
    ///   Returns true if the material, size, and railing desc matches the specified item,
    ///   false otherwise.
    /// </summary>
    /// <param name="item">The item to compare.</param>
    /// <returns>True or false.</returns>
    public bool Matches( BalconyItem item )
    {
      // This compares the displayed text, not the selected indexes. Two items with identical
      // labels match even if their lists differ, and the count and checked state are ignored.
      return ( ( MaterialDesc == item.MaterialDesc )
        && ( SizeDesc == item.SizeDesc )
        && ( RailingDesc == item.RailingDesc ) );
    }

    /// <summary>
    ///   Returns or sets true or false depending on the checked state of the check box.
    /// </summary>
    public bool Checked
    {
      get { return _chkBalcony.Checked; }
      set { _chkBalcony.Checked = value; }
    }

    /// <summary>
    ///   The add or remove link text.
    /// </summary>
    public string AddRemoveText
    {
      get { return _lblAddRemove.Text; }
      set { _lblAddRemove.Text = value; }
    }

    /// <summary>
    ///   Gets/sets balcony material description.
    /// </summary>
    public string MaterialDesc
    {
      // Because the combo uses DropDownList style, setting Text only takes effect when the value
      // matches an existing item.
      get { return _cmbMaterial.Text; }
      set { _cmbMaterial.Text = value; }
    }

    /// <summary>
    ///   Gets/sets balcony material selected index
    /// </summary>
    public int MaterialSelectedIndex
    {
      get { return _cmbMaterial.SelectedIndex; }
      set { _cmbMaterial.SelectedIndex = value; }
    }

    /// <summary>
    ///   Gets/sets balcony size description.
    /// </summary>
    public string SizeDesc
    {
      get { return _cmbSize.Text; }
      set { _cmbSize.Text = value; }
    }

    /// <summary>
    ///   Gets/sets balcony size selected index
    /// </summary>
    public int SizeSelectedIndex
    {
      get { return _cmbSize.SelectedIndex; }
      set { _cmbSize.SelectedIndex = value; }
    }

    /// <summary>
    ///   Gets/sets balcony railing description.
    /// </summary>
    public string RailingDesc
    {
      get { return _cmbRailingWallType.Text; }
      set { _cmbRailingWallType.Text = value; }
    }

    /// <summary>
    ///   Gets/sets balcony railing selected index
    /// </summary>
    public int RailingSelectedIndex
    {
      get { return _cmbRailingWallType.SelectedIndex; }
      set { _cmbRailingWallType.SelectedIndex = value; }
    }

    /// <summary>
    ///   Gets/sets the balcony count.
    /// </summary>
    public int BalconyCount
    {
      // The spinner's MaxValue is 9999, set in InitializeComponent.
      get { return _upDownCount.Value; }
      set { _upDownCount.Value = value; }
    }

    /// <summary>
    ///   Raises the <see cref="AddRemoveClicked"/> event.
    /// </summary>
    private void OnAddRemoveClicked()
    {
      System.EventHandler handler = AddRemoveClicked;
      if ( handler != null )
        handler( this, System.EventArgs.Empty );
    }

    /// <summary>
    ///   Raises the <see cref="BalconyItemChanged"/> event.
    /// </summary>
    private void OnBalconyItemChanged()
    {
      System.EventHandler handler = BalconyItemChanged;
      if ( handler != null )
        handler( this, System.EventArgs.Empty );
    }

    /// <summary>
    ///   Called when the count is changed.
    /// </summary>
    private void OnCountChanged()
    {
      // Update the checked state
      if ( BalconyCount == 0 )
        Checked = false;
      else
        Checked = true;

      // Unlike the combo and check box handlers, this handler is not gated by _allowChangedEvent.
      // Count changes always sync the check box, even while the flag is false during setup.
      if ( _allowChangedEvent )
        OnBalconyItemChanged();
    }

    /// <summary>
    ///   Called when the combo box has been changed.
    /// </summary>
    private void OnComboBoxChanged()
    {
      // If the build count is currently 0 when one of the comboboxes
      // has been changed, set the count to 1 and enable the checked state
      if ( BalconyCount == 0 )
      {
        // Raising the count fires the spinner's value-changed handler, which re-checks the box
        // and, with changes allowed, raises BalconyItemChanged before the one raised at the end of
        // this method.
        BalconyCount = 1;
        Checked = true;
      }

      // This raises the event unconditionally. The combo handlers only reach this method while
      // _allowChangedEvent is true.
      OnBalconyItemChanged();
    }

    /// <summary>
    ///   Called when the check box has been changed.
    /// </summary>
    private void OnCheckedChanged()
    {
      // If initiating a balcony, set the count to 1
      if ( ( BalconyCount == 0 ) && ( Checked == true ) )
      {
        // This count change re-enters OnCountChanged through the spinner event; Checked is already
        // true there, so the check box does not fire again and the recursion stops.
        BalconyCount = 1;
      }
      // If terminating a balcony, set the count to 0
      else if ( ( BalconyCount > 0 ) && ( Checked == false ) )
      {
        // Setting the count to 0 re-enters OnCountChanged, which sets Checked to false; the value
        // is unchanged, so the cycle ends. A container may therefore receive BalconyItemChanged
        // from this path even though this method raises nothing itself.
        BalconyCount = 0;
      }
    }

    private void _lblAddRemove_LinkClicked( object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e )
    {
      OnAddRemoveClicked();
    }

    private void _upDownCount_Spinner2ValueChanged( object sender, System.EventArgs e )
    {
      OnCountChanged();
    }

    private void _cmbMaterial_SelectedIndexChanged( object sender, System.EventArgs e )
    {
      if ( _allowChangedEvent )
        OnComboBoxChanged();
    }

    private void _cmbSize_SelectedIndexChanged( object sender, System.EventArgs e )
    {
      if ( _allowChangedEvent )
        OnComboBoxChanged();
    }

    private void _cmbRailingWallType_SelectedIndexChanged( object sender, System.EventArgs e )
    {
      if ( _allowChangedEvent )
        OnComboBoxChanged();
    }

    private void _chkBalcony_CheckedChanged( object sender, System.EventArgs e )
    {
      if ( _allowChangedEvent )
        OnCheckedChanged();
    }
  }
}
