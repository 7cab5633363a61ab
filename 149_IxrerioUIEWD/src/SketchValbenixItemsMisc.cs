using System;
using System.Collections.Generic;
using System.Windows.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Markup;
using Core.UI.Converters;
using Sketch.Interface;
using Core.Sys;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Core.Sys.Windows;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Model;

namespace Ixrerio.UI.EWD
{
    /// <summary>
    /// Converts a nullable boolean value to a Visibility where false values return visible and true values return collapsed
    /// </summary>
        public class ReverseBoolToVisibilityConverter : IValueConverter
        {

            #region Public Methods

            /// <summary>
            /// A null value gives Collapsed, the same as true.
            /// </summary>
            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                if (value == null)
                    return Visibility.Collapsed;

                return (bool)value ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
            }

            public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                if (value == null)
                    return false;

                // ConvertBack treats only Collapsed as true, so Hidden gives false.
                return (Visibility)value == System.Windows.Visibility.Collapsed;
            }

            #endregion Public Methods
        }

        /// <summary>
        /// Converts a boolean value into a white or gray brush where True will give a white brush and False will give a gray brush
        /// </summary>
        public class BoolToBrushConverter : IValueConverter
        {
            /// <summary>
            /// The brushes are shared by every conversion from this converter instance.
            /// </summary>
            readonly SolidColorBrush _trueBrush = new SolidColorBrush(Colors.White);
            readonly SolidColorBrush _falseBrush = new SolidColorBrush(Colors.Gray);
        
            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                // A null value is treated as false.
                if (value == null)
                    return _falseBrush;

                if (!(bool)value)
                    return _falseBrush;
                return _trueBrush;
            }

            /// <summary>
            /// One-way only; a two-way binding throws when it writes back.
            /// </summary>
            public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                throw new NotImplementedException("This converter only works for one way binding");
            }
        }

        /// <summary>
        /// Converts a boolean value into a red or green brush where True will give a red brush and False will give a Green brush
        /// </summary>
        public class BoolToRedGreenBrushConverter : IValueConverter
        {
            readonly SolidColorBrush _trueBrush = new SolidColorBrush(Colors.Red);
            readonly SolidColorBrush _falseBrush = new SolidColorBrush(Colors.Green);

            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                // Null is treated as false and gives green.
                if (value == null)
                    return _falseBrush;

                if (!(bool)value)
                    return _falseBrush;
                return _trueBrush;
            }

            public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                throw new NotImplementedException("This converter only works for one way binding");
            }
        }


/// <summary>
/// Primarily used to store the question name, Number of associated objects, it's ValbenixItemActionItemQuestionChoice MassChange options, and the ReduceSelOptions,
/// in order to do all the massChange and reduce selection logic in one overridable control.
/// </summary>
public class MultAnsButton : RadButton
{
    #pragma warning disable CA1051 // Do not declare visible instance fields
    /// <summary>
    /// Public fields set once by the constructor; the lists are stored as passed, not copied.
    /// </summary>
    public String QuestionName;                                    // Determines what question the button is reacting to 
    public int NumOfAssocObjs;                                     // Determines how many objects the button acts upon
    public List<ValbenixItemActionItemQuestionChoice> MassChangeOptions;  // Determines what options this button can mass change
    public List<Tuple<IScripterDisplayObject, List<int>>> ReduceSelOptions; // Determine what options this button can filter the selection by
    #pragma warning restore CA1051 // Do not declare visible instance fields

    public MultAnsButton(String questionName, int numOfAssocObjs, List<ValbenixItemActionItemQuestionChoice> massChangeOpts, List<Tuple<IScripterDisplayObject, List<int>>> reduceSelOpts)
        {
            QuestionName = questionName;
            NumOfAssocObjs = numOfAssocObjs;
            MassChangeOptions = massChangeOpts;
            ReduceSelOptions = reduceSelOpts;
        }

}



