#if false // No caller; its .xaml and the ComparisonType it switches on (SmartList, Text, Currency, ...) are not in the tree.
using System;
using System.Windows.Controls;
using Core.Sys;
using Telerik.Windows.Controls;
using System.Collections.Generic;
using System.Windows;
using Core.Data;
using System.Windows.Media;
using System.Windows.Input;
using Core.Win32;


namespace Core.UI
{
	public partial class ComparisonParametersControl : ControlBase
	{
		/// <summary>
		/// Registered with a single default Dictionary instance, so every control that has not run
		/// SetupNumericComparisons reads that same shared empty dictionary.
		/// </summary>
		protected static readonly DependencyProperty NumericComparisonsProperty = DependencyProperty.Register("NumericComparisons", typeof(Dictionary<ComparisonEnum, string>), typeof(ComparisonParametersControl), new PropertyMetadata(new Dictionary<ComparisonEnum, string>()));
		protected static readonly DependencyProperty TextComparisonsProperty = DependencyProperty.Register("TextComparisons", typeof(Dictionary<ComparisonEnum, string>), typeof(ComparisonParametersControl), new PropertyMetadata(new Dictionary<ComparisonEnum, string>()));
		public static readonly DependencyProperty InnerControlMarginProperty = DependencyProperty.Register("InnerControlMargin", typeof(Thickness), typeof(ComparisonParametersControl), new PropertyMetadata(new Thickness(2,0,2,0)));
		public static readonly DependencyProperty ComparisonProperty = DependencyProperty.Register("Comparison", typeof(ComparisonEnum), typeof(ComparisonParametersControl), new PropertyMetadata(ComparisonEnum.Equal));
		public static readonly DependencyProperty FirstValueProperty = DependencyProperty.Register("FirstValue", typeof(object), typeof(ComparisonParametersControl), null);
		public static readonly DependencyProperty SecondValueProperty = DependencyProperty.Register("SecondValue", typeof(object), typeof(ComparisonParametersControl), null);
		public static readonly DependencyProperty MinNumericalValueProperty = DependencyProperty.Register("MinNumericalValue", typeof(object), typeof(ComparisonParametersControl), null);
		public ComparisonParametersControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Must run before the template parts are used: it fills the comparison list and swaps in
		/// the matching template from Resources. An unlisted ComparisonType keeps the current
		/// template and still resets MinNumericalValue.
		/// </summary>
		public void Initialize(ComparisonType comparisonType)
		{
			switch (comparisonType)
			{
				case ComparisonType.SmartList:
				{
					SetupTextComparisons();
					Template = (ControlTemplate)Resources["SmartList"];
					break;
				}
				case ComparisonType.Text:
				{
					SetupTextComparisons();
					Template = (ControlTemplate)Resources["Text"];
					break;
				}
				case ComparisonType.Currency:
				{
					SetupNumericComparisons();
					Template = (ControlTemplate)Resources["Currency"];
					break;
				}
				case ComparisonType.Numeric:
				{
					SetupNumericComparisons();
					Template = (ControlTemplate)Resources["Numeric"];
					break;
				}
                case ComparisonType.Percentage:
                {
                    SetupNumericComparisons();
                    Template = (ControlTemplate)Resources["Percentage"];
                    break;
                }
				// Date and DateTime share one template and the numeric comparison set, so dates
				// offer greater, less, equal and between.
				case ComparisonType.Date:
                case ComparisonType.DateTime:
				{
					SetupNumericComparisons();
					Template = (ControlTemplate)Resources["Date"];
					break;
				}
			}
			// Set after the template switch for every type, so each Initialize call resets the
			// lower bound to 0.
			MinNumericalValue = 0;
		}

		private void SetupNumericComparisons()
		{
			// A fresh dictionary is assigned rather than the existing one changed, so the property
			// change is raised and bindings to the list refresh.
			var comparisons = new Dictionary<ComparisonEnum, string>();
			comparisons.Add(ComparisonEnum.GreaterThan, TagTypeText.GetFilterComparisonText(ComparisonEnum.GreaterThan));
			comparisons.Add(ComparisonEnum.LessThan, TagTypeText.GetFilterComparisonText(ComparisonEnum.LessThan));
			comparisons.Add(ComparisonEnum.Equal, TagTypeText.GetFilterComparisonText(ComparisonEnum.Equal));
			comparisons.Add(ComparisonEnum.Between, TagTypeText.GetFilterComparisonText(ComparisonEnum.Between));
			NumericComparisons = comparisons;
		}

