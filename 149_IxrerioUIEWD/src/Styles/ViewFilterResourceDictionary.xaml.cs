/*
 * Code-behind for a XAML resource dictionary; its constructor only loads the dictionary's markup.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace Ixrerio.UI.EWD.Styles
{
    /// <summary>
    /// Interaction logic for ViewFilterResourceDictionary.xaml
    /// </summary>
    public partial class ViewFilterResourceDictionary : ResourceDictionary
    {
        public ViewFilterResourceDictionary()
        {
            InitializeComponent();
        }
    }
}
