/*
 * A Windows Forms rich-text editor that wraps a RichTextBox-derived editor with a formatting
 * toolbar, a context menu, an optional type-and-code header, a find window, NetSpell spell
 * checking, token insertion and note templates. The Initialize overloads that take flags store the
 * core state and pass the flags to EditorCtrlFlags. That setter fills the _editFlags bits and
 * rebuilds the read-only state, toolbar and menu, and properties and key handlers read those bits
 * afterwards. The content and code present after initialization form a baseline that
 * ContentHasChanged compares against until UpdateOrigContent resets it. Saving is left to the
 * host: the toolbar buttons and Ctrl+S raise CtrlSaveAndExit with the content, and loading a
 * template is delegated to the LoadNoteTemplate subscriber.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using Core.Data;
using Core.Data.Res;
using Core.Interface.ITables;
using Core.MP.Model.UI.Extended;
using Core.MP.Presenter.UI.Extended;
using Core.Sys;
using Core.Sys.Drawing;
using NetSpell.SpellChecker;

#endregion Using Directives

namespace Core.UI.Extended
{
  public class RtfEditorCtrl : UserControl
  {
    #region Flags

    /// <summary>
    /// Holds one bit per EditFlags value, indexed by the enum's integer value. Every flag passed to
    /// EditorCtrlFlags must convert to 0–7, or BitArray.Set throws ArgumentOutOfRangeException.
    /// Property getters and key handlers read these bits directly.
    /// </summary>
    protected BitArray _editFlags = new BitArray(8, false);

    #endregion

    #region TokenConstants

    /// <summary>
    /// These wrap a token chosen in the alias list when it is inserted, so a selected item NAME
    /// becomes [NAME] in the text.
    /// </summary>
    internal const string TOKEN_BEGIN_DELIM = "[";
    internal const string TOKEN_END_DELIM = "]";

    #endregion

    #region Constants

    /// <summary>
    /// Gap in pixels between the type label and the code box, and also the right-hand margin
    /// ResetNamePositions keeps when it pulls the code box back inside the panel.
    /// </summary>
    private const int NAME_SPACING = 4;

    #endregion

    #region Prototypes

    public delegate void ControlEnterPressedEventHandler();

    public delegate void EscapePressedEventHandler();

    public delegate string SaveNoteTemplateHandler(IWin32Window owner, string noteTemplateRtf);

    /// <summary>
    /// The subscriber receives this control as dialog owner and a callback, and passes the chosen
    /// template's RTF to that callback; LoadTemplate inserts whatever non-empty RTF comes back.
    /// </summary>
    public delegate void LoadNoteTemplateHandler(IWin32Window owner, Action<string> callback);

    #endregion

    #region Events

    /// <summary>
    /// QuickText control may wish to know whenever text goes changes.
    /// </summary>
    public EventHandler TextHasChanged;

    public delegate void SaveAndExitEventHandler(object sender, SaveAndExitEventArgs e);

    /// <summary>
    /// Raised by the Save and Save and Exit toolbar buttons and by Ctrl+S. The arguments carry the
    /// content and a flag that is false for Save and Ctrl+S and true for Save and Exit.
    /// </summary>
    public event SaveAndExitEventHandler CtrlSaveAndExit;

    /// <summary>
    /// Raised on Escape in either the editor or the code box; when nobody subscribes, Escape is
    /// left unhandled.
    /// </summary>
    public event EscapePressedEventHandler EscapePressed;

    /// <summary>
    /// Raised on Ctrl+Enter in the editor; with no subscriber the key passes on to the editor.
    /// </summary>
    public event ControlEnterPressedEventHandler ControlEnterPressed;

    public event LoadNoteTemplateHandler LoadNoteTemplate;

    #endregion

    #region Declarations

    private bool _disposed;
    /// <summary>
    /// _orgStr and _orgName are the baseline content and code that ContentHasChanged compares
    /// against. CommonInit and UpdateOrigContent set them, and they stay null until then.
    /// </summary>
    private string _orgStr;
    private string _orgName;
    private bool _ctrlIPushed;
    /// <summary>
    /// The find window is created on the first FindOperation and reused afterwards. It is hidden
    /// when the editor loses focus and closed on Dispose.
    /// </summary>
    private FindForm _ff;
    /// <summary>
    /// Caches the NOTE_TEMPLATE flag, refreshed whenever EditorCtrlFlags is set; the F10 shortcut
    /// checks it.
    /// </summary>
    private bool _noteTemplate;
    /// <summary>
    /// The token dialog and the note-template dialog need this; toolbar token insertion throws if
    /// it is still null.
    /// </summary>
    private Core.Interface.ITables.ICoreState _coreState;
    private ToolBarButton toolBarButtonCut;
    private ToolBarButton separator1;
    private ToolBarButton toolBarButtonBold;
    private ToolBarButton toolBarButtonItalic;
    private ToolBarButton toolBarButtonUnderline;
    private ToolBarButton toolBarButtonCopy;
    private ToolBarButton toolBarButtonPaste;
    private ToolBarButton toolBarButtonSearch;
    private ToolBarButton toolBarButtonInsertToken;
    private ToolBarButton toolBarButtonSpellCheck;
    private ToolBarButton toolBarButtonSaveExit;
    private ToolBarButton toolBarButtonSave;
    /// <summary>
    /// SetupAndResetSpelling creates this on the first spell check and keeps it for later checks.
    /// </summary>
    private Spelling spelling;
    private TextBox _name;
    private Label _nameLbl;
    private Panel _namePnl;
    private Panel _pnl;
    private ToolBarButton separatorSearch;
    private ToolBarButton separatorInsertToken;
    private ToolBarButton separatorSpellCheck;
    private ToolBarButton separatorSaveExit;
    /// <summary>
    /// An invisible scratch editor that SetStyle uses to restyle a selection character by character
    /// without moving the visible editor's selection.
    /// </summary>
    private TextOnlyRTB _copyToRtfEditor;
    private ImageList _toolBarImages;
    private ToolBar _toolBar;
    private TextOnlyRTB _rtfEditor;
    private ContextMenuStrip _rtfMenu;
    private ToolStripSeparator menuItem4;
    private ToolStripMenuItem _miCut;
    private ToolStripMenuItem _miCopy;
    private ToolStripMenuItem _miPaste;
    private ToolStripMenuItem _miSpellCheck;
    /// <summary>
    /// Once the control has loaded, this polls the clipboard every 333 ms to keep the Paste
    /// button's enabled state current.
    /// </summary>
    private System.Windows.Forms.Timer _pasteTimer;
    private ToolBarButton separatorNoteTemplate;
    private ToolBarButton toolBarButtonSaveNoteTemplate;
    private ToolBarButton toolBarButtonLoadNoteTemplate;
    private ToolStripMenuItem _miSaveTemplate;
    private ToolStripMenuItem _miLoadTemplate;
    private Button _btnSpellCheck;
    private IContainer components;

    #endregion

    #region Constructors

    /// <summary>
    /// InitializeComponent must run first, because every later step uses the controls it creates.
    /// Toolbar icons are loaded only outside design mode.
    /// </summary>
    public RtfEditorCtrl()
    {
      InitializeComponent();
      if (!DesignMode && !Design.DesignTime)
      {
        InitializeImageStream();
      }
      LanguageReplacer.Replace(this);
      LanguageReplacer.Replace("RtfEditorCtrl_rtfMenu", _rtfMenu);

    }
    /// <summary>
    /// The overloads without type and name leave the name panel hidden, as the designer set it.
    /// They pass down defaults: an empty initial text, and a maxLength of -1 that keeps the
    /// editor's current MaxLength.
    /// </summary>
    public void Initialize(Core.Interface.ITables.ICoreState coreState, EditFlags[] flags)
    {
      Initialize(coreState, flags, "");
    }
    public void Initialize(Core.Interface.ITables.ICoreState coreState, EditFlags[] flags, string rtfStr)
    {
      Initialize(coreState, flags, rtfStr, -1);
    }
    public void Initialize(Core.Interface.ITables.ICoreState coreState, EditFlags[] flags, string rtfStr, int maxLength)

    {
      _coreState = coreState;
      CommonInit(flags, rtfStr, maxLength);
    }
    /// <summary>
    /// When no flags are given, the control defaults to editable with spell checking.
    /// </summary>
    public void Initialize(Core.Interface.ITables.ICoreState coreState, string type, string name)
    {
      Initialize(coreState, type, name, new EditFlags[] { EditFlags.MODIFY_MODE, EditFlags.SPELL_CHECKER });
    }
    public void Initialize(Core.Interface.ITables.ICoreState coreState, string type, string name, EditFlags[] flags)
    {
      Initialize(coreState, type, name, flags, "");
    }
    public void Initialize(Core.Interface.ITables.ICoreState coreState, string type, string name, EditFlags[] flags, string rtfStr)
    {
      Initialize(coreState, type, name, flags, rtfStr, -1);
    }
    /// <summary>
    /// CommonInit runs first, and then the type and code are shown. A null type throws inside
    /// SetTypeAndName.
    /// </summary>
    public void Initialize(Core.Interface.ITables.ICoreState coreState, string type, string name, EditFlags[] flags, string rtfStr, int maxLength)
    {
      _coreState = coreState;

      CommonInit(flags, rtfStr, maxLength);

      _nameLbl.Text = type;
      _name.Text = name;
      ResetNamePositions();
      _namePnl.Visible = true;

      // This repeats the label and code assignment and decides visibility from the type's length,
      // so an empty type leaves the panel hidden despite the line above.
      SetTypeAndName(type, name);
    }

    /// <summary>
    /// Shared setup for every Initialize overload that takes flags. It wires the drag handlers and
    /// applies the flags, which sets the read-only state and toolbar layout. It then loads the
    /// content and records the baseline for ContentHasChanged.
    /// </summary>
    private void CommonInit(EditFlags[] flags, string rtfStr, int maxLength)
    {
      _rtfEditor.DragEnter += _rtfEditor_DragEnter;
      _rtfEditor.DragDrop += _rtfEditor_DragDrop;

      EditorCtrlFlags = flags;

      RtfContent = rtfStr;
      // The baseline is read back through RtfContent rather than taken from rtfStr, so it is the
      // editor's own RTF after conversion. Comparing it later against RtfContent therefore reports
      // no change for untouched content.
      _orgStr = RtfContent;
      _orgName = _name.Text;

      // A negative maxLength, as the shorter overloads pass, keeps the existing MaxLength, which
      // is 32767 from the designer unless changed.
      if (maxLength >= 0)
      {
        _rtfEditor.MaxLength = maxLength;
      }
      // Read-only mode removes every context menu item, so the menu opens with nothing to act on.
      if (ReadOnly)
      {
        _rtfMenu.Items.Clear();
      }
    }

    /// <summary>
    /// The _disposed guard limits the unhooking, timer stop and find-window close to a single pass,
    /// while base.Dispose is still called on every invocation. _ff is closed explicitly because it
    /// is created outside components.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (!_disposed)
      {
        if (disposing)
        {
          if (spelling != null)
          {
            spelling.ReplacedWord -= spelling_ReplacedWord;
            spelling.DeletedWord -= spelling_DeletedWord;
          }
          if(_rtfEditor != null)
          {
            _rtfEditor.DragEnter -= _rtfEditor_DragEnter;
            _rtfEditor.DragDrop -= _rtfEditor_DragDrop;
          }
          if(_pasteTimer != null && _pasteTimer.Enabled)
          {
            _pasteTimer.Stop();
          }
          if (_ff != null)
          {
            _ff.Close();
            _ff = null;
          }
          if (components != null)
          {
            components.Dispose();
          }
          _disposed = true;
        }
      }
      base.Dispose(disposing);
    }

    public void Initialize(Core.Interface.ITables.ICoreState coreState)
    {
      _coreState = coreState;
    }

    /// <summary>
    /// Images are appended in a fixed order, and the designer's ImageIndex values depend on it: 0
    /// Bold, 1 Italic, 2 Underline, 3 Cut, 4 Copy, 5 Paste, 6 Search, 7 Insert Token, 8 Spell
    /// Check, 9 Save, 10 Save and Exit, 11 Load Template, 12 Save Template. Reordering these calls
    /// puts the wrong icons on the buttons.
    /// </summary>
    private void InitializeImageStream()
    {
      _toolBarImages.Images.Clear();

      AddImageToToolBar("_16.Bold.png");
      AddImageToToolBar("_16.Italic.png");
      AddImageToToolBar("_16.Underline.png");
      AddImageToToolBar("_16.Cut.png");
      AddImageToToolBar("_16.Copy.png");
      AddImageToToolBar("_16.Paste.png");
      AddImageToToolBar("_16.Search.png");
      AddImageToToolBar("_16.Insert Token.png");
      AddImageToToolBar("_16.Spell Check.png");
      AddImageToToolBar("_16.Save.png");
      AddImageToToolBar("_16.Save And Exit.png");
      AddImageToToolBar("_16.Load Template.png");
      AddImageToToolBar("_16.Save Template.png");
    }
    /// <summary>
    /// XImage turns the resource bytes into an Image, which is appended, so each call takes the
    /// next free index.
    /// </summary>
    private void AddImageToToolBar(string resourceName)
    {
      _toolBarImages.Images.Add(XImage.GetImageFromByteArray(RC.GetImageResource(resourceName)));
    }
    #endregion

    #region Properties

    /// <summary>
    /// Sets the label and code, re-lays them out, and shows the name panel only when type is
    /// non-empty. Type must not be null, since its Length is read.
    /// </summary>
    public void SetTypeAndName(string type, string name)
    {
      _nameLbl.Text = type;
      _name.Text = name;
      ResetNamePositions();
      _namePnl.Visible = type.Length > 0;
    }

    /// <summary>
    /// Type and Code both go through SetTypeAndName, so setting either one re-runs the layout and
    /// the visibility check.
    /// </summary>
    [DefaultValue("")]
    public string Type
    {
      get { return _nameLbl.Text; }
      set { SetTypeAndName(value, _name.Text); }
    }

    [DefaultValue("")]
    public string Code
    {
      get { return _name.Text; }
      set { SetTypeAndName(_nameLbl.Text, value); }
    }

    /// <summary>
    /// This property is write-only and sets the same field that Initialize sets.
    /// </summary>
    [Browsable(false)]
    public Core.Interface.ITables.ICoreState CoreState
    {
      set { _coreState = value; }
    }

    public bool ContentHasChanged
    {
      // True when either the content or the code differs from its baseline; CompareTo is
      // culture-aware. The getter throws NullReferenceException if called before CommonInit or
      // UpdateOrigContent has set the baselines.
      get => !_orgStr.CompareTo(RtfContent).Equals(0) || !_orgName.CompareTo(_name.Text).Equals(0);
    }

    /// <summary>
    /// Setting this replaces the content baseline only; the code baseline stays as
    /// UpdateOrigContent or CommonInit left it.
    /// </summary>
    public string OriginalString
    {
      get => _orgStr;
      set => _orgStr = value;
    }

    public bool ModifyMode
    {
      get => _editFlags.Get((int)EditFlags.MODIFY_MODE);
    }

    public bool SpellChecker
    {
      get => _editFlags.Get((int)EditFlags.SPELL_CHECKER);
    }

    public bool Tokens
    {
      get => _editFlags.Get((int)EditFlags.TOKENS);
    }

    public bool No_Menu
    {
      get => _editFlags.Get((int)EditFlags.NO_MENU);
    }

    public bool ShowLanguage
    {
      // Always false when NO_MENU is set, whatever ATTACH_LANGUAGE says.
      get => !No_Menu && _editFlags.Get((int)EditFlags.ATTACH_LANGUAGE);
    }

    public bool AcceptsTab
    {
      get { return _rtfEditor.AcceptsTab; }
      set { _rtfEditor.AcceptsTab = value; }
    }

    public bool TextMode
    {
      get => _editFlags.Get((int)EditFlags.TEXT_MODE);
    }

    [Description("The set of flags that control behavior and appearance of control")]
    public EditFlags[] EditorCtrlFlags
    {
      get
      {
        // The getter collects the set bit positions in ascending order into a buffer as long as
        // the BitArray, then copies the first count of them into an array of exactly that size.
        // For example, bits 0 and 3 give { (EditFlags)0, (EditFlags)3 }, and no set bits give an
        // empty array.
        int[] flags = new int[_editFlags.Length];

        int count = 0;

        for (int i = 0; i < _editFlags.Length; i++)
        {
          if (_editFlags.Get(i))
          {
            flags[count++] = i;
          }
        }

        EditFlags[] editFlags = new EditFlags[count];
        for (int i = 0; i < count; i++)
        {
          editFlags[i] = (EditFlags)flags[i];
        }

        return editFlags;
      }
      set
      {
        // For the nl-NL culture, SPELL_CHECKER is dropped before any bit is set; the ref replaces
        // only the setter's value, not the caller's array. The bits are cleared first, so the new
        // set fully replaces the old one, duplicates are harmless, and null leaves every flag off.
        ValidateEditFlags(ref value);
        _editFlags.SetAll(false);

        if (value != null)
        {
          for (int i = 0; i < value.Length; i++)
          {
            _editFlags.Set((int)value[i], true);
          }
        }

        // MODIFY_MODE decides whether both the editor and the code box are editable, and enables
        // or disables all action buttons together. SelectionChanged and the paste timer later
        // adjust Cut, Copy and Paste individually.
        if (_editFlags.Get((int)EditFlags.MODIFY_MODE))
        {
          _rtfEditor.ReadOnly = false;
          _name.ReadOnly = false;
          SetButtonState(true);

        }
        else
        {
          _rtfEditor.ReadOnly = true;
          _name.ReadOnly = true;
          SetButtonState(false);
        }

        ToolBar.ToolBarButtonCollection buttons = _toolBar.Buttons;

        // The spell-check button and its separator are removed or re-inserted rather than hidden.
        // The Contains checks keep repeated setting from duplicating items or failing.
        if (!_editFlags.Get((int)EditFlags.SPELL_CHECKER))
        {
          if (buttons.Contains(separatorSpellCheck))
          {
            buttons.Remove(separatorSpellCheck);
          }
          if (buttons.Contains(toolBarButtonSpellCheck))
          {
            buttons.Remove(toolBarButtonSpellCheck);
          }
          if (_rtfMenu.Items.Contains(_miSpellCheck))
          {
            _rtfMenu.Items.Remove(_miSpellCheck);
          }
        }
        else
        {
          // Both items are inserted at the same index, in front of separatorSaveExit. Inserting
          // the button first and the separator second leaves the order separator, button,
          // separatorSaveExit.
          int index = buttons.IndexOf(separatorSaveExit);
          if (!buttons.Contains(toolBarButtonSpellCheck))
          {
            buttons.Insert(index, toolBarButtonSpellCheck);
          }
          if (!buttons.Contains(separatorSpellCheck))
          {
            buttons.Insert(index, separatorSpellCheck);
          }
          if (!_rtfMenu.Items.Contains(_miSpellCheck))
          {
            _rtfMenu.Items.Add(_miSpellCheck);
          }
        }

        // Token buttons are also removed in text mode, whatever TOKENS says. When kept, they go
        // right after the Search button: the separator at index+1 and the button at index+2.
        if (!_editFlags.Get((int)EditFlags.TOKENS) || TextMode)
        {
          if (buttons.Contains(separatorInsertToken))
          {
            buttons.Remove(separatorInsertToken);
          }
          if (buttons.Contains(toolBarButtonInsertToken))
          {
            buttons.Remove(toolBarButtonInsertToken);
          }
        }
        else
        {
          int index = buttons.IndexOf(toolBarButtonSearch);
          if (!buttons.Contains(separatorInsertToken))
          {
            buttons.Insert(index + 1, separatorInsertToken);
          }

          if (!buttons.Contains(toolBarButtonInsertToken))
          {
            buttons.Insert(index + 2, toolBarButtonInsertToken);
          }
        }

        // Template controls are only hidden, not removed. Save Template also starts disabled when
        // the editor is empty, and _rtfEditor_TextChanged keeps that in step afterwards.
        _noteTemplate = _editFlags.Get((int)EditFlags.NOTE_TEMPLATE);
        separatorNoteTemplate.Visible = _noteTemplate;
        toolBarButtonLoadNoteTemplate.Visible = _noteTemplate;
        toolBarButtonSaveNoteTemplate.Visible = _noteTemplate;
        toolBarButtonSaveNoteTemplate.Enabled = RtfEditor.Text.Length > 0;
        _miLoadTemplate.Visible = _noteTemplate;
        _miSaveTemplate.Visible = _noteTemplate;
        _miSaveTemplate.Enabled = RtfEditor.Text.Length > 0;

        // NO_MENU hides the toolbar. With NOMENU_SPELLCHECK as well, the editor is undocked and
        // sized to leave room for the standalone spell-check button at the right edge.
        if (_editFlags.Get((int)EditFlags.NO_MENU))
        {
          _toolBar.Visible = false;
          if (_editFlags.Get((int)EditFlags.NOMENU_SPELLCHECK))
          {
            _rtfEditor.Dock = DockStyle.None;
            _rtfEditor.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _rtfEditor.Top = 0;
            _rtfEditor.Left = 0;
            // This simplifies to _btnSpellCheck.Left - 5. With the designer sizes, Width 528 and
            // Left 505 give an editor 500 pixels wide, leaving a 5-pixel gap before the button.
            _rtfEditor.Width = this.Width - (this.Width - _btnSpellCheck.Left + 5);
            _rtfEditor.Height = this.Height;
            _btnSpellCheck.Visible = true;
            // Reuses the toolbar's spell-check icon, index 8.
            _btnSpellCheck.ImageIndex = toolBarButtonSpellCheck.ImageIndex;
          }
        }
        else
        {
          _toolBar.Visible = true;
        }

        // Removes the first three toolbar buttons, which in the designer order are Bold, Italic
        // and Underline. Removing from the highest index down keeps the lower indices valid
        // between calls.
        if (TextMode)
        {
          _toolBar.Buttons.RemoveAt(2);
          _toolBar.Buttons.RemoveAt(1);
          _toolBar.Buttons.RemoveAt(0);
        }
      }
    }

    [Description("The TextOnlyRTB that the control contains")]
    public TextOnlyRTB RtfEditor
    {
      get => _rtfEditor;
      private set => _rtfEditor = value;
    }

    [DefaultValue(false)]
    [Description("Whether the control is readonly or not")]
    public bool ReadOnly
    {
      get { return RtfEditor.ReadOnly; }
      // The setter disables the whole toolbar and both template menu items along with the editor.
      // It leaves the code box and the flags untouched, so ModifyMode can still read true.
      set 
      {
        _toolBar.Enabled = !value;
        RtfEditor.ReadOnly = value;
        _miLoadTemplate.Enabled = _miSaveTemplate.Enabled = !value;
      }
    }

    [DefaultValue("")]
    [Description("The rtf text that will populate the RichTextBox")]
    public string RtfContent
    {
      // An empty editor yields an empty string instead of the bare RTF header a RichTextBox still
      // reports, so empty content compares equal to an initial empty string. The setter converts
      // through SysConvert.MleAndHtmlToRtf, with InCaseOfFailure given a fallback that produces an
      // empty string.
      get => RtfEditor.Text.Length == 0 ? "" : RtfEditor.Rtf;
      set => RtfEditor.Rtf = Core.Sys.SysConvert.MleAndHtmlToRtf(value).InCaseOfFailure(() => "");
    }

    [Description("Changes visible state of Save toolbar button")]
    [DefaultValue(true)]
    public bool SaveButtonVisible
    {
      get { return toolBarButtonSave.Visible; }
      set { toolBarButtonSave.Visible = value; }
    }

    [DefaultValue(true)]
    [Description("Changes visible state of SaveAndExit toolbar button")]
    public bool SaveExitButtonVisible
    {
      get { return toolBarButtonSaveExit.Visible; }
      set { toolBarButtonSaveExit.Visible = value; }
    }

    [Description("MaxLength of RichTextBox")]
    [DefaultValue(32767)]
    public int MaxLength
    {
      get { return RtfEditor.MaxLength; }
      set { RtfEditor.MaxLength = value; }
    }

    [Description("Maximum length of code")]
    public int MaxCodeLength
    {
      get { return _name.MaxLength; }
      set { _name.MaxLength = value; }
    }

    [DefaultValue(BorderStyle.None)]
    [Category("Appearance")]
    public BorderStyle BorderStyle
    {
      get { return _pnl.BorderStyle; }
      set { _pnl.BorderStyle = value; }
    }
  #endregion

    #region Updates

    /// <summary>
    /// Call this after a successful save so that ContentHasChanged measures from the saved state.
    /// </summary>
    public void UpdateOrigContent()
    {
      _orgStr = RtfContent;
      _orgName = _name.Text;
    }

    public void InsertPlainText(string text)
    {
      // Replaces the current selection, or inserts at the caret when nothing is selected.
      RtfEditor.SelectedText = (text);
    }

    /// <summary>
    /// This goes through the clipboard: the text is copied from a throwaway RichTextBox and pasted
    /// at src's caret, so the user's clipboard contents are replaced.
    /// </summary>
    public void AppendTextToRichText(RichTextBox src, string text)
    {
      RichTextBox tmp = new RichTextBox();
      tmp.Text = text;
      tmp.SelectAll();
      tmp.Copy();
      src.Paste();
    }

    /// <summary>
    /// Takes the same clipboard route as AppendTextToRichText, carrying formatted RTF instead of
    /// plain text.
    /// </summary>
    public void AppendRTFToRichText(RichTextBox src, string rtfText)
    {
      RichTextBox tmp = new RichTextBox();
      tmp.Rtf = rtfText;
      tmp.SelectAll();
      tmp.Copy();
      src.Paste();
    }

    /// <summary>
    /// With existing text, the caret moves to the end and a line break is pasted before the RTF, so
    /// the new block starts on its own line and keeps its formatting. An empty editor has its whole
    /// Rtf replaced instead, which avoids a leading blank line.
    /// </summary>
    public void InsertRtfText(string rtf)
    {
      if (RtfEditor.Text.Length > 0)
      {
        SetCaretToEndOfDoc();
        AppendTextToRichText(RtfEditor, System.Environment.NewLine);
        SetCaretToEndOfDoc();
        AppendRTFToRichText(RtfEditor, rtf);
      }
      else
      {
        RtfEditor.Rtf = rtf;
      }
    }

    #endregion

    #region Find Methods
    /// <summary>
    /// Routine to Find Text inside a RichTextBox with wrap-around support
    /// </summary>
    /// <param name="text"></param>
    /// <param name="wholeWord"></param>
    /// <param name="caseSens"></param>
    /// <param name="forward"></param>
    /// <param name="wrap">When method returns true, indicates whether the text was found only after wrapping
    /// the command around; determined by searching for additional instances of the text starting at the beginning of the RTB</param>
    /// <returns>true = text was found;  false = text was not found</returns>
    public bool Find(string text, bool wholeWord, bool caseSens, bool forward, out bool wrap)
    {
      // A forward search starts after the current selection and, when nothing is found, wraps to
      // search from 0 up to that start. For example, with a selection at 10 of length 3 the first
      // pass starts at 13, and a match only at 2 is found in the second pass over 0–13 and sets
      // wrap. A backward search mirrors this: first from 0 up to the selection start, then from
      // there to the end.
      wrap = false;
      RichTextBoxFinds flags = RichTextBoxFinds.None;
      int charIndex;
      int searchStart;
      int searchEnd;

      if (wholeWord)
        flags |= RichTextBoxFinds.WholeWord;
      if (caseSens)
        flags |= RichTextBoxFinds.MatchCase;
      if (!forward)
        flags |= RichTextBoxFinds.Reverse;

      if (forward)
      {
        searchStart = RtfEditor.SelectionStart + RtfEditor.SelectionLength;
        searchEnd = RtfEditor.MaxLength + 1;     // i.e., search the max length
        // A search start already equal to MaxLength skips straight to the wrapped pass.
        if (searchStart == RtfEditor.MaxLength || (charIndex = RtfEditor.Find(text, searchStart, searchEnd, flags)) < 0)
        {
          // We search again from beginning of document to where the last character
          // we searched before was
          searchEnd = searchStart;
          searchStart = 0;
          if ((charIndex = RtfEditor.Find(text, searchStart, searchEnd, flags)) < 0)
            return false;
          else
            wrap = true;
        }
      }
      else  // not forward search
      {
        searchStart = 0;
        searchEnd = RtfEditor.SelectionStart;
        // A caret at 0 has nothing before it, so the wrapped pass runs at once.
        if (searchEnd == 0 || (charIndex = RtfEditor.Find(text, searchStart, searchEnd, flags)) < 0)
        {
          // We search again from the position the cursor now is to 
          // the end of the text box.
          searchStart = searchEnd;
          searchEnd = RtfEditor.MaxLength + 1;     // i.e., search the max length
          if ((charIndex = RtfEditor.Find(text, searchStart, searchEnd, flags)) < 0)
            return false;
          else
            wrap = true;
        }
      }

      // Selecting the match means the next forward search starts after it, so repeated calls step
      // through successive matches.
      RtfEditor.Select(charIndex, text.Length);
      return true;
    }
    #endregion

    #region Text Manipulation Methods

    /// <summary>
    /// Acts on whichever of the editor or the code box has focus, and does nothing when neither has
    /// it. The other CheckFocusN methods follow the same rule.
    /// </summary>
    public void CheckFocusNUndo()
    {
      //Check the focus and perform the operation
      if (RtfEditor.Focused)
      {
        RtfEditor.Undo();
      }
      else
      {
        if (_name.Focused) _name.Undo();
      }
    }

    /// <summary>
    /// Only the editor takes part here; the code box is a plain TextBox, which has no Redo.
    /// </summary>
    public void CheckFocusNRedo()
    {
      if (RtfEditor.Focused)
      {
        RtfEditor.Redo();
      }
    }

    public void CheckFocusNPaste()
    {
      //Check the focus and perform the operation
      if (RtfEditor.Focused)
      {
        RtfEditor.Paste();
      }
      else
      {
        if (_name.Focused) _name.Paste();
      }
    }

    public void CheckFocusNCut()
    {
      //Check the focus and perform the operation
      if (RtfEditor.Focused)
      {
        RtfEditor.Cut();
      }
      else
      {
        if (_name.Focused) _name.Cut();
      }
    }

    public void CheckFocusNCopy()
    {
      //Check the focus and perform the operation
      if (RtfEditor.Focused)
      {
        RtfEditor.Copy();
      }
      else
      {
        if (_name.Focused) _name.Copy();
      }
    }

    public void CheckFocusNSelectAll()
    {
      // Check the focus again and perform the operation
      if (RtfEditor.Focused)
      {
        RtfEditor.SelectAll();
      }
      else
      {
        if (_name.Focused) _name.SelectAll();
      }
    }

    /// <summary>
    /// The checker works on plain text, so the indices its events report match positions in
    /// RtfEditor.Text. Formatting survives because the handlers edit the editor in place. Nothing
    /// happens when setup fails.
    /// </summary>
    public void DoSpellCheck()
    {
      if (!SetupAndResetSpelling())
      {
        return;
      }
      spelling.Text = RtfEditor.Text;
      spelling.SuggestionForm.ShowDialog(this);
    }

    public void SelectAll()
    {
      RtfEditor.SelectAll();
      RtfEditor.Focus();
    }

    /// <summary>
    /// MaxLength serves as a position at or past the end of the text. The selection is clamped to
    /// the text's end, which leaves the caret after the last character.
    /// </summary>
    public void SetCaretToEndOfDoc()
    {
      RtfEditor.Focus();
      RtfEditor.Select(RtfEditor.MaxLength, 0);
    }

    private void LoadTemplate()
    {
      // The event is read into a local before the null test. Null or empty RTF passed back through
      // the callback is ignored, and anything else goes through InsertRtfText. Without a
      // subscriber the call does nothing.
      LoadNoteTemplateHandler lnt = LoadNoteTemplate;
      if (lnt != null)
      {
        lnt(this, delegate(string templateRtf)
        {
          if (!string.IsNullOrEmpty(templateRtf))
          {
            InsertRtfText(templateRtf);
          }
        });
      }
    }

    private void SaveTemplate()
    {
      // The editor's RTF is captured before the dialog opens and prefilled into it when non-empty.
      // After the save, the template is inserted into the editor only if noteRtf was empty.
      string noteRtf = RtfEditor.Rtf;
      using (AddEditNoteTemplate f = new AddEditNoteTemplate())
      {
        f.Initialize(_coreState);
        if (!string.IsNullOrEmpty(noteRtf))
        {
          f.NoteRtf = noteRtf;
        }
        DialogResult dr = f.ShowDialog(this);
        if (dr == DialogResult.OK)
        {
          // The user is asked again for as long as the entered code already exists. Answering No
          // abandons the save without calling AddOrUpdateNote, and so does cancelling the re-shown
          // dialog.
          while (_coreState.CoreTables.InstanceData.Exists(InstanceDataType.NoteTemplate, f.Code))
          {
            if (MessageBoxOld.YesNoQuestion(this, RS.CORE_UI_EXTENDED_DUPLICATE_NOTE_TEMPLATE(f.Code), MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
              if (f.ShowDialog(this) != DialogResult.OK)
              {
                return;
              }
            }
            else
            {
              return;
            }
          }
          f.AddOrUpdateNote();
          if (string.IsNullOrEmpty(noteRtf))
          {
            InsertRtfText(f.NoteRtf);
          }
        }
      }
    }
    #endregion

    #region Private Methods

    /// <summary>
    /// The added controls join the name panel and become Tab targets for _rtfEditor_KeyDown.
    /// </summary>
    public void AddControlsToNamePanel(Control[] controls)
    {
      _namePnl.Controls.AddRange(controls);
    }

    /// <summary>
    /// Example: a label right edge of 40 puts the code box at 44. If the box is 160 wide, its right
    /// edge is 204; with a 180-pixel client width it moves left by 204 - 180 + 4 = 28 to 16, ending
    /// 4 pixels inside the panel.
    /// </summary>
    private void ResetNamePositions()
    {
      _name.Left = _nameLbl.Right + NAME_SPACING;

      if (_name.Right > _namePnl.ClientSize.Width)
      {
        _name.Left -= (_name.Right - _namePnl.ClientSize.Width + NAME_SPACING);
      }
    }

    /// <summary>
    /// Search and Save Note Template are left out: Search stays usable when not modifiable, and
    /// Save Note Template follows the text length instead. Buttons currently removed from the
    /// toolbar are set too, so they come back with the right state when re-inserted.
    /// </summary>
    private void SetButtonState(bool status)
    {
      toolBarButtonBold.Enabled = status;
      toolBarButtonItalic.Enabled = status;
      toolBarButtonUnderline.Enabled = status;
      toolBarButtonCut.Enabled = status;
      toolBarButtonCopy.Enabled = status;
      toolBarButtonPaste.Enabled = status;
      toolBarButtonInsertToken.Enabled = status;
      toolBarButtonSpellCheck.Enabled = status;
      toolBarButtonSave.Enabled = status;
      toolBarButtonSaveExit.Enabled = status;
      toolBarButtonLoadNoteTemplate.Enabled = status;
    }

    /// <summary>
    /// Creates the checker once, wiring its replace and delete events and loading the dictionary.
    /// Each call clears the replace and ignore lists, so choices from one check do not carry into
    /// the next. A FileNotFoundException during setup disposes the instance, shows a warning and
    /// returns false, and the next call starts over.
    /// </summary>
    private bool SetupAndResetSpelling()
    {
      try
      {
        if(spelling == null)
        {
          spelling = new Spelling(components);
          spelling.ReplacedWord += spelling_ReplacedWord;
          spelling.DeletedWord += spelling_DeletedWord;
          spelling.SetDictionary();
        }
        spelling.ReplaceList.Clear();
        spelling.IgnoreList.Clear();
        return true;
      }
      catch (System.IO.FileNotFoundException)
      {
        if(spelling != null)
        {
          spelling.Dispose();
          spelling = null;
        }
        MessageBoxOld.WarningNoParent(RS.MISSING_DICTIONARY);
        return false;
      }
    }

    /// <summary>
    /// With a selection, the selected RTF is copied into the hidden _copyToRtfEditor and restyled
    /// one character at a time. This is needed because SelectionFont is null for a range that mixes
    /// fonts, and each character must keep its other styles: removing Bold from a bold-italic
    /// character leaves it italic. The result replaces the selection, and the original selection is
    /// restored. Without a selection, the style is set at the caret and applies to text typed next.
    /// </summary>
    public void SetStyle(FontStyle style, bool apply)
    {
      int origSelStart = RtfEditor.SelectionStart;
      int origSelLength = RtfEditor.SelectionLength;
      FontStyle newStyle;

      if (origSelLength > 0)
      {
        _copyToRtfEditor.Rtf = RtfEditor.SelectedRtf;
        for (int i = 0; i < origSelLength; ++i)
        {
          _copyToRtfEditor.Select(i, 1);
          newStyle = _copyToRtfEditor.SelectionFont.Style;
          if (apply)
          {
            newStyle |= style;
          }
          else
          {
            newStyle &= ~style;
          }
          _copyToRtfEditor.SelectionFont = new Font(_copyToRtfEditor.SelectionFont, newStyle);
        }
        _copyToRtfEditor.SelectAll();
        RtfEditor.SelectedRtf = _copyToRtfEditor.SelectedRtf;
        // Clearing the scratch editor keeps the next call from starting with leftover content.
        _copyToRtfEditor.Clear();
        RtfEditor.SelectionStart = origSelStart;
        RtfEditor.SelectionLength = origSelLength;
      }
      else
      {
        newStyle = RtfEditor.SelectionFont.Style;
        if (apply)
        {
          newStyle |= style;
        }
        else
        {
          newStyle &= ~style;
        }
        RtfEditor.SelectionFont = new Font(RtfEditor.SelectionFont, newStyle);
      }
    }

    /// <summary>
    /// The window is built once and placed 40 pixels below the editor's top-left corner in screen
    /// coordinates. this.FindForm() here is Control.FindForm, which returns the containing form,
    /// not an instance of the FindForm type. Without a containing form, the window is made topmost
    /// instead of owned. Every call refreshes the search text from the current selection.
    /// </summary>
    public void FindOperation()
    {
      if (_ff == null)
      {
        _ff = new FindForm();
        _ff.Initialize(this);

        _ff.StartPosition = FormStartPosition.Manual;
        Point p = this.PointToScreen(RtfEditor.Location);
        p.Y += 40;
        _ff.Location = p;

        Form frm = this.FindForm();
        if (frm != null)
        {
          _ff.Owner = frm;
        }
        else
        {
          _ff.TopMost = true;
        }
      }
      _ff.TextToFind = RtfEditor.SelectedText;
      _ff.Show();
      _ff.Focus();
    }

    public bool CanPasteFromClipboard()
    {
      return RtfEditor.CanPasteFromClipboard();
    }

    public FontStyle GetSelectedRtfFontStyle()
    {
      // SelectionFont is null when the selection mixes fonts. That case reads as Regular, so
      // SelectionChanged shows all style buttons released.
      Font copyFromFont = RtfEditor.SelectionFont;

      return copyFromFont != null ? copyFromFont.Style : FontStyle.Regular;
    }

    private static void ValidateEditFlags(ref EditFlags[] editFlags)
    {
      // Only the nl-NL culture is filtered; for other cultures, and for null, the array is left
      // unchanged. Under nl-NL the result is a new array without any SPELL_CHECKER entries, in the
      // original order.
      if (Core.Sys.Cultures.Current != "nl-NL") return;

      List<EditFlags> newFlags = new List<EditFlags>();
      if (editFlags == null) return;
      foreach (EditFlags flag in editFlags)
      {
        if (flag != EditFlags.SPELL_CHECKER)
        {
          newFlags.Add(flag);
        }
      }

      editFlags = newFlags.ToArray();

    }
    #endregion

    #region Component Designer generated code

    /// <summary>
    /// Designer layout. The toolbar's button order fixes the indices EditorCtrlFlags relies on,
    /// with Bold, Italic and Underline at 0–2, and the anchor buttons used for re-inserting the
    /// spell-check and token buttons. Each ImageIndex must match the order in
    /// InitializeImageStream. _copyToRtfEditor is a hidden zero-size scratch box, and _pasteTimer
    /// ticks every 333 ms once the Load handler enables it.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    private void InitializeComponent()
    {
      components = new Container();
      _toolBarImages = new ImageList(components);
      _toolBar = new ToolBar();
      toolBarButtonBold = new ToolBarButton();
      toolBarButtonItalic = new ToolBarButton();
      toolBarButtonUnderline = new ToolBarButton();
      separator1 = new ToolBarButton();
      toolBarButtonCut = new ToolBarButton();
      toolBarButtonCopy = new ToolBarButton();
      toolBarButtonPaste = new ToolBarButton();
      separatorSearch = new ToolBarButton();
      toolBarButtonSearch = new ToolBarButton();
      separatorInsertToken = new ToolBarButton();
      toolBarButtonInsertToken = new ToolBarButton();
      separatorSpellCheck = new ToolBarButton();
      toolBarButtonSpellCheck = new ToolBarButton();
      separatorNoteTemplate = new ToolBarButton();
      toolBarButtonLoadNoteTemplate = new ToolBarButton();
      toolBarButtonSaveNoteTemplate = new ToolBarButton();
      separatorSaveExit = new ToolBarButton();
      toolBarButtonSave = new ToolBarButton();
      toolBarButtonSaveExit = new ToolBarButton();
      _namePnl = new Panel();
      _name = new TextBox();
      _nameLbl = new Label();
      _pnl = new Panel();
      _btnSpellCheck = new Button();
      _copyToRtfEditor = new TextOnlyRTB(components);
      _rtfEditor = new TextOnlyRTB(components);
      _rtfMenu = new ContextMenuStrip(components);
      _miCut = new ToolStripMenuItem();
      _miCopy = new ToolStripMenuItem();
      _miPaste = new ToolStripMenuItem();
      menuItem4 = new ToolStripSeparator();
      _miSpellCheck = new ToolStripMenuItem();
      _miSaveTemplate = new ToolStripMenuItem();
      _miLoadTemplate = new ToolStripMenuItem();
      _pasteTimer = new System.Windows.Forms.Timer(components);
      _namePnl.SuspendLayout();
      _pnl.SuspendLayout();
      _rtfMenu.SuspendLayout();
      SuspendLayout();
      // 
      // _toolBarImages
      // 
      _toolBarImages.ColorDepth = ColorDepth.Depth8Bit;
      _toolBarImages.ImageSize = new Size(16, 16);
      _toolBarImages.TransparentColor = Color.Magenta;
      // 
      // _toolBar
      // 
      _toolBar.BorderStyle = BorderStyle.FixedSingle;
      _toolBar.Buttons.AddRange(new[] {
            toolBarButtonBold,
            toolBarButtonItalic,
            toolBarButtonUnderline,
            separator1,
            toolBarButtonCut,
            toolBarButtonCopy,
            toolBarButtonPaste,
            separatorSearch,
            toolBarButtonSearch,
            separatorInsertToken,
            toolBarButtonInsertToken,
            separatorSpellCheck,
            toolBarButtonSpellCheck,
            separatorNoteTemplate,
            toolBarButtonLoadNoteTemplate,
            toolBarButtonSaveNoteTemplate,
            separatorSaveExit,
            toolBarButtonSave,
            toolBarButtonSaveExit});
      _toolBar.ButtonSize = new Size(24, 24);
      _toolBar.DropDownArrows = true;
      _toolBar.ImageList = _toolBarImages;
      _toolBar.Location = new Point(0, 0);
      _toolBar.Name = "_toolBar";
      _toolBar.ShowToolTips = true;
      _toolBar.Size = new Size(528, 29);
      _toolBar.TabIndex = 0;
      _toolBar.ButtonClick += toolBar1_ButtonClick;
      // 
      // toolBarButtonBold
      // 
      toolBarButtonBold.ImageIndex = 0;
      toolBarButtonBold.Name = "toolBarButtonBold";
      toolBarButtonBold.Style = ToolBarButtonStyle.ToggleButton;
      toolBarButtonBold.ToolTipText = "Bold";
      // 
      // toolBarButtonItalic
      // 
      toolBarButtonItalic.ImageIndex = 1;
      toolBarButtonItalic.Name = "toolBarButtonItalic";
      toolBarButtonItalic.Style = ToolBarButtonStyle.ToggleButton;
      toolBarButtonItalic.ToolTipText = "Italic";
      // 
      // toolBarButtonUnderline
      // 
      toolBarButtonUnderline.ImageIndex = 2;
      toolBarButtonUnderline.Name = "toolBarButtonUnderline";
      toolBarButtonUnderline.Style = ToolBarButtonStyle.ToggleButton;
      toolBarButtonUnderline.ToolTipText = "Underline";
      // 
      // separator1
      // 
      separator1.Name = "separator1";
      separator1.Style = ToolBarButtonStyle.Separator;
      // 
      // toolBarButtonCut
      // 
      toolBarButtonCut.ImageIndex = 3;
      toolBarButtonCut.Name = "toolBarButtonCut";
      toolBarButtonCut.ToolTipText = "Cut";
      // 
      // toolBarButtonCopy
      // 
      toolBarButtonCopy.ImageIndex = 4;
      toolBarButtonCopy.Name = "toolBarButtonCopy";
      toolBarButtonCopy.ToolTipText = "Copy";
      // 
      // toolBarButtonPaste
      // 
      toolBarButtonPaste.ImageIndex = 5;
      toolBarButtonPaste.Name = "toolBarButtonPaste";
      toolBarButtonPaste.ToolTipText = "Paste";
      // 
      // separatorSearch
      // 
      separatorSearch.Name = "separatorSearch";
      separatorSearch.Style = ToolBarButtonStyle.Separator;
      // 
      // toolBarButtonSearch
      // 
      toolBarButtonSearch.ImageIndex = 6;
      toolBarButtonSearch.Name = "toolBarButtonSearch";
      toolBarButtonSearch.ToolTipText = "Search";
      // 
      // separatorInsertToken
      // 
      separatorInsertToken.Name = "separatorInsertToken";
      separatorInsertToken.Style = ToolBarButtonStyle.Separator;
      // 
      // toolBarButtonInsertToken
      // 
      toolBarButtonInsertToken.ImageIndex = 7;
      toolBarButtonInsertToken.Name = "toolBarButtonInsertToken";
      toolBarButtonInsertToken.ToolTipText = "Insert Token";
      // 
      // separatorSpellCheck
      // 
      separatorSpellCheck.Name = "separatorSpellCheck";
      separatorSpellCheck.Style = ToolBarButtonStyle.Separator;
      // 
      // toolBarButtonSpellCheck
      // 
      toolBarButtonSpellCheck.ImageIndex = 8;
      toolBarButtonSpellCheck.Name = "toolBarButtonSpellCheck";
      toolBarButtonSpellCheck.ToolTipText = "Spell Check";
      // 
      // separatorNoteTemplate
      // 
      separatorNoteTemplate.Name = "separatorNoteTemplate";
      separatorNoteTemplate.Style = ToolBarButtonStyle.Separator;
      // 
      // toolBarButtonLoadNoteTemplate
      // 
      toolBarButtonLoadNoteTemplate.ImageIndex = 11;
      toolBarButtonLoadNoteTemplate.Name = "toolBarButtonLoadNoteTemplate";
      toolBarButtonLoadNoteTemplate.ToolTipText = "Load Note Template";
      // 
      // toolBarButtonSaveNoteTemplate
      // 
      toolBarButtonSaveNoteTemplate.ImageIndex = 12;
      toolBarButtonSaveNoteTemplate.Name = "toolBarButtonSaveNoteTemplate";
      toolBarButtonSaveNoteTemplate.ToolTipText = "Save Note Template";
      // 
      // separatorSaveExit
      // 
      separatorSaveExit.Name = "separatorSaveExit";
      separatorSaveExit.Style = ToolBarButtonStyle.Separator;
      // 
      // toolBarButtonSave
      // 
      toolBarButtonSave.ImageIndex = 9;
      toolBarButtonSave.Name = "toolBarButtonSave";
      toolBarButtonSave.ToolTipText = "Save";
      // 
      // toolBarButtonSaveExit
      // 
      toolBarButtonSaveExit.ImageIndex = 10;
      toolBarButtonSaveExit.Name = "toolBarButtonSaveExit";
      toolBarButtonSaveExit.ToolTipText = "Save and Exit";
      // 
      // _namePnl
      // 
      _namePnl.BackColor = Color.Silver;
      _namePnl.BorderStyle = BorderStyle.FixedSingle;
      _namePnl.Controls.Add(_name);
      _namePnl.Controls.Add(_nameLbl);
      _namePnl.Dock = DockStyle.Top;
      _namePnl.Location = new Point(0, 29);
      _namePnl.Name = "_namePnl";
      _namePnl.Size = new Size(528, 33);
      _namePnl.TabIndex = 1;
      _namePnl.Visible = false;
      _namePnl.Resize += _namePnl_Resize;
      // 
      // _name
      // 
      _name.CharacterCasing = CharacterCasing.Upper;
      _name.Location = new Point(32, 6);
      _name.Name = "_name";
      _name.Size = new Size(160, 20);
      _name.TabIndex = 0;
      _name.KeyDown += _name_KeyDown;
      // 
      // _nameLbl
      // 
      _nameLbl.AutoSize = true;
      _nameLbl.FlatStyle = FlatStyle.System;
      _nameLbl.Location = new Point(16, 8);
      _nameLbl.Name = "_nameLbl";
      _nameLbl.Size = new Size(0, 13);
      _nameLbl.TabIndex = 1;
      // 
      // _pnl
      // 
      _pnl.Controls.Add(_btnSpellCheck);
      _pnl.Controls.Add(_copyToRtfEditor);
      _pnl.Controls.Add(_rtfEditor);
      _pnl.Controls.Add(_namePnl);
      _pnl.Controls.Add(_toolBar);
      _pnl.Dock = DockStyle.Fill;
      _pnl.Location = new Point(0, 0);
      _pnl.Name = "_pnl";
      _pnl.Size = new Size(528, 300);
      _pnl.TabIndex = 12;
      // 
      // _btnSpellCheck
      // 
      _btnSpellCheck.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      _btnSpellCheck.ImageList = _toolBarImages;
      _btnSpellCheck.Location = new Point(505, 0);
      _btnSpellCheck.Name = "_btnSpellCheck";
      _btnSpellCheck.Size = new Size(23, 23);
      _btnSpellCheck.TabIndex = 4;
      _btnSpellCheck.UseVisualStyleBackColor = true;
      _btnSpellCheck.Visible = false;
      _btnSpellCheck.Click += _btnSpellCheck_Click;
      // 
      // _copyToRtfEditor
      // 
      _copyToRtfEditor.AcceptsTab = true;
      _copyToRtfEditor.AllowDrop = true;
      _copyToRtfEditor.DetectUrls = false;
      _copyToRtfEditor.Location = new Point(0, 0);
      _copyToRtfEditor.MaxLength = 32767;
      _copyToRtfEditor.Name = "_copyToRtfEditor";
      _copyToRtfEditor.Size = new Size(0, 0);
      _copyToRtfEditor.TabIndex = 3;
      _copyToRtfEditor.TabStop = false;
      _copyToRtfEditor.Text = "";
      _copyToRtfEditor.Visible = false;
      // 
      // _rtfEditor
      // 
      _rtfEditor.AcceptsTab = true;
      _rtfEditor.AllowDrop = true;
      _rtfEditor.ContextMenuStrip = _rtfMenu;
      _rtfEditor.DetectUrls = false;
      _rtfEditor.Dock = DockStyle.Fill;
      _rtfEditor.Location = new Point(0, 62);
      _rtfEditor.MaxLength = 32767;
      _rtfEditor.Name = "_rtfEditor";
      _rtfEditor.Size = new Size(528, 238);
      _rtfEditor.TabIndex = 2;
      _rtfEditor.Text = "";
      _rtfEditor.SelectionChanged += _rtfEditor_SelectionChanged;
      _rtfEditor.TextChanged += _rtfEditor_TextChanged;
      _rtfEditor.KeyDown += _rtfEditor_KeyDown;
      _rtfEditor.KeyPress += _rtfEditor_KeyPress;
      _rtfEditor.Leave += _rtfEditor_Leave;
      // 
      // _rtfMenu
      // 
      _rtfMenu.Items.AddRange(new ToolStripItem[] {
            _miCut,
            _miCopy,
            _miPaste,
            menuItem4,
            _miSpellCheck,
            _miSaveTemplate,
            _miLoadTemplate});
      _rtfMenu.Name = "_rtfMenu";
      _rtfMenu.Size = new Size(183, 142);
      _rtfMenu.Opening += _rtfMenu_Opening;
      // 
      // _miCut
      // 
      _miCut.Name = "_miCut";
      _miCut.ShortcutKeyDisplayString = "";
      _miCut.ShortcutKeys = Keys.X | Keys.Control;
      _miCut.Size = new Size(182, 22);
      _miCut.Text = "Cut";
      _miCut.Click += menuItem_Click;
      // 
      // _miCopy
      // 
      _miCopy.Name = "_miCopy";
      _miCopy.ShortcutKeyDisplayString = "";
      _miCopy.ShortcutKeys = Keys.C | Keys.Control;
      _miCopy.Size = new Size(182, 22);
      _miCopy.Text = "Copy";
      _miCopy.Click += menuItem_Click;
      // 
      // _miPaste
      // 
      _miPaste.Name = "_miPaste";
      _miPaste.ShortcutKeyDisplayString = "";
      _miPaste.ShortcutKeys = Keys.V | Keys.Control;
      _miPaste.Size = new Size(182, 22);
      _miPaste.Text = "Paste";
      _miPaste.Click += menuItem_Click;
      // 
      // menuItem4
      // 
      menuItem4.Name = "menuItem4";
      menuItem4.Size = new Size(179, 6);
      // 
      // _miSpellCheck
      // 
      _miSpellCheck.Name = "_miSpellCheck";
      _miSpellCheck.ShortcutKeys = Keys.F7;
      _miSpellCheck.Size = new Size(182, 22);
      _miSpellCheck.Text = "Spell Check...";
      _miSpellCheck.Click += menuItem_Click;
      // 
      // _miSaveTemplate
      // 
      _miSaveTemplate.Name = "_miSaveTemplate";
      _miSaveTemplate.Size = new Size(182, 22);
      _miSaveTemplate.Text = "Save Note Template";
      _miSaveTemplate.Click += _miSaveTemplate_Click;
      // 
      // _miLoadTemplate
      // 
      _miLoadTemplate.Name = "_miLoadTemplate";
      _miLoadTemplate.Size = new Size(182, 22);
      _miLoadTemplate.Text = "Load Note Template";
      _miLoadTemplate.Click += _miLoadTemplate_Click;
      // 
      // _pasteTimer
      // 
      _pasteTimer.Interval = 333;
      _pasteTimer.Tick += _pasteTimer_Tick;
      // 
      // RtfEditorCtrl
      // 
      Controls.Add(_pnl);
      Name = "RtfEditorCtrl";
      Size = new Size(528, 300);
      Load += RtfEditorCtrl_Load;
      Enter += RtfEditorCtrl_Enter;
      _namePnl.ResumeLayout(false);
      _namePnl.PerformLayout();
      _pnl.ResumeLayout(false);
      _pnl.PerformLayout();
      _rtfMenu.ResumeLayout(false);
      ResumeLayout(false);

    }
    #endregion

    #region ToolBar Event Handlers

    private void toolBar1_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
    {
      // The toggle buttons have already changed their Pushed state when this fires, so Pushed is
      // the style's new on or off state. Cut and Copy act on the editor only, while Paste follows
      // focus through CheckFocusNPaste.
      ToolBarButton button = e.Button;

      if (button == toolBarButtonBold)
      {
        SetStyle(FontStyle.Bold, button.Pushed);
        RtfEditor.Focus();
      }
      else if (button == toolBarButtonItalic)
      {
        SetStyle(FontStyle.Italic, button.Pushed);
        RtfEditor.Focus();
      }
      else if (button == toolBarButtonUnderline)
      {
        SetStyle(FontStyle.Underline, button.Pushed);
        RtfEditor.Focus();
      }
      else if (button == toolBarButtonCut)
      {
        RtfEditor.Cut();
      }
      else if (button == toolBarButtonCopy)
      {
        RtfEditor.Copy();
      }
      else if (button == toolBarButtonPaste)
      {
        CheckFocusNPaste();
      }
      else if (button == toolBarButtonSearch)
      {
        FindOperation();
      }
      else if (button == toolBarButtonInsertToken)
      {
        // The alias dialog builds its model from the core state, and the chosen item comes back
        // through XpertAliasSLClosed.
        if (_coreState == null)
        {
          throw new Exception("_coreState must be set before opening XpertAliasListView");
        }
        XpertAliasListView mwindow = new XpertAliasListView();
        XpertAliasListModel model = new XpertAliasListModel(_coreState);
        XpertAliasListPresenter presenter = new XpertAliasListPresenter(model);
        presenter.WindowClosedEvent += XpertAliasSLClosed;
        mwindow.ShowDialog(presenter);
      }
      else if (button == toolBarButtonSpellCheck)
      {
        DoSpellCheck();
      }
      else if (button == toolBarButtonSave)
      {
        SaveAndExitEventHandler handler = CtrlSaveAndExit;
        if (handler != null)
        {
          // Text mode sends plain text, otherwise the RTF, which is an empty string for an empty
          // editor. The second argument is false here and true for Save and Exit.
          string message = TextMode ? RtfEditor.Text : RtfContent;
          handler(this, new SaveAndExitEventArgs(message, false));
        }
      }
      else if (button == toolBarButtonSaveExit)
      {
        SaveAndExitEventHandler handler = CtrlSaveAndExit;
        if (handler != null)
        {
          var message = TextMode ? RtfEditor.Text : RtfContent;
          handler(this, new SaveAndExitEventArgs(message, true));
        }
      }
      else if (button == toolBarButtonLoadNoteTemplate)
      {
        LoadTemplate();
      }
      else if (button == toolBarButtonSaveNoteTemplate)
      {
        SaveTemplate();
      }

    }

    private void XpertAliasSLClosed(XpertAliasListModel model)
    {
      // Runs when the alias window closes. Only an accepted dialog inserts anything, replacing any
      // selection with the item in brackets.
      if (model.DialogAccepted)
      {
        InsertPlainText(TOKEN_BEGIN_DELIM + model.SelectedItem + TOKEN_END_DELIM);
        RtfEditor.Focus();
      }
    }

    #endregion

    #region NetSpell event handlers
    private void spelling_ReplacedWord(object sender, ReplaceWordEventArgs e)
    {
      // Save caret location
      int selStart = RtfEditor.SelectionStart;
      int selLength = RtfEditor.SelectionLength;

      RtfEditor.Select(e.TextIndex, e.Word.Length);
      RtfEditor.SelectedText = e.ReplacementWord;

      // If user replaced with empty string, we have to be careful when resetting caret
      // location that we don't exceed length of text
      if (selStart > RtfEditor.Text.Length)
      {
        selStart = RtfEditor.Text.Length;
      }
       
      if (selStart + selLength > RtfEditor.Text.Length)
      {
        selLength = 0;
      }

      RtfEditor.Select(selStart, selLength);
    }

    private void spelling_DeletedWord(object sender, SpellingEventArgs e)
    {
      // Uses the same clamping as spelling_ReplacedWord, with the word removed outright.
      int selStart = RtfEditor.SelectionStart;
      int selLength = RtfEditor.SelectionLength;

      RtfEditor.Select(e.TextIndex, e.Word.Length);
      RtfEditor.SelectedText = "";

      // If user deleted text, we have to be careful when resetting caret
      // location that we don't exceed length of text
      if (selStart > RtfEditor.Text.Length)
      {
        selStart = RtfEditor.Text.Length;
      }
       
      if (selStart + selLength > RtfEditor.Text.Length)
      {
        selLength = 0;
      }

      RtfEditor.Select(selStart, selLength);
    }

    #endregion

    #region Event Handlers
    private void _namePnl_Resize(object sender, EventArgs e)
    {
      ResetNamePositions();
    }

    private void _name_KeyDown(object sender, KeyEventArgs e)
    {
      // Escape in the code box is marked handled only when someone listens to EscapePressed.
      if (e.KeyCode == Keys.Escape && EscapePressed != null)
      {
        EscapePressed();
        e.Handled = true;
      }
    }

    private void _rtfEditor_KeyDown(object sender, KeyEventArgs e)
    {
      _ctrlIPushed = false;

      Keys key = e.KeyCode;

      // The style shortcuts toggle the toolbar button first and then apply its new state, so the
      // button and the text stay in step. All Ctrl shortcuts are skipped when read-only, and the
      // style ones also under NO_MENU. Ctrl+S sends RtfContent with false and stays unhandled
      // without a subscriber. Ctrl+Z undoes only when an undo is available.
      if (e.Control && !ReadOnly)
      {
        if (key == Keys.B && !_editFlags.Get((int)EditFlags.NO_MENU))
        {
          toolBarButtonBold.Pushed = !toolBarButtonBold.Pushed;
          SetStyle(FontStyle.Bold, toolBarButtonBold.Pushed);
          e.Handled = true;
        }
        else if (key == Keys.I && !_editFlags.Get((int)EditFlags.NO_MENU))
        {
          toolBarButtonItalic.Pushed = !toolBarButtonItalic.Pushed;
          SetStyle(FontStyle.Italic, toolBarButtonItalic.Pushed);
          _ctrlIPushed = true;
          e.Handled = true;
        }
        else if (key == Keys.U && !_editFlags.Get((int)EditFlags.NO_MENU))
        {
          toolBarButtonUnderline.Pushed = !toolBarButtonUnderline.Pushed;
          SetStyle(FontStyle.Underline, toolBarButtonUnderline.Pushed);
          e.Handled = true;
        }
        else if (key == Keys.F)
        {
          FindOperation();
          e.Handled = true;
        }
        else if (key == Keys.S)
        {
          var handler = CtrlSaveAndExit;
          if (handler != null)
          {
            handler(this, new SaveAndExitEventArgs(RtfContent, false));
            e.Handled = true;
          }
        }
        else if (key == Keys.Z && RtfEditor.CanUndo)
        {
          RtfEditor.Undo();
          e.Handled = true;
        }
      }
      // F10 works regardless of Ctrl and read-only state once note templates are enabled:
      // Shift+F10 loads a template and F10 saves one.
      if (key == Keys.F10 && _noteTemplate)
      {
        if (e.Shift)
        {
          LoadTemplate();
        }
        else
        {
          SaveTemplate();
        }
        e.Handled = true;
      }

      if (key == Keys.F7 && !_editFlags.Get((int)EditFlags.SPELL_CHECKER))
      {
        e.Handled = true;
      }

      if (key == Keys.Tab)
      {
        // Shift+Tab, or Tab in a read-only editor, jumps to the name panel instead of inserting a
        // tab. Controls are ordered by ControlTabIdxComparer; Shift+Tab takes the last and plain
        // Tab the first. The panel always holds at least the code box and its label.
        if (e.Shift || RtfEditor.ReadOnly)
        {
          List<Control> sortedCtrls = new List<Control>();
          foreach (Control ctrl in _namePnl.Controls)
          {
            sortedCtrls.Add(ctrl);
          }
          sortedCtrls.Sort(new ControlTabIdxComparer());
          Control selectCtrl = e.Shift ? sortedCtrls[sortedCtrls.Count - 1] : sortedCtrls[0];
          ActiveControl = selectCtrl;
          selectCtrl.Focus();
          e.Handled = true;
        }
      }
      else if (key == Keys.Escape)
      {
        if (EscapePressed != null)
        {
          EscapePressed();
          e.Handled = true;
        }
      }
      else if (key == Keys.Return && e.Control)
      {
        if (ControlEnterPressed != null)
        {
          ControlEnterPressed();
          e.Handled = true;
        }
      }
    }

    private void _rtfEditor_KeyPress(object sender, KeyPressEventArgs e)
    {
      if (_ctrlIPushed)
      {
        e.Handled = true;
      }
    }

    private void _rtfEditor_SelectionChanged(object sender, EventArgs e)
    {
      // This handler is also called once from Load to set the initial button state. Cut needs a
      // selection and a writable editor, while Copy needs only a selection, and the style toggles
      // mirror the selection's font.
      FontStyle style = GetSelectedRtfFontStyle();

      if (RtfEditor.SelectionLength > 0)
      {
        toolBarButtonCut.Enabled = !RtfEditor.ReadOnly;
        toolBarButtonCopy.Enabled = true;
      }
      else
      {
        toolBarButtonCut.Enabled = false;
        toolBarButtonCopy.Enabled = false;
      }
      toolBarButtonBold.Pushed = (style & FontStyle.Bold) > 0;
      toolBarButtonItalic.Pushed = (style & FontStyle.Italic) > 0;
      toolBarButtonUnderline.Pushed = (style & FontStyle.Underline) > 0;
    }

    private void _rtfEditor_DragEnter(object sender, DragEventArgs e)
    {
      // Text is accepted unless the HTML form of the data contains an image tag, matched
      // case-insensitively through ToUpper. Data without text is refused.
      if (e.Data.GetDataPresent(DataFormats.Text))
      {
        if (e.Data.GetDataPresent(DataFormats.Html) && ((string)e.Data.GetData(DataFormats.Html)).ToUpper().IndexOf("<IMG") >= 0)
        {
          e.Effect = DragDropEffects.None;
          return;
        }
        e.Effect = (sender == RtfEditor) ? DragDropEffects.Move : DragDropEffects.Copy;
      }
      else
      {
        e.Effect = DragDropEffects.None;
      }
    }
    private void _rtfEditor_DragDrop(object sender, DragEventArgs e)
    {
      // && binds tighter than ||, so the drop is refused when the RTF carries a \pict group (an
      // embedded picture) or when there is no text at all.
      if (e.Data.GetDataPresent(DataFormats.Rtf) && ((string)e.Data.GetData(DataFormats.Rtf)).IndexOf("\\pict") >= 0
        || !e.Data.GetDataPresent(DataFormats.Text))
      {
        e.Effect = DragDropEffects.None;
        return;
      }

      e.Effect = (sender == RtfEditor) ? DragDropEffects.Move : DragDropEffects.Copy;
    }

    private void RtfEditorCtrl_Enter(object sender, EventArgs e)
    {
      // Focus entering the user control is passed straight on to the editor.
      RtfEditor.Focus();
    }

    private void _rtfEditor_Leave(object sender, EventArgs e)
    {
      if (_ff != null)
      {
        // The find window is hidden, not closed, so FindOperation can show it again as it was.
        _ff.Hide();
      }
    }

    private void menuItem_Click(object sender, EventArgs e)
    {
      // Context menu actions act on the editor directly, not through the focus-checking helpers.
      if (sender == _miCut)
      {
        RtfEditor.Cut();
      }
      else if (sender == _miCopy)
      {
        RtfEditor.Copy();
      }
      else if (sender == _miPaste)
      {
        RtfEditor.Paste();
      }
      else if (sender == _miSpellCheck)
      {
        DoSpellCheck();
      }
    }

    private void RtfEditorCtrl_Load(object sender, EventArgs e)
    {
      // Outside design mode, this syncs the toolbar with the initial selection and starts
      // clipboard polling.
      if (!DesignMode && !Design.DesignTime)
      {
        _rtfEditor_SelectionChanged(this, EventArgs.Empty);
        _pasteTimer.Enabled = true;
      }
    }

    private void _pasteTimer_Tick(object sender, EventArgs e)
    {
      _pasteTimer.Enabled = false;
      // Paste is enabled only when the clipboard holds pasteable content and the editor is
      // writable.
      toolBarButtonPaste.Enabled = CanPasteFromClipboard() && !RtfEditor.ReadOnly;
      _pasteTimer.Enabled = true;
    }

    private void _rtfEditor_TextChanged(object sender, EventArgs e)
    {
      // Control may wish to know whenever text changes.
      if (TextHasChanged != null)
        TextHasChanged(sender, e);

      // Button to save as note template should only be enabled if there's something to save
      toolBarButtonSaveNoteTemplate.Enabled = RtfEditor.Text.Length > 0;
      _miSaveTemplate.Enabled = RtfEditor.Text.Length > 0;
    }

    private void _rtfMenu_Opening(object sender, CancelEventArgs e)
    {
      // The chained assignment first ties Cut, Paste and Spell Check to the writable state. The
      // next line then sets Paste again from the clipboard check alone.
      _miCut.Enabled = _miPaste.Enabled = _miSpellCheck.Enabled = !RtfEditor.ReadOnly;
      _miPaste.Enabled = CanPasteFromClipboard();
    }

    private void _miSaveTemplate_Click(object sender, EventArgs e)
    {
      SaveTemplate();
    }

    private void _miLoadTemplate_Click(object sender, EventArgs e)
    {
      LoadTemplate();
    }

    private void _btnSpellCheck_Click(object sender, EventArgs e)
    {
      // This standalone button is shown only under NO_MENU together with NOMENU_SPELLCHECK.
      DoSpellCheck();
    }
    #endregion
  }
}
