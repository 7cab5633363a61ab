using System.Windows;
using System.Windows.Controls;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.ClaimManager.Presenter;

namespace Ixrerio.UI.ClaimManager
{
    /// <summary>
    /// The Expense control that will organize the incurred and normal
    /// expense values
    /// </summary>
    public partial class ExpenseControl : ControlBase
    {
        ///------------------------------------------------------------------------------
        public ExpenseControl()
        {
            InitializeComponent();
        }

        ///------------------------------------------------------------------------------
        /// <summary>
        /// The Dependency property for the expense label.
        /// </summary>
        ///------------------------------------------------------------------------------
        public static readonly DependencyProperty LabelProperty =
            DependencyProperty.Register("Label",
                                 typeof(string),
                                 typeof(ExpenseControl),
                                 new PropertyMetadata(string.Empty));

        ///------------------------------------------------------------------------------
        /// <summary>
        /// Accessor/mutator of the LabelProperty.  Used as the label for the control.
        /// </summary>
        ///------------------------------------------------------------------------------
        [NotNull]
        public string Label
        {
            get { return (string)GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }

        ///------------------------------------------------------------------------------
        /// <summary>
        /// The Dependency property for the expense other label text box's max length.
        /// </summary>
        ///------------------------------------------------------------------------------
        public static readonly DependencyProperty OtherTextBoxMaxLengthProperty =
            DependencyProperty.Register("OtherTextBoxMaxLength",
                                 typeof(int),
                                 typeof(ExpenseControl),
                                 new PropertyMetadata(0));

        ///------------------------------------------------------------------------------
        /// <summary>
        /// Accessor/mutator of the OtherTextBoxMaxLengthProperty.  Used as the max length for the other label text box
        /// </summary>
        ///------------------------------------------------------------------------------
        [NotNull]
        public int OtherTextBoxMaxLength
        {
            get { return (int)GetValue( OtherTextBoxMaxLengthProperty ); }
            set { SetValue( OtherTextBoxMaxLengthProperty, value ); }
        }

        ///------------------------------------------------------------------------------
        /// <summary>
        /// The Dependency property for the expense other text.
        /// </summary>
        ///------------------------------------------------------------------------------
        public static readonly DependencyProperty OtherTextProperty =
            DependencyProperty.Register("OtherText",
                                 typeof(string),
                                 typeof(ExpenseControl),
                                 new PropertyMetadata(string.Empty));

        ///------------------------------------------------------------------------------
        /// <summary>
        /// Accessor/mutator of the OtherTextProperty.  Used as the other text for the control.
        /// </summary>
        ///------------------------------------------------------------------------------
        [NotNull]
        public string OtherText
        {
            get { return (string)GetValue(OtherTextProperty); }
            set { SetValue(OtherTextProperty, value); }
        }

        ///------------------------------------------------------------------------------
        /// <summary>
        /// The Dependency property for the normal expense value.
        /// </summary>
        ///------------------------------------------------------------------------------
        public static readonly DependencyProperty NormalValueProperty =
            DependencyProperty.Register("NormalValue",
                                 typeof(double),
                                 typeof(ExpenseControl),
                                 new PropertyMetadata(0.0));

        ///------------------------------------------------------------------------------
        /// <summary>
        /// Accessor/mutator of the NormalValueProperty.  Used as the normal expense 
        /// amount for the control.
        /// </summary>
        ///------------------------------------------------------------------------------
        [NotNull]
        public double NormalValue
        {
            get { return (double)GetValue(NormalValueProperty); }
            set { SetValue(NormalValueProperty, value); }
        }

        ///------------------------------------------------------------------------------
        /// <summary>
        /// The Dependency property for the incurred expense value.
        /// </summary>
        ///------------------------------------------------------------------------------
        public static readonly DependencyProperty IncurredValueProperty =
            DependencyProperty.Register("IncurredValue",
                                 typeof(double),
                                 typeof(ExpenseControl),
                                 new PropertyMetadata(0.0));

        ///------------------------------------------------------------------------------
        /// <summary>
        /// Accessor/mutator of the IncurredValueProperty.  Used as the incurred expense 
        /// amount for the control.
        /// </summary>
        ///------------------------------------------------------------------------------
        [NotNull]
        public double IncurredValue
        {
            get { return (double)GetValue(IncurredValueProperty); }
            set { SetValue(IncurredValueProperty, value); }
        }

        ///------------------------------------------------------------------------------
        /// <summary>
        /// The Dependency property for expense is 'other' or not.
        /// </summary>
        ///------------------------------------------------------------------------------
        public static readonly DependencyProperty IsOtherProperty =
            DependencyProperty.Register("IsOther",
                                 typeof(bool),
                                 typeof(ExpenseControl),
                                 new PropertyMetadata(false));

        ///------------------------------------------------------------------------------
        /// <summary>
        /// Accessor/mutator of the IsOtherProperty.  Used to determine if the control
        /// has an "other" expense line.
        /// </summary>
        ///------------------------------------------------------------------------------
        [NotNull]
        public bool IsOther
        {
            get { return (bool)GetValue(IsOtherProperty); }
            set { SetValue(IsOtherProperty, value); }
        }

        ///------------------------------------------------------------------------------
        /// <summary>
        /// The Dependency property for disabling the total row.
        /// </summary>
        ///------------------------------------------------------------------------------
        public static readonly DependencyProperty NotTotalExpenseProperty =
            DependencyProperty.Register("NotTotalExpense",
                                 typeof(bool),
                                 typeof(ExpenseControl),
                                 new PropertyMetadata(true));

        ///------------------------------------------------------------------------------
        /// <summary>
        /// Accessor/mutator of the NotTotalExpenseProperty.  Used to disable the total
        /// row when the control is a place holder for the column names.
        /// </summary>
        ///------------------------------------------------------------------------------
        public bool NotTotalExpense
        {
            get { return (bool)GetValue(NotTotalExpenseProperty); }
            set { SetValue(NotTotalExpenseProperty, value); }
        }

        ///------------------------------------------------------------------------------
        /// <summary>
        /// The Dependency property for the normal expense total visibility.
        /// </summary>
        ///------------------------------------------------------------------------------
        public static readonly DependencyProperty IsNormalTotalVisibleProperty =
            DependencyProperty.Register("IsNormalTotalVisible",
                                 typeof(bool),
                                 typeof(ExpenseControl),
                                 new PropertyMetadata(false));

        ///------------------------------------------------------------------------------
        /// <summary>
        /// Accessor/mutator of the IsNormalTotalVisibleProperty.  Used to determine if
        /// the normal total row is visible in the expense control.
        /// </summary>
        ///------------------------------------------------------------------------------
        public bool IsNormalTotalVisible
        {
            get { return (bool)GetValue(IsNormalTotalVisibleProperty); }
            set { SetValue(IsNormalTotalVisibleProperty, value); }
        }

        ///------------------------------------------------------------------------------
        /// <summary>
        /// The Dependency property for the incurred expense total visibility.
        /// </summary>
        ///------------------------------------------------------------------------------
        public static readonly DependencyProperty IsIncurredTotalVisibleProperty =
            DependencyProperty.Register("IsIncurredTotalVisible",
                                 typeof(bool),
                                 typeof(ExpenseControl),
                                 new PropertyMetadata(false));

        ///------------------------------------------------------------------------------
        /// <summary>
        /// Accessor/mutator of the IsIncurredTotalVisibleProperty.  Used to determine if
        /// the incurred total row is visible in the expense control.
        /// </summary>
        ///------------------------------------------------------------------------------
        public bool IsIncurredTotalVisible
        {
            get { return (bool)GetValue(IsIncurredTotalVisibleProperty); }
            set { SetValue(IsIncurredTotalVisibleProperty, value); }
        }

        ///------------------------------------------------------------------------------
        /// <summary>
        /// The Dependency property for the incurred and normal number boxes enabled.
        /// </summary>
        ///------------------------------------------------------------------------------
        public static readonly DependencyProperty AmountsEnabledProperty =
            DependencyProperty.Register("AmountsEnabled",
                                 typeof(bool),
                                 typeof(ExpenseControl),
                                 new PropertyMetadata(true));

        ///------------------------------------------------------------------------------
        /// <summary>
        /// Accessor/mutator of the AmountsEnabledProperty.  Used for client determined
        /// enabled/disabled amounts in the expense control.
        /// </summary>
        ///------------------------------------------------------------------------------
        [NotNull]
        public bool AmountsEnabled
        {
            get { return (bool) GetValue(AmountsEnabledProperty); }
            set { SetValue(AmountsEnabledProperty, value); }
        }

        ///------------------------------------------------------------------------------
        /// <summary>
        /// Handles the other expense text changed event
        /// </summary>
        ///------------------------------------------------------------------------------
        private void _otherText_TextChanged(object sender, TextChangedEventArgs args)
        {
            // Amounts stay enabled unless this is an "other" row with no description, so an
            // "other" amount can't be entered without saying what it is. Example: IsOther true and
            // the text cleared gives false, and both values are reset to 0.0. For rows that are
            // not "other" the result is always true.
            AmountsEnabled = !IsOther || !string.IsNullOrEmpty( _otherText.Text );
            if( !AmountsEnabled )
            {
                // Zeroing here means that clearing the description also drops any amounts already
                // entered, so no value stays behind without its label.
                NormalValue = 0.0;
                IncurredValue = 0.0;
            }
        }
    }
}
