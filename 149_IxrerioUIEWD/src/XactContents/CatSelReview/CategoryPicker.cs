/*
 * An editable Telerik combo box for picking a category by its code. Text search matches the start
 * of Code without regard to case, and typed text is uppercased, stripped of spaces and capped at
 * three characters. Typing or arrow keys open the dropdown. Enter, Tab or a click copy
 * SelectedItem into SelectedCategory and raise navigation events so the host can move focus.
 * IntoView resets state for reuse, while OutOfView and Unloaded set _cleanedUp, which stops the
 * dropdown from opening.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

using Core.Sys;

using Ixrerio.Data.ProjPLShared;

using Telerik.Windows.Controls;
using Telerik.Windows;

namespace Ixrerio.UI.EWD.XactContents.CatSelReview
{
	public class CategoryPicker : UsableRadComboBox
	{
		public event System.EventHandler NavigateForward;
		public event System.EventHandler NavigateBack;
		public event System.EventHandler NavigateDown;
		public event System.EventHandler NavigateUp;
		public event System.EventHandler EscapePicker;

		/// <summary>
		/// This is set when the typed code equals the selected item's code. It lets Tab commit the
		/// selection while the dropdown is closed.
		/// </summary>
		bool _userSelectedACategory;
		/// <summary>
		/// TakeFocus sets this when the template text box does not exist yet; OnApplyTemplate
		/// consumes it once.
		/// </summary>
		bool _takeFocusOnApplyTemplate;

		public CategoryInfo InitialCategory
		{
			get { return _initialCategory; }
			set
			{
				_initialCategory = value;
				// The setter selects the item and highlights the whole text, so the next keystroke
				// replaces it.
				SelectedItem = InitialCategory;
				SelectText();
			}
		}

		[NotNull]
		public static readonly DependencyProperty SelectedCategoryProperty = DependencyProperty.Register("SelectedCategory", typeof(CategoryInfo), typeof(CategoryPicker), new PropertyMetadata(OnSelectedCategoryPropertyChanged));

		public CategoryInfo SelectedCategory
		{
			get { return (CategoryInfo)GetValue(SelectedCategoryProperty); }
			set { SetValue(SelectedCategoryProperty, value); }
		}

		protected static void OnSelectedCategoryPropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			CategoryPicker categoryPicker = sender as CategoryPicker;
			if (categoryPicker != null)
			{
				categoryPicker.SelectedCategory = e.NewValue as CategoryInfo;
			}
		}

		public CategoryPicker()
		{
			IsTextSearchCaseSensitive = false;
			IsEditable = true;
			CanKeyboardNavigationSelectItems = true;
			SelectAllTextEvent = SelectAllTextEvents.GotFocus;
			TextSearchMode = Telerik.Windows.Controls.TextSearchMode.StartsWith;
			// Typed text is matched against CategoryInfo.Code using StartsWith.
			Telerik.Windows.Controls.TextSearch.SetTextPath(this, "Code");
			IsFilteringEnabled = false;

			Unloaded += CleanUp;
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			TextBox textBox = this.TextBox;

			DependencyProperty maxLengthProperty = TextBox.MaxLengthProperty;
			if (textBox != null && maxLengthProperty != null)
			{
				// The edit box accepts at most three characters.
				textBox.SetValue(maxLengthProperty, 3);
			}

			if (textBox != null && _takeFocusOnApplyTemplate)
			{
				_takeFocusOnApplyTemplate = false;
				this.TakeFocus();
			}
		}

		void CleanUp(object o, RoutedEventArgs args)
		{
			// The handler removes itself, so it runs once per subscription.
			this.Unloaded -= this.CleanUp;
			_cleanedUp = true;
		}

		void SelectText()
		{
			TextBox tb = this.TextBox;
			if (tb == null)
			{
				return;
			}

			// Dispatcher.Invoke runs the focus and selection synchronously on the control's
			// thread.
			Dispatch(() =>
			{
				tb.Focus();
				tb.CaretIndex = 0;
				tb.SelectionStart = 0;
				tb.SelectionLength = tb.Text.Length;
			});
		}

		bool _cleanedUp;
		CategoryInfo _initialCategory;

		/// <summary>
		/// Clears the selection and all flags so a previous category does not carry over, and
		/// allows the dropdown to open again.
		/// </summary>
		public void IntoView()
		{
			base.SelectedItem = null;
			_initialCategory = null;
			_userSelectedACategory = false;
			_cleanedUp = false;
		}

		public void OutOfView()
		{
			_cleanedUp = true;
		}

		bool _userNavigatedOrSearchedWithText;

		protected override void OnTextChanged(string oldValue, string newValue)
		{
			bool containsSpace = false;

			// Spaces are detected in the raw value before they are stripped.
			containsSpace = newValue != null && newValue.Contains(" ");
			oldValue = (oldValue ?? string.Empty).ToUpper();
			newValue = (newValue ?? string.Empty).ToUpper().Replace(" ", string.Empty);

			// For example, with initial code "ABC", typing "abc " normalises to "ABC", which
			// matches the initial code, so the dropdown stays closed; typing "ab" gives "AB" and
			// opens it.
			bool newValueShouldOpenDropDown = !string.IsNullOrWhiteSpace(newValue) && ((InitialCategory == null) || (newValue != InitialCategory.Code));
			if (oldValue != newValue)
			{
				if (newValueShouldOpenDropDown)
				{
					OpenDropDown();
					_userNavigatedOrSearchedWithText = true;

					CategoryInfo c = base.SelectedItem as CategoryInfo;
					if ((c != null) && (newValue == c.Code))
					{
						_userSelectedACategory = true;
					}

					// Forcing the rewrite puts the normalised text, such as "AB" for "ab", back
					// into the text box whenever the dropdown opens.
					containsSpace = true;
				}
			}

			if (containsSpace)
			{
				var tb = this.TextBox;
				if (tb != null)
				{
					// The caret and selection are saved and restored around the Text assignment so
					// the typing position survives the rewrite.
					var oldCaretIndex = tb.CaretIndex;
					var oldSelectionStart = tb.SelectionStart;
					var oldSelectionLength = tb.SelectionLength;

					tb.Text = newValue;

					tb.CaretIndex = oldCaretIndex;
					tb.SelectionStart = oldSelectionStart;
					tb.SelectionLength = oldSelectionLength;
				}
			}

			base.OnTextChanged(oldValue, newValue);
		}

		/// <summary>
		/// A click on a category commits it and moves focus forward. The method returns true
		/// whatever was clicked.
		/// </summary>
		protected override bool OnMouseClickedItem(object clickedItem)
		{
			CategoryInfo ci = clickedItem as CategoryInfo;

			if (ci != null)
			{
				this.SelectedCategory = ci;
				_userNavigatedOrSearchedWithText = false;
				this.DoTabForward();
			}

			return true;
		}

		protected override bool HandleKeyDown(Key key, int platformKeyCode)
		{
			CategoryInfo ci;
			switch (key)
			{
				// Escape works in two stages: the first press closes an open popup, and a second
				// press raises EscapePicker.
				case Key.Escape:
					{
						// If the popup is open, close the popup without doing anything else.
						if (this.IsDropDownOpen)
						{
							this.IsDropDownOpen = false;
						}
						else
						{
							this.DoEscapePicker();
						}
						return true;
					}

				// Return commits only a CategoryInfo selection. Shift+Return raises NavigateUp and
				// plain Return raises NavigateDown. The key is consumed even when nothing is
				// selected.
				case Key.Return:
					ci = SelectedItem as CategoryInfo;
					if (ci != null)
					{
						this.SelectedCategory = ci;
						if (KeyboardModifiers.Modifiers.HasFlag(ModifierKeys.Shift))
						{
							this.DoEnterBack();
						}
						else
						{
							this.DoEnter();
						}
					}
					return true;

				case Key.OemBackTab:
				{
					DoTabBack();
					return true;
				}

				// Tab commits in two cases: the user browsed or typed with the dropdown open and
				// an item is selected; or the dropdown is closed and a typed code still equals the
				// selected item's code. Either way, focus then moves.
				case Key.Tab:
					{
						ci = SelectedItem as CategoryInfo;

						if (_userNavigatedOrSearchedWithText && this.IsDropDownOpen && ci != null)
						{
							this.SelectedCategory = ci;
							_userNavigatedOrSearchedWithText = false;
						}
						else if (!this.IsDropDownOpen && _userSelectedACategory && ci != null && Text == ci.Code)
						{
							this.SelectedCategory = ci;
						}

						if (KeyboardModifiers.Modifiers.HasFlag(ModifierKeys.Shift))
						{
							this.DoTabBack();
						}
						else
						{
							this.DoTabForward();
						}
						return true;
					}

				case Key.Left:
				case Key.Right:
				// When the text is empty, Left and Right are swallowed here.
				if (this.Text.Length == 0)
				{
					return true; // prevent RCB from moving popup up or down.
				}
				break;

				// After this, the base handler still runs, so it performs the actual item
				// navigation.
				case Key.Prior:
				case Key.Next:
				case Key.Up:
				case Key.Down:
				{
					// If the popup is already open, allow RCB to do its thing to handle the scrolling.
					if (this.IsDropDownOpen)
					{
						_userNavigatedOrSearchedWithText = true;
					}
					else
					{
						// The popup is not open, so open it.
						this.OpenDropDown();
					}
					break;
				}
			}

			return base.HandleKeyDown(key, platformKeyCode);
		}

		/// <summary>
		/// All navigation events are raised with a null sender and null arguments.
		/// </summary>
		void DoEscapePicker()
		{
			if (EscapePicker != null)
			{
				EscapePicker(null, null);
			}
		}

		void DoTabForward()
		{
			if (NavigateForward != null)
			{
				NavigateForward(null, null);
			}
		}

		void DoTabBack()
		{
			if (NavigateBack != null)
			{
				NavigateBack(null, null);
			}
		}

		void DoEnter()
		{
			if (NavigateDown != null)
			{
				NavigateDown(null, null);
			}
		}

		void DoEnterBack()
		{
			if (NavigateUp != null)
			{
				NavigateUp(null, null);
			}
		}

		void OpenDropDown()
		{
			if (_cleanedUp)
			{
				return;
			}
			this.IsDropDownOpen = true;
		}

		void Dispatch([NotNull] Action action)
		{
			this.Dispatcher.Invoke(action);
		}

		public void TakeFocus()
		{
			TextBox tb = this.TextBox;

			if (tb != null)
			{
				this.TextBox.Focus();
			}
			else
			{
				_takeFocusOnApplyTemplate = true;
			}
		}

		TextBox TextBox
		{
			// This returns null until the template is applied, so callers check for it.
			get { return GetTemplateChild("PART_EditableTextBox") as TextBox; }
		}
	}
}
