/*
 * Edits one level's name, code and elevation inside a LevelsDrawer, and passes delete,
 * add-above/below and show-all-variables requests to subscribers through events. Initialize must
 * run before any handler fires, because it stores the drawer and level, binds the control to the
 * level and builds the add menu. Typing a name derives the code from it. When focus leaves the
 * name or code box, ValidateName and ValidateCode compare the text with every other LevelEdit in
 * the drawer's list and revert it to the stored name or last accepted code when it is empty or
 * duplicated.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Dynamic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Text.RegularExpressions;
using System.Text;
using Core.UI;
using Sketch.Interface;
using Core.Data;
using System.Windows.Media.Effects;
using Sketch.Data.Res;
using Telerik.Windows.Controls;

namespace Sketch.UI.Controls
{
    /// <summary>
    /// Interaction logic for LevelEdit.xaml
    /// </summary>
    public partial class LevelEdit : UserControl
    {
        /// <summary>
        /// Raised with the level's ID when the delete button is clicked; with no subscribers the
        /// click does nothing.
        /// </summary>
        public delegate void DeleteLevelCallback(long levelID);
        public event DeleteLevelCallback DeleteLevelCB;

        public event LevelsDrawer.WkspLevelCallback DisplayAllVariablesDialog;
        public event LevelsDrawer.WkspAddLevelCallback AddLevelCB;

        /// <summary>
        /// Set by every name edit that gets past the length check, so leaving the name box
        /// validates only after the name was typed in.
        /// </summary>
        private bool _levelNameChanged = false;

        /// <summary>
        /// Last code that passed ValidateCode, seeded from Level.Code in Initialize; failed
        /// validation restores the code box to this value.
        /// </summary>
        private string _oldCode;

        private LevelsDrawer _drawer;
        /// <summary>
        /// Guards LevelNameChanged_EventHandler while it rewrites _tbName.Text, since that
        /// assignment raises TextChanged again.
        /// </summary>
        private bool _lockNameChange;
        /// <summary>
        /// Name text after the last accepted edit, used to undo an edit that pushes the name past
        /// 80 characters.
        /// </summary>
        private string _previousLevelName;

        public LevelEdit()
        {
            this.InitializeComponent();

            LanguageReplacer.Replace(this);
        }

        /// <summary>
        /// Sets _drawer, Level and _oldCode, which the handlers and validators rely on.
        /// </summary>
        public void Initialize(LevelsDrawer drawer, LevelPropData level)
        {
            _drawer = drawer;
            Level = level;

            _oldCode = Level.Code;

			LoadAddMenu();

			// Binding sources in the XAML resolve against the level data.
			this.DataContext = Level;

            // Set maximum word length in name edit control to 1000
            _tbName.MaxLength = 1000;

            // The elevation control takes its device connection from the shared holder, with
            // speech input turned off.
            _spElev.DistoConnection = Sys.DistoConnectionHolder.DistoConnection;
            _spElev.SpeechEnabled = false;
            _spElev.SpeechInterface = null;

        }

        public void HookEvents(bool hook)
        {
            if (hook)
            {
				_allVarsBtn.Click += _allVarsBtn_Click;
                _deleteBtn.Click += _deleteBtn_Click;
            }
            else
            {
				_allVarsBtn.Click -= _allVarsBtn_Click;
                _deleteBtn.Click -= _deleteBtn_Click;
                _tbCode.GotFocus -= EditField_GotFocus;
                _tbName.GotFocus -= EditField_GotFocus;
                _spElev.GotFocus -= EditField_GotFocus;
                _spElev.LostFocus -= _elevSp_LostFocus;
                _tbCode.LostFocus -= _tbCode_LostFocus;
                _tbName.LostFocus -= _tbName_LostFocus;
            }
        }

		/// <summary>
		/// Each item's Tag holds the MESSAGE_ID that AddLevel_Click forwards, so the two items
		/// share one handler.
		/// </summary>
		private void LoadAddMenu()
		{
			RadContextMenu addMenu = new RadContextMenu();
			addMenu.Name = "_addMenu";
			RadMenuItem itemAbove = new RadMenuItem();
			itemAbove.Name = "_addAbove";
			itemAbove.Click += AddLevel_Click;
			itemAbove.Header = RC.GetStrNoAmpersand("MENU_ADD_LEV_ABOVE");
            itemAbove.Tag = MESSAGE_ID.SKE_ADD_LEV_ABOVE;
			RadMenuItem itemBelow = new RadMenuItem();
			itemBelow.Name = "_addBelow";
			itemBelow.Click += AddLevel_Click;
			itemBelow.Header = RC.GetStrNoAmpersand("MENU_ADD_LEV_BELOW");
            itemBelow.Tag = MESSAGE_ID.SKE_ADD_LEV_BELOW;
			addMenu.Items.Add(itemAbove);
			addMenu.Items.Add(itemBelow);

			_addBtn.DropDownContent = addMenu;
		}

		/// <summary>
		/// Assigned only in Initialize; ValidateName reverts to its Name and Code.
		/// </summary>
		public LevelPropData Level { get; private set; }  

        #region Button Click Handlers

        private void _deleteBtn_Click(object sender, RoutedEventArgs e)
        {
            if (DeleteLevelCB != null)
                DeleteLevelCB(Level.ID);
        }

        private void _allVarsBtn_Click(object sender, RoutedEventArgs e)
        {
            if (DisplayAllVariablesDialog != null)
                DisplayAllVariablesDialog();
        }

		/// <summary>
		/// Closes the drop-down first, then raises AddLevelCB with the item's MESSAGE_ID; items
		/// without a Tag are ignored.
		/// </summary>
		private void AddLevel_Click(object sender, Telerik.Windows.RadRoutedEventArgs e)
		{
            RadMenuItem item = sender as RadMenuItem;
			_addBtn.IsOpen = false;
			if (item != null && item.Tag != null)
			{
                if (AddLevelCB != null)
                    AddLevelCB((MESSAGE_ID)item.Tag);
			}
        }

        #endregion Button Click Handlers


        #region Event Handlers

        private void LevelNameChanged_EventHandler(object sender, TextChangedEventArgs e)
        {
            if (_lockNameChange) return;

            // Check whether the name is less than 80 characters.
            // If name is significantly longer, then reset the name.
            // Sometimes deleting a few characters will cause the name to be slightly too long.
            // In this case, allow deletion.
            if (_tbName.Text.Length > 80)
            {
                // Undoes the edit and moves the caret back by the added length, e.g. previous
                // length 80, pasting 5 characters with the caret at 50 gives length 85 and caret
                // 50 - (85 - 80) = 45, clamped to the restored length.
                if (_previousLevelName != null)
                {
                    _lockNameChange = true;
                    int selectionIndex = _tbName.SelectionStart - (_tbName.Text.Length - _previousLevelName.Length);
                    _tbName.Text = _previousLevelName;
                    if (_tbName.Text != null)
                    {
                        _tbName.SelectionStart = selectionIndex < _tbName.Text.Length ? selectionIndex : _tbName.Text.Length;
                    }
                    _lockNameChange = false;
                    return;
                }
                else
                {
                    // With no earlier name the text is cut to its first 80 characters, and the
                    // code is then derived from that cut text.
                    _lockNameChange = true;
                    _tbName.Text = _tbName.Text.Substring(0, 80);
                    _lockNameChange = false;
                }
            }

            // Regular expression to only include digits, letters and underscores.
            Regex cases = new Regex(@"[0-9a-zA-Z_]");
            Regex spaces = new Regex(@" ");

            // Convert to list of characters
            List<char> characters = new List<char>(_tbName.Text.ToCharArray());

            // Builds the code from the name: ASCII letters, digits and underscores are kept,
            // spaces become underscores and all other characters are dropped, so "Level 2-A" gives
            // "Level_2A".
            StringBuilder codeBuilder = new StringBuilder();
            for (int i = 0; i < characters.Count; i++)
            {
                // append letters and numbers
                if (cases.IsMatch(characters[i].ToString(CultureInfo.InvariantCulture)))
                {
                    codeBuilder.Append(characters[i]);
                }

                // append underscore
                if (spaces.IsMatch(characters[i].ToString(CultureInfo.InvariantCulture)))
                {
                    codeBuilder.Append('_');
                }
            }
            _tbCode.Text = codeBuilder.ToString();

            _levelNameChanged = true;
            _previousLevelName = _tbName.Text;
        }

        /// <summary>
        /// While a name, code or elevation field has focus, the drawer's SkipDragDrop is set; each
        /// LostFocus handler clears it.
        /// </summary>
        private void EditField_GotFocus(object sender, RoutedEventArgs e)
        {
            _drawer.SkipDragDrop = true;
            _drawer.SortListEnabled = true;
        }

		private void _elevSp_LostFocus(object sender, RoutedEventArgs e)
        {
            _drawer.SkipDragDrop = false;
        }

        private void _tbName_LostFocus(object sender, RoutedEventArgs e)
        {
            _drawer.SkipDragDrop = false;

            if (true == _levelNameChanged)
            {
                ValidateName();
            }
        }

        /// <summary>
        /// Returns true only when the name is non-blank, differs from every other row's name
        /// (case-sensitive) and ValidateCode accepts the code. On failure the name and code boxes
        /// go back to Level's values, and a warning is shown only when the text differs from the
        /// stored name.
        /// </summary>
        public bool ValidateName()
        {
            if (string.IsNullOrWhiteSpace(_tbName.Text))
            {
                if (_tbName.Text != Level.Name)
                {
                    MessageBoxNew.Warning(this, RC.GetStr("LEVEL_PROPERTIES_ENTER_NAME"));
                }
                _tbName.Text = Level.Name;
                _tbCode.Text = Level.Code;
                return false;
            }

			foreach (object item in _drawer.List.Items)
			{
				// Every item in the drawer's list is cast to LevelEdit, so a list holding anything
				// else throws here.
				LevelEdit level = (LevelEdit)item;
				if (level != this && level._tbName.Text.Equals(_tbName.Text))
				{
					if (_tbName.Text != Level.Name)
					{
						MessageBoxNew.Warning(this, RC.GetStr("LEVEL_NAME_MUST_BE_UNIQUE", _tbName.Text));
					}
					_tbName.Text = Level.Name;
                    _tbCode.Text = Level.Code;
					return false;
				}
			}

			// A failed code check also reverts the name, so a name is not left paired with a code
			// that was refused.
			if (!ValidateCode())
			{
				_tbName.Text = Level.Name;
				_tbCode.Text = Level.Code;
				return false;
			}
			return true;
        }

		private void _tbCode_LostFocus(object sender, RoutedEventArgs e)
		{
            _drawer.SkipDragDrop = false;
			ValidateCode();
		}

		/// <summary>
		/// Accepts a non-blank code that no other row uses (case-sensitive) and records it in
		/// _oldCode; otherwise restores _oldCode, warning only if the text differed from it.
		/// </summary>
		public bool ValidateCode()
		{
            if (string.IsNullOrWhiteSpace(_tbCode.Text))
			{
				if (_tbCode.Text != _oldCode)
				{
					MessageBoxNew.Warning(this, RC.GetStr("LEVEL_PROPERTIES_ENTER_CODE"));
				}
				_tbCode.Text = _oldCode;
				return false;
			}

            foreach (object item in _drawer.List.Items)
			{
				LevelEdit level = (LevelEdit)item;
				if (level != this && level._tbCode.Text.Equals(_tbCode.Text))
				{
					if (_tbCode.Text != _oldCode)
					{
						MessageBoxNew.Warning(this, RC.GetStr("LEVEL_PROPERTIES_LEVEL_UNIQUE"));
					}
					_tbCode.Text = _oldCode;
					return false;
				}
			}

			_oldCode = _tbCode.Text;
			return true;
		}

        #endregion Event Handlers

        /// <summary>
        /// Gives the row's name and elevation text separated by a tab.
        /// </summary>
        public override string ToString()
        {
            return _tbName.Text + '\t' + _spElev.TextValue;
        }

	}
}
