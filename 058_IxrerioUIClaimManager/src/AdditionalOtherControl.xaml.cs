using System.Collections;
using System.Windows;
using System.Windows.Input;
using Core.UI;
using Core.UI.Extended;

namespace Ixrerio.UI.ClaimManager
{
    /// <summary>
    /// Interaction logic for AdditionalOtherControl.xaml
    /// </summary>
    public partial class AdditionalOtherControl : ControlBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AdditionalOtherControl"/> class.
        /// </summary>
        public AdditionalOtherControl()
        {
            InitializeComponent();
        }

        #region Dependency Properties
        /// <summary>
        /// The source property
        /// </summary>
        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register(nameof(Source), typeof(IEnumerable), typeof(AdditionalOtherControl),
                new PropertyMetadata(null));

        /// <summary>
        /// Gets or sets the source.
        /// </summary>
        /// <value>
        /// The source.
        /// </value>
        public IEnumerable Source
        {
            // Returns null until something is set or bound, since the registered default is null;
            // code reading Source must allow for that.
            get { return (IEnumerable)GetValue(SourceProperty); }
            // Bindings and XAML call SetValue directly and skip this setter, so logic added here
            // would not run for them.
            set { SetValue(SourceProperty, value); }
        }


        /// <summary>
        /// The add command property
        /// </summary>
        public static readonly DependencyProperty AddCommandProperty =
            DependencyProperty.Register(nameof(AddCommand), typeof(ICommand), typeof(AdditionalOtherControl),
                new PropertyMetadata(null));

        /// <summary>
        /// Gets or sets the Add command.
        /// </summary>
        /// <value>
        /// The Add command.
        /// </value>
        public ICommand AddCommand
        {
            // Also null by default; the control supplies no add command of its own.
            get { return (ICommand)GetValue(AddCommandProperty); }
            set { SetValue(AddCommandProperty, value); }
        }
        #endregion       
    }
}