/// <summary>
/// Project specific Data Column that places the tooltip (optional) correctly in the Valbenix items view.
/// </summary>
public class SketchValbenixItemsDataColumn : GridViewBoundColumnBase
{
    //Using a hack to concatenate the Cat and Sel columns, i could not get 2 columns to look right without creating this.
    public sealed override FrameworkElement CreateCellElement(GridViewCell cell, object dataItem)
    {
        // A custom CellTemplate replaces this text block and its tooltip.
        if (this.CellTemplate != null)
        {
            return base.CreateCellElement(cell, dataItem);
        }
        TextBlock textBlock = new TextBlock();
        textBlock.TextAlignment = this.TextAlignment;
        // The text language follows the application culture, so bound formats such as numbers and
        // dates are shown in that culture.
        textBlock.Language = XmlLanguage.GetLanguage(Core.Sys.Cultures.Current);

        var textBinding = GetBinding();

        textBlock.SetBinding(TextBlock.TextProperty, textBinding);

        // A hard cast: a data item that is not an IValbenixItemsLineItem throws, and only null skips
        // the tooltip.
        IValbenixItemsLineItem lineItem = (IValbenixItemsLineItem)dataItem;
        if (lineItem != null)
        {
            // Items missing from the price list show in red.
            if (!lineItem.ItemWasFoundInPriceList)
            {
                textBlock.Foreground = new SolidColorBrush(Colors.Red);
            }
            
            System.Windows.Controls.Label codeSel = new System.Windows.Controls.Label();
            codeSel.FontWeight = FontWeights.Bold;
            // The category and selection codes are joined with no separator.
            codeSel.Content = lineItem.Cat + lineItem.Sel;
            codeSel.SetValue(Grid.ColumnProperty, 0);

            System.Windows.Controls.Label descriptionCtrl = new System.Windows.Controls.Label();
            descriptionCtrl.Content = lineItem.Description;
            descriptionCtrl.SetValue(Grid.ColumnProperty, 1);

            Grid officialToolTipContent = new Grid();
            officialToolTipContent.ColumnDefinitions.Add(new ColumnDefinition());
            officialToolTipContent.ColumnDefinitions.Add(new ColumnDefinition());
            officialToolTipContent.Children.Add(codeSel);
            officialToolTipContent.Children.Add(descriptionCtrl);

            // A waste of "0" or empty adds no waste column; any other value adds a third column.
            if (!String.IsNullOrEmpty(lineItem.Waste) && String.Compare(lineItem.Waste, "0") != 0) 
             {
                officialToolTipContent.ColumnDefinitions.Add(new ColumnDefinition());

                System.Windows.Controls.Label wasteCtrl = new System.Windows.Controls.Label();

                // The auto value is shown as it is; numeric values get a percent sign, such as "5"
                // shown as "5%".
                if (String.Compare(lineItem.Waste, RS.AUTO_UPPERCASE, StringComparison.OrdinalIgnoreCase) == 0) // AUTO WASTE
                {
                    wasteCtrl.Content = $"{RS.WASTE1} {lineItem.Waste}";
                }
                else
                {
                    wasteCtrl.Content = $"{RS.WASTE1} {lineItem.Waste}%";
                }

                wasteCtrl.SetValue(Grid.ColumnProperty, 2);
                officialToolTipContent.Children.Add(wasteCtrl);
            }

            ToolTipService.SetToolTip(textBlock, officialToolTipContent);
        }

        return textBlock;
    }

    private Binding GetBinding()
    {
        string bindingPath = string.Empty;
        // An explicit DataFormatString overrides any StringFormat on the member binding.
        string bindingStringFormat = !string.IsNullOrEmpty(this.DataFormatString) ? this.DataFormatString : string.Empty;

        if (this.DataMemberBinding != null)
        {
            bindingPath = ((System.Windows.Data.Binding)this.DataMemberBinding).Path.Path;

            if (string.IsNullOrEmpty(bindingStringFormat))
            {
                bindingStringFormat = this.DataMemberBinding.StringFormat;
            }
        }

        // With no DataMemberBinding the path is empty, so the text binds to the whole data item.
        Binding binding = new Binding(bindingPath);
        binding.Mode = BindingMode.OneWay;

        if (!string.IsNullOrEmpty(bindingStringFormat))
        {
            binding.StringFormat = bindingStringFormat;
        }

        return binding;
    }
}
}
