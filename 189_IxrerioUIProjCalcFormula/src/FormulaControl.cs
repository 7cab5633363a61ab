/*
 * A WPF ContentPresenter displays a formula controller given as Source, using a template chosen by
 * FormulaTemplateSelector. Each time a template is applied, the code walks the visual tree and
 * attaches GotFocus handlers to known editor types. When an editor gets focus, it raises
 * FormulaFocusChanged carrying the binding path of that editor's value property.
 */
namespace Ixrerio.UI.ProjCalcFormula
{
	using Core.Sys;
	using Core.UI;
	using Core.UI.Extended;
	using Core.MP.Model.UI.Extended;
	using Core.MP.Presenter.UI.Extended;
	using Ixrerio.MP.ProjCalcFormula;

	using System;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Controls.Primitives;
	using System.Windows.Data;
	using System.Windows.Markup;
	using System.Windows.Media;

	using Telerik.Windows;
	using Telerik.Windows.Controls;

	/// <summary>
	/// Custom event argument class.
	/// </summary>
	public class FormulaFocusChangedArgs : EventArgs
	{
		/// <summary>
		/// Never null when raised here, because a missing binding path becomes an empty string.
		/// </summary>
		[NotNull]
		public string Path { get; set; }
	}
	public class FormulaControl : ContentPresenter
	{
		private FormulaTemplateSelector _templateSelector;
		public event EventHandler<FormulaFocusChangedArgs> FormulaFocusChanged;
		#region DEPENDENCY PROPERTIES
		/// <summary>
		/// Changes are routed to OnSourceChanged, which rebuilds Content and ContentTemplate.
		/// </summary>
		public static readonly DependencyProperty SourceProperty = DependencyProperty.Register("Source", typeof(IFormulaBusinessController), typeof(FormulaControl), new PropertyMetadata(OnSourceChanged));
		[CanBeNull]
		public IFormulaBusinessController Source
		{
			set { SetValue(SourceProperty, value); }
			get { return (IFormulaBusinessController) GetValue(SourceProperty); }
		}
		#endregion DEPENDENCY PROPERTIES
    /// <summary>
    /// Constructor
    /// </summary>
    public FormulaControl()
		{
			// Instantiate the template selector
			_templateSelector = new FormulaTemplateSelector();
			// Replace language dependent strings
			LanguageReplacer.Replace(this);
			// Initialize the resource dictionary
			ResourceDictionaryBase.SetDictionaryForControl(this);
		}
		private void GetBindingPathName([CanBeNull] DependencyProperty property, [CanBeNull] FrameworkElement control)
		{
			if (property == null || control == null)
				return;
			// Obtain the binding path for the property with the given dependency property.
			BindingExpression expression = control.GetBindingExpression(property);
			// An editor with no binding on the given property raises no event.
			if (expression != null)
				OnFormulaFocusChanged(expression.ParentBinding.Path.Path ?? string.Empty);
		}
		private void OnFormulaFocusChanged([NotNull] string path)
		{
			if (FormulaFocusChanged != null)
				FormulaFocusChanged(this, new FormulaFocusChangedArgs { Path = path });
		}

		private static void OnSourceChanged([NotNull] DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			FormulaControl c = d as FormulaControl;
			// Setting Source to null keeps the previous content and template.
			if (c == null || e.NewValue == null)
				return;
			c.SetTemplate();
		}
		/// <summary>
		/// Recursion stops at a matched editor, so its inner parts are not walked. A child that is
		/// not a FrameworkElement is skipped together with its subtree.
		/// </summary>
		private void SetupFocuasableObjects([NotNull] DependencyObject element)
		{
			int count = VisualTreeHelper.GetChildrenCount(element);
			for (int index = 0; index < count; index++)
			{
			    FrameworkElement child = VisualTreeHelper.GetChild(element, index) as FrameworkElement;
			    // The first matching type wins, so a subclass of TextBox is treated as a TextBox.
			    if (child is TextBox)
			    {
			        child.GotFocus += (o, e) =>
			            {
			                GetBindingPathName(TextBox.TextProperty, o as FrameworkElement);
			            };
			    }
			    else if (child is RadNumericUpDown)
			    {
			        child.GotFocus += (o, e) =>
			            {
			                GetBindingPathName(RadNumericUpDown.ValueProperty, o as FrameworkElement);
			            };
			    }
			    else if (child is XactUnitUpDown)
			    {
			        child.GotFocus += (o, e) =>
			            {
			                GetBindingPathName(XactUnitUpDown.ValueProperty, o as FrameworkElement);
			            };
			    }
			    else if (child is XactTimeUpDown)
			    {
			        child.GotFocus += (o, e) =>
			            {
			                GetBindingPathName(XactTimeUpDown.TimeProperty, o as FrameworkElement);
			            };
			    }
			    else if (child is RadComboBox)
			    {
			        child.GotFocus += (o, e) =>
			            {
			                // The path is read from SelectedValue, so a combo box bound only
			                // through SelectedItem reports nothing.
			                GetBindingPathName(Selector.SelectedValueProperty, o as FrameworkElement);
			            };
			    }
			    else if (child != null)
			    {
			        SetupFocuasableObjects(child);
			    }
			}
		}
		/// <summary>
		/// Sets the content and the template since the ContentProperty may have changed.
		/// </summary>
		private void SetTemplate()
		{
			// Content is assigned first, and the selector receives the same Source object.
			Content = Source;
			ContentTemplate = _templateSelector.SelectTemplate(Source, this);
		}
		public override void OnApplyTemplate()
		{
            // Content is usually the controller object, so the dictionary is only applied when it
            // is a visual element.
            FrameworkElement c = Content as FrameworkElement;
            if (c != null)
				ResourceDictionaryBase.SetDictionaryForControl(c);
			base.OnApplyTemplate();
			// The walk runs after base.OnApplyTemplate so that the visual tree exists. Each walk
			// adds new handlers without removing earlier ones.
			SetupFocuasableObjects(this);
		}
	}
}
