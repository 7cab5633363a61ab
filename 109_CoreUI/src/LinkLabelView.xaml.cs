/*
 * WPF control wrapping a link button, with Text, Link, TextSize and LinkCommand exposed as
 * dependency properties for XAML binding. Text changes are forwarded to TextChanged, button clicks
 * to LinkClicked, and CleanUpControl undoes bindings, handlers and style values. The class
 * attribute exempts the button from translation by its field name.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Core.Sys;

namespace Core.UI
{
	[LanguageReplacerHelper(ShouldBeTranslatedFromParent = true, NamesOfControlsThatShouldNeverBeTranslated = new string[] { "_leaveThisNameAloneForL10nPurposes_linkLabelBtn" })]
	public partial class LinkLabelView : ControlBase
	{
		public LinkLabelView()
		{
			InitializeComponent();
		}

		#region Actions, Commands, etc.

		// Registered with a null default, so LinkCommand is null until it is set or bound.
		[NotNull]
		public static readonly DependencyProperty LinkCommandProperty =
			DependencyProperty.Register(
				"LinkCommand",
				typeof(ICommand),
				typeof(LinkLabelView),
				new PropertyMetadata(null));

		public ICommand LinkCommand
		{
			get { return (ICommand)GetValue(LinkCommandProperty); }
			set { SetValue(LinkCommandProperty, value); }
		}

		[NotNull]
		public static readonly DependencyProperty LinkCommandParameterProperty =
			DependencyProperty.Register(
				"LinkCommandParameter",
				typeof(object),
				typeof(LinkLabelView),
				new PropertyMetadata(null));

		public object LinkCommandParameter
		{
			get { return GetValue(LinkCommandParameterProperty); }
			set { SetValue(LinkCommandParameterProperty, value); }
		}
		#endregion // Actions
		#region Text and TextChanged

		// Registered under the name "Text", not "LinkText", so bindings and styles must use Text;
		// every value change runs TextChangedExecute.
		[NotNull]
		public static readonly DependencyProperty LinkTextProperty =
			DependencyProperty.Register(
				"Text",
				typeof(string),
				typeof(LinkLabelView),
				new PropertyMetadata(null, new PropertyChangedCallback(TextChangedExecute)));

		public event Action<string, string> TextChanged;

		// Forwards a change to that instance's TextChanged, passing the new text first and the old
		// text second; cleared text arrives as null.
		private static void TextChangedExecute(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
		{
			if (dependencyObject is LinkLabelView)
			{
				var source = dependencyObject as LinkLabelView;
				SysAction.RunAction(source.TextChanged, dependencyPropertyChangedEventArgs.NewValue as string, dependencyPropertyChangedEventArgs.OldValue as string);
			}
		}

		[Category("Links")]
		public string Text
		{
			get { return (string)GetValue(LinkTextProperty); }
			set { SetValue(LinkTextProperty, value); }
		}
		#endregion // Text
		#region Link, Size, etc.

		[NotNull]
		public static readonly DependencyProperty LinkProperty =
			DependencyProperty.Register(
			"Link",
			typeof(string),
			typeof(LinkLabelView),
			null);

		[Category("Links")]
		public string Link
		{
			get { return (string)GetValue(LinkProperty); }
			set { SetValue(LinkProperty, value); }
		}

		// TextSize holds a string, not a number; like Link, its null metadata gives a null default
		// and no change callback.
		[NotNull]
		public static readonly DependencyProperty TextSizeProperty =
			DependencyProperty.Register(
			"TextSize",
			typeof(string),
			typeof(LinkLabelView),
			null);

		[Category("Links")]
		public string TextSize
		{
			get { return (string)GetValue(TextSizeProperty); }
			set { SetValue(TextSizeProperty, value); }
		}
		#endregion // Link
		#region Events

		// Removes bindings and the click handler before the base cleanup, then resets style values
		// and DataContext; afterwards clicks no longer raise LinkClicked.
		public override void CleanUpControl()
		{
			BindingOperations.ClearAllBindings(this);
			CommandBindings.Clear();
			// The handler is reached through the button's field name, which the class attribute
			// also lists, so renaming the field affects both.
			_leaveThisNameAloneForL10nPurposes_linkLabelBtn.Click -= RadButton_Click;

			// Comes after ClearAllBindings, so this null is a local value with no binding left to
			// refill it.
			LinkCommand = null;
			base.CleanUpControl();

			//cleanup style properties
			ClearStyleProperties();
			DataContext = null;
		}

		// ClearValue drops local values, so each property falls back to its style, inherited or
		// default value.
		private void ClearStyleProperties()
		{
			ClearValue(BackgroundProperty);
			ClearValue(ForegroundProperty);
			ClearValue(HorizontalContentAlignmentProperty);
			ClearValue(VerticalContentAlignmentProperty);
			ClearValue(VerticalAlignmentProperty);
			ClearValue(HorizontalAlignmentProperty);
		}

		[Category("Link Events")]
		public event RoutedEventHandler LinkClicked;

		// Re-raises the click as LinkClicked with this control as sender and fresh
		// RoutedEventArgs, so the button's own event data is not passed on; with no subscribers
		// nothing happens.
		private void RadButton_Click(object sender, RoutedEventArgs e)
		{
			if (LinkClicked != null)
			{
				LinkClicked(this, new RoutedEventArgs());
			}
		}
		#endregion // Events
	}
}
