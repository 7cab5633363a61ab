/*
 * A ComboBox that applies a floating-hint Material Design style to itself and reports itself to UI
 * Automation through CustomComboBoxAutomationPeer.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace Core.UI.Extended.MaterialControls
{
    public class MaterialComboBox : ComboBox
    {
        public MaterialComboBox()
        {
            Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("/Core.UI;component/Themes/MaterialsDesignTheme.Light.xaml", UriKind.Relative) });
            Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("/MaterialDesignThemes.Wpf;component/Themes/MaterialDesignTheme.ComboBox.xaml", UriKind.Relative) });
            // This has to run after both merges, because the key is looked up in the control's own
            // Resources; if the key is missing, Style is set to null.
            Style = Resources["MaterialDesignFloatingHintComboBox"] as Style;
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new CustomComboBoxAutomationPeer(this);
        }
    }
}
