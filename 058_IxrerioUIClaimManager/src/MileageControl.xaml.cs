using System.Windows;

namespace Ixrerio.UI.ClaimManager
{
    /// <summary>
    /// Interaction logic for MileageControl.xaml
    /// </summary>
    public partial class MileageControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MileageControl"/> class.
        /// </summary>
        public MileageControl()
        {
            InitializeComponent();
        }

        #region Dependency Properties
        /// <summary>
        /// The miles property
        /// </summary>
        public static readonly DependencyProperty MilesProperty =
            DependencyProperty.Register(nameof(Miles), typeof(int), typeof(MileageControl), new PropertyMetadata(0));

        /// <summary>
        /// Gets or sets the miles.
        /// </summary>
        /// <value>
        /// The miles.
        /// </value>
        public int Miles
        {
            // The unboxing cast cannot fail: the property system accepts only int values for
            // Miles, which starts at 0.
            get { return (int)GetValue(MilesProperty); }
            set { SetValue(MilesProperty, value); }
        }

        /// <summary>
        /// The rate per mile property
        /// </summary>
        public static readonly DependencyProperty RatePerMileProperty =
            DependencyProperty.Register(nameof(RatePerMile), typeof(double), typeof(MileageControl), new PropertyMetadata(0.0));

        /// <summary>
        /// Gets or sets the rate per mile.
        /// </summary>
        /// <value>
        /// The rate per mile.
        /// </value>
        public double RatePerMile
        {
            // The default is 0.0 rather than 0 because a registered default must match double
            // exactly; an int literal would make registration throw.
            get { return (double)GetValue(RatePerMileProperty); }
            set { SetValue(RatePerMileProperty, value); }
        }

        /// <summary>
        /// The total incurred property
        /// </summary>
        public static readonly DependencyProperty TotalIncurredProperty =
            DependencyProperty.Register(nameof(TotalIncurred), typeof(double), typeof(MileageControl), new PropertyMetadata(0.0));


        /// <summary>
        /// Gets or sets the total incurred.
        /// </summary>
        /// <value>
        /// The total incurred.
        /// </value>
        public double TotalIncurred
        {
            // Nothing here derives this from Miles and RatePerMile; it holds whatever is set or
            // bound, 0.0 until then.
            get { return (double)GetValue(TotalIncurredProperty); }
            set { SetValue(TotalIncurredProperty, value); }
        }
        #endregion
    }
}
