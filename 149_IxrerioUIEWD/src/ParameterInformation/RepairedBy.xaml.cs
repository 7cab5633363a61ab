/*
 * Defines a repaired-by panel that adds nothing beyond its markup and three dependency properties
 * for bindings: two flags that default to true and a header that defaults to an empty string. The
 * CLR wrappers only call GetValue and SetValue. WPF bindings and styles set dependency properties
 * directly, so any logic added to a setter would be skipped for those values.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Core.UI;

namespace Ixrerio.UI.EWD.ParameterInformation
{
    /// <summary>
    /// Interaction logic for RepairedBy.xaml
    /// </summary>
    public partial class RepairedBy : ControlBase
    {
        #region Constructor

        public RepairedBy()
        {
            InitializeComponent();
        }

        #endregion

        #region DependencyProperties

        /// <summary>
        /// Defaults to true, so the home owner part is on unless a binding or the markup turns it
        /// off.
        /// </summary>
        public bool ShowHomeOwner
        {
            get { return (bool)GetValue(ShowHomeOwnerProperty); }
            set { SetValue(ShowHomeOwnerProperty, value); }
        }
        public static readonly DependencyProperty ShowHomeOwnerProperty =
            DependencyProperty.Register("ShowHomeOwner", typeof(bool), typeof(RepairedBy), new PropertyMetadata(true));

        /// <summary>
        /// Defaults to true when nothing sets it.
        /// </summary>
        public bool ContractorRepaired
        {
            get { return (bool)GetValue(ContractorRepairedProperty); }
            set { SetValue(ContractorRepairedProperty, value); }
        }
        public static readonly DependencyProperty ContractorRepairedProperty =
            DependencyProperty.Register("ContractorRepaired", typeof(bool), typeof(RepairedBy), new PropertyMetadata(true));

        /// <summary>
        /// The default is an empty string, not null.
        /// </summary>
        public string Header
        {
            get { return (string)GetValue(HeaderProperty); }
            set
            {
                SetValue(HeaderProperty, value);
            }
        }
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register("Header", typeof(string), typeof(RepairedBy), new PropertyMetadata(string.Empty));

        #endregion
    }
}
