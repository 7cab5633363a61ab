/*
 * Implements a self-painted, single-line masked edit control. Its value is kept in _text, one
 * character per column of the formatted mask, with FILLER_CHAR marking each empty column.
 * SetupMask turns the mask into three things: _format, a map from each column to its mask
 * character (or -1 for a literal), and group boundaries at ':' markers. Every edit goes through
 * IsValidCharForPos against that map. Typing, deleting and pasting work on a StringBuilder copy
 * from GetStringBuilder, change it with AddChar, ShiftGroupRight or ShiftGroupLeft, then store it
 * and raise TextChanged. Painting measures pixel widths per column, and the nested ColumnViewPort
 * turns them into scrolling, hit testing and caret positions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Text;
using System.Text.RegularExpressions;
using Core.Data;
using Core.Data.Res;
using Core.Sys;
using Core.Win32;
using static Core.Win32.Structures;
using static Core.Win32.User32;
using static Core.Win32.Gdi32;

namespace Core.UI
{
   /// <summary>
   /// A column based textbox that allows input of columns of characters with specific digit 
   /// and/or alpha restrictions (e.g., a numeric digit, an uppercase letter, etc).
   /// The control supports columns of input that can be surrounded by hardcoded string segments
   /// defining something like a column format for Social Security, Invoice/Order Ids or other 
   /// number/letter combinations with specific delimiters between input areas
   /// like "--" or "\\" or string constants like "SSN: ".
   ///
   /// The column separation - like delimiters (':' in the mask) determines how keyboard input
   /// and editing functions like deletion, backspace, paste-in, copy, and arrow keyboard keys
   /// operate.  The separation scopes what is considered part of a "group", which is attempted 
   /// to be 'shifted' like smart insert/paste modes of behavior in keyboard/mouse operations.  
   /// If whatever is pasted in cannot fit - with shifting, the entire paste operation does not occur.
   ///
   /// The control is owner-drawn or 'USER-PAINTED' and is not a child window control or based on the 
   /// TextBox or RichTextBox - although it resembles a TextBox very much.  Graphics API's are used
   /// to accomplish the painted characters as the user enters data.
   /// </summary>
   public class ColumnEditor : Control
   {
      #region Members: private and protected

      /// <summary>
      /// Stored in _text for every column the user has not filled, and also at literal columns,
      /// because AddChar never writes into a literal column; the Text getter substitutes the
      /// literal from _format and turns this into a space.
      /// </summary>
      protected const char FILLER_CHAR = '\0';  // marks non input characters
      /// <summary>
      /// Size in pixels of the system caret created in OnGotFocus; the caret is placed at the top
      /// of the text row by DrawText.
      /// </summary>
      private const Int32 CARET_WIDTH = 1;
      private const Int32 CARET_HEIGHT = 13;
      /// <summary>
      /// Win32 WM_GETDLGCODE flags returned in WndProc so the dialog manager passes arrow keys and
      /// character messages to this control instead of using them for navigation.
      /// </summary>
      private const Int32 DLGC_WANTARROWS = 0x0001;
      private const Int32 DLGC_WANTCHARS = 0x0080;

      /// <summary>
      /// Set whenever column widths may have changed (text, mask, password character or shroud);
      /// DrawText recomputes the column widths when it is set, and BuildColumnPositions clears it.
      /// </summary>
      private Boolean _rebuild = true;
      /// <summary>
      /// Placeholder text drawn in place of the real text while _useShroud is set; OnTextChanged
      /// switches it off on the first text change.
      /// </summary>
      private String _shroud = String.Empty;
      private Boolean _useShroud;
      private Boolean _readOnly;
      private Boolean _notEditable;
      /// <summary>
      /// Set when focus arrives by a left mouse click or when Text is assigned while unfocused; the
      /// next OnMouseDown uses it to clamp the caret to the end of the entered text, then clears
      /// it.
      /// </summary>
      private Boolean _firstTime;
      /// <summary>
      /// True while typing has hidden the mouse pointer and captured the mouse; any mouse message
      /// in WndProc or losing focus shows the pointer again and releases capture.
      /// </summary>
      private Boolean _cursorHidden;
      /// <summary>
      /// Client x of the last left button press; OnMouseMove ignores moves at the same x and
      /// OnMouseUp uses it to tell a plain click from a drag.
      /// </summary>
      private Int32 _mouseDownX;
      /// <summary>
      /// Asks the next DrawText to call ColumnViewPort.Scroll so the column at _selEnd becomes
      /// visible.
      /// </summary>
      private Boolean _scrollToCaret;
      private BorderStyle _borderStyle = BorderStyle.Fixed3D;
      private Char _passwordChar;
      /// <summary>
      /// Single-level undo: Ctrl+Z swaps it with _text, so pressing it twice returns to the text
      /// before the first press.
      /// </summary>
      private String _undoBuffer = String.Empty;
      /// <summary>
      /// Chosen by SetupMask (true when the mask contains any literal); when true, blank input
      /// columns count as real content: GetTextEnd is the full format length and spaces can be
      /// typed or pasted as FILLER_CHAR.
      /// </summary>
      private Boolean _treatSpacesAsSpecial;
      /// <summary>
      /// Makes OnEnter auto-select only on the first entry; assigning Text clears it so the next
      /// keyboard entry selects again.
      /// </summary>
      private Boolean _selectionSet;
      /// <summary>
      /// Anchor and active end of the selection as column indexes; _selEnd is where the caret is
      /// drawn and may be smaller than _selStart after a leftward drag or Shift+Left.
      /// </summary>
      private Int32 _selStart;
      private Int32 _selEnd;
      /// <summary>
      /// Widths in pixels of "2", "d" and "X" in the current font, used by GetCharWidth to give
      /// empty input columns a width typical of their mask kind.
      /// </summary>
      private Int32 _averageNumericWidth;
      private Int32 _averageAlphaNumericWidth;
      private Int32 _averageAlphaCapsWidth;
      /// <summary>
      /// Height in pixels of "|" in the current font, used as the height of the highlight
      /// rectangle.
      /// </summary>
      private Int32 _pipeHeight;
      /// <summary>
      /// Pixel inset of the text from the left and top edges; the viewport uses BorderAdjustX as
      /// its left margin and DrawText uses both for the clip rectangle and text origin.
      /// </summary>
      private Int32 _borderAdjustX = 1;
      private Int32 _borderAdjustY = 1;
      private Boolean _hideSelection = true;
      protected Boolean _searchRight;
      /// <summary>
      /// Only when a derived class sets this are the virtual IsValidRange hooks consulted while
      /// characters are validated.
      /// </summary>
      protected Boolean _checkRanges;
      private Boolean _fontChanged = true;
      private HorizontalAlignment _textAlign;
      /// <summary>
      /// Static, so it is shared by every instance and rebuilt by each constructor; it is indexed
      /// by the same position a mask character has in MaskConstants.NormalMaskCharacters.
      /// </summary>
      private static String[] _maskSetRegex;
      /// <summary>
      /// Parallel to _dynamicMaskChars: entry i holds the regex and width class for the i-th
      /// character added by AddDynamicMaskChar.
      /// </summary>
      private readonly List<String> _dynamicRegex = new List<String>(1);
      private readonly List<MaskCharIndex> _dynamicIndex = new List<MaskCharIndex>(1);
      private String _dynamicMaskChars = String.Empty;
	   /// <summary>
	   /// Owns horizontal scrolling: it holds the per-column pixel widths and maps column indexes
	   /// to x positions for painting and mouse hit tests.
	   /// </summary>
	   private readonly ColumnViewPort _viewPort;

      /// <summary>
      /// One entry per _format column: the index in _mask of the mask character that governs that
      /// column, or -1 for a literal column.
      /// </summary>
      private List<Int32> _maskCharPosMap;
      /// <summary>
      /// Ascending column indexes that split the format into groups: always 0 first and
      /// _format.Length last, with one entry for each ':' in the mask between them.
      /// </summary>
      private Int32[] _groupBoundaries;
      private Color _highlightColor = SystemColors.Highlight;

      /// <summary>
      /// Context menu items are created lazily on the first right click in ColumnEditor_MouseClick
      /// and are null until then; Dispose releases them.
      /// </summary>
      private ToolStripMenuItem _cutMI;
      private ToolStripMenuItem _copyMI;
      private ToolStripMenuItem _pasteMI;
      private ToolStripMenuItem _deleteMI;
      private ToolStripMenuItem _selectAllMI;
      
      protected MaskType _maskType;
      /// <summary>
      /// Always meant to be as long as _format; input columns hold the typed character or
      /// FILLER_CHAR.
      /// </summary>
      protected String _text = String.Empty;
      /// <summary>
      /// Built by SetupMask: a space for each input column and the literal character itself for
      /// each fixed column; its length is the number of columns.
      /// </summary>
      protected String _format;
      /// <summary>
      /// Raw mask: mask characters, literals, '\\' escapes, ':' group markers, and digit counts
      /// such as "256c", which expands to 256 columns governed by the character that follows.
      /// </summary>
      protected String _mask = "256c";
      #endregion Members: private and protected
      
      #region Constructor/Destructor

      /// <summary>
      /// A BigBoy Column - based editable masked textbox
      /// </summary>
      public ColumnEditor()
      {
         // The control paints everything itself, including text, highlight and caret position, so
         // user painting and double buffering are turned on instead of relying on a native edit
         // window.
         SetStyle(ControlStyles.UserPaint | ControlStyles.UserMouse |
                  ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

         // The regex table must exist before SetupMask and any validation, because
         // IsValidCharForPos indexes it by mask character position.
         _maskSetRegex = MaskConstants.BuildMaskSetRegEx();

         // The right-click handler builds the context menu on first use instead of in the
         // constructor.
         this.MouseClick += ColumnEditor_MouseClick;

         Cursor = Cursors.IBeam;
         ForeColor = SystemColors.WindowText;
         BackColor = SystemColors.Window;

         // With the default mask "256c" this produces 256 input columns, so _format is 256 spaces
         // and _text below is 256 fillers.
         SetupMask();
         _text = new String(FILLER_CHAR, _format.Length);

         // The viewport gets the initial alignment and a width that excludes the left and right
         // insets; OnSizeChanged keeps that width current.
         _viewPort = new ColumnViewPort(_textAlign);
         _viewPort.BorderAdjust = this._borderAdjustX;
         _viewPort.Width = ClientSize.Width - (this._borderAdjustX * 2);
         MoveCaretToValidPos();

      }
      #endregion Constructor/Destructor

      #region Public controls

      /// <summary>
      /// Releases the lazily created menu items and context menu and unhooks the handlers added in
      /// the constructor and ColumnEditor_MouseClick before the base class disposes the window.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         if (disposing)
         {
            if (_cutMI != null)
            {
               _cutMI.Dispose();
               _cutMI = null;
            }

            if (_copyMI != null)
            {
               _copyMI.Dispose();
               _copyMI = null;
            }

            if (_pasteMI != null)
            {
               _pasteMI.Dispose();
               _pasteMI = null;
            }

            if (_deleteMI != null)
            {
               _deleteMI.Dispose();
               _deleteMI = null;
            }

            if (_selectAllMI != null)
            {
               _selectAllMI.Dispose();
               _selectAllMI = null;
            }

            MouseClick -= ColumnEditor_MouseClick;
            
            // ContextMenuStrip is only non-null here if it was assigned by ColumnEditor_MouseClick
            // or by outside code; either way it is detached and disposed with the control.
            if (ContextMenuStrip != null)
            {
               ContextMenuStrip.Opened -= ContextMenu_Opened;
               ContextMenuStrip.Dispose();
               ContextMenuStrip = null;
            }
         }
            base.Dispose(disposing);
      }

      #endregion Public controls

      #region Public properties

      /// <summary>
      /// Format for control
      /// 256c
      /// -----
      /// 256 columns that all follow the 'c' mask character constraint
      /// -----
      ///
      /// Fixed chars that are not delimiters will automatically be placed in
      /// the editbox display as the first characters of each column so
      /// that during typing, context based cursor positions are accomplished
      ///
      /// </summary>  
      [Browsable(false)]
      [DefaultValue("256c")]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public virtual String Mask
      {
         get => _mask;
         // A null or empty mask is rejected; assigning the same mask again does nothing and raises
         // no event.
         set
         {
            if (value == null)
               throw new ArgumentNullException("value", "value is null in ColumnEditor.set_Mask()");

            if (value.Length == 0)
               throw new ArgumentException("Mask cannot be empty");
            
            // MaskType is switched to Custom first because setting it to any other value would
            // load a predefined mask over _mask; with Custom the MaskType setter changes nothing
            // else, so the assignment below stands.
            if (value != _mask)
            {
               // NOTE -- setting this.MaskType to anything but MaskType.Custom will wreak havoc w/ 
               // the subsitition of mask characters.  
               if (_maskType != MaskType.Custom)
                  MaskType = MaskType.Custom;
               
               // ChangeMask re-fits the user's current characters into the new format before
               // MaskChanged is raised.
               _mask = value;
               ChangeMask();
               OnMaskChanged(EventArgs.Empty);
            }
         }
      }
      /// <summary>
      /// text of control
      /// </summary>
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [Browsable(false)]
      public override String Text
      {
         // Returns the display string: one character per column, with literals taken from _format
         // and empty input columns shown as spaces.
         get
         {
            StringBuilder b = GetStringBuilder();
            Int32 strL = b.Length;
            for (Int32 i = 0; i < strL; ++i)
            {
               // Only literal columns have a non-space character in _format, so this copies the
               // literal over the FILLER_CHAR stored at that column.
               if (_format[i] != ' ')
                  b[i] = _format[i];
               if (b[i] == FILLER_CHAR)
                  b[i] = ' ';
            }
            return b.ToString();
         }
         set
         {
            // A null value is ignored silently rather than clearing the control.
            if (value == null)
               return;
            // Text is fed from column 0 with no selection, so AddChar inserts rather than
            // replaces; literals in the value must match literal columns, and other characters
            // skip forward over literals.
            _selStart = _selEnd = 0;
            Int32 bLen = _format.Length;
            StringBuilder b = new StringBuilder(bLen);
            b.Append(FILLER_CHAR, bLen);

            // AddText validates character by character; if any character is rejected the whole
            // assignment is dropped and _text keeps its old value.
            if (AddText(value, b))
            {
               String s = b.ToString();
               if (_text != s)
               {
                  // Only a real change is recorded for undo and raises TextChanged; assigning
                  // identical text is silent.
                  _undoBuffer = _text;
                  _text = s;
                  _selStart = 0;
                  _viewPort.EdgeIndex = 0;
                  _selectionSet = false;

                  // Remembers that the next mouse click should clamp the caret to the end of the
                  // newly set text.
                  if (!Focused)
                     _firstTime = true;

                  OnTextChanged(EventArgs.Empty);
               }
            }
         }
      }

      /// <summary>
      /// Applied in OnKeyPress before the key is validated or passed to handlers, so KeyPress
      /// subscribers see the converted character.
      /// </summary>
      [Category("Appearance")]
      [DefaultValue(CharacterCasing.Normal)]
      public CharacterCasing CharacterCasing { get; set; }

      /// <summary>
      /// Only retrieves the text not supplied as part of the format when specified.
      /// </summary>
      [Category("Appearance")]
      [Description("Text contained in the control that is not a Mask hard coded char.  Use this property over Text in most cases to retrieve text.")]
      [NotNull]
      [DefaultValue("")]
      public String UnmaskedText
      {
         // Returns only the characters typed into input columns, with literals and empty columns
         // left out; assigning goes through the Text setter.
         get => GetUnmaskedText(_text);
         set => Text = value;
      }
      
      /// <summary>
      /// Set one of the built-in Mask Types for common formatting
      /// </summary>
      [Category("Behavior")]
      [DefaultValue(default(MaskType))]
      public virtual MaskType MaskType
      {
         get => _maskType;

         set
         {
            // Choosing Custom keeps the current mask; any other value loads its predefined mask
            // from MaskDefs by the enum's numeric value and re-fits the current text.
            if (value != _maskType)
            {
               _maskType = value;

               if (_maskType != MaskType.Custom)
               {
                 _mask = MaskConstants.MaskDefs[(Int32)_maskType];
                 ChangeMask();
                 OnMaskChanged(EventArgs.Empty);
               }               
            }
         }
      }

      [DefaultValue(FILLER_CHAR)]
      [Category("Behavior")]
      [Description("Indicates the character to display for password input")]
      public Char PasswordChar
      {
         get => _passwordChar;

         set
         {
            if (_passwordChar != value)
            {
               _passwordChar = value;
               // The width of every input column changes with the password character, so column
               // widths are rebuilt on the next paint.
               _rebuild = true;
            }
         }
      }

      [DefaultValue("")]
      [Description("String to intially display until a user enters a valid character for the first column")]
      [Category("Appearance")]
      public String Shroud
      {
         get => _shroud;

         set
         {
            if (value == null)
               throw new ArgumentNullException("value", "value is null in ColumnEditor.set_Shroud()");

            _shroud = value;
            _rebuild = true;

            // The shroud is cut to the number of columns, since DrawText pads it to exactly that
            // length.
            if (_shroud.Length > _format.Length)
               _shroud = _shroud.Substring(0, _format.Length);

            // An empty shroud turns the shroud display off; a non-empty one does not turn it on,
            // which needs UseShroud.
            if (_shroud.Length == 0)
               _useShroud = false;

            Invalidate();
         }
      }

      [DefaultValue(false)]
      [Category("Behavior")]
      [Description("Indicates whether or not the Shroud will be diplayed until a user enters a valid character")]
      public Boolean UseShroud
      {
         get => _useShroud;

         set
         {
            // UseShroud can only become true while a non-empty Shroud is set.
            if (_shroud.Length == 0)
               _useShroud = false;
            else _useShroud = value;

            Invalidate();
         }
      }
      #endregion Public properties

      #region Public access properties

      #region Configuration

      /// <summary>
      /// gets the maximum number of characters in the formatted mask
      /// </summary>
      [Category("Behavior")]
      [Description("Indicates the maximum number of characters that can be entered into the control")]
      public Int32 MaxLength => _format.Length;

      /// <summary>
      /// Number of input columns counted by SetupMask, one for each mask character and one for each
      /// column a digit count expands to.
      /// </summary>
      [Browsable(false)]
      public Int32 MaxEnterableChars { get; private set; }
      
      /// <summary>
      /// Indicator to test if an input position before the last entered character was left
      /// empty (skipped) by the user.
      /// </summary>
      [Browsable(false)]
      public Boolean SkippedInputPosition
      {
         // Reports whether an empty input column lies before the last character the user entered;
         // only checked when blanks count as content.
         get
         {
            Boolean returnVal = false;
            // Walks input columns left to right, counting entered characters until all of
            // UnmaskedText is accounted for; meeting a filler first means there is a gap. Example:
            // input columns holding '1', empty, '3' give "13"; the walk sees '1', then a filler,
            // and returns true.
            if (_treatSpacesAsSpecial)
            {
               var stringValue = UnmaskedText;
               var textLength = _text.Length;
               var unmaskLength = stringValue.Length;
               var j = 0;
               for (var k = 0; k < textLength; ++k)
               {
                  if (j == unmaskLength)
                     break;
                  if (IsInputCharacterPos(k))
                  { 
                     if (_text[k] == FILLER_CHAR)
                     { returnVal = true; break; }
                     ++j;
                  }
               }
            }
            return returnVal;
         }
      }

      /// <summary>
      /// When set, AddChar lets a typed character that matches the literal just past the current
      /// group move the caret past that literal.
      /// </summary>
      [DefaultValue(false)]
      [Category("Behavior")]
      public virtual Boolean SearchRight
      {
         get => _searchRight;
         set => _searchRight = value;
      }

      #endregion

      #region Appearance

      [Category("Appearance")]
      [Description("Indicates whether or not the control should have a border")]
      [DefaultValue(typeof(BorderStyle), "Fixed3D")]
      public BorderStyle BorderStyle
      {
         get => _borderStyle;

         set
         {
            // Going to None drops the horizontal inset from 1 to 0; the handle is recreated
            // because CreateParams reads the border style when the window is created.
            if (value == _borderStyle) return;
            _borderStyle = value;
            if (_borderAdjustX == 1 && value == BorderStyle.None)
            {
               _borderAdjustX = 0;
            }
            _viewPort.BorderAdjust = this._borderAdjustX;
            UpdateStyles();
            RecreateHandle();
            OnBorderStyleChanged(EventArgs.Empty);
         }
      }

      /// <summary>
      /// The ReadOnly and NotEditable setters both repaint the client and non-client areas, because
      /// EditState, which both painters read, depends on them.
      /// </summary>
      [Category("Behavior")]
      [DefaultValue(false)]
      [Description("Controls whether the text in the control can be changed or not")]
      public virtual Boolean ReadOnly
      {
         get => _readOnly;

         set
         {
            if (_readOnly == value) return;
            _readOnly = value;
            Invalidate();
            this.InvalidateNC();
            OnReadOnlyChanged(EventArgs.Empty);
         }
      }

      [DefaultValue(typeof(Color), "Highlight")]
      [Category("Appearance")]
      public Color HighlightColor
      {
         get => _highlightColor;
         set => _highlightColor = value;
      }

      [Category("Appearance")]
      public Int32 BorderAdjustY { get => _borderAdjustY;
         set => _borderAdjustY = value;
      }

      [Category("Appearance")]
      public Int32 BorderAdjustX
      {
         get => _borderAdjustX;
         set
         {
            _borderAdjustX = value;
            _viewPort.BorderAdjust = this._borderAdjustX;
         }
      }
      
      [Category("Appearance")]
      public Image BackGroundImageBegin { get; set; }

      [Category("Appearance")]
      public Image BackGroundImageEnd { get; set; }

      [Category("Behavior")]
      [DefaultValue(false)]
      [Description("Controls whether the text in the control can be changed or not.  Slightly different from ReadOnly in that BackColor does not change")]
      public virtual Boolean NotEditable
      {
         get => _notEditable;

         set
         {
            if (_notEditable == value) return;
            _notEditable = value;
            Invalidate();
            this.InvalidateNC();
            OnNotEditableChanged(EventArgs.Empty);
         }
      }
      #endregion Appearance
      #region Control Input and Output

      /// <summary>
      /// End of display editbox spaces are treated as a column rather
      /// than a filler (underscore) so that user can enter nothing into the column
      /// in the case that a column sep was entered as the '\0'.
      /// 
      /// This means that IndexOf('\0') = 2 when '::' is entered when format is '##:##:##:##'
      /// or more general when there is more user added columns than the original supplied
      /// format definition.
      /// </summary>
      [Browsable(false)]
      [DefaultValue(false)]
      public Boolean TreatSpacesAsSpecial
      {
         // SetupMask overwrites this with its own choice, so a value set here lasts only until the
         // mask changes.
         get => _treatSpacesAsSpecial;

         set => _treatSpacesAsSpecial = value;
      }
      
      #endregion Control Input and Output

      #region Useful Properties
      [Browsable(false)]
      [DefaultValue(0)]
      public Char NextAvailableMaskChar
      {
         get
         {
            // Returns the first lowercase letter from 'a' upward that is neither in the fixed list
            // nor (case-insensitively) already added as a dynamic mask character. Example: 'a' is
            // in the list and 'b' is not, so with no dynamic characters the result is 'b'.
            var newMask = 'a';
            var maskChars = @"naAtTuUxXcCsShHoWmfg".ToLower();
            var dynamicChars = _dynamicMaskChars.ToLower();
            while((maskChars.IndexOf(newMask) >= 0) || (dynamicChars.IndexOf(newMask) >= 0))
               newMask++;
            return newMask;
         }
      }

      [DefaultValue(true)]
      [Description("Gets or sets a value indicating whether the selected text in the text box control remains highlighted when the control loses focus.")]
      [Category("Behavior")]
      public Boolean HideSelection
      {
         get => _hideSelection;
         set => _hideSelection = value;
      }
      
      /// <summary>
      /// Reads from the display string, so the result includes literals and shows empty columns as
      /// spaces.
      /// </summary>
      [Browsable(false)]
      public String SelectedText
      {
         get
         {
            var selStart = Math.Min(_selStart, _selEnd);
            var selLength = Math.Max(_selStart, _selEnd);
            return this.Text.Substring(selStart, selLength - selStart);
         }
      }

      [Browsable(false)]
      [DefaultValue(0)]
      public Int32 SelectionStart
      {
         get => Math.Min(_selStart, _selEnd);

         // Negative values throw; both ends are clamped to the text end so the selection never
         // extends past GetTextEnd.
         set
         {
            if (value < 0)
               throw new ArgumentException(@"The value assigned to the property is less than zero.");
            var textEnd = GetTextEnd();
            _selStart = Math.Min(value, textEnd);
            _selEnd = Math.Min(value + Math.Abs(_selEnd - _selStart), textEnd);
         }
      }


      [Browsable(false)]
      [DefaultValue(0)]
      public Int32 SelectionLength
      {
         get => Math.Abs(_selEnd - _selStart);

         set
         {
            if (value < 0)
               throw new ArgumentException(@"The value assigned to the property is less than zero.");
            // The selection is first normalized so it runs forward from its lower end, then its
            // end is clamped to the text end.
            _selStart = Math.Min(_selStart, _selEnd);
            _selEnd = Math.Min(_selStart + value, GetTextEnd());
         }
      }

      #endregion Useful Properties

      #region Hidden properties
      /// <summary>
      /// property to access base.Cursor and repopulate designer (serializer) with default value
      /// </summary>
      [DefaultValue(typeof(Cursor), "IBeam")]
      public override Cursor Cursor { get => base.Cursor;
         set => base.Cursor = value;
      }
      /// <summary>
      /// property to access base.ForeColor and repopulate designer (serializer) with default value
      /// </summary>
      [DefaultValue(typeof(Color), "WindowText")]
      public override Color ForeColor { get => base.ForeColor;
         set => base.ForeColor = value;
      }
      /// <summary>
      /// property to access base.BackColor and repopulate designer (serializer) with default value
      /// </summary>
      [DefaultValue(typeof(Color), "Window")]
      public override Color BackColor { get => base.BackColor;
         set => base.BackColor = value;
      }

      [Category("Appearance")]
      [DefaultValue(HorizontalAlignment.Left)]
      public HorizontalAlignment TextAlign
      {
         get => _textAlign;
         set
         {
            // Centered alignment is refused because ColumnViewPort only computes positions for
            // Left and Right, and any other value gives 0 for every column.
            if (value == HorizontalAlignment.Center)
               throw new ArgumentException("Center Alignment not currently implemented!");
            _textAlign = value;
            _viewPort.TextAlign = _textAlign;
         }
      }
      #endregion Hidden properties
      #endregion

      #region Protected properties

      /// <summary>
      /// used to consolidate the simple (at least for now) boolean fields to get the 
      /// collective state of the control
      /// 
      /// </summary>
      protected virtual EditState EditState
      {
         // Combines the Enabled, ReadOnly and NotEditable flags; the key handlers test the
         // NotEditable flag, and the painters compare the combined value.
         get
         {
            var editState = EditState.Normal;
            
            if (!Enabled)
               editState |= EditState.Disabled;
            if (ReadOnly)
               editState |= EditState.ReadOnly;
            if (NotEditable)
               editState |= EditState.NotEditable;
            
            return editState;
         }
      }

      protected override Size DefaultSize => new Size(100, 20);

      #endregion

      #region Base class (not inherited) method overrides

      /// <summary>
      /// rebuild (next paint event) the cache of where the colum (regions) lay currently
      /// with 'text' retrieved from a user's scope.
      /// 
      /// This will trigger a change in display to use (or not use) a shroud and to
      /// therefore now have the display vary in its coloring (enabled property) of output.
      /// </summary>
      protected override void OnTextChanged(EventArgs e)
      {
         // Any text change, including a programmatic one, ends the shroud display and triggers
         // column re-measuring and scrolling to the caret on the next paint.
         _useShroud = false;
         _rebuild = true;
         _scrollToCaret = true;
         base.OnTextChanged(e);
         Invalidate();
      }

      protected override void OnSizeChanged(EventArgs e)
      {
         base.OnSizeChanged(e);
         // The viewport works in client pixels minus the left and right insets, so it must track
         // every size change.
         _viewPort.Width = ClientSize.Width - (this._borderAdjustX * 2);
         Invalidate();
         InvalidateNC();
      }

      protected override void OnEnabledChanged(EventArgs e)
      {
         base.OnEnabledChanged(e);
         InvalidateNC();
      }

      protected override void OnPaint(PaintEventArgs pea)
      {
         Graphics g = pea.Graphics;
         // The background is drawn first because DrawText uses a transparent background mode and
         // draws only the glyphs and the highlight.
         DrawBackground(g);
         DrawText(g);
         base.OnPaint(pea);
      }

      /// <summary>
      /// special processing not in the base class OnEnter
      /// </summary>
      protected override void OnEnter(EventArgs e)
      {
         // if the mouse is the thing making us focus then set firstTime
         if (MouseButtons == MouseButtons.Left)
            _firstTime = true;

         // _firstTime is set before the base call so a left-click entry clamps the caret in the
         // following OnMouseDown.
         base.OnEnter(e);
         if (!_selectionSet)
         {
            _selectionSet = true;
            // Only a keyboard entry with no selection selects the existing user text; a mouse
            // entry leaves caret placement to OnMouseDown.
            if (SelectionLength == 0 && MouseButtons == MouseButtons.None)
               SelectAllUserEnteredText();
         }
      }

      /// <summary>
      /// special OnGotFocus event - let play 'win32' style
      /// helps with in-place masked character
      /// </summary>
      protected override void OnGotFocus(EventArgs e)
      {
         // The system caret is per thread and per focused window, so it is created on every focus
         // gain and destroyed on loss; DrawText positions it at _selEnd.
         User32.CreateCaret(this.Handle, IntPtr.Zero, CARET_WIDTH, CARET_HEIGHT);
         this.Invalidate();
         User32.ShowCaret(this.Handle);
         base.OnGotFocus(e);
      }

      protected override void OnLostFocus(EventArgs e)
      {
         User32.HideCaret(this.Handle);
         User32.DestroyCaret();
         // Undoes the hiding done by OnKeyPress so the pointer is not left invisible and the mouse
         // captured after focus moves away.
         if (_cursorHidden)
         {
            Cursor.Show();
            _cursorHidden = false;
            this.Capture = false;
         }
         
         this.Invalidate();
         base.OnLostFocus(e);
      }
      protected override void OnFontChanged(EventArgs e)
      {
         base.OnFontChanged(e);
         // Average widths are measured again on the next paint, inside DrawText where a device
         // context is available.
         _fontChanged = true;
      }
      /// <summary>
      /// Begin the selection sequence
      /// </summary>
      protected override void OnMouseDown(MouseEventArgs e)
      {
         // A right button only takes focus (the menu appears from MouseClick); other non-left
         // buttons are passed to the base without moving the caret.
         if (e.Button != MouseButtons.Left)
         {
            if (e.Button == MouseButtons.Right)
            {
               this.Focus();
            }
            base.OnMouseDown(e);
            return;
         }

         base.OnMouseDown(e);
         // Columns stays null until the first paint has measured widths, so clicks before that
         // cannot be mapped to a column.
         if (_viewPort.Columns == null)
            return;

         _mouseDownX = e.X; // track for dragging situation

         var textEnd = GetTextEnd();
         
         // find the index we actually clicked on, and whether or not it's
         // closer to its left or right side.
         
         var j = Math.Min(_viewPort.Columns.Length, textEnd) + 1;

         var newLocation = 0;
         var lastX = 0;

         // Hit test: scans column left edges from the first visible column; the first edge right
         // of the click means the click lies between lastX and currX, and the nearer edge wins.
         // Example: edges at 0, 8 and 16 and a click at x=10 stop at the edge 16; 10-8=2 is not
         // more than 16-10=6, so the caret goes to column 1.
         for (var i = _viewPort.StartingIndex; i < j; i++)
         {
            newLocation = i;
            var currX = _viewPort.GetXPos(i);
            if (currX > _mouseDownX)
            {
               // find out if it's closer to the left or right edge of the character
               if (_mouseDownX - lastX <= currX - _mouseDownX
                   && newLocation > 0)
                  newLocation = newLocation - 1;

               break;
            }
            lastX = currX;
         }

         // On the click that gave focus, the caret is pulled back to at most the end of the
         // entered text and then forward to the next input column, so it does not land after
         // trailing empty columns.
         if (_firstTime)
         {
            // We don't want the user to be placed at the end of the string
            // if they didn't click there, so adjust the relative spot if
            // necessary - but take into account trailing unwanted characters
            newLocation = GetValidPosFromPos(Math.Min(newLocation, _text.TrimEnd(FILLER_CHAR).Length), textEnd);
            _firstTime = false;
         }

         var oldSelStart = _selStart;
         var oldSelEnd = _selEnd;
         var b = GetStringBuilder();

         // e.Clicks gives the click count of the same press, so the second and third presses of a
         // fast sequence widen the selection.
         switch (e.Clicks)
         {
            // Double click selects the group around the click, between the enclosing boundaries,
            // then trims empty columns from both ends; an all-empty group leaves just a caret at
            // the click.
            case 2: // set selection bounds at next group or whitespace
                _selStart = FindLeftBoundary(newLocation);
                _selEnd = FindRightBoundary(newLocation);

                while (_selStart < _selEnd && b[_selStart] == FILLER_CHAR)
                    ++_selStart;
                while (_selEnd > 0 && _selEnd - 1 > _selStart && b[_selEnd - 1] == FILLER_CHAR)
                    --_selEnd;

                if (_selStart == _selEnd)
                {
                    _selStart = newLocation;
                    _selEnd = _selStart;
                }
                break;

            case 3: SelectAll();
               break;

            default: _selStart = newLocation;
               _selEnd = _selStart;
               break;
         }
         
         // Repaint and scroll only when the selection changed, to avoid needless redraws on
         // repeated clicks.
         if (oldSelStart != _selStart || oldSelEnd != _selEnd)
         {
            _scrollToCaret = true;
            Invalidate();
         }
      }

      protected override void OnMouseLeave(EventArgs e)
      {
         CheckMouseLeave();
         base.OnMouseLeave(e);
      }
      /// <summary>
      /// Only marks the pointer as hidden when the mouse has really left the client area; the next
      /// mouse message in WndProc shows it again and releases capture.
      /// </summary>
      private void CheckMouseLeave()
      {
         var posToClient = PointToClient(Cursor.Position);
         // hide the cursor if the mouse is down (being held or dragged)
         if (!ClientRectangle.Contains(posToClient))
         {
            _cursorHidden = true;
         }
      }
      /// <summary>
      /// Protected version of a mouse event
      /// </summary>
      protected override void OnMouseMove(MouseEventArgs e)
      {
         base.OnMouseMove(e);

         // Drag selection needs the left button, focus, horizontal movement since the press, and
         // measured columns.
         if (e.Button != MouseButtons.Left || e.X == _mouseDownX || !this.Focused || _viewPort.Columns == null)
            return;

         var textEnd = GetTextEnd();
         var j = Math.Min(_viewPort.Columns.Length, textEnd) + 1;
         Int32 newLocation = 0, lastX = 0;
         
         // Same nearest-edge hit test as OnMouseDown, but only the active end _selEnd moves, so
         // the anchor stays where the drag began.
         for (var i = 0; i < j; i++)
         {
            newLocation = i;
            var currX = _viewPort.GetXPos(i);
            if (currX <= e.X)
            {
               lastX = currX;
               continue;
            }

            // find out if it's closer to the left or right edge of the character
            if (e.X - lastX <= currX - e.X &&
                newLocation > 0)
               newLocation = newLocation - 1;
            break;
         }
         
         if (_selEnd != newLocation)
         {
            _selEnd = newLocation;
            _scrollToCaret = true;
            Invalidate();
         }
      }
      
      /// <summary>
      /// handles complete set of behavior on control
      /// </summary>
      protected override void OnMouseUp(MouseEventArgs e)
      {
         base.OnMouseUp(e);

        if (e.Button != MouseButtons.Left) return;
        
        // A click without a drag is snapped to the next input column, so the caret never rests on
        // a literal.
        var oldSelStart = _selStart;

        // if we didn't drag, make sure we're at a valid position
        if (_mouseDownX == e.X && _selStart == _selEnd)
            MoveCaretToValidPos();

        if (oldSelStart != _selStart)
        {
            _scrollToCaret = true;
            Invalidate();
        }
      }

      /// <summary>
      /// handles input key press event - one character at a time per information from
      /// operating system
      /// </summary>
      protected override void OnKeyPress(KeyPressEventArgs e)
      {
         // Typing is blocked entirely when EditState carries the NotEditable flag; casing and
         // handlers are skipped too.
         if ((EditState & EditState.NotEditable) == EditState.NotEditable)
            return;

         if (CharacterCasing != CharacterCasing.Normal)
            e.KeyChar = CharacterCasing == CharacterCasing.Upper ? Char.ToUpper(e.KeyChar) : Char.ToLower(e.KeyChar);
         
         // Handlers subscribed to KeyPress run after case conversion and can stop the control from
         // inserting the character by setting Handled.
         base.OnKeyPress(e);
         if (e.Handled)
            return;

         Char keyChar = e.KeyChar;
         // Characters above 255, and control or whitespace characters other than backspace and
         // space, are dropped without being marked handled.
         if (!AllowableChar(keyChar))
            return;
         
         e.Handled = true;

         int oldSelStart = _selStart;
         int oldSelEnd = _selEnd;

         // AddChar expects _selStart to be the lower end, so a backward selection is swapped
         // first; the original ends are kept for restoring on failure.
         if (_selStart > _selEnd)
         {
            _selStart = oldSelEnd;
            _selEnd = oldSelStart;
         }

         var b = GetStringBuilder();
         // advance is true so the caret skips literals after the insert; the selection, if any, is
         // replaced.
         if (AddChar(keyChar, _selStart != _selEnd, true, b))
         {
            _undoBuffer = _text;
            _text = b.ToString();
            OnTextChanged(EventArgs.Empty);

            // The pointer is hidden while typing and the mouse captured so the next mouse message
            // reaches WndProc, which shows the pointer again.
            if (!_cursorHidden)
            {
               Cursor.Hide();
               _cursorHidden = true;
               this.Capture = true;
            }
         }
         else
         {
             // AddChar may have moved _selStart while probing literals; a rejected key must leave
             // the caret and selection where they were.
             _selStart = oldSelStart;
             _selEnd = oldSelEnd;
         }
      }

      /// <summary>
      /// handles special not normal keydown keyboard action 
      /// </summary>
      protected override void OnKeyDown(KeyEventArgs e)
      {
         base.OnKeyDown(e);

         // Holding Alt shows the arrow pointer, any other key restores the I-beam.
         if (e.Modifiers == Keys.Alt)
            SetCursorToArrow();
         else
            SetCursorToIBeam();
         
         if (e.Handled)
            return;

         int oldSelStart = _selStart;
         int oldSelEnd = _selEnd;
         int textEnd = GetTextEnd();
         // NotEditable blocks delete, paste, cut's delete and undo, but navigation and copy still
         // work.
         Boolean readOnly = (EditState & EditState.NotEditable) == EditState.NotEditable;

         switch (e.KeyCode)
         {
            // Right and Down move the active end one column, or to the end of the current group
            // with Ctrl, never past the text end; without Shift the selection collapses onto the
            // next input column.
            case Keys.Right:
            case Keys.Down:
               _selEnd = _selEnd + 1;
               _selEnd = e.Control
                  ? Math.Min(FindRightBoundary(_selEnd), textEnd)
                  : Math.Min(_selEnd, textEnd);

               if (!e.Shift)
               {
                  _selStart = _selEnd;
                  MoveCaretToValidPos();
               }
               if (oldSelStart != _selStart || oldSelEnd != _selEnd)
               {
                  _scrollToCaret = true;
                  Invalidate();
               }
               break;

            // Left and Up move the active end back one column, or to the start of the group with
            // Ctrl; literals are skipped first so FindLeftBoundary starts from an input column.
            case Keys.Left:
            case Keys.Up:
               _selEnd = _selEnd - 1;

               if (e.Control)
               {
                  // be sure not to use boundary tracking if not on a valid character to track from
                  while (_selEnd >= 0 && !IsInputCharacterPos(_selEnd))
                     _selEnd = _selEnd - 1;
               }
               _selEnd = e.Control ? FindLeftBoundary(_selEnd) : Math.Max(_selEnd, 0);

               // The loop can walk to -1 when only literals lie to the left, which is why
               // _selStart is clamped to 0 before snapping forward to the first input column.
               if (!e.Shift)
               {
                  // be sure not to use move valid position if the user is not on a valid character
                  while (_selEnd >= 0 && !IsInputCharacterPos(_selEnd))
                     _selEnd = _selEnd - 1;
                  
                  _selStart = Math.Max(0, _selEnd);
                  MoveCaretToValidPos();
               }
               if (oldSelStart != _selStart || oldSelEnd != _selEnd)
               {
                  _scrollToCaret = true;
                  Invalidate();
               }
               e.Handled = true;
               break;

            // With no selection, DoDelete removes the character at or after the caret.
            case Keys.Delete:
               if (!readOnly)
                  DoDelete();
               e.Handled = true;
               break;

            // Home and End put the active end at column 0 or at GetTextEnd; with Shift the anchor
            // stays, which extends the selection.
            case Keys.Home:
               if (e.Shift)
                  _selEnd = 0;
               else
               {
                  _selEnd = 0;
                  _selStart = _selEnd;
               }
               if (oldSelStart != _selStart || oldSelEnd != _selEnd)
               {
                  _scrollToCaret = true;
                  Invalidate();
               }
               e.Handled = true;
               break;

            case Keys.End:
               if (e.Shift)
                  _selEnd = textEnd;
               else
               {
                  _selEnd = textEnd;
                  _selStart = _selEnd;
               }

               if (oldSelStart != _selStart || oldSelEnd != _selEnd)
               {
                  _scrollToCaret = true;
                  Invalidate();
               }
               e.Handled = true;
               break;

            case Keys.V:
               if (e.Control)
               {
                  e.Handled = true;
                  if (!readOnly)
                     DoPaste();
               }
               break;

            // Copy and cut are disabled while a password character is set, so hidden text cannot
            // reach the clipboard.
            case Keys.C:
               if (e.Control)
               {
                  e.Handled = true;
                  if (_passwordChar == FILLER_CHAR)
                     DoCopy();
               }
               break;

            case Keys.X:
               if (e.Control)
               {
                  e.Handled = true;
                  // Cut deletes only when the copy reached the clipboard; a failed clipboard write
                  // leaves the text alone.
                  if (_passwordChar == FILLER_CHAR && DoCopy())
                  {
                     if (!readOnly)
                        DoDelete();
                  }
               }
               break;

            // Undo swaps _text and _undoBuffer, so a second Ctrl+Z redoes. It does nothing when
            // the buffer equals the current text or contains only fillers and spaces, so the
            // control is never undone back to an empty state.
            case Keys.Z:
               if (e.Control)
               {
                  if (!readOnly
                      && _text != _undoBuffer
                      && !String.IsNullOrEmpty(_undoBuffer.Replace(ColumnEditor.FILLER_CHAR, ' ').Trim()))
                  {
                     var oldText = _text;
                     _text = _undoBuffer;
                     _undoBuffer = oldText;
                     OnTextChanged(EventArgs.Empty);
                  }
                  e.Handled = true;
               }
               break;

            case Keys.A:
               if (e.Control)
               {
                  e.Handled = true;
                  SelectAll();
               }
               break;
         }
      }
      #endregion

      #region Events

      public event EventHandler BorderStyleChanged;

      protected virtual void OnBorderStyleChanged(EventArgs e) => BorderStyleChanged?.Invoke(this, EventArgs.Empty);

      public event EventHandler ReadOnlyChanged;

      protected virtual void OnReadOnlyChanged(EventArgs e) => ReadOnlyChanged?.Invoke(this, EventArgs.Empty);

      public event EventHandler NotEditableChanged;

      protected virtual void OnNotEditableChanged(EventArgs e) => NotEditableChanged?.Invoke(this, EventArgs.Empty);

      public event EventHandler MaskChanged;

      protected virtual void OnMaskChanged(EventArgs e) => MaskChanged?.Invoke(this, EventArgs.Empty);

      /// <summary>
      /// Raised after every paste attempt that finds text on the clipboard, whether or not the text
      /// fitted the mask.
      /// </summary>
      public event EventHandler AfterPaste;

      protected virtual void OnPasted() => AfterPaste?.Invoke(this, EventArgs.Empty);

      /// <summary>
      /// Uses the same rules as Ctrl+X: nothing with a password character, and the delete only
      /// after a successful copy when editing is allowed.
      /// </summary>
      private void Cut_Click(Object sender, EventArgs e)
      {
         if (_passwordChar == FILLER_CHAR && DoCopy())
         {
            if ((EditState & EditState.NotEditable) != EditState.NotEditable)
               DoDelete();
         }
      }

      private void Copy_Click(Object sender, EventArgs e)
      {
         if (_passwordChar == FILLER_CHAR)
            DoCopy();
      }

      private void Paste_Click(Object sender, EventArgs e)
      {
         DoPaste();
      }

      private void Delete_Click(Object sender, EventArgs e)
      {
         DoDelete();
      }

      private void SelectAll_Click(Object sender, EventArgs e)
      {
         SelectAll();
      }
      /// <summary>
      /// Custom context menu handler for when the mouse is clicked
      /// </summary>
      private void ColumnEditor_MouseClick(Object sender, MouseEventArgs args)
      {
         if(args == null)
            return;
         
         // The menu is built and shown on the first right click only; later right clicks are shown
         // by the ContextMenuStrip property itself, and ContextMenu_Opened refreshes the items
         // each time.
         if (args.Button == MouseButtons.Right && _cutMI == null)
         {
            this.ContextMenuStrip = new ContextMenuStrip();
            ContextMenuStrip.Opened += ContextMenu_Opened;

            _cutMI = new ToolStripMenuItem(RS.CUI_CUT, null, Cut_Click);
            _copyMI = new ToolStripMenuItem(RS.CUI_COPY, null, Copy_Click);
            _pasteMI = new ToolStripMenuItem(RS.CUI_PASTE, null, Paste_Click);
            _deleteMI = new ToolStripMenuItem(RS.CUI_DELETE, null, Delete_Click);
            _selectAllMI = new ToolStripMenuItem(RS.CUI_SELECT_ALL, null, SelectAll_Click);

            ContextMenuStrip.Items.AddRange(new ToolStripItem[] { _cutMI, _copyMI, _pasteMI, _deleteMI, new ToolStripSeparator(), _selectAllMI });

            ContextMenuStrip.Show(this, args.Location);
         }
      }

      /// <summary>
      /// Item states follow the current selection and edit state: cut and copy need a selection and
      /// no password character, paste needs editing allowed, and delete needs both.
      /// </summary>
      private void ContextMenu_Opened(Object sender, EventArgs e)
      {
         Boolean readOnly = (EditState & EditState.NotEditable) == EditState.NotEditable;

         _cutMI.Enabled = _selStart != _selEnd && _passwordChar == FILLER_CHAR;
         _copyMI.Enabled = _selStart != _selEnd && _passwordChar == FILLER_CHAR;
         _pasteMI.Enabled = !readOnly;
         _deleteMI.Enabled = !readOnly && _selStart != _selEnd;
         // Select All is offered only when the selection does not already span from 0 to the text
         // end.
         _selectAllMI.Enabled = _selStart != 0 || _selEnd != GetTextEnd();
      }
      #endregion Events
      #region Inherited Methods from base
      /// <summary>
      /// The native border styles are always cleared; without visual styles the matching Win32
      /// border is added back, and with visual styles the border is drawn through WM_NCCALCSIZE and
      /// WM_NCPAINT instead.
      /// </summary>
      protected override CreateParams CreateParams
      {
         get
         {
            // force borderStyle off in underlying class
            CreateParams cp = base.CreateParams;
            cp.ExStyle &= ~(Int32)WindowExStyles.WS_EX_CLIENTEDGE;
            cp.Style &= ~(Int32)WindowStyles.WS_BORDER;

            if (!VisualStyleRenderer.IsSupported)
            {
               switch (_borderStyle)
               {
                  case BorderStyle.Fixed3D:
                     cp.ExStyle |= (Int32)WindowExStyles.WS_EX_CLIENTEDGE;
                     break;
                  case BorderStyle.FixedSingle:
                     cp.Style |= (Int32)WindowStyles.WS_BORDER;
                     break;
               }
            }

            return cp;
         }
      }

      /// <summary>
      /// With visual styles the frame is reserved and painted by hand, the control asks for arrows
      /// and characters, and any mouse activity restores the pointer hidden by typing.
      /// </summary>
      protected override void WndProc(ref Message m)
      {
         switch (m.Msg)
         {
            case (Int32) WindowMessages.WM_NCCALCSIZE:
               if (_borderStyle != BorderStyle.None && VisualStyleRenderer.IsSupported)
               {
                  // With visual styles, the client area is inset by one 3D border on each side.
                  // The non-client frame drawn in WM_NCPAINT then has room.
                  // Both forms of the message start with the proposed window rectangle, so only
                  // that rectangle is read and written back.
                  var csParams = (RECT)Marshal.PtrToStructure(m.LParam, typeof(RECT));
                  csParams.left = csParams.left + SystemInformation.Border3DSize.Width;
                  csParams.top = csParams.top + SystemInformation.Border3DSize.Height;
                  csParams.right = csParams.right - SystemInformation.Border3DSize.Width;
                  csParams.bottom = csParams.bottom - SystemInformation.Border3DSize.Height;
                  // Returning without calling the base keeps the reduced rectangle, which makes
                  // room for the themed frame drawn in WM_NCPAINT.
                  Marshal.StructureToPtr(csParams, m.LParam, false);
                  return;
               }
               break;

            case (Int32) WindowMessages.WM_NCPAINT:
               if (_borderStyle != BorderStyle.None && VisualStyleRenderer.IsSupported)
               {
                  //Draw the background
                  IntPtr hdcraw = User32.GetDCEx(m.HWnd, m.WParam, GetDCExFlags.DCX_USESTYLE | GetDCExFlags.DCX_INTERSECTRGN | GetDCExFlags.DCX_WINDOW);
                  
                  // GetDCEx with the update region in WParam can fail, for example when the region
                  // is not valid, so the whole window DC is used instead.
                  if (hdcraw.ToInt64() == 0l)
                     hdcraw = User32.GetWindowDC(m.HWnd);
                  
                  try
                  {
                     using (var g = Graphics.FromHdc(hdcraw))
                     {
                        // determine our state
                        TextBoxState state = TextBoxState.Normal;

                        // Only an EditState exactly equal to one of these values draws the
                        // disabled frame; other combinations draw the normal frame.
                        switch (this.EditState)
                        {
                           case EditState.ReadOnly:
                           case EditState.Disabled:
                           case EditState.DisabledAndRO:
                              state = TextBoxState.Disabled;
                              break;
                        }

                        // The frame is drawn over the whole window, then the area one pixel inside
                        // is filled with the state's background so it matches what DrawBackground
                        // paints in the client area.
                        var rect = new Rectangle(new Point(), Size);
                        TextBoxRenderer.DrawTextBox(g, rect, state);

                        //Fill the textbox with a solid backcolor that matches the textbox state
                        rect.Inflate(-1, -1);

                        // cache the current edit state
                        var editState = this.EditState;

                        // read only has a different background
                        Color colour = 
                           editState > EditState.NotEditable ? SystemColors.Control : BackColor;
                                                
                        using (var brush = new SolidBrush(colour))
                           g.FillRectangle(brush, rect);
                     }
                  }
                  finally
                  {
                     // Both kinds of window DC must be released; the finally block also covers
                     // exceptions thrown while drawing.
                     User32.ReleaseDC(m.HWnd, hdcraw);
                  }
                  
                  return;
               }
               break;

            case (Int32) WindowMessages.WM_GETDLGCODE:
               base.WndProc(ref m);
               // The base result is replaced, not combined, so the control receives arrow keys and
               // characters instead of the dialog manager using them.
               m.Result = (IntPtr) (DLGC_WANTARROWS | DLGC_WANTCHARS);
               return;

            case (Int32) WindowMessages.WM_MOUSEMOVE:
            case (Int32) WindowMessages.WM_LBUTTONDOWN:
            case (Int32) WindowMessages.WM_RBUTTONDOWN:
            case (Int32) WindowMessages.WM_MBUTTONDOWN:
               SetCursorToIBeam();
               // Showing the pointer and releasing capture here undoes what OnKeyPress did as soon
               // as the mouse moves or is pressed.
               if (_cursorHidden)
               {
                  Cursor.Show();
                  _cursorHidden = false;
                  this.Capture = false;
               }
               break;
         }
         
         base.WndProc(ref m);
      }

      /// <summary>
      /// capture special keys so that they 'go' with the default WIN32 behavior (as you would in
      /// a normal TextBox). 
      /// </summary>
      protected override Boolean IsInputKey(Keys keyData)
      {  
         // These navigation keys without Alt reach OnKeyDown instead of moving focus to another
         // control.
         if ((keyData & Keys.Alt) != Keys.Alt)
            switch (keyData & Keys.KeyCode)
            {
               case Keys.End:
               case Keys.Home:
               case Keys.Left:
               case Keys.Up:
               case Keys.Right:
               case Keys.Down:
               case Keys.Delete:
                  return true;
            }

         return base.IsInputKey(keyData);
      }

      /// <summary>
      /// Every character except tab is delivered to OnKeyPress, so tab still moves focus.
      /// </summary>
      protected override Boolean IsInputChar(Char charCode)
      {
         switch (charCode)
         {
            case '\t':
               return false;
            default:
               return true;
         }
      }

      /// <summary>
      /// filters out characters that can never be typed into the control
      /// (non 8-bit characters, control characters and white space other than backspace and space)
      /// </summary>
      private static Boolean AllowableChar(Char c)
      {
         Boolean allowed = true;
         // Accepted input is limited to characters below 256, minus control and whitespace
         // characters other than backspace and space.
         if (c >= 256)
            allowed = false;
         else if (Char.IsControl(c) || Char.IsWhiteSpace(c))
         {
            switch (c)
            {
               case '\b':
               case ' ':
                  break;
               default:
                  allowed = false;
                  break;
            }
         }
         return allowed;
      }
      #endregion Inherited Methods from base
      #region Public methods
      /// <summary>
      /// Allows you to simulate a KeyPress event on the ColumnEditor control.
      /// The <see cref="Keys"/> enumeration has a complete list of possible keys.
      /// If you want to include modifier keys, use <see cref="Form.ProcessCmdKey"/> instead.
      /// </summary>
      public void SimulateKeyPress(Keys key)
      {
         // Try and simulate a key press on the control
         KeyEventArgs e = new KeyEventArgs(key);
         // The Keys value is passed through OnKeyDown first and then, cast to a char, through
         // OnKeyPress. Example: Keys.A has value 65 and arrives as 'A'.
         this.OnKeyDown(e);

         // OnKeyPress applies its own filtering, so keys whose value is not a printable character
         // below 256 have no effect there.
         KeyPressEventArgs ek = new KeyPressEventArgs((char)key);
         this.OnKeyPress(ek);

         // Stop the super class from calling OnKeyUp
         if (!e.Handled)
            OnKeyUp(e);
      }
      /// <summary>
      /// To extend the MaskChar symbols supported, call this method to add more
      /// by specifying the regex definition.  Regex Replace and editbox UI replacement
      /// are not supported until later releases
      /// </summary>
      public void AddDynamicMaskChar(Char maskChar, String regEx, MaskCharIndex index)
      {
         // The three lists stay parallel, so position i in _dynamicMaskChars picks
         // _dynamicRegex[i] and _dynamicIndex[i]. The current format is not rebuilt; a new
         // character only counts when the mask is next processed. A duplicate is never used
         // because lookups take the first match.
         _dynamicMaskChars += maskChar;
         _dynamicRegex.Add(regEx);
         _dynamicIndex.Add(index);
      }
      #endregion Public methods
      #region Format
      /// <summary>
      /// Internal pattern set from user specification - create formatted format mask
      /// from user-built result
      /// eg:  
      /// from "##-abc:##-###-####"
      ///  TO
      /// "  -   :  -   -    " - when indexes of - and : are used in grouping
      /// or
      /// "  -   0  -   -    " - when everything except indexes of - and : are used as a ("0" doesn't break out groups)
      /// </summary>
      protected void SetupMask()
      {
         // Rebuilds _format, _maskCharPosMap, _groupBoundaries, MaxEnterableChars and
         // _treatSpacesAsSpecial from _mask; j walks the mask and i counts the format columns
         // produced so far.
         var normalMaskCharacters = MaskConstants.NormalMaskCharacters;
         
         var maskL = _mask.Length;

         if (_maskCharPosMap == null)
            _maskCharPosMap = new List<Int32>();
         else
            _maskCharPosMap.Clear();

         MaxEnterableChars = 0;

         StringBuilder newMask = new StringBuilder();

         // create the boundaries array
         List<Int32> boundaries = new List<Int32>();
         // Boundary 0 is always first, so FindLeftBoundary and GetGroupText always have a lower
         // bound.
         boundaries.Add(0);

         // this array keeps track of positions of literal characters - for skipping
         // logic during user control input
         Boolean treatSpacesAsSpecial = false;

         // Trace for mask "2c:3c": the digit run gives two columns mapped to the 'c' at index 1,
         // the ':' records boundary 2 without producing a column, and "3c" gives three columns
         // mapped to index 4. The result is five spaces, map [1,1,4,4,4] and boundaries [0,2,5].
         for (Int32 j = 0, i = 0; j < maskL; j++)
         {
            Char curr = _mask[j];
               
            // Each single mask character, built-in or dynamic, becomes one input column that
            // remembers its mask index.
            if (normalMaskCharacters.IndexOf(curr) >= 0 || _dynamicMaskChars.IndexOf(curr) >= 0)
            {
               newMask.Append(" ");
               _maskCharPosMap.Add(j);
               ++MaxEnterableChars;
            }
            // new!!! - Custom boundary tracking in a delimited region
            else if (curr == ':')
            {
               // A ':' produces no column; the decrement cancels the increment at the end of the
               // loop, so the boundary equals the index of the next column.
               boundaries.Add(i);
               --i;
            }
            else if (Char.IsDigit(curr)) // new!!! - n filler least significant digits - not tracked as a group
            {
               // The inner loop leaves j on the character after the digits, which governs all the
               // counted columns; the outer j++ then steps past it, so that character is not read
               // again as a separate column.
               String count = String.Empty;
               for (; j < maskL && Char.IsDigit(_mask[j]); j++)
                  count += _mask[j];

               Int32.TryParse(count, out var newCount);
               newMask.Append(' ', newCount);
               MaxEnterableChars += newCount;
               i += newCount;
               // Each counted column maps to the governing character's index, which is how
               // GetMaskCharIndexFromPos later finds its mask rule.
               for (Int32 k = 0; k < newCount; ++k)
               { _maskCharPosMap.Add(j); }
               // i was already advanced by the count, so this cancels the loop's final increment.
               i--;
            }
            else if (curr == '\\')
            {
               // A backslash makes the next mask character a literal even if it is a mask
               // character or ':'; the mask is assumed not to end with a bare backslash.
               j++;
               newMask.Append(_mask[j]);
               treatSpacesAsSpecial = true;
               _maskCharPosMap.Add(-1);
            }
            else
            {
               newMask.Append(curr);
               treatSpacesAsSpecial = true;
               _maskCharPosMap.Add(-1);
            }
            ++i;
         }
         
         // Any literal in the mask switches on treating blanks as content, so users can leave
         // input columns between literals empty.
         _treatSpacesAsSpecial = treatSpacesAsSpecial;
         _format = newMask.ToString();

         // Closing boundary equals the column count, so FindRightBoundary never returns a value
         // past the format.
         boundaries.Add(_format.Length);          // formatted mask sequence is set
         _groupBoundaries = boundaries.ToArray(); // set the boundaries
      }
      
      /// <summary>
      /// returns the value the user entered into the control without the 'filler' literals tacked on
      /// from custom mask definition
      /// </summary>
      /// <returns>the string the user actually saw get drawn on the screen</returns>
      [NotNull]
      protected String GetUnmaskedText([NotNull] String text)
      {
         // Only input columns that hold a character contribute, so literals and empty columns
         // vanish. Example: columns "1", literal, empty, "3" give "13".
         var sb = new StringBuilder();
         var textLength = text.Length; // 3:3:3:4
         for (var i = 0; i < textLength; ++i)
            if (IsInputCharacterPos(i)) // 1:1:1:1 text is 1:1:1:1
            {
               if (text[i] != FILLER_CHAR)
                  sb.Append(text[i]);
            }
         return sb.ToString();
      }

      /// <summary>
      /// Re-fits the current user characters into a new mask: they are collected before SetupMask
      /// changes the column layout, then re-typed from column 0.
      /// </summary>
      private void ChangeMask()
      {
         // Must be read before SetupMask, because GetUnmaskedText uses _maskCharPosMap, which
         // SetupMask replaces.
         var originalValue = this.UnmaskedText;
         SetupMask();
         var l = originalValue.Length;
         if (l > 0)
         {
            _selStart = 0;
            _selEnd = 0;

            var bLen = _format.Length;
            var b = new StringBuilder(bLen);
            for (var j = 0; j < bLen; ++j)
               b.Append(FILLER_CHAR);

            // When the old characters fit, _text takes them without raising TextChanged; when they
            // do not, the text is cleared, the view is reset to the start, and TextChanged is
            // raised.
            if (AddText(originalValue, b))
            {
               _text = b.ToString();
            }
            else
            {
               _text = new String(FILLER_CHAR, _format.Length);
               _undoBuffer = _text;
               _viewPort.EdgeIndex = 0;
               OnTextChanged(EventArgs.Empty);
            }
         }
         else
         {
            // With nothing entered, the text is just resized to the new column count.
            _text = new String(FILLER_CHAR, _format.Length);
            _undoBuffer = _text;
         }
         

         // Widths must be re-measured for the new columns, and the caret is put on the first input
         // column.
         _rebuild = true;
         _selStart = 0;
         
         MoveCaretToValidPos();
         
         if (_shroud.Length > _format.Length)
            _shroud = _shroud.Substring(0, _format.Length);

         Invalidate();
      }
      #endregion Format

      #region Painting and window drawing

      /// <summary>
      /// Fills the client area with the background colour, or the Control system colour when
      /// EditState is above NotEditable; with a BackgroundImage it tiles the image across the width
      /// and overlays the optional start and end images.
      /// </summary>
      private void DrawBackground([NotNull] Graphics g)
      {
         if (BackgroundImage == null) 
         {
            var col = BackColor;
            var editState = this.EditState;

            // read only has a different background
            if (editState > EditState.NotEditable)
               col = SystemColors.Control;

            using (var brush = new SolidBrush(col))
               g.FillRectangle(brush, ClientRectangle);
         }
         else
         {
            // The image is tiled only horizontally, starting at x=0, so it is assumed to be as
            // tall as the control.
            int j = 0;
            while (j < ClientRectangle.Width)
            {
               g.DrawImage(BackgroundImage, j, 0);
               j += BackgroundImage.Width;
            }
            if (BackGroundImageBegin != null)
               g.DrawImage(BackGroundImageBegin, 0, 0);
            if (BackGroundImageEnd != null)
               g.DrawImage(BackGroundImageEnd, this.Width - BackGroundImageEnd.Width, 0);
         }
      }
      /// <summary>
      /// Draws the visible slice of columns with GDI in up to three runs (before, inside and after
      /// the selection), each with explicit per-character advances so glyphs line up exactly with
      /// the viewport's column widths, then moves the caret to _selEnd.
      /// </summary>
      private void DrawText([Core.Sys.NotNull] Graphics g)
      {
         var hdc = g.GetHdc();
         // ToHfont creates a new GDI font each paint; it is selected here and deleted at the end
         // by deleting whatever SelectObject hands back when the old font is restored.
         var oldFont = Gdi32.SelectObject(hdc, Font.ToHfont());

         if (_fontChanged)
         {
            CalculateAverageCharWidths(hdc);
            _fontChanged = false;
         }

         // Drawing starts from the display text, so literals appear and empty columns are spaces.
         var text = Text;
         
         // While the shroud is shown it replaces the text, padded to the column count, and the
         // caret is held at column 0.
         if (_useShroud)
         {
            text = _shroud.PadRight(_format.Length);
            _selStart = 0;
            _selEnd = 0;
         }

         // Widths are measured from the text actually shown, so the shroud gets its own widths;
         // the text end comes from the shroud too, so it can all scroll into view.
         if (_rebuild)
         {
            _viewPort.Columns = BuildColumnPositions(hdc, text);
            if (!_useShroud)
               _viewPort.TextEnd = GetTextEnd();
            else
               _viewPort.TextEnd = GetTextEnd(text);
         }

         // Scrolling happens after widths are known so the viewport can compute where the caret
         // column falls.
         if (_scrollToCaret)
         {
            _viewPort.Scroll(_selEnd);
            _scrollToCaret = false;
         }


         SetBkMode(hdc, User32.TRANSPARENT);
         // NumColumnsShowing and StartingIndex both depend on the scroll state just updated, so
         // the slice is cut only now.
         var len = _viewPort.NumColumnsShowing;
         var editStart = _viewPort.StartingIndex;
         text = text.Substring(editStart, len);

         // Only input columns holding a character are masked; literals stay readable and empty
         // columns stay blank.
         if (_passwordChar != FILLER_CHAR)
         {
            var newText = String.Empty;
            for (var j = 0; j < len; ++j)
            {
               // 2:nd clause accounts for edit spaces being treated as special (not filler chars in middle of string).
               if (IsInputCharacterPos(j + editStart) && text[j] != ' ')
                  newText += _passwordChar;
               else
                  newText += text[j];
            }
            text = newText;
         }

         // Per-column widths for just the visible slice, used as the ExtTextOut advance array for
         // each run.
         var d = _viewPort.GetViewSpacing();

         var clipRect = new RECT(_borderAdjustX, _borderAdjustY, ClientRectangle.Right - (this._borderAdjustX * 1), ClientRectangle.Bottom - (this._borderAdjustY * 1));

         if (Enabled)
            SetTextColor(hdc, ColorTranslator.ToWin32(ForeColor));
         else
            SetTextColor(hdc, ColorTranslator.ToWin32(SystemColors.GrayText));
      
         Int32 lo = editStart;
         // Highlight bounds are clamped to the visible slice. Example: slice from 0 with 10
         // columns and selection 3 to 6 draws columns 0-2 normal, 3-5 highlighted, 6-9 normal.
         var highlightStart = Math.Max(editStart, (Int32)Math.Min((Int16)_selStart, (Int16)_selEnd));
         var highlightEnd = Math.Min(editStart + len, Math.Max((Int16)_selStart, (Int16)_selEnd));
         var hi = editStart + len;
         // With no selection, or when unfocused and HideSelection is on, both bounds move to the
         // slice end so the whole slice is drawn as the first run.
         if (_selStart == _selEnd || (!Focused && _hideSelection))
            highlightStart = highlightEnd = hi;
         // Substring offsets subtract lo because text now starts at the first visible column, not
         // at column 0.
         var normalString = text.Substring(0, highlightStart - lo);
         if (normalString.Length > 0)
         {
            var l = normalString.Length;
            var dd = new Int32[l];
            // Each run gets the advances of exactly its own characters, copied from the matching
            // offset in the slice's width array.
            Array.Copy(d, 0, dd, 0, l);
            var x = _viewPort.GetXPos(lo);
            ExtTextOut(hdc, x, _borderAdjustY, User32.ETO_CLIPPED, ref clipRect, normalString, (UInt32) l, dd);
         }
         var highlightString = text.Substring(highlightStart - lo, highlightEnd - highlightStart);
         if (highlightString.Length > 0)
         {
            var l = highlightString.Length;
            var dd = new Int32[l];
            Array.Copy(d, highlightStart - lo, dd, 0, l);
            var xStart = _viewPort.GetXPos(highlightStart);
            var xEnd = _viewPort.GetXPos(highlightEnd);
            // The highlight box spans from the first to the last selected column edge and is
            // _pipeHeight tall, the measured height of a text line.
            var highlightRect = new RECT(xStart, _borderAdjustY, xEnd, _borderAdjustY + _pipeHeight + 0);

            var windowsBgColor = (UInt32) ColorTranslator.ToWin32(HighlightColor);
            var highlightBrush = Gdi32.CreateSolidBrush(windowsBgColor);

            User32.FillRect(hdc, ref highlightRect, highlightBrush);

            // The GDI brush is created per paint and must be deleted right after use, or GDI
            // handles would pile up.
            Gdi32.DeleteObject(highlightBrush);

            SetTextColor(hdc, ColorTranslator.ToWin32(SystemColors.HighlightText));
            ExtTextOut(hdc, xStart, _borderAdjustY, User32.ETO_CLIPPED, ref clipRect, highlightString, (UInt32) l, dd);
            // The text colour is restored so the remaining run draws in ForeColor.
            SetTextColor(hdc, ColorTranslator.ToWin32(ForeColor));
         }
         // The last run reaches the slice end, which is also where both highlight bounds sit when
         // nothing is highlighted, so then it is empty.
         var remainString = text.Substring(highlightEnd - lo, hi - highlightEnd);
         if (remainString.Length > 0)
         {
            var l = remainString.Length;
            var dd = new Int32[l];
            var x = _viewPort.GetXPos(highlightEnd);
            Array.Copy(d, highlightEnd - lo, dd, 0, l);
            ExtTextOut(hdc, x, _borderAdjustY, User32.ETO_CLIPPED, ref clipRect, remainString, (UInt32) l, dd);
         }
         // The caret only exists while focused, because it is created in OnGotFocus.
         if (Focused)
         {
            var x = _viewPort.GetXPos(_selEnd);
            User32.SetCaretPos(x, _borderAdjustY);
         }
         // Restores the original font, then deletes the font created for this paint, which
         // SelectObject returns.
         Gdi32.DeleteObject(Gdi32.SelectObject(hdc, oldFont));
         g.ReleaseHdc(hdc);
      }
      /// <summary>
      /// Perform initial average textbox character calculation to be used later in input key
      /// causal operations
      /// </summary>
      private void CalculateAverageCharWidths(IntPtr hdc)
      {
         // The same SIZE instance is reused for all three measurements; only its cx is read after
         // each call.
         var szText = new SIZE();
         Gdi32.GetTextExtentPoint32(hdc, "2", 1, szText);
         _averageNumericWidth = szText.cx;

         Gdi32.GetTextExtentPoint32(hdc, "d", 1, szText);
         _averageAlphaNumericWidth = szText.cx;

         Gdi32.GetTextExtentPoint32(hdc, "X", 1, szText);
         _averageAlphaCapsWidth = szText.cx;
      }

      /// <summary>
      /// Returns one pixel width per column of text; ColumnViewPort sums these to get column
      /// positions. It also measures the highlight height and clears _rebuild.
      /// </summary>
      [Core.Sys.NotNull]
      private Int32[] BuildColumnPositions(IntPtr hdc, [Core.Sys.NotNull] String text)
      {
         var szText = new SIZE();

         var l = text.Length;
         var positions = new Int32[l];
         for (var j = 0; j < l; ++j)
         {
            Int32 x;
            var current = text[j];

            // With a password character every input column takes that character's width, whether
            // filled or empty, so the layout does not reveal which columns hold input.
            if (_passwordChar != FILLER_CHAR && IsInputCharacterPos(j))
            {
               Gdi32.GetTextExtentPoint32(hdc, _passwordChar.ToString(), 1, szText);
               x = szText.cx;
            }
            else if (IsInputCharacterPos(j) && current == ' ' && _treatSpacesAsSpecial)
            {
               // A blank input column, when blanks count as content, gets the average width for
               // its mask kind so empty columns keep a realistic size; a dynamic mask character
               // uses the width class given to AddDynamicMaskChar.
               var mci = GetMaskCharIndexFromPos(j);
               if (mci == MaskCharIndex.Dynamic)
                  mci = _dynamicIndex[GetDynamicIndexFromPos(j)];
               x = GetCharWidth(mci);
            }
            else if (!IsInputCharacterPos(j) && current == ' ')
            {
               // A blank literal column gets the lowercase-letter width instead of a narrower
               // measured space.
               x = _averageAlphaNumericWidth;
            }
            else
            {
               // Everything else, including blank input columns when blanks are not content, is
               // measured glyph by glyph in the selected font.
               Gdi32.GetTextExtentPoint32(hdc, current.ToString(), 1, szText);
               x = szText.cx;
            }

            positions[j] = x;
         }
         // The height of "|" serves as the line height for the highlight rectangle.
         Gdi32.GetTextExtentPoint32(hdc, "|", 1, szText);
         _pipeHeight = szText.cy;
         _rebuild = false;
         return positions;
      }
      
      /// <summary>
      /// Picks a representative width for an empty column: digit width for purely numeric kinds,
      /// capital width for AlphaCaps, and lowercase-letter width for all others, including unlisted
      /// kinds.
      /// </summary>
      private Int32 GetCharWidth(MaskCharIndex index)
      {
         switch (index)
         {
            case MaskCharIndex.Numeric:
            case MaskCharIndex.PositiveNumericOnly:
            case MaskCharIndex.VisibleDecimalSeparator:
               return _averageNumericWidth;

            case MaskCharIndex.NumericOptionalSign:
            case MaskCharIndex.PositiveNumericOnlyOptionalSign:
            case MaskCharIndex.AlphaNumeric:
            case MaskCharIndex.AlphaUpCase:
            case MaskCharIndex.AlphaLowCase:
            case MaskCharIndex.NumericOptionalSignAndDecimal:
            case MaskCharIndex.PositiveNumericOnlyOptionalDecimal:
            case MaskCharIndex.HexUpCase:
            case MaskCharIndex.HexLowCase:
            case MaskCharIndex.Octal:
            case MaskCharIndex.Phone:
            case MaskCharIndex.IPAddress:
               return _averageAlphaNumericWidth;
            
            case MaskCharIndex.AlphaCaps:
               return _averageAlphaCapsWidth;

            default:
               return _averageAlphaNumericWidth;
         }
      }

      /// <summary>
      /// Determines input characters - as opposed to literal position characters or space treated as 
      /// special chars in the ColumnEditor.
      /// NOTE that an unusual pair of exceptional conditions exist:  At times when the user desires
      /// editing functionality, treatSpacesAsSpecial is set as "true" or "false" -> if "false", spaces
      /// are treated as editable space characters 
      /// </summary>
      private Boolean IsInputCharacterPos(Int32 pos)
      {
         // positions beyond the last position are not
         return pos < _maskCharPosMap.Count && _maskCharPosMap[pos] != -1;
      }

      /// <summary>
      /// Closes the gap left by deleting columns start to end: characters from end up to the
      /// group's right boundary move left into the first freed column, never left of the group
      /// start. Example: group 0-5 holding "12345" with columns 1-2 deleted becomes "145" followed
      /// by two fillers.
      /// </summary>
      private void ShiftGroupLeft(Int32 start, Int32 end, [Core.Sys.NotNull] StringBuilder b)
      {
         var dest = FindRightBoundary(end);
         var src = Math.Max(FindLeftBoundary(end), start);
         // Nothing moves when the freed range already starts at the group's left edge and ends
         // there, since there is no gap.
         if (end == src)
            return;
         var i = end;

         // Each character is re-validated for the column it moves into; the first one that does
         // not fit stops the shift and stays put.
         while (i < dest)
         {
            var c = b[i];
            Boolean readvance = false;
            if (!IsValidCharForPos(ref c, ref src, false, readvance))
               break;
            b[src] = c;
            b[i] = FILLER_CHAR;
            i++;
            src++;
         }
      }

      /// <summary>
      /// Opens places columns at start by moving the characters of the group right. It does nothing
      /// when the last places columns of the group are not empty, and then AddChar's write replaces
      /// the character at start.
      /// </summary>
      private void ShiftGroupRight(Int32 start, Int32 places, [Core.Sys.NotNull] StringBuilder b)
      {
         Int32 end;
         // find the maximum we can shift
         var src = end = FindRightBoundary(start);

         // Counts back from the group's right boundary; each of the last places columns must hold
         // FILLER_CHAR, otherwise there is no room to shift.
         for (Int32 i = 0; i < places; ++i)
         {
            --src;

            if (src < 0 || b[src] != FILLER_CHAR)
               return;
         }

         // The shift only moves characters up to the text end computed from _text, so empty
         // trailing columns are not shuffled. Example: group 0-5 with "123", inserting at 1 gives
         // end 3; columns 2 and 1 move right, giving "1223", and AddChar then writes the new
         // character at column 1.
         src = Math.Min(GetTextEnd(), src);

         if (src < start) // can't shift
            return;

         // Walks from right to left so no character is overwritten before it has been moved.
         var dest = src - 1;

         while (dest >= start)
         {
            var c = b[dest];
            
            Boolean readvance = false;
            // Each character is checked against the mask of the column it moves to; a mismatch,
            // such as a literal, stops the shift.
            src = dest + places;
            if (!IsValidCharForPos(ref c, ref src, false, readvance))
               break;

            // The source column is not cleared; the caller overwrites the column at start, and the
            // other vacated columns receive the next moved character.
            b[src] = c;
            dest--;
         }
      }

      /// <summary>
      /// Builds what the group containing pos would hold if c replaced the character there, for
      /// range checks done by derived classes.
      /// </summary>
      private void GetGroupText(Char c, Int32 pos, out String text)
      {
         // see what the string would become
         text = _text.Remove(pos, 1).Insert(pos, new String(c, 1));

         // filter out characters not in this group
         Int32 numBoundaries = _groupBoundaries.Length;

         Int32 i;
         // Stops at the first boundary greater than pos, so boundaries i-1 and i enclose the
         // group; because boundary 0 is at most pos, i is at least 1.
         for (i = 0; i < numBoundaries - 1 && _groupBoundaries[i] <= pos; ++i) ;

         var rightBoundary = _groupBoundaries[i];

         var leftBoundary = _groupBoundaries[i - 1];
         text = text.Substring(leftBoundary, rightBoundary - leftBoundary);
      }

      /// <summary>
      /// Returns the smallest boundary strictly greater than pos, or the last boundary when none
      /// is. Example: boundaries [0,2,5] give 5 for pos 2 and 2 for pos 1.
      /// </summary>
      private Int32 FindRightBoundary(Int32 pos)
      {
         var numBoundaries = _groupBoundaries.Length;
         Int32 i;
         for (i = 0; i < numBoundaries - 1 && _groupBoundaries[i] <= pos; ++i) ;
         return _groupBoundaries[i];
      }

      /// <summary>
      /// Returns the largest boundary strictly less than pos, or 0. Example: boundaries [0,2,5]
      /// give 0 for pos 2 and 2 for pos 3, so a column at a boundary belongs to the group on its
      /// right.
      /// </summary>
      private Int32 FindLeftBoundary(Int32 pos)
      {
         Int32 i;
         for (i = _groupBoundaries.Length - 1; i > 0 && _groupBoundaries[i] >= pos; --i) ;
         return _groupBoundaries[i];
      }

      /// <summary>
      /// Applies one character to b at _selStart: backspace deletes, a valid character is inserted
      /// (after replacing any selection), and with SearchRight a matching literal past the group
      /// can be jumped to. It returns whether anything happened.
      /// </summary>
      private Boolean AddChar(Char c, Boolean doDelete, Boolean advance, [Core.Sys.NotNull] StringBuilder b)
      {
         Boolean success = false;
         
         // Backspace without a selection first moves _selStart left past literals to the previous
         // input column; it fails when no input column lies to the left.
         if (c == 8) // back space
         {
            if (_selStart == _selEnd)
            {
               _selStart--;

               if (_selStart < 0)
                  return false;

               while (_selStart > 0 && !IsInputCharacterPos(_selStart))
                  _selStart--;

               if (_selStart == 0 && !IsInputCharacterPos(_selStart))
                  return false;
            }
            
            // The backspace branch stores the result in _text itself, because
            // DeleteFromStringBuilder has already changed b.
            DeleteFromStringBuilder(b);
            _text = b.ToString();
            MoveCaretToValidPos();
            success = true;
         }
         else if (IsValidCharForPos(ref c, ref _selStart, true, advance) == true)
         {
            // With a selection, its contents are removed before inserting, so the typed character
            // replaces them; IsValidCharForPos has already moved _selStart past any literals it
            // matched.
            if (doDelete)
            {
               DeleteFromStringBuilder(b);
               _text = b.ToString();
               if (advance && IsInputCharacterPos(_selStart))
                  MoveCaretToValidPos();
            }

            // When the character matched a literal, nothing is written and the caret just steps
            // past that literal; typing the separator shown in the mask therefore moves over it.
            if (IsInputCharacterPos(_selStart))
            {
               ShiftGroupRight(_selStart, 1, b);
               b[_selStart] = c;
            }
            // With advance the caret snaps to the next input column and the selection collapses;
            // without it (AddText) only the active end follows, leaving the next character at the
            // following column.
            _selStart = _selStart + 1;
            
            if (advance)
               MoveCaretToValidPos();
            else
               _selEnd = _selStart;
            
            success = true;
         }
         else if (_searchRight)
         {
            // search the right for this character in the mask and
            // if found skip ahead to it
            // For example if mask = "##-" and we're at position 1
            // if the user types '-' we want to accept that and put the
            // caret at position 3.
            Int32 i = DoSearchRight(c);
            // DoSearchRight returns the distance to the column just past the matching literal, or
            // 0 when the character cannot be accepted there.
            if (i > 0)
            {
               _selStart = _selStart + i;
               _selEnd = _selStart;
               success = true;
            }
         }
         
         return success;
      }

      /// <summary>
      /// Decides whether a character that did not fit at the caret names the literal after the
      /// current group. Example: format "  -  " with boundaries [0,2,3,5], caret at 1 and '-' typed
      /// (assuming column 1 rejects '-') give a count of 2, so the caret moves to column 3.
      /// </summary>
      private Int32 DoSearchRight(Char c)
      {
         Int32 pos = _selStart;
            
         // nothing to search from the first position
         if (pos == 0) return 0;
         
         // Walks back group by group while on input columns, stopping at column 0 or a literal
         // column.
         while (pos > 0 && IsInputCharacterPos(pos))
            pos = FindLeftBoundary(pos);
         // don't skip if the first character is one (this was handled
         // appropriately above)
         if (pos != 0 && _selStart - pos <= 1) return 0;

         // Only a literal sitting exactly at the group's right boundary counts; literals further
         // right are not searched.
         Int32 count = 0;
         var rightBoundary = FindRightBoundary(_selStart);

         if (rightBoundary < MaxLength && !IsInputCharacterPos(rightBoundary) && c == _format[rightBoundary])
            count = rightBoundary + 1 - _selStart;

         return count;
      }

      /// <summary>
      /// stringbuilder used before the string operations of length, index placement, etc.
      /// </summary>
      [Core.Sys.NotNull]
      private StringBuilder GetStringBuilder()
      {
         // Editing routines index every column, so the builder is padded with FILLER_CHAR to
         // exactly the column count even if _text is shorter.
         var formatlength = _format.Length;
         var b = new StringBuilder(formatlength);

         // _text may be out of sync with the _format array
         var lastFill = _text.LastIndexOf(FILLER_CHAR);
         if (lastFill > formatlength)
            _text = _text.Substring(0, formatlength);
         b.Append(_text);
         for (var j = b.Length; j < formatlength; ++j)
            b.Append('\0');
         return b;
      }

      /// <summary>
      /// Deletes the selection or the character at the caret, records undo, snaps the caret to an
      /// input column and raises TextChanged; it does not check whether editing is allowed, which
      /// is left to callers.
      /// </summary>
      private void DoDelete()
      {
         var b = GetStringBuilder();
         DeleteFromStringBuilder(b);
         _undoBuffer = _text;
         _text = b.ToString();
         MoveCaretToValidPos();
         OnTextChanged(EventArgs.Empty);
      }

      /// <summary>
      /// Clears the selected columns, or the single column at or after the caret, and closes the
      /// gap inside the group; _selStart ends at the first cleared column and _selEnd is left for
      /// the caller to reset.
      /// </summary>
      private void DeleteFromStringBuilder([Core.Sys.NotNull] StringBuilder b)
      {
         Int32 start = Math.Min((Int16)_selStart, (Int16)_selEnd);
         Int32 end = Math.Max((Int16)_selStart, (Int16)_selEnd);
         var textEnd = b.Length;

         // A forward delete with no selection targets the first input column at or after the
         // caret; at the end of the text there is nothing to delete.
         if (start == end)
         {
            start = GetValidPosFromPos(start, textEnd);
            if (textEnd == start)
               return;

            // If the caret sits on an empty column, the deletion may be moved to the next entered
            // character.
            start = AdvanceStartForBlanks(start, b);
            end = start + 1;
         }

         for (var i = start; i < end; ++i)
            b[i] = FILLER_CHAR;

         // After clearing, later characters in the group move left so the group stays packed.
         ShiftGroupLeft(start, end, b);
         _selStart = start;
      }

      /// <summary>
      /// Returns false with no selection or when the clipboard write throws, which lets cut skip
      /// its delete.
      /// </summary>
      private Boolean DoCopy()
      {
         if(_selStart == _selEnd)
            return false;

         var start = Math.Min((Int16)_selStart, (Int16)_selEnd);
         var end = Math.Max((Int16)_selStart, (Int16)_selEnd);
         try
         { 
            // The display text is copied, so literals are included and empty columns become
            // spaces; true keeps the data on the clipboard after the application exits.
            Clipboard.SetDataObject(Text.Substring(start, end - start), true);
            return true;
         }
         catch (ExternalException)
         {
            // ignore error encountered while attempting to set the clip board.
            return false;
         }
      }

      /// <summary>
      /// Pastes clipboard text all or nothing; a failed paste leaves the text and selection
      /// unchanged, and AfterPaste is raised in both cases.
      /// </summary>
      private void DoPaste()
      {
         IDataObject o;
         
         try
         {
            o = Clipboard.GetDataObject();
            if(o == null)
               return;
         }
         catch(ExternalException)
         {
            // ignore
            return;
         }

         // Only text data is considered; other clipboard formats do nothing and raise no event.
         if(o.GetDataPresent(DataFormats.Text))
         {
            var oldSelStart = _selStart;
            var oldSelEnd = _selEnd;
            // The insert logic needs the lower end in _selStart, so a backward selection is
            // swapped first.
            if (_selStart > _selEnd)
            {
               _selStart = oldSelEnd;
               _selEnd = oldSelStart;
            }

            var b = TryAddText(o);

            // A failed paste while the caret was on the first input column is retried from column
            // 0, so pasted text that begins with the mask's leading literals can match them.
            if (!b && oldSelStart == GetValidPosFromPos(0, _format.Length))
            {
               _selStart = 0;
               _selEnd = oldSelEnd;
               b = TryAddText(o);
            }

            // On final failure the selection as it was before the swap is restored.
            if (!b)
            {
               _selStart = oldSelStart;
               _selEnd = oldSelEnd;
            }

            OnPasted();
         }
      }

      /// <summary>
      /// Feeds the clipboard text through AddText into a copy of the text and commits it only if
      /// every character fitted; a null string counts as empty and always succeeds.
      /// </summary>
      private Boolean TryAddText([Core.Sys.NotNull] IDataObject o)
      {
         var b = GetStringBuilder();
         var oldText = _text;
         var textToAdd = (String) o.GetData(DataFormats.Text);
         
         if (textToAdd == null)
            textToAdd = String.Empty;
         
         // Each character replaces the selection on the first step, then inserts and moves
         // forward.
         if (AddText(textToAdd, b)) 
         {
            var s = b.ToString();
            if (_text != s)
            {
               _undoBuffer = _text;
               _text = s;            
               _viewPort.EdgeIndex = 0;
               OnTextChanged(EventArgs.Empty);
            }
            return true;
         }
         // AddChar's delete and backspace paths write _text directly while working, so the
         // original is put back when the paste is rejected.
         _text = oldText;
         return false;
      }

      /// <summary>
      /// Add text to an existing StringBuilder
      /// </summary>
      protected Boolean AddText([Core.Sys.NotNull] String newText, [Core.Sys.NotNull] StringBuilder b)
      {
         // Stops at the first rejected character, leaving b partly changed; callers discard b when
         // this returns false.
         foreach (var c in newText)
         {
            // Because the first accepted character collapses the selection, only that character
            // replaces it; the rest are inserted after it.
            if (!AddChar(c, _selStart != _selEnd, false, b))
               return false;
         }
         return true;
      }

      /// <summary>
      /// Chooses what a forward delete on an empty column removes: the empty column itself when the
      /// next entered character is in the same group and fits one column earlier, so the shift
      /// closes the gap; otherwise that next entered character.
      /// </summary>
      private Int32 AdvanceStartForBlanks(Int32 start, [Core.Sys.NotNull] StringBuilder b)
      {
         // do nothing if end of string
         var textEnd = b.Length;
         if (start >= textEnd || b[start] != FILLER_CHAR)
            return start;

         // find next input character
         var test = start + 1;
         // Looks for the next column that is both an input column and holds a character.
         while (test < textEnd && !(b[test] != FILLER_CHAR && IsInputCharacterPos(test)))
            ++test;

         // With no entered character after the blank, the blank itself is cleared, which changes
         // nothing.
         if (test == textEnd) // nothing input characters beyond here
            return start;

         // see if we can move to the next group by searching for the first input character
         // to the left of test
         var first = test - 1;
         // Finds the nearest input column before the entered character, the column it would occupy
         // after a one-step left shift.
         while (first >= 0 && !IsInputCharacterPos(first))
            --first;

         var c = b[test];
         // Deleting the blank is kept only when the entered character lies inside the blank's
         // group and fits the column before it; otherwise the delete targets the entered
         // character.
         if (test == textEnd || FindRightBoundary(start) > test && IsValidCharForPos(ref c, ref first, false, false))
         {
            test = start;
         }

         return test;
      }

      /// <summary>
      /// Collapses the selection onto the first input column at or after _selStart, without going
      /// past the text end; a caret already at or past the end stays where it is.
      /// </summary>
      private void MoveCaretToValidPos()
      {
         _selStart = GetValidPosFromPos(_selStart, GetTextEnd());
         _selEnd = _selStart;
      }

      private Int32 GetTextEnd() => GetTextEnd(_text);

      /// <summary>
      /// When blanks count as content every column is reachable; otherwise the end is the first
      /// input column at or after the last entered character. Example: 5 input columns with "12"
      /// give an end of 2.
      /// </summary>
      private Int32 GetTextEnd([Core.Sys.NotNull] String text)
      {
         
         // note:  2:nd clause supports the editing of the control at delimited char groups (not literal chars - note diff in char literal and SKIP chars in algorithm)
         var rv =
            _treatSpacesAsSpecial // indication of editable control
               ? _format.Length
               : GetValidPosFromPos(text.TrimEnd(FILLER_CHAR).Length, _format.Length);
         
         return rv;
      }

      /// <summary>
      /// Returns pos unchanged when it is already an input column or at or past end; literals are
      /// skipped but end is never exceeded.
      /// </summary>
      private Int32 GetValidPosFromPos(Int32 pos, Int32 end)
      {
         while (pos < end && !IsInputCharacterPos(pos))
            ++pos;
         return pos;
      }

      /// <summary>
      /// Range-check hooks for derived classes; here they accept everything, and they are only
      /// consulted while _checkRanges is set.
      /// </summary>
      protected virtual Boolean IsValidRange(String text)
      {
         return true;
      }

      protected virtual Boolean IsValidRange(String text, Int32 pos)
      {
         return true;
      }

      /// <summary>
      /// Because SetupMask always stores the first and last boundaries, the group path is the one
      /// normally taken, handing the would-be group text to the virtual check.
      /// </summary>
      private Boolean IsValidRange(Char c, Int32 pos)
      {
         // if we couldn't find a boundary just test
         if (_groupBoundaries.Length <= 1)
            return IsValidRange(_text);

         // Group text is built from _text, not from the builder being edited.
         GetGroupText(c, pos, out var text);
         
         return IsValidRange(text, pos);
      }

      /// <summary>
      /// Checks c against the column at pos and may move pos right past literals or range failures;
      /// on success c may be changed to upper case or to FILLER_CHAR. On failure pos is restored to
      /// where it started.
      /// </summary>
      private Boolean IsValidCharForPos(ref Char c, ref Int32 pos, Boolean recurse, Boolean checkRange)
      {
         if (pos < 0 || pos >= _format.Length)
            return false;

         Boolean b;

         // Input columns test c against the regex for their mask character; literal columns accept
         // only their own character.
         if (IsInputCharacterPos(pos))
         {
            Int32 index;
            switch (GetMaskCharIndexFromPos(pos))
            {
               case MaskCharIndex.Dynamic:
                  index = GetDynamicIndexFromPos(pos);
                  // Dynamic masks match without regard to case; when the dynamic mask character is
                  // upper case, the stored character is upper-cased.
                  b = Regex.IsMatch(c.ToString(), _dynamicRegex[index], RegexOptions.IgnoreCase);
                  if (b && Char.IsUpper(_dynamicMaskChars[index]))
                     c = Char.ToUpper(c);
                  break;

               default:
                  index = (Int32) GetMaskCharIndexFromPos(pos);
                  // Built-in masks match with case sensitivity; an upper-case mask character
                  // upper-cases the accepted character.
                  b = Regex.IsMatch(c.ToString(), _maskSetRegex[index]);
                  if (b && Char.IsUpper(MaskConstants.NormalMaskCharacters[index]))
                     c = Char.ToUpper(c);
                  break;
            }

            // When blanks are content, a space or filler is always accepted and stored as
            // FILLER_CHAR, so pasting "1 3" leaves the middle column empty.
            if (!b && _treatSpacesAsSpecial) // leave blanks as special == true when there is nothing user can enter (such as a number separator in a string)
            {
               if (c == ' ' || c == FILLER_CHAR)
               {
                  c = FILLER_CHAR;
                  return true;
               }
            }

            // A character that passes the mask but fails the derived range check is tried in the
            // next column, recursively, until one accepts it or the format ends.
            if (_checkRanges && b)
            {
               if (checkRange && !IsValidRange(c, pos))
               {
                  pos = pos + 1;
                  b = IsValidCharForPos(ref c, ref pos, true, checkRange);
                  if (!b)
                     pos = pos - 1;
               }
            }
         }
         else // literal filter character - just search if this character is next one
         {
            // Only with recurse does a non-matching character move on past the literal; typing '5'
            // on a literal column lands in the next column, provided that column accepts it, while
            // a character rejected by an input column is not carried further.
            b = c == _format[pos];
            if (!b && recurse)
            {
               pos = pos + 1;
               b = IsValidCharForPos(ref c, ref pos, true, checkRange);
               if (!b)
                  pos = pos - 1;
            }
         }
         return b;
      }
      /// <summary>
      /// Mask character positions in NormalMaskCharacters are cast straight to MaskCharIndex, so
      /// the enum order is taken to match that string; anything not found there is dynamic.
      /// </summary>
      private MaskCharIndex GetMaskCharIndexFromPos(Int32 pos)
      {
         if (pos >= _maskCharPosMap.Count || _maskCharPosMap[pos] == -1)
            return MaskCharIndex.Literal;
         
         Char mask = _mask[_maskCharPosMap[pos]];
         var normalChars = MaskConstants.NormalMaskCharacters;

         if (normalChars.IndexOf(mask) < 0)
            return MaskCharIndex.Dynamic;

         return (MaskCharIndex) normalChars.IndexOf(mask);
      }

      /// <summary>
      /// Maps a column to the position of its mask character in _dynamicMaskChars, which indexes
      /// _dynamicRegex and _dynamicIndex.
      /// </summary>
      private Int32 GetDynamicIndexFromPos(Int32 pos)
      {
         if (pos >= _maskCharPosMap.Count || _maskCharPosMap[pos] == -1)
            return (Int32) MaskCharIndex.Literal; 
         Char mask = _mask[_maskCharPosMap[pos]];
         return _dynamicMaskChars.IndexOf(mask);
      }

      /// <summary>
      /// Forces Windows to recalculate and repaint the non-client frame, so WM_NCCALCSIZE and
      /// WM_NCPAINT run again; before the handle exists there is nothing to update.
      /// </summary>
      protected void InvalidateNC()
      {
         if (IsHandleCreated)
         {
            // SWP_FRAMECHANGED with the no-move, no-size, no-z-order and no-activate flags changes
            // nothing but the frame.
            User32.SetWindowPos(Handle, IntPtr.Zero, 0, 0, 0, 0, SetWindowPosFlags.SWP_FRAMECHANGED | SetWindowPosFlags.SWP_NOACTIVATE
               | SetWindowPosFlags.SWP_NOMOVE
               | SetWindowPosFlags.SWP_NOSIZE | SetWindowPosFlags.SWP_NOZORDER);
         }
      }

      /// <summary>
      /// Selects from column 0 to the text end, which is all columns when blanks are content and
      /// otherwise the entered text.
      /// </summary>
      public void SelectAll()
      {
         _selStart = 0;
         _selEnd = GetTextEnd();
         _scrollToCaret = true;
         Invalidate();
      }

      /// <summary>
      /// Without literals this is the same as SelectAll; with them it selects from 0 to just past
      /// the rightmost entered character, so trailing empty columns stay unselected.
      /// </summary>
      public void SelectAllUserEnteredText()
      {
         if (!this.TreatSpacesAsSpecial)
         {
            SelectAll();
            return;
         }
         
         var uText = this.UnmaskedText;

         if (uText.Length > 0)
         {
            // select all text user did enter
            int mostRight = 0;
            var textLength = _text.Length;
            // Remembers the last input column holding a character; the selection ends at the next
            // input column after it.
            for (int i = 0; i < textLength; ++i)
               if (IsInputCharacterPos(i) && _text[i] != FILLER_CHAR)
                  mostRight = i;
         
            mostRight = mostRight + 1;
         
            _selStart = 0;
            _selEnd = GetValidPosFromPos(mostRight, _format.Length);
            _scrollToCaret = true;
            Invalidate();
         }
         else
         {
            // With nothing entered, the caret simply goes to the first input column.
            MoveCaretToValidPos();
            _scrollToCaret = true;
            Invalidate();
         }
      }

      public void ClearUndoBuffer()
      {
         _undoBuffer = String.Empty;
      }
      #endregion Painting

      #region Misc properties
      protected void SetCursorToArrow()
      {
         Cursor = Cursors.Arrow;
      }

      protected void SetCursorToIBeam()
      {
         Cursor = Cursors.IBeam;
      }
      #endregion Misc properties
      #region ColumnViewPort definition
      /// <summary>
      /// Converts per-column pixel widths into scroll state and x positions. For Left alignment
      /// _vpEdgeIndex is the first visible column; for Right it is the number of columns hidden
      /// past the right edge, counted back from TextEnd. Columns and TextEnd must be set before any
      /// position is asked for.
      /// </summary>
      protected class ColumnViewPort
      {
         /// <summary>
         /// Pixel distances used when the caret leaves the view: scrolling left leaves about this
         /// much room before the caret, and scrolling right shows this much past it.
         /// </summary>
         private const Int32 VIEW_SHIFT_LEFT = 22;
         private const Int32 VIEW_SHIFT_RIGHT = 30;
         
         private Int32 _width;
         private Int32 _borderAdjust;
         private HorizontalAlignment _textAlign;
         private Int32 _vpEdgeIndex;
         private Int32[] _columnSpacing;
         private Int32 _textEnd;
         
         protected internal ColumnViewPort(HorizontalAlignment textAlign)
         {
            _textAlign = textAlign;
         }
         public Int32 EdgeIndex
         {
            get => _vpEdgeIndex;
            set => _vpEdgeIndex = value;
         }

         public Int32 Width 
         {
            get => _width;
            set => _width = value;
         }

         public Int32 BorderAdjust
         {
            get => _borderAdjust;
            set => _borderAdjust = value;
         }

         public HorizontalAlignment TextAlign
         {
            get => _textAlign;
            set => _textAlign = value;
         }

         public Int32[] Columns
         {
            get => _columnSpacing;
            set => _columnSpacing = value;
         }

         public Int32 TextEnd
         {
            get => _textEnd;
            set => _textEnd = value;
         }

         /// <summary>
         /// Counts how many columns fit in Width starting at the edge. Example: Left alignment,
         /// widths all 8, Width 30, edge 0 and TextEnd 10 reach 32 after four columns, so three
         /// columns show.
         /// </summary>
         public Int32 NumColumnsShowing
         {
            get
            {
               Int32 returnVal = 0;
               switch (_textAlign)
               {
                  case HorizontalAlignment.Left:
                     var start = _vpEdgeIndex;
                     var startSpacing = GetColumnPos(start);
                     var i = start;
                     var j = startSpacing;
                     i = i + 1;
                     // Adds widths until the running total exceeds Width; the column that
                     // overflowed is then excluded by the step back below.
                     for (; i <= _textEnd; ++i)
                     {
                        j = j + _columnSpacing[i - 1];
                        if ((j - startSpacing) > _width)
                        {
                           break;
                        }
                     }

                     i = i - 1;
                     returnVal = (Math.Min(Math.Max(i - start, 0), _textEnd));
                     break;

                  // Right alignment counts backwards from TextEnd minus the edge until the total
                  // reaches Width.
                  case HorizontalAlignment.Right:
                     start = _textEnd - _vpEdgeIndex;
                     startSpacing = GetColumnPos(start);
                     i = start;
                     j = startSpacing;
                     i = i - 1;
                     for (; i >= 0; --i)
                     {
                        j = j - _columnSpacing[i];
                        if ((startSpacing - j) >= _width)
                        {
                           break;
                        }
                     }

                     i = i + 1;
                     returnVal = (Math.Min(Math.Max(start - i, 0), _textEnd));
                     break;
               }
               return returnVal;
            }
         }

         /// <summary>
         /// First column drawn: the edge for Left, and for Right the column that leaves
         /// NumColumnsShowing columns before the hidden tail.
         /// </summary>
         public Int32 StartingIndex
         {
            get
               {
                  Int32 returnVal;

                  switch (_textAlign)
                  {
                     case HorizontalAlignment.Left:
                        returnVal = _vpEdgeIndex;
                        break;
                        
                     case HorizontalAlignment.Right:
                        returnVal = _textEnd - _vpEdgeIndex - NumColumnsShowing;
                        break;
                     
                     default:
                        returnVal = 0;
                        break;
                  }
                  return returnVal;
               }
         }
      
      
         /// <summary>
         /// Returns the widths of just the visible columns, copying a slice only when not all
         /// columns are visible.
         /// </summary>
         public Int32[] GetViewSpacing()
         {
            Int32[] spacing = _columnSpacing;
            Int32 numColumns = NumColumnsShowing;
            
            if( _columnSpacing != null && numColumns != _columnSpacing.Length)
            {
               spacing = new Int32[numColumns];
               Array.Copy(_columnSpacing, StartingIndex, spacing, 0, numColumns);
            }

            return spacing;
         }


         /// <summary>
         /// Sums the widths of the columns before index, giving its left x from column 0; index may
         /// equal the column count to get the total width, and anything else out of range throws.
         /// </summary>
         private Int32 GetColumnPos(Int32 index)
         {
            Int32 x = 0;
            if (_columnSpacing != null && index >= 0 && index <= _columnSpacing.Length)
            {
               for (var j = 0; j < index; ++j)
                  x = x + _columnSpacing[j];
            }
            else
            {
               throw new Exception("Bad column position in ColumnViewPort");
            }
            return x;
         }


         /// <summary>
         /// Moves the edge so the caret column is visible; nothing changes while its x is already
         /// between the left inset and Width.
         /// </summary>
         public void Scroll(Int32 caretIndex)
         {
            _vpEdgeIndex = Math.Min((Int16)_vpEdgeIndex, (Int16)_textEnd);
            var x = GetXPos(caretIndex);

            // no need to scroll if we are already showing the value
            if (x >= _borderAdjust && x <= _width)
               return;

            // xPos is the caret's distance from column 0, independent of the current scroll.
            var xPos = GetColumnPos(caretIndex);
            
            // need to scroll to the left
            if (x < _borderAdjust)
            {
               // Scrolling left aims for the caret to sit VIEW_SHIFT_LEFT pixels (at most Width)
               // from the left edge.
               var shiftLeft = Math.Min((Int16)_width, (Int16)VIEW_SHIFT_LEFT);
               var startAt = Math.Max(xPos - shiftLeft, 0);
               var i = 0;
                  
               switch(_textAlign)
                  {
                  case HorizontalAlignment.Left:
                     // Finds the fewest leading columns whose total reaches startAt. Example:
                     // widths 8 and caret at column 10 give xPos 80 and startAt 58; the total
                     // reaches 64 after 8 columns, so the caret then draws at 80-64+1=17 with an
                     // inset of 1.
                     for (Int32 j = 0; i < _textEnd && startAt > j; ++i)
                        j = j + _columnSpacing[i];
                     break;
                     
                  case HorizontalAlignment.Right:
                     // For Right alignment the edge grows while the visible right edge, measured
                     // from TextEnd, still leaves the target start hidden.
                     Int32 textEndX = GetColumnPos(_textEnd);
                     while (i < _textEnd && startAt <= textEndX - _width)
                     {
                        ++i;
                        textEndX = textEndX - _columnSpacing[_textEnd - i];
                     }
                     break;
               }

               _vpEdgeIndex = i;
               return;
            }
            // need to scroll to the right
            else
            {
               // Scrolling right aims to show VIEW_SHIFT_RIGHT pixels beyond the caret, but never
               // past the end of the text.
               var shiftRight = Math.Min(_width, VIEW_SHIFT_RIGHT);

               // Example: widths 8, Width 100, caret at column 20 and TextEnd 25 give min(190,
               // 200)-100=90 as the left edge target; below, the total first reaches it at 96
               // after 12 columns, so the caret draws at 160-96+1=65.
               var endAt = Math.Min(xPos + shiftRight, GetColumnPos(_textEnd)) - _width;
               Int32 i = 0;
               
               switch(_textAlign)
               {
                  case HorizontalAlignment.Left:
                     for (Int32 j = 0; i < _textEnd && endAt > j; ++i)
                        j = j + _columnSpacing[i];
                     break;

                  case HorizontalAlignment.Right:
                     Int32 textEndX = GetColumnPos(_textEnd);
                     while (i < _textEnd && endAt < textEndX - _width)
                     {
                        ++i;
                        textEndX = textEndX - _columnSpacing[_textEnd - i];
                     }
                     break;
               }
               _vpEdgeIndex = i;
            }
         }

         /// <summary>
         /// Converts a column index to a client x: relative to the first visible column plus the
         /// inset for Left, or measured back from Width against the visible end for Right.
         /// </summary>
         public Int32 GetXPos(Int32 index)
         {
            Int32 xPos;
            switch (_textAlign)
            {
               case HorizontalAlignment.Left:
                  // Example: widths 8, edge 2, index 5 and inset 1 give 40-16+1=25.
                  xPos = GetColumnPos(index) - GetColumnPos(_vpEdgeIndex) + _borderAdjust;
                  break;
               
               case HorizontalAlignment.Right:
                  // Right alignment anchors the last visible column at Width, so columns further
                  // left get smaller x values, and those hidden to the left come out negative.
                  xPos = _width - (GetColumnPos(_textEnd - _vpEdgeIndex) - GetColumnPos(index));
                  break;
               
               default:
                  xPos = 0;
                  break;
            }
            return xPos;
         }
      }
      #endregion ColumnViewPort definition
   }
   
}
