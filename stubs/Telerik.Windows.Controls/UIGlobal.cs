// Stand-ins for the Telerik controls that Ixrerio.UI.Global's (002) XAML names beyond those of the parts below it:
// the radio button (a plain WPF RadioButton) and the property grid of the annotation view, a plain control holding
// the property definitions (display name and binding of each edited property) that the XAML lists; the combo box
// item (a ComboBoxItem) and the parameters of RadWindow.Alert.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Telerik.Windows.Controls
{
    public class RadRadioButton : RadioButton { }

    public class RadComboBoxItem : ComboBoxItem
    {
        // For 149's combo-box items (UsableRadComboBoxItem, DescriptionColumnSearchResultItem): told when WPF's
        // IsHighlighted changes.
        protected override void OnPropertyChanged(System.Windows.DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == IsHighlightedProperty) OnIsHighlightedChanged((bool)e.OldValue, (bool)e.NewValue);
        }

        protected virtual void OnIsHighlightedChanged(bool oldValue, bool newValue) { }
    }

    /// <summary>What a RadWindow dialog shows, and the window it is shown over.</summary>
    public class DialogParameters
    {
        public object Content { get; set; }
        public ContentControl Owner { get; set; }
        public object Header { get; set; }
        public object OkButtonContent { get; set; }
        public object CancelButtonContent { get; set; }
        /// <summary>Called when a Confirm window closes; its DialogResult is true for OK.</summary>
        public System.EventHandler<WindowClosedEventArgs> Closed { get; set; }
    }

    /// <summary>One property the grid edits: the name it shows and the binding to the edited object's member.</summary>
    public class PropertyDefinition : DependencyObject
    {
        public string DisplayName { get; set; }

        public BindingBase Binding { get; set; }
    }

    /// <summary>A plain control that holds the property definitions of the object it edits.</summary>
    public class RadPropertyGrid : Control
    {
        public bool AutoGeneratePropertyDefinitions { get; set; } = true;

        public ObservableCollection<PropertyDefinition> PropertyDefinitions { get; } = new ObservableCollection<PropertyDefinition>();
    }
}
