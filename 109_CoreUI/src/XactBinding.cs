using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Data;

using Core.Sys;

using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Core.UI
{
	/// <summary>
	/// Defines all the attached properties available to use in XAML to help make binding easier
	/// if there is a property missing add it here
	/// 
	/// Casing: Changes casing to upper or lower on text changed event.
	/// DefaultButton: Pass in a string representing a button name in the parent's name scope
	///				   so enter will event the button.
	/// CancelButton: Pass in a string representing a button name in the parent's name scope
	///				  so esc will event the button.
	/// DoubleClickCommand: Gives a textblock a double click event.
	/// UpdateSourceOnTextChange: Allows you to have a two way databindind on TextBox without
	///							  having to use the UpdateSourceTrigger=Explicit
	/// RadGridViewSelectedItems: In 2010 Silver light you cannot bind selected items to a
	///							  read grid view.  But you can now.  Grid view does not
	///							  have a property for this either.
	/// </summary>
	public class XactBinding
	{
		/// <summary>
		/// Allows you to respond to the Text property of a TextBox changing,
		/// rather than having to wait for the underlying field to lose focus,
		/// or a special keypress invoking an explicit read on the box.
		/// </summary>
		public static readonly DependencyProperty UpdateSourceOnTextInputProperty =
			DependencyProperty.RegisterAttached("UpdateSourceOnTextInput", typeof(bool), typeof(XactBinding),
				new PropertyMetadata(false, OnTextInputProperty));


		/// <summary>
		/// Allows you to respond to the Text property of a TextBox changing,
		/// rather than having to wait for the underlying field to lose focus,
		/// or a special keypress invoking an explicit read on the box.
		/// </summary>
		public static readonly DependencyProperty UpdateSourceOnTextChangeProperty =
			DependencyProperty.RegisterAttached("UpdateSourceOnTextChange", typeof(bool), typeof(XactBinding),
				new PropertyMetadata(false, OnTextChangedProperty));


		/// <summary>
		/// Allows you to respond to the Text property of a TextBox starting to change,
		/// rather than having to wait for the underlying field to lose focus,
		/// or a special keypress invoking an explicit read on the box.
		/// </summary>
		public static readonly DependencyProperty UpdateSourceOnTextInputStartProperty =
			DependencyProperty.RegisterAttached("UpdateSourceOnTextInputStart",
												typeof(bool), typeof(XactBinding),
												new PropertyMetadata(false, OnTextInputStartProperty));

		public static readonly DependencyProperty XactCasingTextChangeProperty =
			DependencyProperty.RegisterAttached("Casing",
												typeof(XactCasing), typeof(XactBinding),
												new PropertyMetadata(XactCasing.None, OnTextChangedPropertyForCasing));

		public static readonly DependencyProperty DefaultButtonProperty =
			DependencyProperty.RegisterAttached("DefaultButton",
												typeof(string), typeof(XactBinding),
												new PropertyMetadata(OnDefualtButtonChanged));

		public static readonly DependencyProperty CancelButtonProperty =
			DependencyProperty.RegisterAttached("CancelButton",
												typeof(string), typeof(XactBinding),
												new PropertyMetadata(OnCancelButtonChanged));

		public static readonly DependencyProperty DoubleClickCommandProperty =
			DependencyProperty.RegisterAttached("DoubleClickCommand",
												typeof(ICommand),
												typeof(XactBinding),
												new PropertyMetadata(default(ICommand), OnDoubleClickCommandChanged));

		public static readonly DependencyProperty DoubleClickCommandParameterProperty =
			DependencyProperty.RegisterAttached("DoubleClickCommandParameter",
												typeof(object), typeof(XactBinding),
												new PropertyMetadata(null));

		[NotNull]
		public static readonly DependencyProperty ScrollMouseWheelOverrideProperty =
			DependencyProperty.RegisterAttached("ScrollMouseWheelOverride",
												typeof(bool), typeof(XactBinding),
												new PropertyMetadata(false, OnScrollMouseWheelOverridePropertyChanged));

		private static readonly DependencyProperty ScrollMouseWheelOverrideHelperProperty =
			DependencyProperty.RegisterAttached("ScrollMouseWheelOverrideHelper",
												typeof(object), typeof(XactBinding),
												new PropertyMetadata(null));

		public static readonly DependencyProperty RadGridViewSelectedItemsProperty =
			DependencyProperty.RegisterAttached("RadGridViewSelectedItems",
												typeof(IList), typeof(XactBinding),
												new PropertyMetadata(null, OnRadGridViewSelectedItemsChanged));

		#region Text Changed

		/// <summary>
		/// If you are using this to update the Source each time the Text property
		/// on a TextBox is changed, rather than wait for it to lose focus, you
		/// will need to explicitly detach any events on it (hooked up in
		/// OnUpdateSourceOnTextChangeChanged()), on your calling class
		/// before it is closed.  (Called in ClosingRadWindow())
		/// </summary>
		/// <param name="obj"></param>
		public static void RemoveAllXactBindings([CanBeNull]DependencyObject obj)
		{
			// Setting each property to UnsetValue runs its change callback with an unset new
			// value, which detaches the handlers that callback attached.
			if (obj == null)
				return;

			obj.SetValue(UpdateSourceOnTextChangeProperty, DependencyProperty.UnsetValue);
			obj.SetValue(UpdateSourceOnTextInputProperty, DependencyProperty.UnsetValue);
			obj.SetValue(UpdateSourceOnTextInputStartProperty, DependencyProperty.UnsetValue);
			obj.SetValue(XactCasingTextChangeProperty, DependencyProperty.UnsetValue);
			obj.SetValue(DefaultButtonProperty, DependencyProperty.UnsetValue);
			obj.SetValue(CancelButtonProperty, DependencyProperty.UnsetValue);
			obj.SetValue(DoubleClickCommandProperty, DependencyProperty.UnsetValue);
			obj.SetValue(DoubleClickCommandParameterProperty, DependencyProperty.UnsetValue);
			obj.SetValue(ScrollMouseWheelOverrideProperty, DependencyProperty.UnsetValue);
			obj.SetValue(RadGridViewSelectedItemsProperty, DependencyProperty.UnsetValue);
		}

		public static void DetachButtonEvents(Button button)
		{
			if (button != null)
			{
				button.KeyDown -= HandleEnterKeyDown;
				button.KeyDown -= HandleEscKeyDown;
			}
		}

		public static bool GetUpdateSourceOnTextInput(DependencyObject obj)
		{
			return (bool)obj.GetValue(UpdateSourceOnTextInputProperty);
		}

		public static void SetUpdateSourceOnTextInput(DependencyObject obj, bool value)
		{
			obj.SetValue(UpdateSourceOnTextInputProperty, value);
		}

		private static void OnTextInputProperty(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			// TextInput updates the source from the RtfProperty field, so it applies only to
			// controls that expose such a field.
			BoolPropertyWithEventChanged(obj, e, TEXT_INPUT_EVENT, TEXT_INPUT_HANDLER);
		}

		private static void OnTextInput(object sender, EventArgs e)
		{
			EventHandler(sender, BINDING_EXPRESSION_FUNC, RTF_PROPERTY);
		}

		public static bool GetUpdateSourceOnTextChange(DependencyObject obj)
		{
			return (bool)obj.GetValue(UpdateSourceOnTextChangeProperty);
		}

		public static void SetUpdateSourceOnTextChange(DependencyObject obj, bool value)
		{
			obj.SetValue(UpdateSourceOnTextChangeProperty, value);
		}

		private static void OnTextChangedProperty(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			// PasswordBox raises PasswordChanged rather than TextChanged, so the matching event
			// name must be used for the hook to be found.
			if (obj is PasswordBox)
			{
				BoolPropertyWithEventChanged(obj, e, PASSWORD_CHANGED_EVENT, TEXT_CHANGED_HANDLER);
			}
			else
			{
				BoolPropertyWithEventChanged(obj, e, TEXT_CHANGED_EVENT, TEXT_CHANGED_HANDLER);
			}
		}

		private static void OnTextChanged(object sender, System.EventArgs e)
		{
			if (sender is PasswordBox)
			{
				EventHandler(sender, BINDING_EXPRESSION_FUNC, PASSWORD_PROPERTY);
			}
			else
			{
				EventHandler(sender, BINDING_EXPRESSION_FUNC, TEXT_PROPERTY);
			}
		}

		public static bool GetUpdateSourceOnTextInputStart(DependencyObject obj)
		{
			return (bool)obj.GetValue(UpdateSourceOnTextInputStartProperty);
		}

		public static void SetUpdateSourceOnTextInputStart(DependencyObject obj, bool value)
		{
			obj.SetValue(UpdateSourceOnTextInputStartProperty, value);
		}

		private static void OnTextInputStartProperty(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			BoolPropertyWithEventChanged(obj, e, TEXT_INPUT_START_EVENT, TEXT_INPUT_START_HANDLER);
		}

		private static void OnTextInputStart(object sender, EventArgs e)
		{
			// This is an exact type check, so a subclass of PasswordBox falls through to
			// TextProperty.
			if (sender.GetType() == typeof(PasswordBox))
			{
				EventHandler(sender, BINDING_EXPRESSION_FUNC, PASSWORD_PROPERTY);
			}
			else
			{
				EventHandler(sender, BINDING_EXPRESSION_FUNC, TEXT_PROPERTY);
			}
		}

		#region Text Casing change

		public static XactCasing GetXactCasingTextChange(DependencyObject obj)
		{
			return (XactCasing)obj.GetValue(XactCasingTextChangeProperty);
		}

		public static void SetXactCasingTextChange(DependencyObject obj, XactCasing value)
		{
			obj.SetValue(XactCasingTextChangeProperty, value);
		}

		private static void OnTextChangedPropertyForCasing(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			var type = obj.GetType();
			// Exact type comparison is used, so subclasses of these types take the plain
			// TextChanged path. The control is later cast to RadComboBox in HookToPickerTextBox.
			var isCombo = (type == typeof(SmartEditorNew) || type == typeof(RadComboBox));

			// remove or add event handler
			// Remove if new value is unset regardless of weither or not the old value is unset
			// this will allow binding changes to shift text casing on the fly.
			if (e.OldValue != DependencyProperty.UnsetValue || e.NewValue == DependencyProperty.UnsetValue)
			{
				// Rad comboxes do not fire any type of text changed events so we have to use the picker text box
				if (isCombo)
				{
					// The picker text box exists only after the template is applied. Before
					// Loaded, the Loaded hook is used instead, so the unhook or hook happens once
					// the control is loaded.
					if (!HookToPickerTextBox(obj, true))
					{
						// if the pickerTextBox is not available yet then we pass in UnSetupRadComboBox
						// so we can unhook later.
						UnHookEvent(obj, LOADED_EVENT, UNSETUP_RAD_COMBO_BOX);
					}
				}
				else
				{
					UnHookEvent(obj, TEXT_CHANGED_EVENT, TEXT_CHANGED_FOR_CASING_HANDLER);
				}
			}

			// Only hook up the event if the value is something we can use.
			if (e.NewValue != DependencyProperty.UnsetValue)
			{
				// The casing is kept in one static property, so the value most recently set on any
				// control applies to every control whose casing handler is hooked.
				TextCasing = (XactCasing)e.NewValue;

				// Rad comboxes do not fire any type of text changed events so we have to use the picker text box
				if (isCombo)
				{
					if (!HookToPickerTextBox(obj, false))
					{
						//if the picker text box is not availabe yet then, we pass in
						// SetupRadComboBox so we can hook up the event when the picker text box is availaible
						HookEvent(obj, LOADED_EVENT, SETUP_RAD_COMBO_BOX);
					}
				}
				else
				{
					HookEvent(obj, TEXT_CHANGED_EVENT, TEXT_CHANGED_FOR_CASING_HANDLER);
				}
			}
		}

		/// <summary>
		/// Hooks or unhooks the casing handler on the picker text box of a combo box.
		/// Returns false if the picker text box is not available yet.
		/// </summary>
		private static bool HookToPickerTextBox(object sender, bool unHook)
		{
			var pickerTextBox = ((RadComboBox)sender).FindChildByType<PickerTextBox>();
			if (pickerTextBox != null)
			{
				if (unHook)
				{
					UnHookEvent(pickerTextBox, TEXT_CHANGED_EVENT, TEXT_CHANGED_FOR_CASING_HANDLER);
				}
				else
				{
					HookEvent(pickerTextBox, TEXT_CHANGED_EVENT, TEXT_CHANGED_FOR_CASING_HANDLER);
				}
				return true;
			}

			return false;
		}

		/// <summary>
		/// Updates the case of user text input text
		/// </summary>
		private static XactCasing TextCasing
		{ get; set; }

		private static void OnTextChangedForCasing(object sender, EventArgs e)
		{
			CasingHandler(sender, SELECTION_START, SELECTION_LENGTH, TEXT);
		}

		/// <summary>
		/// These functions are just for RadComboBoxes
		/// </summary>
		private static void SetupRadComboBox(object sender, EventArgs e)
		{
			HookToPickerTextBox(sender, false);
		}

		private static void UnSetupRadComboBox([NotNull]object sender, [CanBeNull]EventArgs e)
		{
			HookToPickerTextBox(sender, true);
		}

		#endregion

		private static void OnCancelButtonChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
		{
			var uiElement = o as UIElement;
			if (uiElement != null)
			{
				// Removing before adding keeps at most one Esc handler per element when the name
				// changes, and setting UnsetValue detaches it entirely.
				if (e.OldValue != DependencyProperty.UnsetValue || e.NewValue == DependencyProperty.UnsetValue)
				{
					uiElement.KeyDown -= HandleEscKeyDown;
				}

				if (e.NewValue != DependencyProperty.UnsetValue)
				{
					uiElement.KeyDown += HandleEscKeyDown;
				}
			}
		}

		private static void OnDefualtButtonChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
		{
			var uiElement = o as UIElement;
			if (uiElement != null)
			{
				// Removing before adding keeps at most one Enter handler per element when the name
				// changes, and setting UnsetValue detaches it entirely.
				if (e.OldValue != DependencyProperty.UnsetValue || e.NewValue == DependencyProperty.UnsetValue)
				{
					uiElement.KeyDown -= HandleEnterKeyDown;
				}

				if (e.NewValue != DependencyProperty.UnsetValue)
				{
					uiElement.KeyDown += HandleEnterKeyDown;
				}
			}
		}

		public static string GetDefaultButton(DependencyObject o)
		{
			return (string)o.GetValue(DefaultButtonProperty);
		}

		public static void SetDefaultButton(DependencyObject o, string value)
		{
			o.SetValue(DefaultButtonProperty, value);
		}

		public static string GetCancelButton(DependencyObject o)
		{
			return (string)o.GetValue(CancelButtonProperty);
		}

		public static void SetCancelButton(DependencyObject o, string value)
		{
			o.SetValue(CancelButtonProperty, value);
		}

		private static void HandleEnterKeyDown(object sender, KeyEventArgs e)
		{
			var frameworkElement = sender as FrameworkElement;
			if (frameworkElement == null)
			{
				return;
			}

			switch (e.Key)
			{
				case Key.Enter:
					{
						var defaultButtonName = (string)((DependencyObject)sender).GetValue(DefaultButtonProperty);
						// The name is resolved in the sender's name scope at key time, so the
						// button may be created or renamed after the property is set.
						var defualtButton = frameworkElement.FindName(defaultButtonName);

						var isEnterTextBox = false;
						var textBox = e.OriginalSource as TextBox;
						if (textBox != null)
						{
							// A multi-line text box that accepts Return keeps Enter for a new
							// line, and the default button is not fired.
							isEnterTextBox = textBox.AcceptsReturn;
						}

						// if the textBox focused does not allow for multi lines we can send the enter to the close button
						if (!isEnterTextBox)
						{
							if (defualtButton is Button)
							{
								InvokeButton(defualtButton as Button);
								e.Handled = true;
							}
							else if (defualtButton is RadSplitButton)
							{
								InvokeButton(defualtButton as RadSplitButton);
								e.Handled = true;
							}
							else if (defualtButton is ButtonListView)
							{
								var btn = ((ButtonListView)defualtButton).GetDefaultButton();
								if (btn != null)
								{
									InvokeButton(btn);
									e.Handled = true;
								}
							}
						}
						break;
					}
			}
		}

		private static void HandleEscKeyDown(object sender, KeyEventArgs e)
		{
			var frameworkElement = sender as FrameworkElement;
			if (frameworkElement == null)
			{
				return;
			}

			switch (e.Key)
			{
				case Key.Escape:
				{
					var cancelButtonName = (string)((DependencyObject)sender).GetValue(CancelButtonProperty);
					var cancelButton = frameworkElement.FindName(cancelButtonName);

					// Unlike Enter, Escape is left unhandled here, so it continues to route to
					// parent elements after the cancel button runs.
					if (cancelButton is Button)
					{
						InvokeButton(cancelButton as Button);
					}
					else if (cancelButton is ButtonListView)
					{
						var btn = ((ButtonListView) cancelButton).GetCancelButton();  
						if (btn != null)
						{
							InvokeButton(btn);
						}
					}
					break;
				}
			}
		}

		private static void InvokeButton(RadSplitButton splitButton)
		{
			// The first RadButton inside the split button is treated as its main action.
			var radButtons = splitButton.ChildrenOfType<RadButton>();
			if (radButtons != null)
			{
				var radButton = radButtons.FirstOrDefault();
				if (radButton != null)
				{
					InvokeButton(radButton);
				}
			}
		}

		/// <summary>
		/// Invoking through the automation peer raises Click and runs the button's command, as a
		/// real click does. Disabled buttons are skipped.
		/// </summary>
		private static void InvokeButton(Button button)
		{
			if (button.IsEnabled)
			{
				var peer = new ButtonAutomationPeer(button);
				var invokeProv = peer as IInvokeProvider;
				invokeProv.Invoke();
			}
		}

		/// <summary>
		/// Allows for double click support of controls in Silverlight
		/// </summary>
		public static ICommand GetDoubleClickCommand([NotNull]DependencyObject obj)
		{
			return (ICommand)obj.GetValue(DoubleClickCommandProperty);
		}

		public static void SetDoubleClickCommand([NotNull]DependencyObject obj, ICommand command)
		{
			obj.SetValue(DoubleClickCommandProperty, command);
		}

		private static void OnDoubleClickCommandChanged([NotNull]DependencyObject d,
				DependencyPropertyChangedEventArgs e)
		{
			// Every MouseLeftButtonDown handler is removed before one is added, so the command
			// never runs more than once per double click.
			if (e.OldValue != DependencyProperty.UnsetValue || e.NewValue == DependencyProperty.UnsetValue)
			{
				// remove all uimeal down event handlers because multiple handlers could multiple commands
				UnHookEvent(d, "MouseLeftButtonDown", "*");
			}

			if (e.NewValue != DependencyProperty.UnsetValue)
			{
				var uiElement = d as UIElement;
				if (uiElement != null)
				{
					uiElement.MouseLeftButtonDown += HandleElementDoubleClick;
				}
			}
		}

		private static void HandleElementDoubleClick([CanBeNull] object sender, [NotNull]MouseButtonEventArgs e)
		{
			var uiElement = sender as UIElement;
			// Only the second click of a double click runs the command. Single clicks pass through
			// untouched.
			if (e.ClickCount != 2 || uiElement == null)
			{
				return;
			}

			var doubleClickCommand = (ICommand)uiElement.GetValue(DoubleClickCommandProperty);
			var parameter = uiElement.GetValue(DoubleClickCommandParameterProperty);
			if (doubleClickCommand != null && doubleClickCommand.CanExecute(parameter))
			{
				doubleClickCommand.Execute(parameter);
			}
		}

		public static void SetDoubleClickCommandParameter([NotNull]DependencyObject obj, [NotNull]object value)
		{
			obj.SetValue(DoubleClickCommandParameterProperty, value);
		}

		[NotNull]
		public static object GetDoubleClickCommandParameter([NotNull]DependencyObject obj)
		{
			return obj.GetValue(DoubleClickCommandParameterProperty);
		}

		private class ScrollMouseWheelOverrideHelper
		{
			private UIElement _uiElement;

			public ScrollMouseWheelOverrideHelper(DependencyObject d)
			{
		  		_uiElement = d as UIElement;
			}

			public void HookEvent()
			{
				if (_uiElement != null)
				{
					_uiElement.MouseWheel += OnMouseWheel;
				}
			}

			public void UnHookEvent()
			{
				if (_uiElement != null)
				{
					_uiElement.MouseWheel -= OnMouseWheel;
				}
			}

			/// <summary>
			/// The grid's own GridViewScrollViewer is preferred over any nested ScrollViewer, so
			/// the outer grid is scrolled rather than an inner cell editor.
			/// </summary>
			private UIElement GetScrollViewer()
			{
				// Already a scroll viewer? return it
				if (_uiElement is GridViewScrollViewer || _uiElement is ScrollViewer)
				{
					return _uiElement;
				}

				// Find the scroll viewer on a grid view control
				if (_uiElement is RadGridView)
				{
					return _uiElement.FindChildByType<GridViewScrollViewer>();
				}

				// find the scroll viewer on a listBox
				return _uiElement.FindChildByType<ScrollViewer>();
			}

			// these events are all handled in code instead of events triggers because
			// a. it is more safe for navigation error out if we don't need the mouse wheel first
			// b. it is more performance aware
			private void OnMouseWheel(object sender, MouseWheelEventArgs e)
			{
				UIElement scrollViewer = GetScrollViewer();
				if (scrollViewer != null)
				{
					object scrollInfo = null;
					var tc = scrollViewer as ContentControl;
					if (tc != null)
					{
						// Get Scrollinfo from gridview
						scrollInfo = tc.Content as IScrollInfo;
						if (scrollInfo == null)
						{
							// Get scrollInfo from ScrollViewer
							// Note: GridView places an itemspresenter in the content of the ScrollViewer.
							// This is done to support specifying headers, footers, and add ScrollBars.
							var presenter = tc.Content as ItemsPresenter;
							if (presenter != null)
							{
								// The scroll info sits in the first visual child of the
								// ItemsPresenter, which exists only after the presenter has
								// generated its panel.
								int childCount = VisualTreeHelper.GetChildrenCount(presenter);
								if (childCount > 0)
								{
									scrollInfo = VisualTreeHelper.GetChild(presenter, 0) as IScrollInfo;
								}
							}
						}
					}

					// Find Scrollinfo from scrollview Content Presenter
					if (scrollInfo == null && scrollViewer is ScrollViewer)
					{
						scrollInfo = (scrollViewer as ScrollViewer).FindChildByType<ScrollContentPresenter>();
					}

					e.Handled = OnMouseWheel(scrollInfo, e.Delta);
				}
			}

			private static bool OnMouseWheel(object scrollInfo, double delta)
			{
				if (scrollInfo != null)
				{
					IScrollInfo windows8List = scrollInfo as IScrollInfo;
					if (windows8List != null)
					{
						return OnMouseWheel_Windows(windows8List, delta);
					}
				}

				return false;
			}

			// Telerik grid only allows vertical scrolling mouse wheel scrolling.
			// This extends that service to includes horizontal scrolling with the mouse wheel.
			private static bool OnMouseWheel_Windows(IScrollInfo scrollInfo, double delta)
			{
				if (scrollInfo == null)
				{
					return false;
				}

				// Wheel scrolling is redirected sideways only when all rows already fit vertically
				// and the content is wider than the view. In every other case the event is left
				// unhandled, so the grid's normal vertical scroll applies.
				if (scrollInfo.ViewportHeight > scrollInfo.ExtentHeight && scrollInfo.ViewportWidth < scrollInfo.ExtentWidth)
				{
					// A negative delta, meaning the wheel is turned toward the user, scrolls right
					// until the right edge is reached. For example, with extent 800, viewport 500
					// and offset 300, 300 + 500 is not less than 800, so nothing scrolls and the
					// event is not handled.
					if (delta < 0)
					{
						if (scrollInfo.ExtentWidth > (scrollInfo.HorizontalOffset + scrollInfo.ViewportWidth))
						{
							scrollInfo.MouseWheelRight();
							return true;
						}
					}
					else if (delta > 0)
					{
						// A positive delta scrolls left until the offset reaches 0.
						if (scrollInfo.HorizontalOffset > 0)
						{
							scrollInfo.MouseWheelLeft();
							return true;
						}
					}
				}

				return false;
			}
		}

		public static bool GetScrollMouseWheelOverride(DependencyObject d)
		{
			return (bool)d.GetValue(ScrollMouseWheelOverrideProperty);
		}

		public static void SetScrollMouseWheelOverride(DependencyObject d, bool value)
		{
			d.SetValue(ScrollMouseWheelOverrideProperty, value);
		}

		private static void OnScrollMouseWheelOverridePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// wire up the scroll mouse wheel so it can travel in both directions
			var scrollMouse = d.GetValue(ScrollMouseWheelOverrideHelperProperty) as ScrollMouseWheelOverrideHelper;
			if (scrollMouse == null)
			{
				scrollMouse = new ScrollMouseWheelOverrideHelper(d);
				d.SetValue(ScrollMouseWheelOverrideHelperProperty, scrollMouse);
			}
			if (e.OldValue != DependencyProperty.UnsetValue || e.NewValue == DependencyProperty.UnsetValue)
			{
			  		scrollMouse.UnHookEvent();
			}

		  		// The wheel hook is added only when the new value is true. Setting false or unset
		  		// just removes it.
		  		if (e.NewValue != DependencyProperty.UnsetValue && (bool)e.NewValue)
			{
				scrollMouse.HookEvent();
			}
		}

		#region RadGridView SelectedItems
		/// <summary>
		/// Telerik has hidden the SelectedItems property making it impossible
		/// to data bind to the RadGridSelectedItems.
		/// This and RadGridViewSelectedItems Fix that.
		/// </summary>
		///
		private static void OnRadGridViewSelectedItemsChanged(DependencyObject d,
				DependencyPropertyChangedEventArgs e)
		{
			var radGridView = d as RadGridView;
			if (radGridView == null)
			{
				return;
			}

			// Unsubscribe before reselecting. Otherwise UnselectAll and Select would raise
			// SelectionChanged, and ReSetSelectedItems would clear the bound list partway through
			// the copy.
			radGridView.SelectionChanged -= ReSetSelectedItems;

			// The bound list is pushed into the grid here. After that, the grid's selection
			// changes flow back into the list through ReSetSelectedItems.
			var selectedItems = GetRadGridViewSelectedItems(radGridView);
			radGridView.UnselectAll();
			radGridView.Select(selectedItems);

			if (e.NewValue != DependencyProperty.UnsetValue)
			{
				radGridView.SelectionChanged += ReSetSelectedItems;
			}
		}

		/// <summary>
		/// Keeps the bound list in step with the grid by clearing it and copying the grid's current
		/// selection into it on every change.
		/// </summary>
		private static void ReSetSelectedItems(object sender, SelectionChangeEventArgs selectionChangeEventArgs)
		{
			var radGridView = sender as RadGridView;
			var selectedItems = GetRadGridViewSelectedItems(radGridView);

			// clear all the currently selected items because these are new items
			selectedItems.Clear();

			// sometimes when a collection changed the GridView will try to reconcile the
			// SelectedItems by replacing the entry so we just recopy it to the GridView, if it
			// was cleared by the GridView
			if (radGridView.SelectedItems != null)
			{
				foreach (var selectedItem in radGridView.SelectedItems)
				{
					selectedItems.Add(selectedItem);
				}
			}
		}

		[NotNull]
		public static IList GetRadGridViewSelectedItems([NotNull] DependencyObject d)
		{
			return (IList)d.GetValue(RadGridViewSelectedItemsProperty);
		}

		public static void SetRadGridViewSelectedItems([NotNull] DependencyObject d, [CanBeNull] IList value)
		{
			d.SetValue(RadGridViewSelectedItemsProperty, value);
		}
		#endregion
		#endregion

		#region private helper methods

		/// <summary>
		/// Values that are not bool, such as UnsetValue, count as false. The hook therefore changes
		/// only when the effective true/false state flips, and it is never attached twice for the
		/// same state.
		/// </summary>
		private static void BoolPropertyWithEventChanged([NotNull] DependencyObject obj,
			[NotNull] DependencyPropertyChangedEventArgs e, [NotNull] string eventName, [NotNull] string eventHandler)
		{
			var oldBool = false;
			var newBool = false;
			if (e.OldValue is bool)
			{
				oldBool = (bool)e.OldValue;
			}
			if (e.NewValue is bool)
			{
				newBool = (bool)e.NewValue;
			}
			if (newBool == oldBool)
			{
				return;
			}

			if (oldBool)
			{
				UnHookEvent(obj, eventName, eventHandler);
			}
			if (newBool)
			{
				HookEvent(obj, eventName, eventHandler);
			}
		}

		/// <summary>
		/// Property names are resolved by reflection, so any control with writable string Text and
		/// int SelectionStart and SelectionLength properties works. Missing selection properties
		/// are skipped.
		/// </summary>
		private static void CasingHandler(object obj, string selectionStart, string selectionLength, string textString)
		{
			var type = obj.GetType();
			var pSelectionStart = type.GetProperty(selectionStart);
			var pSelectionLength = type.GetProperty(selectionLength);

			// Setting Text moves the caret, so the selection is saved first and restored
			// afterwards. For example, "abc" with the caret at 2 becomes "ABC" with the caret
			// still at 2.
			var oldSelectionStart = 0;
			var selectionLen = 0;

			// Save the current selection start and length.
			if (pSelectionStart != null)
			{
				oldSelectionStart = (int)pSelectionStart.GetValue(obj, null);
			}
			if (pSelectionLength != null)
			{
				selectionLen = (int)pSelectionLength.GetValue(obj, null);
			}

			// change text case

			var p = type.GetProperty(textString);
			if (p != null)
			{
				var s = (string)p.GetValue(obj, null);
				var set = p.GetSetMethod();
				switch (TextCasing)
				{
					case XactCasing.Upper:
						{
							s = s.ToUpper();
							break;
						}
					case XactCasing.Lower:
						{
							s = s.ToLower();
							break;
						}
				}
				// Writing Text raises the text-changed event again, and this handler runs a second
				// time. On that pass the text is already in the target case, so it is written back
				// unchanged.
				set.Invoke(obj, new object[] { s });
			}

			// Restore the old selection start and length
			if (pSelectionStart != null)
			{
				var set = pSelectionStart.GetSetMethod();
				set.Invoke(obj, new object[] { oldSelectionStart });
			}
			if (pSelectionLength != null)
			{
				var set = pSelectionLength.GetSetMethod();
				set.Invoke(obj, new object[] { selectionLen });
			}
		}

		/// <summary>
		/// Finds the instance method named GetBindingExpression and the public static
		/// dependency-property field, for example TextProperty, including fields declared on base
		/// types. It then pushes the bound value to the source. Controls lacking either one are
		/// ignored.
		/// </summary>
		private static void EventHandler(object obj, string bindingFunc, string property)
		{
			var type = obj.GetType();
			var func = type.GetMethod(bindingFunc, BindingFlags.Instance | BindingFlags.Public);
			// XAML can use attached properties which do not define the method.
			if (func != null)
			{
				// If the property is not defined this XactBinding is being used outside of its area
				var p = type.GetField(property, BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy);
				if (p != null)
				{
					var bindExp = (BindingExpression)func.Invoke(obj, new[] { p.GetValue(null) });
					if (bindExp != null)
					{
						bindExp.UpdateSource();
					}
				}
			}
		}

		/// <summary>
		/// Attaches a private static method of this class, found by its name, to an event found by
		/// its name. Renaming a handler or changing a name constant silently stops the hook,
		/// because a missing event is skipped rather than reported.
		/// </summary>
		private static void HookEvent(DependencyObject obj, string eventName, string eventHandler)
		{
			var type = obj.GetType();
			var ev = type.GetEvent(eventName);
			if (ev != null)
			{
				var t = ev.EventHandlerType;
				var method = typeof(XactBinding).GetMethod(eventHandler,
					BindingFlags.Static | BindingFlags.NonPublic);
				var handler = Delegate.CreateDelegate(t, method);
				var addMethod = ev.GetAddMethod();
				addMethod.Invoke(obj, new object[] { handler });
			}
		}

		/// <summary>
		/// Removes handlers by reading the delegate from a public field that has the event's name
		/// on the declaring type. If the type keeps no such field, the method returns without
		/// removing anything.
		/// </summary>
		private static void UnHookEvent([NotNull]DependencyObject obj, [NotNull]string eventName, [NotNull]string eventHandler)
		{
			var type = obj.GetType();
			var evName = type.GetEvent(eventName);
			var evType = evName.DeclaringType;
			var evFieldName = evType.GetField(eventName);
			if (evFieldName == null)
			{
				return;
			}

			var dObj = evFieldName.GetValue(obj) as Delegate;
			if (dObj != null)
			{
				var invocList = dObj.GetInvocationList();
				var count = invocList.Length;
				// The "*" name removes every handler on the event, including handlers attached by
				// other code.
				if (eventHandler == "*")
				{
					for (int i = 0; i < count; i = checked(i + 1))
					{
						evName.RemoveEventHandler(obj, invocList[i]);
					}
				}
				else
				{
					var methodInfo = typeof(XactBinding).GetMethod(eventHandler, BindingFlags.Static | BindingFlags.NonPublic);
					for (int i = 0; i < count; i = checked(i + 1))
					{
						// Must compare the MethodInfo because RemoveEventHandler will break a lamda.
						Delegate del = invocList[i];
						// Only the first delegate whose method matches is removed, so a handler
						// attached twice needs two calls to be fully removed.
						if (del.Method == methodInfo)
						{
							evName.RemoveEventHandler(obj, del);
							return;
						}
					}
				}
			}
		}

		/// <summary>
		/// These strings must match the member names exactly, since all hooking and updating is
		/// done by reflection on them.
		/// </summary>
		private const string BINDING_EXPRESSION_FUNC = "GetBindingExpression";
		private const string LOADED_EVENT = "Loaded";
		private const string SELECTION_LENGTH = "SelectionLength";
		private const string SELECTION_START = "SelectionStart";
		private const string SETUP_RAD_COMBO_BOX = "SetupRadComboBox";
		private const string UNSETUP_RAD_COMBO_BOX = "UnSetupRadComboBox";
		private const string TEXT = "Text";

		private const string TEXT_CHANGED_EVENT = "TextChanged";
		private const string TEXT_PROPERTY = "TextProperty";
		private const string TEXT_CHANGED_HANDLER = "OnTextChanged";
		private const string TEXT_CHANGED_FOR_CASING_HANDLER = "OnTextChangedForCasing";

		private const string PASSWORD_CHANGED_EVENT = "PasswordChanged";
		private const string PASSWORD_PROPERTY = "PasswordProperty";

		private const string TEXT_INPUT_START_EVENT = "TextInputStart";
		private const string TEXT_INPUT_START_HANDLER = "OnTextInputStart";

		private const string TEXT_INPUT_EVENT = "TextInput";
		private const string RTF_PROPERTY = "RtfProperty";
		private const string TEXT_INPUT_HANDLER = "OnTextInput";

		private const string ALL_HANDLERS = "*";

		#endregion
	}
}
