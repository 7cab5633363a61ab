/*
 * Wraps an inner TextBox in a masked-input control where every edit passes through a presenter
 * before it reaches the text. Typing, space, paste, delete, backspace and cut are sent to the
 * presenter for validation. Subscribers to XactMaskedTextBoxInput can then veto each result. The
 * outer control exposes dependency properties bound onto the inner box. Its Text property is kept
 * in step with the inner text in masked or unmasked form, depending on IncludeLiterals. Text
 * changes also drive prefix autocomplete from AutoCompleteOptions, and mask changes rebuild the
 * text under the new mask.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Core.Data;
using Core.MP.Model.UI;
using Core.MP.Presenter;
using Core.Sys;

namespace Core.UI
{
	/// <summary>
	/// Each handler gets one shared instance with Success preset to true; leaving it false when the
	/// last handler returns discards NewData.
	/// </summary>
	public class XactMaskedTextBoxInputEventArgs : EventArgs
	{
		public TextBoxData NewData;
		public bool Success;
	}

	public class XactMaskedTextBox : ControlBase
	{
		/// <summary>
		/// Every edit goes through SetValidText or HandleDelete, so the presenter decides the
		/// resulting text and caret, and input-event subscribers can still reject it.
		/// </summary>
		private class InternalMaskedTextBox : TextBox
		{
			/// <summary>
			/// The caret position recorded at the last selection change; OnSelectionChanged
			/// compares against it to tell which way the caret moved.
			/// </summary>
			private int _previousSelection;

			/// <summary>
			/// Drag-and-drop is turned off, pastes are rerouted through OnPaste, and drag-copies
			/// are cancelled, so text can enter only through the validated paths.
			/// </summary>
			public InternalMaskedTextBox()
			{
				SelectionChanged += OnSelectionChanged;
				AllowDrop = false;
				DataObject.AddPastingHandler(this, OnPaste);
				DataObject.AddCopyingHandler(this, OnCopy);
				IsReadOnlyCaretVisible = true;
			}

			public event EventHandler<XactMaskedTextBoxInputEventArgs> XactMaskedTextBoxInputEvent;

			public event Action<bool, TextBoxData> PreDeleteHandler;

			/// <summary>
			/// Must be assigned before the box is used, because UnMaskedText, the focus and
			/// selection handlers and every edit path dereference it.
			/// </summary>
			[NotNull]
			public XactMaskedTextBoxPresenter Presenter { get; set; }

			public string UnMaskedText => Presenter.ExtractUnMaskedTextFromMaskedText(Text ?? string.Empty);

			public bool BlockAutoComplete { get; set; }

			public bool UseAutoCompleteSelection { get; set; }

			/// <summary>
			/// The unmasked content is captured before the mask changes and then re-entered under
			/// the new mask, so the data survives a mask switch while the literals are replaced.
			/// </summary>
			public void ResetMaskAndText([NotNull] MaskType maskType, [CanBeNull] string customMask)
			{
				string unMaskedText = UnMaskedText;
				Presenter.SetMaskType(maskType, customMask ?? string.Empty);

				Text = Presenter.BlankMask;

				// Don't select any text in this initial setup..
				SelectionStart = Presenter.GetValidPosFromPos(0, Text.Length);
				SelectionLength = 0;

				SetTextFromUnMaskedText(unMaskedText);
			}

			/// <summary>
			/// SelectAll makes the current selection cover the whole text, so SetValidText hands
			/// the presenter the full text as the region to replace.
			/// </summary>
			public void SetTextFromUnMaskedText([CanBeNull] string unMaskedText)
			{
				var data = new TextBoxData();
				Presenter.BuildMaskedTextFromValue(unMaskedText ?? string.Empty, data);
				SelectAll();
				SetValidText(data.Text);
			}

			/// <summary>
			/// The current selection is passed as the region that changedText replaces. An empty
			/// changedText leaves the caret at 0 with nothing selected. When
			/// UseAutoCompleteSelection is set, the selection runs from the new caret to the end.
			/// For example, with text length 10 and newData.Start 3, 7 characters are selected. The
			/// flag is then cleared, so it affects only one accepted edit.
			/// </summary>
			public void SetValidText([CanBeNull] string changedText)
			{
				TextBoxData newData;
				if (Presenter.ValidateText(changedText ?? string.Empty, new TextBoxData { Length = SelectionLength, Start = SelectionStart, Text = Text ?? string.Empty }, out newData))
				{
					bool isTextValid = HandleXactMaskedTextBoxInputEvent(newData);

					if (isTextValid && newData != null)
					{
						Text = newData.Text;
						SelectionStart = string.IsNullOrEmpty(changedText) ? 0 : newData.Start;
						SelectionLength = string.IsNullOrEmpty(changedText) ? 0 : UseAutoCompleteSelection ? (Text.Length - SelectionStart) : newData.Length;
						UseAutoCompleteSelection = false;
					}
				}

			}

			public void UnTieEvents()
			{
				SelectionChanged -= OnSelectionChanged;
			}

			/// <summary>
			/// This runs only when the presenter treats space as special and nothing is selected.
			/// It moves the caret left over trailing blanks so typing continues right after the
			/// last entered character.
			/// </summary>
			protected override void OnGotFocus(RoutedEventArgs e)
			{
				base.OnGotFocus(e);

				if (Presenter.TreatSpaceAsSpecial && SelectionLength == 0)
				{
					if (UnMaskedText.Length == 0) // all space blank
					{
						// A blank box puts the caret at 0, and _previousSelection is set to a
						// different value so OnSelectionChanged does not treat the caret as
						// unmoved.
						_previousSelection = 1;
						SelectionStart = 0;
					}
					else if (IsSelectionIsInUnEnterdText())
					{
						// The scan walks left from just before the caret and stops one past the
						// last non-space input character. For example, with "12   " and caret 4,
						// it checks 3, then 2, then finds '2' at 1 and sets the caret to 2.
						// Position 0 is never tested, so finding nothing leaves index 0.
						int index = SelectionStart - 1;
						for (; index > 0; --index)
						{
							if (!char.IsWhiteSpace(Text[index]) && Presenter.IsInputCharacterPos(index))
							{
								++index;
								break;
							}
						}

						_previousSelection = index == 0 ? 1 : 0;
						SelectionStart = index;
					}
				}
			}

			/// <summary>
			/// A triple click selects everything. The first click into an unfocused box places the
			/// caret at the nearest character boundary, takes focus and marks the event handled.
			/// </summary>
			protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
			{
				if (e.ClickCount == 3)
				{
					SelectAll();
					return;
				}
				else if (!IsKeyboardFocusWithin)
				{
					Point dropPoint = e.GetPosition(this);

					SelectionStart = GetRoundedCharacterIndexFromPoint(dropPoint);

					Focus();

					e.Handled = true;
				}

				base.OnPreviewMouseDown(e);
			}

			/// <summary>
			/// This rounds to the nearer edge of the character under the point. For a character
			/// starting at X 20 with width 8, a click at 25 gives 25+4=29, which is more than 28,
			/// so the next index is used. A click at 23 gives 27 and keeps the index.
			/// </summary>
			private int GetRoundedCharacterIndexFromPoint(Point dropPoint)
			{
				int roundedCharacterIndex = GetCharacterIndexFromPoint(dropPoint, true);
				var previousRect = GetRectFromCharacterIndex(roundedCharacterIndex, false);
				var dropRect = GetRectFromCharacterIndex(roundedCharacterIndex, true);

				double dropCharacterWidth = dropRect.X - previousRect.X;

				double leftToMiddleClick = dropPoint.X + (dropCharacterWidth / 2);

				if (leftToMiddleClick > previousRect.X + dropCharacterWidth)
				{
					++roundedCharacterIndex;
				}
				return roundedCharacterIndex;
			}

			/// <summary>
			/// True when the caret is past position 0 and every position from the caret to the end
			/// is whitespace or a non-input position.
			/// </summary>
			private bool IsSelectionIsInUnEnterdText()
			{
				return SelectionStart > 0 && Text != null && SelectionStart <= Text.Length && IsInvalidPosition(SelectionStart);
			}

			private bool IsInvalidPosition(int i)
			{
				for (; i < Text.Length; ++i)
				{
					if (!char.IsWhiteSpace(Text[i]) && Presenter.IsInputCharacterPos(i))
					{
						return false;
					}
				}

				return true;
			}

			/// <summary>
			/// Delete, Backspace, Space and Ctrl/Command-X are marked handled so the base TextBox
			/// does not edit the text itself. Cut copies the selection to the clipboard before
			/// deleting it the same way Delete does. The base handler still runs for every key.
			/// </summary>
			protected override void OnPreviewKeyDown(KeyEventArgs e)
			{
				if (e != null && !IsReadOnly)
				{
					// Use "Command" key on Mac
					ModifierKeys cmdCtrlKey = PlatformHelpers.GetCmdCtrlKey();

					switch (e.Key)
					{
						case Key.Delete:
							HandleDelete(true);
							e.Handled = true;

							break;
						case Key.Back:
							HandleDelete(false);
							e.Handled = true;

							break;

						case Key.Space:
							if (Presenter != null)
							{
								SetValidText(" ");
								e.Handled = true;
							}
							break;

						// Use Ctrl-x/ Command-x to cut text
						case Key.X when Keyboard.Modifiers == cmdCtrlKey:
							Clipboard.SetText(SelectedText);
							HandleDelete(true);
							e.Handled = true;
							break;
					}
				}

				base.OnPreviewKeyDown(e);
			}

			/// <summary>
			/// When there is no selection and the caret moved, the caret snaps to the nearest
			/// position the presenter reports as an input position. From 0 it searches right, from
			/// the end it searches left, and otherwise it follows the direction of movement. If
			/// input positions are 1 and 2 and Home puts the caret at 0, it moves to 1. If no input
			/// position lies that way, the caret stays.
			/// </summary>
			private void OnSelectionChanged(object sender, RoutedEventArgs e)
			{
				if (SelectionLength == 0 && _previousSelection != SelectionStart)
				{
					int skipDelta = (SelectionStart == 0) ? +1 : ((SelectionStart == Text.Length) ? -1 : (_previousSelection < SelectionStart ? +1 : -1));

					int i = SelectionStart;
					while (i >= 0 && i < Text.Length)
					{
						if (Presenter.IsInputCharacterPos(i))
						{
							if (SelectionStart == i)
							{
								break;
							}

							SelectionStart = i;
							break;
						}

						i += skipDelta;
					}
				}

				// The position is recorded on every change, including snapped ones, so the next
				// comparison uses where the caret actually is.
				_previousSelection = SelectionStart;
			}

			protected override void OnPreviewTextInput(TextCompositionEventArgs e)
			{
				if (e != null && !IsReadOnly)
				{
					// Carriage returns and line feeds are stripped unless AcceptsReturn is set, so
					// a single-line box never receives newlines from text input.
					string keyInput = AcceptsReturn ? e.Text : Regex.Replace(e.Text, @"[\r\n]", string.Empty);
					if (Presenter != null && !string.IsNullOrEmpty(keyInput))
					{
						SetValidText(keyInput);
						// Handling the event stops the base TextBox from inserting the raw input
						// as well as the validated result.
						e.Handled = true;
					}
				}

				base.OnPreviewTextInput(e);
			}

			/// <summary>
			/// PreDeleteHandler sees the selection and text before the presenter computes the
			/// deletion. BlockAutoComplete is set only when the text would actually change, so the
			/// following TextChanged does not autocomplete back what was just removed.
			/// UseAutoCompleteSelection is cleared even when a subscriber vetoes the result.
			/// </summary>
			private void HandleDelete(bool isDelete)
			{
				var data = new TextBoxData
				{
					Length = SelectionLength,
					Start = SelectionStart,
					Text = Text ?? string.Empty
				};

				RunPreDeleteHandler(isDelete, data);

				TextBoxData newData;
				if (Presenter.HandleBackSpaceOrDelete(isDelete, data, out newData))
				{
					BlockAutoComplete = string.Compare(Text, newData.Text) != 0;
					var isTextValid = HandleXactMaskedTextBoxInputEvent(newData);
					if (isTextValid)
					{
						Text = newData.Text;
						SelectionStart = newData.Start;
						SelectionLength = newData.Length;
					}
					UseAutoCompleteSelection = false;
				}
			}

			private void RunPreDeleteHandler(bool isDelete, TextBoxData currentData)
			{
				SysAction.RunAction(PreDeleteHandler, isDelete, currentData);
			}

			private void HandlePaste([CanBeNull] string text)
			{
				// Pasted text must not trigger autocomplete on the TextChanged it causes.
				BlockAutoComplete = true;
				SetValidText(text);
			}

			/// <summary>
			/// With no subscribers, every result is accepted. Otherwise the Success value left on
			/// the shared args after all handlers run decides.
			/// </summary>
			private bool HandleXactMaskedTextBoxInputEvent(TextBoxData newData)
			{
				var this_textBoxInputHandler = XactMaskedTextBoxInputEvent;
				if (this_textBoxInputHandler != null)
				{
					var textInputEvent = new XactMaskedTextBoxInputEventArgs
					{
						NewData = newData,
						Success = true
					};
					this_textBoxInputHandler(this, textInputEvent);
					return textInputEvent.Success;
				}
				return true;
			}

			/// <summary>
			/// Only drag copies are cancelled; keyboard and menu copies proceed.
			/// </summary>
			private static void OnCopy(object sender, DataObjectCopyingEventArgs e)
			{
				if (e.IsDragDrop)
				{
					e.CancelCommand();
				}
			}

			/// <summary>
			/// The default paste is always cancelled. Text data, with format conversion allowed, is
			/// re-entered through HandlePaste so it is validated like typed input.
			/// </summary>
			private void OnPaste(object sender, DataObjectPastingEventArgs e)
			{
				bool isText = e.SourceDataObject.GetDataPresent(DataFormats.Text, true);
				if (isText)
				{
					var text = e.SourceDataObject.GetData(DataFormats.Text) as string;
					HandlePaste(text);
				}
				e.CancelCommand();
			}
		}

		public static readonly DependencyProperty AcceptsReturnProperty = DependencyProperty.Register("AcceptsReturn", typeof(bool), typeof(XactMaskedTextBox), new PropertyMetadata(false));

		public static readonly DependencyProperty AutoCompleteOptionsProperty = DependencyProperty.Register("AutoCompleteOptions", typeof(IEnumerable<string>), typeof(XactMaskedTextBox), new PropertyMetadata(new System.Collections.ObjectModel.ObservableCollection<string>()));

		public static readonly DependencyProperty CustomMaskProperty = DependencyProperty.Register("CustomMask", typeof(string), typeof(XactMaskedTextBox), new PropertyMetadata(string.Empty, OnCustomMaskChanged));

		public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(XactMaskedTextBox), new PropertyMetadata(false));

		public static readonly DependencyProperty IncludeLiteralsProperty = DependencyProperty.Register("IncludeLiterals", typeof(bool), typeof(XactMaskedTextBox), new PropertyMetadata(false));

		public static readonly DependencyProperty MaskTypeProperty = DependencyProperty.Register("MaskType", typeof(MaskType), typeof(XactMaskedTextBox), new PropertyMetadata(MaskType.None, OnMaskTypeChanged));

		public static readonly DependencyProperty MaxEnterableCharactersProperty = DependencyProperty.Register("MaxEnterableCharacters", typeof(int), typeof(XactMaskedTextBox), new PropertyMetadata(0));

		public static readonly DependencyProperty TextAlignmentProperty = DependencyProperty.Register("TextAlignment", typeof(TextAlignment), typeof(XactMaskedTextBox), new PropertyMetadata(TextAlignment.Left));

		public static readonly DependencyProperty TextBoxBackGroundProperty = DependencyProperty.Register("TextBoxBackground", typeof(Brush), typeof(XactMaskedTextBox), new PropertyMetadata(new SolidColorBrush(Colors.White)));

		public static readonly DependencyProperty TextBoxBorderThicknessProperty = DependencyProperty.Register("TextBoxBorderThickness", typeof(Thickness), typeof(XactMaskedTextBox), new PropertyMetadata(new Thickness(1)));

		public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(XactMaskedTextBox), new PropertyMetadata(string.Empty, OnTextChanged));

		/// <summary>
		/// The single inner box that all outer properties, events and selection members delegate
		/// to.
		/// </summary>
		private readonly InternalMaskedTextBox _textBox;

		public XactMaskedTextBox()
		{
			_textBox = new InternalMaskedTextBox
			{
				Presenter = new XactMaskedTextBoxPresenter(),
				VerticalContentAlignment = VerticalAlignment.Center
			};
			// The handler is attached before the blank mask is assigned, so the outer Text is
			// synchronised from the first text change.
			_textBox.TextChanged += OnTextChanged;
			_textBox.Text = _textBox.Presenter.BlankMask;

			Content = _textBox;

			_textBox.SetBinding(BackgroundProperty, new Binding("TextBoxBackground") { Source = this });
			_textBox.SetBinding(TextBox.TextAlignmentProperty, new Binding("TextAlignment") { Source = this });
			_textBox.SetBinding(BorderThicknessProperty, new Binding("TextBoxBorderThickness") { Source = this });
			_textBox.SetBinding(TextBoxBase.IsReadOnlyProperty, new Binding("IsReadOnly") { Source = this });

			_textBox.SetBinding(TextBoxBase.AcceptsReturnProperty, new Binding("AcceptsReturn") { Source = this });
		}

		#region Events

		public event RoutedEventHandler SelectionChanged
		{
			add
			{
				_textBox.SelectionChanged += value;
			}

			remove
			{
				_textBox.SelectionChanged -= value;
			}
		}

		/// <summary>
		/// Raised through the dispatcher after the outer Text has been updated, so handlers run
		/// asynchronously and see the synchronised value.
		/// </summary>
		public event TextChangedEventHandler TextChanged;

		public event EventHandler<XactMaskedTextBoxInputEventArgs> XactMaskedTextBoxInput
		{
			add
			{
				_textBox.XactMaskedTextBoxInputEvent += value;
			}

			remove
			{
				_textBox.XactMaskedTextBoxInputEvent -= value;
			}
		}

		public event Action<bool, TextBoxData> PreDeleteHandler
		{
			add
			{
				_textBox.PreDeleteHandler += value;
			}

			remove
			{
				_textBox.PreDeleteHandler -= value;
			}
		}

		public void Focus()
		{
			_textBox.Focus();
		}

		#endregion //Events

		/// <summary>
		/// Unhooks the inner box's selection handler before the base cleanup runs.
		/// </summary>
		public override void CleanUpControl()
		{
			_textBox.UnTieEvents();
			base.CleanUpControl();
		}

		#region Faux Private Methods

		/// <summary>
		/// This is a prefix test: it compares the first input.Length characters of option with
		/// input, so input "12" matches option "123". Unless completion works on masked text, the
		/// option is rebuilt as masked text by the presenter, and it does not count as a match if
		/// that rebuild fails.
		/// </summary>
		private bool GetMatchingOption([NotNull] string input, [NotNull] string option, [CanBeNull] out string output)
		{
			output = null;
			if (option == null)
			{
				return false;
			}

			// If the whole string matches a whole option, it ends up not being able to autocomplete so break it down into unmasked text and try from there.
			if (string.Compare(option, 0, input, 0, input.Length) == 0)
			{
				output = option;

				if (!AutoCompleteOnMaskedText)
				{
					var data = new TextBoxData();
					if (!_textBox.Presenter.BuildMaskedTextFromValue(option, data))
					{
						return false;
					}
					output = data.Text;
				}
				return true;
			}

			return false;
		}

		/// <summary>
		/// Literals are stripped from the option first, so an option stored in masked form can
		/// still match unmasked input.
		/// </summary>
		private bool GetMatchingOptionForMasked([NotNull] string input, [NotNull] string option, [CanBeNull] out string output)
		{
			var unmasked = _textBox.Presenter.ExtractUnMaskedTextFromMaskedText(option);
			return GetMatchingOption(input, unmasked, out output);
		}

		/// <summary>
		/// A non-empty custom mask forces MaskType to Custom, and that change applies the mask
		/// through OnMaskTypeChanged. If MaskType is already Custom, no change callback would fire,
		/// so the mask is applied directly. Null or empty masks are ignored.
		/// </summary>
		private static void OnCustomMaskChanged([NotNull] DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var xactTextBox = d as XactMaskedTextBox;
			if (xactTextBox != null && !string.IsNullOrEmpty((string)e.NewValue))
			{
				if (xactTextBox.MaskType != MaskType.Custom)
				{
					xactTextBox.MaskType = MaskType.Custom;
				}
				else
				{
					xactTextBox.SetMask(MaskType.Custom, xactTextBox.CustomMask ?? string.Empty);
				}
			}
		}

		private static void OnMaskTypeChanged([NotNull] DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var xactTextBox = d as XactMaskedTextBox;
			if (e.NewValue == null || xactTextBox == null || xactTextBox._textBox == null)
			{
				return;
			}

			xactTextBox.SetMask((MaskType)e.NewValue, xactTextBox.CustomMask ?? string.Empty);
		}

		/// <summary>
		/// Autocomplete runs only when it is not blocked and the unmasked text is not blank, and
		/// the first matching option wins. The handler is detached while the match is written, so
		/// that write does not autocomplete again. The caret is restored, and the flag makes the
		/// next accepted SetValidText select from the caret to the end.
		/// </summary>
		private void OnTextChanged([NotNull] object sender, [NotNull] TextChangedEventArgs e)
		{
			string unmaskedText = _textBox.UnMaskedText;
			if (!_textBox.BlockAutoComplete && !string.IsNullOrEmpty(unmaskedText.Trim()))
			{
				string possibleMatch = AutoCompleteOnMaskedText ? _textBox.Text.Trim() : unmaskedText;
				if (!string.IsNullOrEmpty(possibleMatch))
				{
					foreach (string option in AutoCompleteOptions)
					{
						if (string.IsNullOrEmpty(option))
						{
							continue;
						}

						string match;
						if (GetMatchingOption(possibleMatch, option, out match) || GetMatchingOptionForMasked(possibleMatch, option, out match))
						{
							if (match != null && match.Trim().Length != 0)
							{
								int sel = _textBox.SelectionStart;

								_textBox.TextChanged -= OnTextChanged;
								_textBox.SelectAll();
								_textBox.SetValidText(match);
								_textBox.SelectAll();
								_textBox.SelectionStart = sel;
								_textBox.UseAutoCompleteSelection = true;
								_textBox.TextChanged += OnTextChanged;
								break;
							}
						}
					}
				}
			}

			// The block lasts for a single text change and is cleared whether or not autocomplete
			// ran.
			_textBox.BlockAutoComplete = false;

			// SetCurrentValue updates Text without replacing any binding set on it.
			SafelySetDependencyProperty(IncludeLiterals ? _textBox.Text : _textBox.UnMaskedText);
			this.Dispatcher.BeginInvoke(new Action(() => { TextChanged?.Invoke(sender, e); }));
		}

		/// <summary>
		/// This handles values assigned to Text from outside. Nothing is rewritten when the value
		/// already equals the box's current masked or unmasked form. The write-back below re-enters
		/// this callback with the validated value, which then equals the current value and stops
		/// there.
		/// </summary>
		private static void OnTextChanged([NotNull] DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var xactTextBox = d as XactMaskedTextBox;
			if (xactTextBox == null || e.NewValue == null)
			{
				return;
			}

			// We need to support setting either literals or raw data right now.
			bool includeLiterals = xactTextBox.IncludeLiterals;
			string currentValue = includeLiterals ? xactTextBox._textBox.Text : xactTextBox._textBox.UnMaskedText;
			string newValue = includeLiterals ? e.NewValue.ToString() : xactTextBox._textBox.Presenter.TrimIfNeeded((string)e.NewValue);

			// check for differences
			if (string.Compare(newValue, currentValue) != 0)
			{
				string validated;

				// set the mask of the new text.
				if (includeLiterals)
				{
					xactTextBox._textBox.SelectAll();
					xactTextBox._textBox.SetValidText(newValue);
					validated = xactTextBox._textBox.Text;
				}
				else
				{
					xactTextBox._textBox.SetTextFromUnMaskedText(newValue);
					validated = xactTextBox._textBox.UnMaskedText;
				}

				// Only update if it's been changed, will cause the control to infinitly loop otherwise optimally.
				if (validated != newValue)
				{
					xactTextBox.SafelySetDependencyProperty(validated);
					var bindingExpression = xactTextBox.GetBindingExpression(TextProperty);
					bindingExpression?.UpdateSource();
				}
			}
		}

		protected void SafelySetDependencyProperty(string value)
		{
			SetCurrentValue(TextProperty, value);
		}

		/// <summary>
		/// After the text is rebuilt, the presenter's new enterable-character count is published
		/// and the caret is put at the first valid position with nothing selected.
		/// </summary>
		private void SetMask(MaskType maskType, string mask)
		{
			_textBox.ResetMaskAndText(maskType, mask);
			MaxEnterableCharacters = _textBox.Presenter.MaxEnterableChars;
			_textBox.Select(_textBox.Presenter.GetValidPosFromPos(0, MaskedText.Length), 0);
		}

		#endregion Faux Private Methods


		#region Dependancy Properties

		public bool AcceptsReturn
		{
			get => (bool)GetValue(AcceptsReturnProperty);
			set => SetValue(AcceptsReturnProperty, value);
		}

		public bool AutoCompleteOnMaskedText { get; set; }

		[NotNull]
		public IEnumerable<string> AutoCompleteOptions
		{
			get => (IEnumerable<string>)GetValue(AutoCompleteOptionsProperty);
			set => SetValue(AutoCompleteOptionsProperty, value);
		}

		[CanBeNull]
		public string CustomMask
		{
			get => (string)GetValue(CustomMaskProperty);
			set => SetValue(CustomMaskProperty, value);
		}

		public bool IncludeLiterals
		{
			get => (bool)GetValue(IncludeLiteralsProperty);
			set => SetValue(IncludeLiteralsProperty, value);
		}

		public bool IsReadOnly
		{
			get => (bool)GetValue(IsReadOnlyProperty);
			set => SetValue(IsReadOnlyProperty, value);
		}

		[NotNull]
		public string MaskedText
		{
			get => _textBox.Text ?? string.Empty;
			// The whole text is replaced through validation. The old caret is restored only if it
			// still falls inside the new text, and the selection is always cleared.
			set
			{
				int sel = _textBox.SelectionStart;

				_textBox.SelectAll();
				_textBox.SetValidText(value);
				if (sel < _textBox.Text.Length)
				{
					_textBox.SelectionStart = sel;
				}
				_textBox.SelectionLength = 0;
			}
		}

		[NotNull]
		public MaskType MaskType
		{
			get => (MaskType)GetValue(MaskTypeProperty);
			set => SetValue(MaskTypeProperty, value);
		}

		[NotNull]
		public int MaxEnterableCharacters
		{
			get => (int)GetValue(MaxEnterableCharactersProperty);
			set => SetValue(MaxEnterableCharactersProperty, value);
		}

		public bool SearchRight
		{
			get => _textBox.Presenter.SearchRight;
			set => _textBox.Presenter.SearchRight = value;
		}

		public int SelectionLength
		{
			get => _textBox.SelectionLength;
			set => _textBox.SelectionLength = value;
		}

		public int SelectionStart
		{
			get => _textBox.SelectionStart;
			set => _textBox.SelectionStart = value;
		}

		/// <summary>
		/// Asks the presenter about the current masked text on every read; nothing is cached.
		/// </summary>
		public bool SkippedInputPositions => _textBox.Presenter.SkippedInputPositionsExist(_textBox.Text);

		[NotNull]
		public TextAlignment TextAlignment
		{
			get => (TextAlignment)GetValue(TextAlignmentProperty);
			set => SetValue(TextAlignmentProperty, value);
		}

		[NotNull]
		public Brush TextBoxBackground
		{
			get => (Brush)GetValue(TextBoxBackGroundProperty);
			set => SetValue(TextBoxBackGroundProperty, value);
		}

		[NotNull]
		public Thickness TextBoxBorderThickness
		{
			get => (Thickness)GetValue(TextBoxBorderThicknessProperty);
			set => SetValue(TextBoxBorderThicknessProperty, value);
		}

		[NotNull]
		public string Text
		{
			get => (string)GetValue(TextProperty);
			set => SetValue(TextProperty, value);
		}

		[NotNull]
		public string UnMaskedText => _textBox.UnMaskedText ?? string.Empty;

		#endregion //Dependancy Properties

		#region Methods

		/// <summary>
		/// The presenter's next available mask character, uppercased on request, is registered with
		/// the given regex and returned so the caller can refer to it.
		/// </summary>
		[NotNull]
		public char AddDynamicMaskChar([NotNull] string regex, bool toUpper)
		{
			var c = _textBox.Presenter.NextAvailableMaskChar;
			if (toUpper)
			{
				c = char.ToUpper(c);
			}
			_textBox.Presenter.AddDynamicMaskChar(c, regex);
			return c;
		}

		public void ClearDynamicMask()
		{
			_textBox.Presenter.ClearDynamicMaskChar();
		}

		public void SelectAll()
		{
			_textBox.SelectAll();
		}

		#endregion //Methods
	}
}
