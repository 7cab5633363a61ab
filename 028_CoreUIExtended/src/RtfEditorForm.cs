/*
 * Wraps an RtfEditorCtrl in a menu strip whose File, Edit, Format, Tools and Language commands
 * mostly forward to the control. Callers construct the form and then call Initialize, which sets
 * up the control, shows or removes menus according to the flags and current culture, and records
 * the loaded text as the baseline for change detection. The Exit menu, Escape in the control and a
 * plain window close all pass through ShouldExit, which offers to save changed content via
 * FormSaveAndExit. _knownClosing marks a close that was already approved, so the Closing handler
 * does not ask a second time.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Core.Data.Res;
using Core.Interface.ITables;
using Core.UI.Extended;
using Core.UI;
using Core.MP.Model.UI.Extended;
using Core.MP.Presenter.UI.Extended;


namespace Core.UI.Extended
{
  public class RtfEditorForm : CoreForm
  {
    /// <summary>
    /// Set to true just before an approved Close() and while FormSaveAndExit handlers run, so
    /// RtfEditorForm_Closing skips its prompt. That handler resets it to false.
    /// </summary>
    private bool _knownClosing;
    /// <summary>
    /// Set by UpdateOnFlags when the culture is not US English. The Edit drop-down handler reads it
    /// so that opening the menu does not re-enable Insert Token.
    /// </summary>
    private bool _disableInsertToken;

    /// <summary>
    /// Event handler to indicate if the content of the control has changed. 
    /// </summary>
    public delegate bool ContentChangedEventHandler();
    /// <summary>
    /// Event handler for the event when any saving should take place. 
    /// </summary>
    public delegate void FormSaveAndExitEventHandler(object sender, SaveAndExitEventArgs e);
    /// <summary>
    /// ShouldExit raises this with the content and true as the second argument, and the Save menu
    /// with false. If a handler leaves Exit false in ShouldExit, the form stays open.
    /// </summary>
    public event FormSaveAndExitEventHandler FormSaveAndExit;
    public delegate void ReloadContentEventHandler(string culture);
    /// <summary>
    /// Receives the language code found by ChangeLang, or null when no available language matches
    /// the prefix.
    /// </summary>
    public event ReloadContentEventHandler ReloadContent;

    /// <summary>
    /// When a handler is attached, ShouldExit uses its return value instead of the control's
    /// ContentHasChanged. With several handlers, the last one's result counts.
    /// </summary>
    public event ContentChangedEventHandler ContentChanged;

    protected RtfEditorCtrl _rtfEditorCtrl;
    private System.Windows.Forms.MenuStrip mainMenu1;
    private System.Windows.Forms.ToolStripMenuItem menuItemFile;
    private System.Windows.Forms.ToolStripMenuItem menuItemSave;
    private System.Windows.Forms.ToolStripMenuItem menuItemExit;
    private System.Windows.Forms.ToolStripMenuItem menuItemEdit;
    private System.Windows.Forms.ToolStripMenuItem menuItemUndo;
    private System.Windows.Forms.ToolStripMenuItem menuItemRedo;
    private System.Windows.Forms.ToolStripSeparator menuItemSp1;
    private System.Windows.Forms.ToolStripMenuItem menuItemCut;
    private System.Windows.Forms.ToolStripMenuItem menuItemCopy;
    private System.Windows.Forms.ToolStripMenuItem menuItemPaste;
    private System.Windows.Forms.ToolStripMenuItem menuItemSelectAll;
    private System.Windows.Forms.ToolStripSeparator menuItemSp2;
    private System.Windows.Forms.ToolStripMenuItem menuItemInsertToken;
      private System.Windows.Forms.ToolStripSeparator menuItemSp3;
    private System.Windows.Forms.ToolStripMenuItem menuItemSearch;
    private System.Windows.Forms.ToolStripMenuItem menuItemFormat;
    private System.Windows.Forms.ToolStripMenuItem menuItemBold;
    private System.Windows.Forms.ToolStripMenuItem menuItemItalic;
    private System.Windows.Forms.ToolStripMenuItem menuItemUnderline;
    private System.Windows.Forms.ToolStripMenuItem menuItemTools;
    private System.Windows.Forms.ToolStripMenuItem menuItemSpellCheck;
      private System.Windows.Forms.ToolStripMenuItem menuItemOnlineSupport;
    private System.Windows.Forms.ToolStripMenuItem menuItemLanguage;
    private System.Windows.Forms.ToolStripMenuItem menuItemDutch;
    private System.Windows.Forms.ToolStripMenuItem menuItemEnglish;
    private System.Windows.Forms.ToolStripMenuItem menuItemFrench;
    private System.Windows.Forms.ToolStripMenuItem menuItemSpanish;

    public RtfEditorForm()
    {
      InitializeComponent();

      ReplaceLanguage();
    }

    public void Initialize(ICoreState coreState, EditFlags[] flags)
    {
        // Starts the editor with empty content.
        this.Initialize(coreState, flags, "");
    }

    public void Initialize(ICoreState coreState, EditFlags[] flags, string str)
    {
      // The base call must come first because UpdateOnFlags reads this.CoreState to decide which
      // language items to show.
      base.Initialize(coreState);

      _rtfEditorCtrl.Initialize(coreState, flags, str);

      UpdateOnFlags(flags);

      this._rtfEditorCtrl.RtfEditor.Focus();

      // Runs last so the baseline includes the content passed in str. Otherwise ShouldExit would
      // treat the initial text as an unsaved change.
      _rtfEditorCtrl.UpdateOrigContent();
    }



    public string RtfContent
    {
      get
      {
        return _rtfEditorCtrl.RtfContent;
      }
      set
      {
        _rtfEditorCtrl.RtfContent = value;
      }
    }

    public string Type
    {
      get
      {
        return _rtfEditorCtrl.Type;
      }
      set
      {
        _rtfEditorCtrl.Type = value;
      }
    }

    public string Code
    {
      get
      {
        return _rtfEditorCtrl.Code;
      }
      set
      {
        _rtfEditorCtrl.Code = value;
      }
    }

    public int MaxLength
    {
      get
      {
        return _rtfEditorCtrl.MaxLength;
      }
      set
      {
        _rtfEditorCtrl.MaxLength = value;
      }
    }

    public int MaxCodeLength
    {
      get
      {
        return _rtfEditorCtrl.MaxCodeLength;
      }
      set
      {
        _rtfEditorCtrl.MaxCodeLength = value;
      }
    }
    
    /// <summary>
    /// Stores the flags on the control, then reads the control's derived switches (No_Menu, Tokens,
    /// SpellChecker, ShowLanguage, TextMode) to shape the menus.
    /// </summary>
    private void UpdateOnFlags(EditFlags[] flags)
    {
      _rtfEditorCtrl.EditorCtrlFlags = flags;

      // controlling menus
      if ( _rtfEditorCtrl.No_Menu )
      {
        this.Menu = null;
        // Returning here skips every visibility change and removal below.
        return;
      }

      if ( !_rtfEditorCtrl.Tokens )
      {
        // turn off token menu
        menuItemInsertToken.Visible = false;
        menuItemSp2.Visible = false;
      }
      else
      {
        menuItemInsertToken.Visible = true;
        menuItemSp2.Visible = true;
      }
      
      // turn on/off spell checker if need to
      this.menuItemTools.Visible = _rtfEditorCtrl.SpellChecker;

	  if ( !_rtfEditorCtrl.ShowLanguage )
	  {
		  menuItemLanguage.Visible = false;
	  }
	  else
	  {
		// Each non-English language item is hidden when core state reports it unavailable. English
		// is never hidden here.
		if (!this.CoreState.IsAvailable(AvailableEnum.French))
		{
		  menuItemFrench.Visible = false;
		}
		if (!this.CoreState.IsAvailable(AvailableEnum.Spanish))
		{
		  menuItemSpanish.Visible = false;
		}
		if (!this.CoreState.IsAvailable(AvailableEnum.Dutch))
		{
		  menuItemDutch.Visible = false;
		}
	  }
        
      // Insert Token is disabled outside US English, and the flag keeps the Edit drop-down handler
      // from turning it back on.
      if ( !Core.Sys.Cultures.IsEnglishUS )
      {
        menuItemInsertToken.Enabled = false;
        _disableInsertToken   = true;
      }
      else
      {
        _disableInsertToken   = false;
      }

      if ( _rtfEditorCtrl.TextMode )
      {
        // Index 2 depends on the item order set in InitializeComponent (File, Edit, Format, Tools,
        // Language), so it removes Format. Reordering the strip changes which menu this removes.
        this.mainMenu1.Items.RemoveAt(2);
      }

      // Insert Token is not part of the Edit drop-down from InitializeComponent. It is appended
      // after Search, with its own separator, only in rich-text mode with tokens enabled.
      if ((!_rtfEditorCtrl.TextMode) && (_rtfEditorCtrl.Tokens))
      {
          this.menuItemEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemSp3,this.menuItemInsertToken});
      }

    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
              this.mainMenu1              = new System.Windows.Forms.MenuStrip();
        this.menuItemFile           = new System.Windows.Forms.ToolStripMenuItem();
        this.menuItemSave           = new System.Windows.Forms.ToolStripMenuItem();
        this.menuItemExit           = new System.Windows.Forms.ToolStripMenuItem();
        this.menuItemEdit           = new System.Windows.Forms.ToolStripMenuItem();
        this.menuItemUndo           = new System.Windows.Forms.ToolStripMenuItem();
        this.menuItemRedo           = new System.Windows.Forms.ToolStripMenuItem();
        this.menuItemSp1            = new System.Windows.Forms.ToolStripSeparator();
        this.menuItemCut            = new System.Windows.Forms.ToolStripMenuItem();
        this.menuItemCopy           = new System.Windows.Forms.ToolStripMenuItem();
        this.menuItemPaste          = new System.Windows.Forms.ToolStripMenuItem();
        this.menuItemSelectAll      = new System.Windows.Forms.ToolStripMenuItem();
        this.menuItemSp2            = new System.Windows.Forms.ToolStripSeparator();
        this.menuItemInsertToken    = new System.Windows.Forms.ToolStripMenuItem();
        this.menuItemSp3            = new System.Windows.Forms.ToolStripSeparator();
        this.menuItemSearch         = new System.Windows.Forms.ToolStripMenuItem();
        this.menuItemFormat         = new System.Windows.Forms.ToolStripMenuItem();
        this.menuItemBold           = new System.Windows.Forms.ToolStripMenuItem();
        this.menuItemItalic         = new System.Windows.Forms.ToolStripMenuItem();
        this.menuItemUnderline      = new System.Windows.Forms.ToolStripMenuItem();
        this.menuItemTools          = new System.Windows.Forms.ToolStripMenuItem();
        this.menuItemSpellCheck     = new System.Windows.Forms.ToolStripMenuItem();
        this.menuItemLanguage       = new System.Windows.Forms.ToolStripMenuItem();
        this.menuItemDutch          = new System.Windows.Forms.ToolStripMenuItem();
        this.menuItemEnglish        = new System.Windows.Forms.ToolStripMenuItem();
        this.menuItemFrench         = new System.Windows.Forms.ToolStripMenuItem();
        this.menuItemSpanish        = new System.Windows.Forms.ToolStripMenuItem();
        this.menuItemOnlineSupport  = new System.Windows.Forms.ToolStripMenuItem();
        this._rtfEditorCtrl = new RtfEditorCtrl();
        this.mainMenu1.SuspendLayout();
        this.SuspendLayout();
        // 
        // mainMenu1
        // 
        this.mainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemFile,
            this.menuItemEdit,
            this.menuItemFormat,
            this.menuItemTools,
            this.menuItemLanguage});
        this.mainMenu1.Location = new System.Drawing.Point(0, 0);
        this.mainMenu1.Name = "mainMenu1";
        this.mainMenu1.Size = new System.Drawing.Size(552, 24);
        this.mainMenu1.TabIndex = 0;
        // 
        // menuItemFile
        // 
        this.menuItemFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemSave,
            this.menuItemExit});
        this.menuItemFile.Name = "menuItemFile";
        this.menuItemFile.Size = new System.Drawing.Size(37, 20);
        this.menuItemFile.Text = "&File";
        this.menuItemFile.DropDownOpened += new System.EventHandler(this.menuItemFile_DropDownOpened);
        // 
        // menuItemSave
        // 
        this.menuItemSave.Name = "menuItemSave";
        this.menuItemSave.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control)));
        this.menuItemSave.Size = new System.Drawing.Size(138, 22);
        this.menuItemSave.Text = "&Save";
        this.menuItemSave.Click += new System.EventHandler(this.menuItemSave_Click);
        // 
        // menuItemExit
        // 
        this.menuItemExit.Name = "menuItemExit";
        this.menuItemExit.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F4 | System.Windows.Forms.Keys.Alt)));
        this.menuItemExit.Size = new System.Drawing.Size(138, 22);
        this.menuItemExit.Text = "&Exit";
        this.menuItemExit.Click += new System.EventHandler(this.menuItemExit_Click);
        // 
        // menuItemEdit
        // 
        this.menuItemEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemUndo,
            this.menuItemRedo,
            this.menuItemSp1,
            this.menuItemCut,
            this.menuItemCopy,
            this.menuItemPaste,
            this.menuItemSelectAll,
            this.menuItemSp2,
            this.menuItemSearch});
        this.menuItemEdit.Name = "menuItemEdit";
        this.menuItemEdit.Size = new System.Drawing.Size(39, 20);
        this.menuItemEdit.Text = "&Edit";
        this.menuItemEdit.DropDownOpened += new System.EventHandler(this.menuItemEdit_DropDownOpened);
        // 
        // menuItemUndo
        // 
        this.menuItemUndo.Name = "menuItemUndo";
        this.menuItemUndo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Z | System.Windows.Forms.Keys.Control)));
        this.menuItemUndo.Size = new System.Drawing.Size(164, 22);
        this.menuItemUndo.Text = "&Undo";
        this.menuItemUndo.Click += new System.EventHandler(this.menuItemUndo_Click);
        // 
        // menuItemRedo
        // 
        this.menuItemRedo.Name = "menuItemRedo";
        this.menuItemRedo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Y | System.Windows.Forms.Keys.Control)));
        this.menuItemRedo.Size = new System.Drawing.Size(164, 22);
        this.menuItemRedo.Text = "&Redo";
        this.menuItemRedo.Click += new System.EventHandler(this.menuItemRedo_Click);
        // 
        // menuItemSp1
        // 
        this.menuItemSp1.Name = "menuItemSp1";
        this.menuItemSp1.Size = new System.Drawing.Size(161, 6);
        // 
        // menuItemCut
        // 
        this.menuItemCut.Name = "menuItemCut";
        this.menuItemCut.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.X | System.Windows.Forms.Keys.Control)));
        this.menuItemCut.Size = new System.Drawing.Size(164, 22);
        this.menuItemCut.Text = "Cu&t";
        this.menuItemCut.Click += new System.EventHandler(this.menuItemCut_Click);
        // 
        // menuItemCopy
        // 
        this.menuItemCopy.Name = "menuItemCopy";
        this.menuItemCopy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control)));
        this.menuItemCopy.Size = new System.Drawing.Size(164, 22);
        this.menuItemCopy.Text = "&Copy";
        this.menuItemCopy.Click += new System.EventHandler(this.menuItemCopy_Click);
        // 
        // menuItemPaste
        // 
        this.menuItemPaste.Name = "menuItemPaste";
        this.menuItemPaste.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.V | System.Windows.Forms.Keys.Control)));
        this.menuItemPaste.Size = new System.Drawing.Size(164, 22);
        this.menuItemPaste.Text = "&Paste";
        this.menuItemPaste.Click += new System.EventHandler(this.menuItemPaste_Click);
        // 
        // menuItemSelectAll
        // 
        this.menuItemSelectAll.Name = "menuItemSelectAll";
        this.menuItemSelectAll.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.A | System.Windows.Forms.Keys.Control)));
        this.menuItemSelectAll.Size = new System.Drawing.Size(164, 22);
        this.menuItemSelectAll.Text = "Select A&ll";
        this.menuItemSelectAll.Click += new System.EventHandler(this.menuItemSelectAll_Click);
        // 
        // menuItemSp2
        // 
        this.menuItemSp2.Name = "menuItemSp2";
        this.menuItemSp2.Size = new System.Drawing.Size(161, 6);
        // 
        // menuItemInsertToken
        // 
        this.menuItemInsertToken.Name = "menuItemInsertToken";
        this.menuItemInsertToken.Size = new System.Drawing.Size(164, 22);
        this.menuItemInsertToken.Text = "I&nsert Token...";
        this.menuItemInsertToken.Click += new System.EventHandler(this.menuItemInsertToken_Click);
        //
        // menuItemSp3
        //
        this.menuItemSp3.Name = "menuItemSp3";
        this.menuItemSp3.Size = new System.Drawing.Size(161, 6);
        // 
        // menuItemSearch
        // 
        this.menuItemSearch.Name = "menuItemSearch";
        this.menuItemSearch.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F | System.Windows.Forms.Keys.Control)));
        this.menuItemSearch.Size = new System.Drawing.Size(164, 22);
        this.menuItemSearch.Text = "S&earch";
        this.menuItemSearch.Click += new System.EventHandler(this.menuItemSearch_Click);
        // 
        // menuItemFormat
        // 
        this.menuItemFormat.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemBold,
            this.menuItemItalic,
            this.menuItemUnderline});
        this.menuItemFormat.Name = "menuItemFormat";
        this.menuItemFormat.Size = new System.Drawing.Size(57, 20);
        this.menuItemFormat.Text = "F&ormat";
        this.menuItemFormat.DropDownOpened += new System.EventHandler(this.menuItemFormat_DropDownOpened);
        // 
        // menuItemBold
        // 
        this.menuItemBold.Name = "menuItemBold";
        this.menuItemBold.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.B | System.Windows.Forms.Keys.Control)));
        this.menuItemBold.Size = new System.Drawing.Size(167, 22);
        this.menuItemBold.Text = "&Bold";
        this.menuItemBold.Click += new System.EventHandler(this.menuItemBold_Click);
        // 
        // menuItemItalic
        // 
        this.menuItemItalic.Name = "menuItemItalic";
        this.menuItemItalic.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.I | System.Windows.Forms.Keys.Control)));
        this.menuItemItalic.Size = new System.Drawing.Size(167, 22);
        this.menuItemItalic.Text = "&Italic";
        this.menuItemItalic.Click += new System.EventHandler(this.menuItemItalic_Click);
        // 
        // menuItemUnderline
        // 
        this.menuItemUnderline.Name = "menuItemUnderline";
        this.menuItemUnderline.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.U | System.Windows.Forms.Keys.Control)));
        this.menuItemUnderline.Size = new System.Drawing.Size(167, 22);
        this.menuItemUnderline.Text = "&Underline";
        this.menuItemUnderline.Click += new System.EventHandler(this.menuItemUnderline_Click);
        // 
        // menuItemTools
        // 
        this.menuItemTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemSpellCheck});
        this.menuItemTools.Name = "menuItemTools";
        this.menuItemTools.Size = new System.Drawing.Size(48, 20);
        this.menuItemTools.Text = "&Tools";
        this.menuItemTools.DropDownOpened += new System.EventHandler(this.menuItemTools_DropDownOpened);
        // 
        // menuItemSpellCheck
        // 
        this.menuItemSpellCheck.Name = "menuItemSpellCheck";
        this.menuItemSpellCheck.ShortcutKeys = System.Windows.Forms.Keys.F7;
        this.menuItemSpellCheck.Size = new System.Drawing.Size(163, 22);
        this.menuItemSpellCheck.Text = "&Spell Check...";
        this.menuItemSpellCheck.Click += new System.EventHandler(this.menuItemSpellCheck_Click);
        // 
        // menuItemLanguage
        // 
        this.menuItemLanguage.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemEnglish,
            this.menuItemFrench,
            this.menuItemSpanish,
            this.menuItemDutch});
        this.menuItemLanguage.Name = "menuItemLanguage";
        this.menuItemLanguage.Size = new System.Drawing.Size(71, 20);
        this.menuItemLanguage.Text = "Language";
        // 
        // menuItemDutch
        // 
        this.menuItemDutch.Name = "menuItemDutch";
        this.menuItemDutch.Size = new System.Drawing.Size(152, 22);
        this.menuItemDutch.Text = "Nederlands";
        this.menuItemDutch.Click += new System.EventHandler(this.menuItemDutch_Click);
        // 
        // menuItemEnglish
        // 
        this.menuItemEnglish.Name = "menuItemEnglish";
        this.menuItemEnglish.Size = new System.Drawing.Size(152, 22);
        this.menuItemEnglish.Text = "English";
        this.menuItemEnglish.Click += new System.EventHandler(this.menuItemEnglish_Click);
        // 
        // menuItemFrench
        // 
        this.menuItemFrench.Name = "menuItemFrench";
        this.menuItemFrench.Size = new System.Drawing.Size(152, 22);
        this.menuItemFrench.Text = "Français";
        this.menuItemFrench.Click += new System.EventHandler(this.menuItemFrench_Click);
        // 
        // menuItemSpanish
        // 
        this.menuItemSpanish.Name = "menuItemSpanish";
        this.menuItemSpanish.Size = new System.Drawing.Size(152, 22);
        this.menuItemSpanish.Text = "Español";
        this.menuItemSpanish.Click += new System.EventHandler(this.menuItemSpanish_Click);
        // 
        // _rtfEditorCtrl
        // 
        this._rtfEditorCtrl.AcceptsTab = true;
        this._rtfEditorCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                    | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this._rtfEditorCtrl.EditorCtrlFlags = new EditFlags[] {
        default(EditFlags),
        EditFlags.SPELL_CHECKER};
        this._rtfEditorCtrl.Location = new System.Drawing.Point(0, 24);
        this._rtfEditorCtrl.MaxCodeLength = 20;
        this._rtfEditorCtrl.Name = "_rtfEditorCtrl";
        this._rtfEditorCtrl.OriginalString = null;
        this._rtfEditorCtrl.Size = new System.Drawing.Size(552, 189);
        this._rtfEditorCtrl.TabIndex = 0;
        this._rtfEditorCtrl.EscapePressed += new Core.UI.Extended.RtfEditorCtrl.EscapePressedEventHandler(this._rtfEditorCtrl_EscapePressed);
        this._rtfEditorCtrl.CtrlSaveAndExit += new RtfEditorCtrl.SaveAndExitEventHandler(SaveAndExit);
        // 
        // RtfEditorForm
        // 
        this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
        this.ClientSize = new System.Drawing.Size(552, 212);
        this.Controls.Add(this.mainMenu1);
        this.Controls.Add(this._rtfEditorCtrl);
        this.MainMenuStrip = this.mainMenu1;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.MinimumSize = new System.Drawing.Size(304, 200);
        this.Name = "RtfEditorForm";
        this.Closing += new System.ComponentModel.CancelEventHandler(this.RtfEditorForm_Closing);
        this.mainMenu1.ResumeLayout(false);
        this.mainMenu1.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();

    }
    #endregion

    /// <summary>
    /// Returns true without asking when the control is not in modify mode or nothing changed.
    /// Otherwise it prompts, sets this.DialogResult, and returns false only when the user cancels
    /// or a save handler vetoes the exit.
    /// </summary>
    private bool ShouldExit()
    {
      if (_rtfEditorCtrl.ModifyMode)
      {
        bool hasChanges = (this.ContentChanged != null) ? this.ContentChanged() : _rtfEditorCtrl.ContentHasChanged;

        if (hasChanges)	// content of control has changed
        {
          DialogResult askResult = MessageBoxOld.YesNoCancelQuestion(this, RS.THE_CONTENT_HAS_BEEN_CHANGED_WOULD_YOU_LIKE_TO_SAVE_IT);

          switch (askResult)
          {
            case DialogResult.Cancel:
              this.DialogResult = DialogResult.None;
              return false;

            case DialogResult.Yes:	
              if (FormSaveAndExit != null)
              {
                // Marked as a known close while handlers run, so a handler that closes the form
                // does not trigger a second prompt in RtfEditorForm_Closing.
                _knownClosing = true;
                SaveAndExitEventArgs queryEvent = new SaveAndExitEventArgs(this.RtfContent, true);
                FormSaveAndExit(this, queryEvent);
                _knownClosing = false;
                if (!queryEvent.Exit)
                {
                  this.DialogResult = DialogResult.None;
                  return false;
                }
              }
              // Also reached when no save handler is attached: the form exits with OK and nothing
              // is saved.
              this.DialogResult = DialogResult.OK;
              return true;
          }

          // Reached for No (and any other answer): changes are discarded, the result is Cancel,
          // and the method still returns true.
          this.DialogResult = DialogResult.Cancel;
        }
      }
      return true;
    }

    /// <summary>
    /// Handles the control's CtrlSaveAndExit and forwards its args unchanged. The baseline is reset
    /// even with no subscriber, so a later close will not prompt for this content.
    /// </summary>
    private void SaveAndExit(object sender, SaveAndExitEventArgs e)
    {
      if (FormSaveAndExit != null)
      {
        _knownClosing = true;
        FormSaveAndExit(this, e);
        _knownClosing = false;
      }
      _rtfEditorCtrl.UpdateOrigContent();
    }

      private void ChangeLang(string culturePrefix)
      {
          string newCulture = null;
          // The first available language whose prefix equals culturePrefix wins. string.Compare
          // here is case-sensitive.
          foreach (LanguageRecord language in this.CoreState.LanguageMethods.GetAvailableLanguages(false))
          {
              if (string.Compare(Core.Sys.CultureItem.GetPrefix(language.Code), culturePrefix) == 0)
              {
                  newCulture = language.Code;
                  break;
              }
          }
          // Raised even when nothing matched, in which case the handler gets null.
          if (this.ReloadContent != null)
              ReloadContent(newCulture);
      }

    #region Menu handlings
    private void menuItemSave_Click(object sender, System.EventArgs e)
    {
      if (FormSaveAndExit != null)
      {
        // Passes false for exit, and Exit is not read afterwards, so saving never closes the form.
        SaveAndExitEventArgs queryEvent = new SaveAndExitEventArgs(this.RtfContent, false);

        FormSaveAndExit(this, queryEvent);
      }
      // The baseline is reset even when no handler saved anything.
      _rtfEditorCtrl.UpdateOrigContent();
    }

    private void menuItemExit_Click(object sender, System.EventArgs e)
    {
      if (this.ShouldExit())
      {
        // The prompt already happened in ShouldExit, so the Closing handler must skip it.
        _knownClosing = true;
        this.Close();
      }
    }

    private void menuItemUndo_Click(object sender, System.EventArgs e)
    {
      _rtfEditorCtrl.CheckFocusNUndo();
      return;
    }

    private void menuItemRedo_Click(object sender, System.EventArgs e)
    {
      _rtfEditorCtrl.CheckFocusNRedo();
      return;
    }

    private void menuItemCut_Click(object sender, System.EventArgs e)
    {
      _rtfEditorCtrl.CheckFocusNCut();
      return;
    }

    private void menuItemCopy_Click(object sender, System.EventArgs e)
    {
      _rtfEditorCtrl.CheckFocusNCopy();
      return;
    }

    private void menuItemPaste_Click(object sender, System.EventArgs e)
    {
      _rtfEditorCtrl.CheckFocusNPaste();
      return;
    }

    private void menuItemSelectAll_Click(object sender, System.EventArgs e)
    {
      _rtfEditorCtrl.CheckFocusNSelectAll();
      return;
    }

    private void menuItemInsertToken_Click(object sender, System.EventArgs e)
    {
      // Opens a modal alias list. The choice is handled in XpertAliasSLClosed when the presenter
      // reports the window closed.
      XpertAliasListView xpertAliasListView = new XpertAliasListView();
      XpertAliasListModel   model = new XpertAliasListModel(this.CoreState);
      XpertAliasListPresenter   presenter = new XpertAliasListPresenter(model);

      presenter.WindowClosedEvent += new Core.Sys.Presenter<XpertAliasListModel>.ClosedAction(this.XpertAliasSLClosed);
      xpertAliasListView.ShowDialog(presenter);
    }

    private void XpertAliasSLClosed(XpertAliasListModel model)
    {
      if (model.DialogAccepted)
      {
        // The selected item is wrapped in square brackets, so choosing Name inserts "[Name]".
        // Focus then returns to the editor.
        _rtfEditorCtrl.InsertPlainText("[" + model.SelectedItem + "]");
        _rtfEditorCtrl.RtfEditor.Focus();
      }
    }

    private void menuItemSearch_Click(object sender, System.EventArgs e)
    {
      _rtfEditorCtrl.FindOperation();
      return;
    }

    private void menuItemBold_Click(object sender, System.EventArgs e)
    {
      // The check mark is set to the opposite of the selection's current state, and its new value
      // is the state applied to the selection.
      menuItemBold.Checked = ((_rtfEditorCtrl.GetSelectedRtfFontStyle() & FontStyle.Bold) == 0);
      _rtfEditorCtrl.SetStyle(System.Drawing.FontStyle.Bold, menuItemBold.Checked);
      return;
    }

    private void menuItemItalic_Click(object sender, System.EventArgs e)
    {
      menuItemItalic.Checked = ((_rtfEditorCtrl.GetSelectedRtfFontStyle() & FontStyle.Italic) == 0);
      _rtfEditorCtrl.SetStyle(System.Drawing.FontStyle.Italic, menuItemItalic.Checked);
      return;
    }

    private void menuItemUnderline_Click(object sender, System.EventArgs e)
    {
      menuItemUnderline.Checked = ((_rtfEditorCtrl.GetSelectedRtfFontStyle() & FontStyle.Underline) == 0);
      _rtfEditorCtrl.SetStyle(System.Drawing.FontStyle.Underline, menuItemUnderline.Checked);
      return;
    }

    private void menuItemSpellCheck_Click(object sender, System.EventArgs e)
    {
      _rtfEditorCtrl.DoSpellCheck();
      return;
    }

    private void menuItemTools_DropDownOpened(object sender, System.EventArgs e)
    {
      // Re-evaluated each time the Tools menu opens, so spell check is available only while the
      // editor is writable.
      if (_rtfEditorCtrl.RtfEditor.ReadOnly)
      {
        menuItemSpellCheck.Enabled = false;
        return;
      }
      menuItemSpellCheck.Enabled = true;
    }

    private void menuItemFormat_DropDownOpened(object sender, System.EventArgs e)
    {
      FontStyle   fontStyle = _rtfEditorCtrl.GetSelectedRtfFontStyle();

      // The check marks mirror the selection's current style each time the menu opens. The click
      // handlers then flip that state.
      menuItemBold.Checked = ((fontStyle & FontStyle.Bold) > 0);
      menuItemItalic.Checked = ((fontStyle & FontStyle.Italic) > 0);
      menuItemUnderline.Checked = ((fontStyle & FontStyle.Underline) > 0);

      bool   editable = !_rtfEditorCtrl.RtfEditor.ReadOnly;
      menuItemBold.Enabled = editable;
      menuItemItalic.Enabled = editable;
      menuItemUnderline.Enabled = editable;
    }

    private void menuItemEdit_DropDownOpened(object sender, System.EventArgs e)
    {
      // Copy depends only on having a selection, so it stays available in read-only mode while
      // every editing command is disabled.
      this.menuItemCopy.Enabled = (_rtfEditorCtrl.RtfEditor.SelectionLength > 0);

      if (_rtfEditorCtrl.RtfEditor.ReadOnly)
      {
        this.menuItemCut.Enabled    = false;
        this.menuItemUndo.Enabled     = false;
        this.menuItemRedo.Enabled     = false;
        this.menuItemPaste.Enabled    = false;
        this.menuItemInsertToken.Enabled  = false;
        return;
      }

      this.menuItemCut.Enabled    = (_rtfEditorCtrl.RtfEditor.SelectionLength > 0);
      this.menuItemUndo.Enabled     = _rtfEditorCtrl.RtfEditor.CanUndo;
      this.menuItemRedo.Enabled     = _rtfEditorCtrl.RtfEditor.CanRedo;
      this.menuItemPaste.Enabled    = _rtfEditorCtrl.CanPasteFromClipboard();

      // Insert Token is re-enabled only where UpdateOnFlags allowed it. Otherwise it keeps the
      // disabled state set there.
      if (!_disableInsertToken)
      {
        this.menuItemInsertToken.Enabled  = true;
      }
    }

    private void menuItemFile_DropDownOpened(object sender, System.EventArgs e)
    {
      // Save is offered only while the editor is writable.
      if (_rtfEditorCtrl.RtfEditor.ReadOnly)
      {
        this.menuItemSave.Enabled   = false;
        return;
      }
      this.menuItemSave.Enabled   = true;
    }
    #endregion

    private void RtfEditorForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
      // A close not already approved (for example from the title bar) asks first, and cancelling
      // the prompt keeps the form open.
      if (!_knownClosing)
      {
        if (!this.ShouldExit())
        {
          e.Cancel = true;
          return;
        }
      }
      // Reset so the next close is checked again.
      _knownClosing = false;
    }

    /// <summary>
    /// Escape from the control behaves like File &gt; Exit.
    /// </summary>
    private void _rtfEditorCtrl_EscapePressed()
    {
      if (ShouldExit())
      {
          _knownClosing = true;
        this.Close();
      }
    }

      private void menuItemEnglish_Click(object sender, EventArgs e)
      {
          // Each language item passes a two-letter prefix that ChangeLang matches against the
          // available language codes.
          ChangeLang("en");
      }

      private void menuItemFrench_Click(object sender, EventArgs e)
      {
          ChangeLang("fr");
      }

      private void menuItemSpanish_Click(object sender, EventArgs e)
      {
          ChangeLang("es");
      }

      private void menuItemDutch_Click(object sender, EventArgs e)
      {
          ChangeLang("nl");
      }

  }
}
