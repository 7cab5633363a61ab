/*
 * A dialog listing company-type codes or profile codes as checkable entries of the form
 * "description [code]", with Include and Exclude radio buttons. After construction, one of the two
 * internal Initialize overloads must run: both set Excludes and then call the private Initialize,
 * which fills the list and locks the controls when the item is permanent but not modifiable. Codes
 * are read back only by parsing the bracketed part of each entry's text, in GetCodes, which feeds
 * SelectedItems and GetTokenProfileString. The event handlers set _modified, which the OK handler
 * reads to decide how the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Core.UI;
using Core.UI.WinForms;
using Ixrerio.Interface.ITables;
using Ixrerio.UI.Low;
using Ixrerio.Data.Res;

namespace Ixrerio.UI.Reporting
{
	/// <summary>
	/// This form is the one that the user sees when they hit the filter button in the 
  /// Report Setup Dialog.
	/// </summary>
  internal class ReportFilterItems : Xm8Form
	{
    /// <summary>
    /// Can be used with: CompanyType (int - as strings), Profile (string)
    /// </summary>
    private const string LIST_ENTRY_FORMAT = "{1} [{0}]";
    
    private bool _permanent;
    private bool _canModifyPermanent;
    /// <summary>
    /// Set to true by the All, None, list-selection and radio CheckedChanged handlers; never reset.
    /// </summary>
    private bool _modified;
    private System.ComponentModel.Container components = null;

    private bool _companyTypes = false;
    private System.Windows.Forms.CheckedListBox _checkedListBoxItems;
    private System.Windows.Forms.Button _buttonOK;
    private System.Windows.Forms.Button _buttonCancel;
    private System.Windows.Forms.Button _buttonAll;
    private System.Windows.Forms.Button _buttonNone;
    private System.Windows.Forms.Label _labelName;
    private System.Windows.Forms.TextBox _textBoxName;
    private System.Windows.Forms.Label _labelCount;
    private System.Windows.Forms.Label _labelLinked;
    private System.Windows.Forms.RadioButton _radioButtonInclude;
    private System.Windows.Forms.Panel _pnlName;
    private System.Windows.Forms.Panel _pnlBottom;
    private System.Windows.Forms.RadioButton _radioButtonExclude;

		internal ReportFilterItems()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
      base.ReplaceLanguage();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing)
      {
        if (components != null) 
          components.Dispose();
      }
      base.Dispose (disposing);
		}

    #region Public Interface

    internal void Initialize(
      [NotNull] IXm8State xm8State,
      [NotNull] string name, 
      [NotNull] ReportTemplateRec rec, 
      bool permanent, 
      bool canModifyPermanent, 
      bool companyTypes)
    {
      base.Initialize(xm8State);
      // A record drives either the company-type or the profile exclusion flag, matching the list
      // it fills below.
      Excludes = companyTypes ? rec.CompanyTypeExcludes : rec.Excludes;
      _textBoxName.Text = name;
      Initialize(permanent, canModifyPermanent, companyTypes, 
        companyTypes ? rec.CompanyTypes : rec.Profiles);
    }

    internal void Initialize([NotNull] IXm8State xm8State, [CanBeNull] string filterStr)
    {
      base.Initialize(xm8State);
      // A leading '!' marks exclusion: "!ABC,!DEF" gives Excludes true, and the codes ABC and DEF
      // are checked.
      Excludes = !string.IsNullOrEmpty(filterStr) && filterStr[0] == '!';
      _pnlName.Hide();
      // Token mode hides the name and always uses profiles, never locked, since permanent is false
      // and canModifyPermanent is true.
      Initialize(false, true, false, GetProfileListFromTokenString(filterStr));
    }

    internal bool Excludes
    {
      get { return _radioButtonExclude.Checked; }
      set
      {
        if (value)
          _radioButtonExclude.Checked = true;
        else
          _radioButtonInclude.Checked = true;
      }
    }

    [NotNull]
    internal KeyList SelectedItems
    {
      get 
      {
        // Gives the checked codes whatever Excludes says; callers must read Excludes to know their
        // meaning.
        return GetCodes(true);
      }
    }

    #endregion
   
    #region Private Methods

    private void Initialize(
      bool permanent, 
      bool canModifyPermanent, 
      bool companyTypes,
      [CanBeNull] KeyList selectedItems)
    {
      _companyTypes = companyTypes;
      _permanent = permanent;
      _canModifyPermanent = canModifyPermanent;
      // The three fields must be set before this call, because GetAllItems and InitList read
      // _companyTypes and _canModifyPermanent.
      InitList(GetAllItems(), selectedItems);
      _labelCount.Text = _checkedListBoxItems.CheckedItems.Count.ToString();
      // A permanent item that may not be modified becomes read-only, with Cancel turned into a
      // Close button.
      if (_permanent && !_canModifyPermanent)
      {
        _buttonAll.Hide();
        _buttonNone.Hide();
        _buttonOK.Hide();
        _buttonCancel.Text = RS.GENERIC_CLOSE_BUTTON;
        _radioButtonExclude.Enabled = false;
        _radioButtonInclude.Enabled = false;
        _checkedListBoxItems.Enabled = false;
      }
    }
    
    [NotNull]
    private IEnumerable<string> GetAllItems()
    {
      if (_companyTypes)
      {
        List<string> result = new List<string>();
        foreach (CompanyTypeEnum comp in Enum.GetValues(typeof(CompanyTypeEnum)))
        {
          // Codes are the enum's integer values as decimal strings, with Unknown left out.
          if (comp != CompanyTypeEnum.Unknown)
            result.Add(((int)comp).ToString());
        }
        return result;
      }
      else
      {
        // since an unrestricted admin may be viewing profiles which have been marked
        // uninstalled, we should gather a list of profiles which are not marked uninstalled
        // and of which the admin has REPORTEDIT rights.
        // however, if the current item is a permanent one, we cannot use GetInstalledProfilesWithRptEdRights
        // since this would cause all profiles to show up in the list, we therefore check if 
        // _canModifyPermanent is set to factor this in.
        if (_canModifyPermanent)
          return ((ICoreState)this.Xm8State).CoreTables.ProfileMethods.GetAllProfiles().Keys;
        else
          return this.Xm8State.GetInstalledProfilesWithRptEdRights() ?? new List<string>();
      }
    }

    /// <summary>
    /// With 5 entries: 0 checked gives "All" when excluding and "!All" when including; 5 checked
    /// gives the reverse. With 2 checked, 2 &lt;= 5/2 (which is 2), so the checked codes are
    /// listed: "A,B" when including, "!A,!B" when excluding. With 3 checked, the 2 unchecked ones
    /// are listed instead: "!C,!D" when including, "C,D" when excluding.
    /// </summary>
    [NotNull]
    internal string GetTokenProfileString()
    {
      string result = "";
      int numChecked = _checkedListBoxItems.CheckedIndices.Count;
      int numTotal = _checkedListBoxItems.Items.Count;
      bool excludes = Excludes;
      if (numChecked == 0)
		    result = excludes ? "All" : "!All"; 
		  else if (numChecked == numTotal)
		    result = excludes ? "!All" : "All";
		  else
		  {
        //item and profilestring will be just like the ones returned by poMyProfiles->DescribeAll().
        //In this case, we always want list the one that has the least profiles in it because
        //it is shorter. In order to decide which one is shorter, we use numChecked <= numTotal/2.
		    bool useChecked = numChecked <= (numTotal / 2);
		    KeyList items = GetCodes(useChecked);
		    string format = ((excludes && useChecked) || (!excludes && !useChecked)) ? "!{0}" : "{0}";
        foreach (string item in items)
        {
          if (result.Length > 0)
            result += ",";
          result += string.Format(format, item);
        }
	    }
      return result ?? string.Empty;
    }

    [NotNull]
    private KeyList GetProfileListFromTokenString([CanBeNull] string profileStr)
    {
      KeyList result = new KeyList();
      // "All" and "!All" both check every profile, so GetTokenProfileString turns them back into
      // the same token, since the '!' is kept in Excludes.
      if (profileStr == "All" ||
        profileStr == "!All")
      {
        foreach (string profileCode in ((ICoreState)this.Xm8State).CoreTables.ProfileMethods.GetAllProfiles().Keys)
          result.Add(profileCode.ToUpper());
      }
      else if (profileStr != null)
      {
        // Tokens of one character, such as a lone "!", are dropped; the '!' is removed from the
        // rest, so "!AB" gives "AB".
        string[] profileArray = profileStr.Split(',');
        foreach (string profileCode in profileArray)
          if (profileCode.Length > 1)
            result.Add(profileCode.Replace("!", ""));
      }
      return result;
    }
		
    private void InitList(
      [CanBeNull] IEnumerable<string> allItems,
      [CanBeNull] KeyList selectedItems)
    {
      // BeginUpdate and EndUpdate stop the control from redrawing on each added entry.
      _checkedListBoxItems.BeginUpdate();
      _checkedListBoxItems.Items.Clear();
      if (allItems != null)
      {
        List<int> companyTypes = null;
        if (_companyTypes)
        {
          companyTypes = new List<int>();
          foreach (CompanyTypeEnum comp in Enum.GetValues(typeof(CompanyTypeEnum)))
            companyTypes.Add((int)comp);
        }
        foreach (string itemCode in allItems)
        {
          // The upper-cased code is the one shown in brackets and the one looked up in
          // selectedItems.
          string listitemCodeCamelCase = itemCode.ToUpper();
          string itemDescription;
          if (_companyTypes)
          {
            int compTypeCode;
            // A company code that is not a defined enum value is shown as its own text.
            if (int.TryParse(listitemCodeCamelCase, out compTypeCode) &&
              companyTypes.Contains(compTypeCode))
            {
              itemDescription = ((CompanyTypeEnum)compTypeCode).ToString();
            }
            else
              itemDescription = listitemCodeCamelCase;
          }
          else
            itemDescription = Language.GetTranslatedProfileName(((ICoreState)base.Xm8State).CoreTables.ProfileMethods.GetProfileName(listitemCodeCamelCase));
          bool itemSelected = (selectedItems != null) && selectedItems.Contains(listitemCodeCamelCase);
          // The list box is sorted, so entries follow their display text rather than the order of
          // allItems.
          _checkedListBoxItems.Items.Add(
            string.Format(LIST_ENTRY_FORMAT, listitemCodeCamelCase, itemDescription), itemSelected);
        }
      }
      _checkedListBoxItems.EndUpdate();
    }

    /// <summary>
    /// True returns the codes of checked entries, false those of unchecked ones; entries whose text
    /// has no brackets are skipped.
    /// </summary>
    [NotNull]
    private KeyList GetCodes(bool checkValue)
    {
      KeyList result = new KeyList();
      for (int i = 0, imax = _checkedListBoxItems.Items.Count; i < imax; i++)
      {
        if (_checkedListBoxItems.CheckedIndices.Contains(i) == checkValue)
        {
          string itemCode;
          if (GetCodeCodeFromListEntry(
            _checkedListBoxItems.GetItemText(_checkedListBoxItems.Items[i]), out itemCode))
          {
            result.Add(itemCode);
          }
        }
      }
      return result;
    }

    private static bool GetCodeCodeFromListEntry(
      [CanBeNull] string listEntryText,
      [NotNull] out string code)
    {
      code = "";
      if (string.IsNullOrEmpty(listEntryText))
        return false;
      // Uses the first '[' and the first ']': "Name [ABC]" gives "ABC".
      int i = listEntryText.IndexOf('[');
      int j = listEntryText.IndexOf(']');
      if ((i >= 0) && (j >= 0))
      {
        code = listEntryText.Substring(i + 1, j - i - 1);
        return true;
      }
      else
        return false;
    }

		#endregion

		#region Windows Form Designer generated code
    
		private void InitializeComponent()
		{
      this._checkedListBoxItems = new System.Windows.Forms.CheckedListBox();
      this._buttonOK = new System.Windows.Forms.Button();
      this._buttonCancel = new System.Windows.Forms.Button();
      this._buttonAll = new System.Windows.Forms.Button();
      this._buttonNone = new System.Windows.Forms.Button();
      this._labelName = new System.Windows.Forms.Label();
      this._textBoxName = new System.Windows.Forms.TextBox();
      this._labelCount = new System.Windows.Forms.Label();
      this._labelLinked = new System.Windows.Forms.Label();
      this._radioButtonInclude = new System.Windows.Forms.RadioButton();
      this._radioButtonExclude = new System.Windows.Forms.RadioButton();
      this._pnlName = new System.Windows.Forms.Panel();
      this._pnlBottom = new System.Windows.Forms.Panel();
      this._pnlName.SuspendLayout();
      this._pnlBottom.SuspendLayout();
      this.SuspendLayout();
      // 
      // _checkedListBoxProfiles
      // 
      this._checkedListBoxItems.Anchor = ((System.Windows.Forms.AnchorStyles) (((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right))));
      this._checkedListBoxItems.CheckOnClick = true;
      this._checkedListBoxItems.Location = new System.Drawing.Point(64, 27);
      this._checkedListBoxItems.Name = "_checkedListBoxProfiles";
      this._checkedListBoxItems.Size = new System.Drawing.Size(200, 559);
      this._checkedListBoxItems.Sorted = true;
      this._checkedListBoxItems.TabIndex = 4;
      this._checkedListBoxItems.SelectedValueChanged += new System.EventHandler(this._checkedListBoxItems_SelectedValueChanged);
      // 
      // _buttonOK
      // 
      this._buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this._buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this._buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._buttonOK.Location = new System.Drawing.Point(105, 596);
      this._buttonOK.Name = "_buttonOK";
      this._buttonOK.Size = new System.Drawing.Size(75, 23);
      this._buttonOK.TabIndex = 7;
      this._buttonOK.Text = "OK";
      this._buttonOK.Click += new System.EventHandler(this._buttonOK_Click);
      // 
      // _buttonCancel
      // 
      this._buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this._buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this._buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._buttonCancel.Location = new System.Drawing.Point(185, 596);
      this._buttonCancel.Name = "_buttonCancel";
      this._buttonCancel.Size = new System.Drawing.Size(75, 23);
      this._buttonCancel.TabIndex = 8;
      this._buttonCancel.Text = "Cancel";
      // 
      // _buttonAll
      // 
      this._buttonAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._buttonAll.Location = new System.Drawing.Point(10, 27);
      this._buttonAll.Name = "_buttonAll";
      this._buttonAll.Size = new System.Drawing.Size(48, 23);
      this._buttonAll.TabIndex = 5;
      this._buttonAll.Text = "&All";
      this._buttonAll.Click += new System.EventHandler(this._buttonAll_Click);
      // 
      // _buttonNone
      // 
      this._buttonNone.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._buttonNone.Location = new System.Drawing.Point(10, 59);
      this._buttonNone.Name = "_buttonNone";
      this._buttonNone.Size = new System.Drawing.Size(48, 23);
      this._buttonNone.TabIndex = 6;
      this._buttonNone.Text = "&None";
      this._buttonNone.Click += new System.EventHandler(this._buttonNone_Click);
      // 
      // _labelName
      // 
      this._labelName.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._labelName.Location = new System.Drawing.Point(10, 15);
      this._labelName.Name = "_labelName";
      this._labelName.Size = new System.Drawing.Size(48, 23);
      this._labelName.TabIndex = 0;
      this._labelName.Text = "Name:";
      // 
      // _textBoxName
      // 
      this._textBoxName.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this._textBoxName.Location = new System.Drawing.Point(64, 12);
      this._textBoxName.Name = "_textBoxName";
      this._textBoxName.ReadOnly = true;
      this._textBoxName.Size = new System.Drawing.Size(200, 20);
      this._textBoxName.TabIndex = 1;
      // 
      // _labelCount
      // 
      this._labelCount.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._labelCount.Location = new System.Drawing.Point(189, 5);
      this._labelCount.Name = "_labelCount";
      this._labelCount.Size = new System.Drawing.Size(21, 16);
      this._labelCount.TabIndex = 2;
      this._labelCount.Text = "0";
      this._labelCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // _labelLinked
      // 
      this._labelLinked.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._labelLinked.Location = new System.Drawing.Point(217, 5);
      this._labelLinked.Name = "_labelLinked";
      this._labelLinked.Size = new System.Drawing.Size(47, 16);
      this._labelLinked.TabIndex = 3;
      this._labelLinked.Text = "Selected";
      this._labelLinked.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // _radioButtonInclude
      // 
      this._radioButtonInclude.AutoSize = true;
      this._radioButtonInclude.Location = new System.Drawing.Point(64, 4);
      this._radioButtonInclude.Name = "_radioButtonInclude";
      this._radioButtonInclude.Size = new System.Drawing.Size(60, 17);
      this._radioButtonInclude.TabIndex = 0;
      this._radioButtonInclude.TabStop = true;
      this._radioButtonInclude.Text = "&Include";
      this._radioButtonInclude.UseVisualStyleBackColor = true;
      this._radioButtonInclude.CheckedChanged += new System.EventHandler(this._radioButtonInclude_CheckedChanged);
      // 
      // _radioButtonExclude
      // 
      this._radioButtonExclude.AutoSize = true;
      this._radioButtonExclude.Location = new System.Drawing.Point(130, 4);
      this._radioButtonExclude.Name = "_radioButtonExclude";
      this._radioButtonExclude.Size = new System.Drawing.Size(63, 17);
      this._radioButtonExclude.TabIndex = 1;
      this._radioButtonExclude.TabStop = true;
      this._radioButtonExclude.Text = "&Exclude";
      this._radioButtonExclude.UseVisualStyleBackColor = true;
      this._radioButtonExclude.CheckedChanged += new System.EventHandler(this._radioButtonExclude_CheckedChanged);
      // 
      // _pnlName
      // 
      this._pnlName.Controls.Add(this._textBoxName);
      this._pnlName.Controls.Add(this._labelName);
      this._pnlName.Dock = System.Windows.Forms.DockStyle.Top;
      this._pnlName.Location = new System.Drawing.Point(0, 0);
      this._pnlName.Name = "_pnlName";
      this._pnlName.Size = new System.Drawing.Size(272, 34);
      this._pnlName.TabIndex = 1;
      // 
      // _pnlBottom
      // 
      this._pnlBottom.Controls.Add(this._labelLinked);
      this._pnlBottom.Controls.Add(this._labelCount);
      this._pnlBottom.Controls.Add(this._buttonCancel);
      this._pnlBottom.Controls.Add(this._buttonOK);
      this._pnlBottom.Controls.Add(this._buttonNone);
      this._pnlBottom.Controls.Add(this._radioButtonExclude);
      this._pnlBottom.Controls.Add(this._checkedListBoxItems);
      this._pnlBottom.Controls.Add(this._buttonAll);
      this._pnlBottom.Controls.Add(this._radioButtonInclude);
      this._pnlBottom.Dock = System.Windows.Forms.DockStyle.Fill;
      this._pnlBottom.Location = new System.Drawing.Point(0, 34);
      this._pnlBottom.Name = "_pnlBottom";
      this._pnlBottom.Size = new System.Drawing.Size(272, 632);
      this._pnlBottom.TabIndex = 2;
      // 
      // ReportFilterItems
      // 
      this.AcceptButton = this._buttonOK;
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.CancelButton = this._buttonCancel;
      this.ClientSize = new System.Drawing.Size(272, 666);
      this.Controls.Add(this._pnlBottom);
      this.Controls.Add(this._pnlName);
      this.Name = "ReportFilterItems";
      this.Text = "Report Profiles";
      this.MinimumSize = new System.Drawing.Size(280, 168);
      this._pnlName.ResumeLayout(false);
      this._pnlName.PerformLayout();
      this._pnlBottom.ResumeLayout(false);
      this._pnlBottom.PerformLayout();
      this.ResumeLayout(false);
    }
    #endregion
    #region Events and handlers

    private void _buttonOK_Click(object sender, System.EventArgs e)
    {
      if (!_modified)
      {
        // With no change, the dialog closes as Cancel so the caller does nothing.
        this.DialogResult = DialogResult.Cancel;
        return;
      }
      
      if (_permanent)
      {
        if (_canModifyPermanent)
        {
          // Answering No sets DialogResult to None, which keeps the form open.
          if (MessageBoxOld.YesNoQuestion(this, RS.REP_UI_SAVE_CHANGES_TO_PERM) == DialogResult.No)
            this.DialogResult = DialogResult.None;
        }
        else
        {
          MessageBoxOld.Warning(this, RS.REP_UI_PROP_REP_PROF_CANNOT_SAVE);
          // The warning keeps the form open, so a permanent item without modify rights can't be
          // saved.
          this.DialogResult = DialogResult.None;
        }
      }
    }

    private void _buttonAll_Click(object sender, System.EventArgs e)
    {
		  SetAll(true);
      _modified = true;
    }

    private void _buttonNone_Click(object sender, System.EventArgs e)
    {
		  SetAll(false);
      _modified = true;
    }

    private void SetAll(bool check)
    {
      for (int i = 0; i < _checkedListBoxItems.Items.Count; i++)
      {
        _checkedListBoxItems.SetItemChecked(i, check);
      }
      // The count is refreshed here because setting checks in code does not go through the
      // selection handler.
      _labelCount.Text = this._checkedListBoxItems.CheckedItems.Count.ToString();
    }

    #endregion

    private void _checkedListBoxItems_SelectedValueChanged(object sender, System.EventArgs e)
    {
      // The count is read from CheckedItems, the same source Initialize uses.
      _labelCount.Text = _checkedListBoxItems.CheckedItems.Count.ToString();
      _modified = true;
    }

    private void _radioButtonExclude_CheckedChanged(object sender, System.EventArgs e)
    {
      _modified = true;
    }

    private void _radioButtonInclude_CheckedChanged(object sender, System.EventArgs e)
    {
      _modified = true;
    }
  }
}
