/*
 * A WPF control holding overhead and profit figures as double dependency properties while exposing
 * them as strings. The string wrappers convert on each read and write, which is different from
 * bindings or XAML that go straight through the dependency properties and see the raw double.
 */
using System;
using System.Windows;
using Core.UI;
using System.Windows.Controls;

namespace Ixrerio.UI.EWD.ParameterInformation
{
    /// <summary>
    /// Interaction logic for OverheadAndProfit.xaml
    /// </summary>
    public partial class OverheadAndProfit : ControlBase
    {
        /// <summary>
        /// Registered as double while the wrapper below is string; the declared types differ on
        /// purpose, and default(double) makes the initial value 0.
        /// </summary>
        public static readonly DependencyProperty OverheadValueProperty =
            DependencyProperty.Register("OverheadValue", typeof(double), 
            typeof(OverheadAndProfit), new PropertyMetadata(default(double)));

        public static readonly DependencyProperty ProfitValueProperty = 
            DependencyProperty.Register("ProfitValue", typeof(double), 
            typeof(OverheadAndProfit), new PropertyMetadata(default(double)));

        public static readonly DependencyProperty UsesCumulativeProperty =
            DependencyProperty.Register("UsesCumulative", typeof (bool),
                typeof (OverheadAndProfit), new PropertyMetadata(false));

        public OverheadAndProfit()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The accessor converts the stored value on every read.
        /// </summary>
        public string OverheadValue
        {
            get { return Convert.ToString(GetValue(OverheadValueProperty)); }
            set { SetValue(OverheadValueProperty, Convert.ToDouble(value)); }
        }

        public string ProfitValue
        {
            get { return Convert.ToString(GetValue(ProfitValueProperty)); }
            // Formatting follows the current culture, so a stored 12.5 reads back as "12,5" where
            // the decimal separator is a comma.
            set { SetValue(ProfitValueProperty, Convert.ToDouble(value)); }
        }

        public bool UsesCumulative
        {
            get {return (bool) GetValue(UsesCumulativeProperty);}
            set { SetValue(UsesCumulativeProperty, value); }
        }
    }
}