		private void SetupTextComparisons()
		{
			var comparisons = new Dictionary<ComparisonEnum, string>();
			comparisons.Add(ComparisonEnum.Contains, TagTypeText.GetFilterComparisonText(ComparisonEnum.Contains));
			comparisons.Add(ComparisonEnum.BeginsWith, TagTypeText.GetFilterComparisonText(ComparisonEnum.BeginsWith));
			comparisons.Add(ComparisonEnum.Equal, TagTypeText.GetFilterComparisonText(ComparisonEnum.Equal));
			comparisons.Add(ComparisonEnum.EndsWith, TagTypeText.GetFilterComparisonText(ComparisonEnum.EndsWith));
			TextComparisons = comparisons;
		}

		protected Dictionary<ComparisonEnum, string> NumericComparisons
		{
			get { return (Dictionary<ComparisonEnum, string>) GetValue(NumericComparisonsProperty); }
			set { SetValue(NumericComparisonsProperty, value); }
		}

		protected Dictionary<ComparisonEnum, string> TextComparisons
		{
			get { return (Dictionary<ComparisonEnum, string>) GetValue(TextComparisonsProperty); }
			set { SetValue(TextComparisonsProperty, value); }
		}

		/// <summary>
		/// Ignores events that add no item or several items, so clearing the selection leaves the
		/// second value visibility unchanged.
		/// </summary>
		private void _relationalOperatorCB_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (e.AddedItems.Count != 1)
				return;

			RadComboBox comboBox = (RadComboBox)sender;
			ControlTemplate template = comboBox.Template;
			comboBox.Template = null; // this will invalidate template, but RadComboBox has some kind of defect and does not update Content property
			comboBox.Template = template; // force again item selected event, now Content property should be updated
			// Looked up by name in the visual tree, so every template that can pick Between must
			// contain an element named _secondValueControl or the visibility change throws on
			// null.
			FrameworkElement secondValueControl = (FrameworkElement)this.GetTemplateChildByName("_secondValueControl");
			// Only Between needs two values. Items are the key/value pairs of the comparison
			// dictionaries, so the cast holds only while ItemsSource binds to them.
			if (((KeyValuePair<ComparisonEnum, string>)e.AddedItems[0]).Key == ComparisonEnum.Between)
			{
				secondValueControl.Visibility = Visibility.Visible;
			}
			else
			{
				secondValueControl.Visibility = Visibility.Collapsed;
			}
		}
		
		public ComparisonEnum Comparison
		{
			get { return (ComparisonEnum) GetValue(ComparisonProperty); }
			set { SetValue(ComparisonProperty, value); }
		}
		
		public object FirstValue
		{
			get { return GetValue(FirstValueProperty); }
			set { SetValue(FirstValueProperty, value); }
		}
		
		public object SecondValue
		{
			get { return GetValue(SecondValueProperty); }
			set { SetValue(SecondValueProperty, value); }
		}
		
		public object MinNumericalValue
		{
			get { return GetValue(MinNumericalValueProperty); }
			set { SetValue(MinNumericalValueProperty, value); }
		}

		public Thickness InnerControlMargin
		{
			get { return (Thickness) GetValue(InnerControlMarginProperty); }
			set
			{
				SetValue(InnerControlMarginProperty, value);
			}
		}

		/// <summary>
		/// Marking the click handled stops the control's default mouse handling, so the whole
		/// number stays selected and typing replaces it.
		/// </summary>
		private void FocusRadNumericUpDownText(object sender, MouseButtonEventArgs e)
		{
			e.Handled = true;
			RadNumericUpDown upDown = (RadNumericUpDown) sender;
			upDown.SelectAll();
		}

		/// <summary>
		/// Reads the first visual child's Width and Height while it is briefly Visible, then
		/// restores its own visibility. The control keeps that size, so the layout does not shift
		/// the way it would for a collapsed child.
		/// </summary>
		private void MimicHiddenVisibility(object sender, RoutedEventArgs e)
		{
			FrameworkElement firstChild = (FrameworkElement) VisualTreeHelper.GetChild(this, 0);
			Visibility originalVisibility = firstChild.Visibility;
			firstChild.Visibility = Visibility.Visible;
			Width = firstChild.Width;
			Height = firstChild.Height;
			firstChild.Visibility = originalVisibility;
		}
	}
}
#endif
