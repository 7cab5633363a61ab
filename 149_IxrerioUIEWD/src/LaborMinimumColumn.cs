using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Core.Sys;
using Core.UI;
using Core.UI.Converters;
using Telerik.Windows.Controls.GridView;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.UI.Low;

namespace Ixrerio.UI.EWD
{
    /// <summary>
    /// Shared columns settings
    /// </summary>
    public class LaborMinimumColumn : Telerik.Windows.Controls.GridViewBoundColumnBase
    {
        #region MaxLengthProperty

        /// <summary>
        /// Registered with null metadata, so the default is 0 and changes raise no callback; 0 or
        /// less leaves the edit box length unlimited.
        /// </summary>
        public static readonly DependencyProperty MaxLengthProperty = DependencyProperty.Register("MaxLength",
          typeof(int),
          typeof(LaborMinimumColumn),
          null);

        /// <summary>
        /// Used for text box in edit.
        /// </summary>
        public int MaxLength
        {
            get { return (int)GetValue(MaxLengthProperty); }
            set { SetValue(MaxLengthProperty, value); }
        }

        #endregion

        #region Methods

        #region overrides

        /// <summary>
        /// Creates the read-only cell. New rows get an empty text block.
        /// </summary>
        /// <param name="cell">Cell.</param>
        /// <param name="dataItem">Data item.</param>
        /// <returns>Framework element.</returns>
        public sealed override FrameworkElement CreateCellElement(GridViewCell cell,
          object dataItem)
        {
            // Only LaborMinimumsRow items get the custom handling; any other item falls through to
            // the stock Telerik cell.
            var row = dataItem as LaborMinimumsRow;
            if (row != null)
            {
                // implements the special features of Presenter
                if (row.IsNewRow == true)
                {
                    // A new row shows an empty, unbound block, so its value is neither displayed
                    // nor editable in this column.
                    return new TextBlock();
                }

                // order is important. check whether developer wants to use default function
                if (this.CellTemplate == null)
                {
                    // The default text block is used only when no CellTemplate is set; a template
                    // on the column always wins.
                    return this.GetBaseReadOnly(row); // It is not virtual. Do not override.
                }

                return base.CreateCellElement(cell, dataItem);
            }

            return base.CreateCellElement(cell, dataItem);
        }

        /// <summary>
        /// Creates the edit cell. New rows get an empty text block.
        /// </summary>
        /// <param name="cell">Cell.</param>
        /// <param name="dataItem">Data item.</param>
        /// <returns>Framework element.</returns>
        public sealed override FrameworkElement CreateCellEditElement(GridViewCell cell,
          object dataItem)
        {
            var row = dataItem as LaborMinimumsRow;
            if (row != null)
            {
                // implements the special features of Presenter
                if (row.IsNewRow == true)
                {
                    // New rows get a read-only text block even in edit mode, so nothing can be
                    // typed into this cell for them.
                    return new TextBlock();
                }

                // order is important. check whether developer wants to use default function
                if (this.CellEditTemplate == null)
                {
                    // Without a CellEditTemplate the edit box binds through DataMemberBinding; a
                    // set template takes precedence.
                    return this.GetBaseEditTextBox(row);
                }

                return base.CreateCellEditElement(cell, dataItem);
            }

            return base.CreateCellEditElement(cell, dataItem);
        }

        #endregion

        #region getDefault

        /// <summary>
        /// Binds to the column's data member binding and uses the alignment specified by user.
        /// Row is set as DataContext.
        /// </summary>
        [NotNull]
        protected TextBox GetBasicEditTextBox(string path, LaborMinimumsRow row, string matchingRegEx = null)
        {
            // The text binding comes from DataMemberBinding; the path argument is used only when
            // no DataMemberBinding is set.
            var tb = new PatternMatchingTextBox
                     {
                       DataContext = row,
                       Pattern = matchingRegEx,
                       TextAlignment = this.TextAlignment
                     };

            tb.SetBinding(TextBox.TextProperty, this.DataMemberBinding ?? this.GetBinding(path, BindingMode.OneWay));

            // TextBox.MaxLength of 0 already means no limit, so only positive values are copied.
            if (this.MaxLength > 0)
            {
                tb.MaxLength = this.MaxLength;
            }

            return tb;
        }

        [NotNull]
        protected FrameworkElement GetBaseReadOnly(LaborMinimumsRow row)
        {
            return this.GetReadOnlyTextBlock(this.GetPathForBinding(), this.DataFormatString, this.TextAlignment, row);
        }

        [NotNull]
        protected FrameworkElement GetBaseEditTextBox(LaborMinimumsRow row)
        {
            return this.GetBasicEditTextBox(this.GetPathForBinding(), row);
        }

        [NotNull]
        protected Binding GetBinding(
          string path,
          BindingMode mode,
          UpdateSourceTrigger trigger = UpdateSourceTrigger.Default)
        {
            return new Binding(path) { Mode = mode, UpdateSourceTrigger = trigger };
        }

        private string GetPathForBinding()
        {
            if (this.DataMemberBinding == null)
            {
                // With no DataMemberBinding the empty path binds the text to the row itself rather
                // than to a member.
                return string.Empty;
            }

            return ((System.Windows.Data.Binding)this.DataMemberBinding).Path.Path;
        }

        [NotNull]
        protected TextBlock GetReadOnlyTextBlock(string path, string format, TextAlignment textAlignment, LaborMinimumsRow row)
        {
            var tb = new TextBlock();
            tb.TextAlignment = textAlignment;

            var binding = this.GetBinding(path, BindingMode.OneWay);

            // An empty format string is skipped so the bound value is shown with its default
            // ToString.
            if (!string.IsNullOrEmpty(format))
            {
              binding.StringFormat = format;
            }

            tb.SetBinding(TextBlock.TextProperty, binding);
            return tb;
        }

        #endregion

        #endregion
    }
}
