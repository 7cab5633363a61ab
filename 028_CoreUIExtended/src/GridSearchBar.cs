/*
 * Adds a free-text search box that filters a Telerik RadGridView across its columns. On the first
 * text change after RadGridView is set, GridSearchBar builds a GridRowContainsFilterDescriptor
 * from the grid's bound columns and makes it the grid's only filter descriptor; each later change
 * sets its FilterValue. The descriptor holds one child FilterDescriptor per eligible column,
 * combined with Or, so a row passes when any column matches. Before assigning the search text to
 * each child, it converts the text to that column's type.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using Core.Sys;

using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using Telerik.Windows.Controls.GridView;

using Core.UI.WPF;

namespace Core.UI.Extended
{
    public class GridRowContainsFilterDescriptor : FilterDescriptorBase
    {
        private readonly CompositeFilterDescriptor _compositeFilterDesriptor;
        private string filterValue;
        private static readonly System.Linq.Expressions.ConstantExpression TrueExpression = System.Linq.Expressions.Expression.Constant(true);

        public GridRowContainsFilterDescriptor(System.Collections.Generic.IEnumerable<GridViewBoundColumnBase> columns)
        {
            this._compositeFilterDesriptor = new CompositeFilterDescriptor();
            this._compositeFilterDesriptor.LogicalOperator = FilterCompositionLogicalOperator.Or;
            // Columns are read once, here. Columns whose visibility changes later, or that are
            // added later, never gain or lose child filters. Only visible columns with a known
            // type are kept, and bool and CountryType columns are skipped.
            foreach(var column in columns)
            {
                if(column.IsVisible && column.DataType!=null && column.DataType!=typeof(bool) && column.DataType!=typeof(CountryType))
                {
                    this._compositeFilterDesriptor.FilterDescriptors.Add(this.CreateFilterForColumn(column));
                }
            }
        }

        public string FilterValue
        {
            get { return filterValue; }
            set
            {
                // Because the comparison is ordinal, a change in case alone, such as "abc" to
                // "ABC", still converts the values again and raises the change.
                if (!String.Equals(filterValue, value, StringComparison.Ordinal))
                {
                    filterValue = value;
                    this.UpdateCompositeFilterValues();
                    this.OnPropertyChanged("FilterValue");
                }
            }
        }

        protected override System.Linq.Expressions.Expression CreateFilterExpression(System.Linq.Expressions.ParameterExpression parameterExpression)
        {
            // Empty or whitespace text gives a constant true expression, so every row passes and
            // the grid shows all rows.
            if(String.IsNullOrWhiteSpace(this.FilterValue))
            {
                return TrueExpression;
            }
            return this._compositeFilterDesriptor.CreateFilterExpression(parameterExpression);
        }

        private IFilterDescriptor CreateFilterForColumn(GridViewBoundColumnBase column)
        {
            // IsEqualTo is used only for exact int, double and decimal types; a nullable int
            // column or a DateTime column gets Contains.
            var filterOperator = GetFilterOperatorForType(column.DataType);

            // filterValue is still null while the constructor builds these descriptors; real
            // values arrive through UpdateCompositeFilterValues. Reference-type columns are
            // compared as strings.
            var filterDescriptor = new FilterDescriptor(column.UniqueName, filterOperator, filterValue)
            {
                MemberType = column.DataType.IsValueType ? column.DataType : typeof(string),
                IsCaseSensitive = false
            };
            return filterDescriptor;
        }

        private static FilterOperator GetFilterOperatorForType(Type dataType)
        {
            if (dataType == typeof(int) || dataType == typeof(double) || dataType == typeof(decimal))
            {
                return FilterOperator.IsEqualTo;
            }
            return FilterOperator.Contains;
        }

        private void UpdateCompositeFilterValues()
        {
            foreach (FilterDescriptor descriptor in this._compositeFilterDesriptor.FilterDescriptors)
            {
                // If conversion fails, the member type's default is used; double and decimal
                // columns get their minimum value instead, so "abc" does not match rows holding 0.
                object value = DefaultValue(descriptor.MemberType);
                try
                {
                    // Typing "12" gives int columns 12, double columns 12.0 and string columns
                    // "12" for Contains. Typing "abc" makes this call throw, so double columns get
                    // Double.MinValue and int columns end at Int32.MinValue after the int step
                    // below.
                    value = System.Convert.ChangeType(this.FilterValue, descriptor.MemberType, System.Globalization.CultureInfo.CurrentCulture);
                }
                catch
                {
                    if (descriptor.MemberType == typeof(double))
                    {
                        value = Double.MinValue;
                    }
                    else if (descriptor.MemberType == typeof(decimal))
                    {
                        value = Decimal.MinValue;
                    }
                }

                DateTime dt;
                // This step runs after the conversion attempt and replaces its result when the
                // text parses as a date in the current culture; otherwise the earlier value stays.
                if (descriptor.MemberType.IsAssignableFrom(typeof(DateTime)) && DateTime.TryParse(this.FilterValue, out dt))
                {
                    value = dt;
                }

                if (descriptor.MemberType.IsAssignableFrom(typeof(XWDateTime)))
                {
                    // XWDateTime columns receive the parsed date wrapped as UTC; text that does
                    // not parse is passed through as the raw string.
                    if (DateTime.TryParse(this.FilterValue, out dt))
                    {
                        value = new XWDateTime(dt, SaveFormat.Utc);
                    }
                    else
                    {
                        value = this.filterValue;
                    }
                }

                // For int columns this replaces the ChangeType result. Text that fails to parse
                // becomes Int32.MinValue rather than the default 0, so "abc" does not match rows
                // holding 0.
                if (descriptor.MemberType.IsAssignableFrom(typeof(int)))
                {
                    int e;
                    if (Int32.TryParse(this.FilterValue, out e))
                    {
                        value = e;
                    }
                    else
                    {
                        value = Int32.MinValue;
                    }
                }

                descriptor.Value = value;
            }
        }

        private static object DefaultValue(Type type)
        {
            // Activator.CreateInstance on a value type gives its zero value, for example 0 for
            // int.
            if (type.IsValueType)
            {
                return Activator.CreateInstance(type);
            }
            return null;
        }
    }

    public partial class GridSearchBar : ControlBase
    {
        private GridRowContainsFilterDescriptor _customFilterDescriptor;
        /// <summary>
        /// There is no change callback, so assigning a grid does not install the filter by itself;
        /// that happens lazily in CustomFilterDescriptor.
        /// </summary>
        public static readonly DependencyProperty RadGridViewProperty = DependencyProperty.Register("RadGridView", typeof(RadGridView), typeof(GridSearchBar), new PropertyMetadata((PropertyChangedCallback)null));

        public GridSearchBar()
            : base()
        {
            InitializeComponent();
        }

        private void OnEraseClick(object sender, RoutedEventArgs routedEventArgs)
        {
            // Clearing the text raises TextChanged, which sets an empty FilterValue and so shows
            // all rows again.
            this._searchTextBox.Text = string.Empty;
            this._searchTextBox.Focus();
        }

        private void OnSearchTextChanged(object sender, TextChangedEventArgs e)
        {
            // Text typed before a grid is assigned is not applied until the next text change.
            if(this.RadGridView==null)
            {
                return;
            }

            this.CustomFilterDescriptor.FilterValue = this._searchTextBox.Text;
            _searchTextBox.Focus();
        }

        private GridRowContainsFilterDescriptor CustomFilterDescriptor
        {
            get
            {
                if (this.RadGridView == null)
                {
                    return null;
                }

                // The descriptor is created once and cached, so it stays attached to the first
                // grid even if RadGridView is later set to another one. Clearing first removes
                // every filter descriptor already on the grid.
                if (this._customFilterDescriptor == null)
                {
                    this._customFilterDescriptor = new GridRowContainsFilterDescriptor(this.RadGridView.Columns.OfType<GridViewBoundColumnBase>());
                    this.RadGridView.FilterDescriptors.Clear();
                    this.RadGridView.FilterDescriptors.Add(this._customFilterDescriptor);
                }
                return this._customFilterDescriptor;
            }
        }

        public RadGridView RadGridView
        {
            get { return (RadGridView)GetValue(RadGridViewProperty); }
            set { SetValue(RadGridViewProperty, value); }
        }
    }
}
