using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Core.Data;
using Core.Data.Estimation;
using Core.Sys;
using Core.UI;
using Core.Interface;
using Sketch.Interface;
using Sketch.UI.Logic;
using GroupingElement = Sketch.CoreInterface.GroupingElement;

namespace Sketch.UI
{
  /// <summary>
  /// This derived class overrides some methods to take advantage of specific Sketch functionality.
  /// In this case the functionality is just for Eng3DObjects.
  /// </summary>
  public class EditLabelWin : FormBase
  {
    private WorkspaceController   _wc;
    private string                _oldName;             // Name of object before editing
    private string                _oldCode;             // Code of object before editing
    private long                  _objID;               // Eng3DObject being edited
    private bool                  _isRoom;              // True for rooms
    private bool                  _autoClose;
    private bool                  _closing;
    private System.ComponentModel.Container components;

    public const int MAX_VISIBLE_LEN = 30;
    public const int MAX_TEXT_LEN    = 255;

    Dictionary<string, SktGroupingType> _displayNames;
    private bool                     _groupingSLSemaphore;
    ControlBase                      _wksp;

    /// <summary>
    /// Constructor
    /// </summary>
    public EditLabelWin()
    {
      InitializeComponent();

      AutoScaleMode = AutoScaleMode.None;
      _autoClose = true;

      LanguageReplacer.Replace(this);
    }
    
    // Initialize call to use with Dispose()
    private void Initialize([NotNull] ControlBase wksp, [NotNull] WorkspaceController wc, [NotNull] Point scrPt, long objID,
                            [NotNull] string objCode, [NotNull] string objName, bool isRoom)
    {
      _wksp           = wksp;
      _wc             = wc;
      _objID          = objID;
      _groupingSLSemaphore = false;

      _oldCode        = objCode;
      _oldName        = objName;
      _isRoom         = isRoom;

      SetAutoClose(true);

      Description       = _oldName;


      SetupSmartField();

      Location = new Point(scrPt.X, scrPt.Y - ComboBoxEditor.Height / 2);
      ClientSize = new Size(150, 21);
    } // Initialize

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    } // Dispose

    private void InitializeComponent()
    {
      ComboBoxEditor = new SmartEditor();
      ComboBoxEditor.NoSpaceForSmartlist = true;			// make sure window opens without button
      SuspendLayout();
      // 
      // _cbName
      // 
      ComboBoxEditor.Dock = DockStyle.Fill;
      ComboBoxEditor.IgnoreAutoCompleteCase = true;
      ComboBoxEditor.Location = new Point(0, 0);
      ComboBoxEditor.Name = "ComboBoxEditor";
      ComboBoxEditor.Size = new Size(133, 20);
      ComboBoxEditor.TabIndex = 1;
      ComboBoxEditor.SmartListButtonClick += new EventHandler(_cbName_DropDownClosed);
      ComboBoxEditor.Leave += new EventHandler(_cbName_Leave);
      ComboBoxEditor.KeyPress += new KeyPressEventHandler(_tbName_KeyPress);
      // 
      // ControlBase
      // 
      AutoScaleBaseSize = new Size(5, 13);
      ClientSize = new Size(133, 20);
      ControlBox = false;
      Controls.Add(ComboBoxEditor);
      FormBorderStyle = FormBorderStyle.None;
      MaximizeBox = false;
      MinimizeBox = false;
      MinimumSize = new Size(1, 1);
      Name = "EditLabel";
      ShowIcon = false;
      ShowInTaskbar = false;
      SizeGripStyle = SizeGripStyle.Hide;
      StartPosition = FormStartPosition.Manual;
      Deactivate += new EventHandler(EditLabel_Deactivate);
      Resize += new EventHandler(EditLabel_Resize);
      ResumeLayout(false);
    }

    /// <summary>Open edit label win</summary>
    //-------------------------------------------------
    [NotNull]
    public static EditLabelWin Open([NotNull] ControlBase wksp, [NotNull] WorkspaceController wc, [NotNull] Point scrPt, long objID,
                                    [NotNull] string objCode, [NotNull] string objName, bool isRoom)
    {
      var editLabelWin = new EditLabelWin();
      editLabelWin.Initialize(wksp, wc, scrPt, objID, objCode, objName, isRoom);
      return editLabelWin;
    } // Open

    /// <summary>Do stuff before exiting.</summary>
    //-------------------------------------------------
    protected void FormExit(bool commit)
    {
      if (ComboBoxEditor.UnmaskedText.Length == 0)
        return;

      if (commit)
      {
        _wc.SaveEditLabelChanges(null, _oldName, Description, _objID, _displayNames);
      }
    } // FormExit

    /// <summary>
    /// A special key was pressed (e.g. F5 key)
    /// </summary>
    protected void F5KeyPressed()
    {
      if (ComboBoxEditor.ButtonHidden)
        return;

      ShowGroupingSL();
    } // KeyPressed

    /// <summary>
    /// The drop down list was closed
    /// </summary>
    protected void DropDownClosed()
    {
      ShowGroupingSL();
    } // DropDownClosed

    /// <summary>Setup the smart field</summary>
    //-------------------------------------------------
    private void SetupSmartField()
    {
      if (ComboBoxEditor == null) return;

      ComboBoxEditor.Mask  = "50c";

      if (_isRoom)
      {
        ComboBoxEditor.AutoCompleteValuesCallback = GetAutoCompleteValues;
        _displayNames = _wc.GetRoomNames();
      }
      else
        ComboBoxEditor.ButtonHidden = true;
    } // SetupSmartField

    [NotNull]
    private string[] GetAutoCompleteValues([NotNull] SmartEditor sender)
    {
      var names = new List<string>();
      if (_displayNames != null)
      {
        foreach (var kvp in _displayNames)
        {
          names.Add(kvp.Key);
        }
      }
      string[] values = names.ToArray();
      Array.Sort(values);
      return values;
    } // GetAutoCompleteValues

    /// <summary>Show the grouping smart list</summary>
    //-------------------------------------------------
    private void ShowGroupingSL()
    {
      if (_groupingSLSemaphore)
        return;

      _groupingSLSemaphore = true;

      // Disable auto close while the smart list is open
      SetAutoClose(false);

      var grpElem = new GroupingElement();
      grpElem.Code        = _oldCode;
      grpElem.Description = Description;
      _wc.IHost.GroupingCodesSmartlistAsync(_wksp, grpElem, true, ApplyValueFromSmartList);
    } // ShowGroupingSL

    /// <summary>Apply the code and description from the element and close.</summary>
    //-------------------------------------------------
    private void ApplyValueFromSmartList([NotNull] GroupingElement grpElem)
    {

      // 286's GroupingElement keeps its kind as an int.
      if (((GroupingType)grpElem.GroupType == GroupingType.GroupingRoomSize) || ((GroupingType)grpElem.GroupType == GroupingType.EstimationRoom))
        grpElem.GroupType = (int)GroupingType.GroupingSB;
    
      _wc.SaveEditLabelChanges(grpElem, _oldName, Description, _objID, _displayNames);

      _groupingSLSemaphore = false;

      FormClose(false);
    } // ApplyValueFromSmartList

    /// <summary>Control for changing AutoClose member</summary>
    //-------------------------------------------------
    protected void SetAutoClose(bool autoClose)
    {
      _autoClose = autoClose; 
    } // SetAutoClose

    /// <summary>Access description text in combo box</summary>
    //-------------------------------------------------
    protected string Description
    {
      get
      {
        return ComboBoxEditor.AutoCompleteText.Trim();
      }
      set
      {
        ComboBoxEditor.UnmaskedText = value.Trim();
      }
    } // DescriptionText

    /// <summary> Access value in combo box</summary>
    //-------------------------------------------------
    protected SmartEditor ComboBoxEditor { get; private set; }

    /// <summary>When the smart list control changes selection.
    /// Empty for this class, but defined here so code can be moved from class to class just be adding or subclassing</summary>
    //-------------------------------------------------
    protected virtual void SelectionChangeCommitted()
    {

    } // SelectionChangeCommitted

    /// <summary>Set the code text to correspond to Description using Description as a key into _displayNames.
    /// Empty for this class, but defined here so code can be moved from class to class just be adding or subclassing</summary>
    //-------------------------------------------------
    protected virtual void SetCodeFromName()
    {

    } // SetCodeFromName

    /// <summary>Close the form, apply the code that may have been selected from the smart list</summary>
    //-------------------------------------------------
    protected void FormClose(bool commit)
    {
      _closing   = true;
      _autoClose = false;
      FormExit(commit);  

      #if DEBUG
        System.Diagnostics.Debug.WriteLine(string.Format("FormClose({0})", commit));
      #endif

      // Do all the form close stuff in the timer so that .NET doesn't go crazy.
      var timer = new Timer();
      timer.Interval = 10;
      timer.Tick += timer_Tick;
      timer.Start();

    } // FormClose


    /// <summary>Override the key down event of the text box</summary>
    //-------------------------------------------------
    private void _tbName_KeyPress(object sender, KeyPressEventArgs e)
    {
      if (e.KeyChar == '\r')
      {
	       e.Handled = true;

        FormClose(true); 
      }
      else if (e.KeyChar == (char) Keys.Escape)
      {
        e.Handled = true;

        FormClose(false);
      }
    } // _tbName_KeyPress

    /// <summary>Close when lost deactivated</summary>
    //-------------------------------------------------
    private void EditLabel_Deactivate(object sender, EventArgs e)
    {
      if (_autoClose && !_closing)
        FormClose(true);
    } // EditLabel_Deactivate

    /// <summary>All timer tick code</summary>
    //-------------------------------------------------
    private void timer_Tick(object sender, EventArgs e)
    {
      #if DEBUG
        System.Diagnostics.Debug.WriteLine(@"timer_Tick");
      #endif

      ((Timer) sender).Stop();
      
      // Do the close
      Close();
 
      if (_wksp != null)
        _wksp.Focus();

    } // timer_Tick

    /// <summary>Drop down list closed so close edit window</summary>
    //-------------------------------------------------
    private void _cbName_DropDownClosed(object sender, EventArgs e)
    {
      if (_closing)
        return;

      DropDownClosed();
    } // _cbName_DropDownClosed

    /// <summary>Reminder clean up</summary>
    //-------------------------------------------------
    private void EditLabel_Resize(object sender, EventArgs e)
    {
    } // EditLabel_Resize

    /// <summary>Edit label lost focus so check the code against the description</summary>
    //-------------------------------------------------
    private void _cbName_Leave(object sender, EventArgs e)
    {
      SetCodeFromName();   // Updates the code if it can based on the description and the dsiplay names dictionary
    } // EditLabel_Resize
  } // EditLabelWin
}
