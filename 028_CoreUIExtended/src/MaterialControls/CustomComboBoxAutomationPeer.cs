/*
 * Exposes a combo box's editable text box and hidden error text box to UI Automation, alongside
 * the children the standard combo box peer already reports. GetChildrenCore walks the owner's
 * whole visual tree through GetAllChildren and keeps only the TextBox elements whose Name is one
 * of the two listed part names. Each kept element is wrapped in a new TextBoxAutomationPeer, and
 * the base children are added after them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Media;

namespace Core.UI.Extended.MaterialControls
{
    public class CustomComboBoxAutomationPeer : ComboBoxAutomationPeer
    {
        readonly string[] _textBoxTreeItems = new[] { "PART_EditableTextBox", "PART_HiddenErrorTextBox" };

        public CustomComboBoxAutomationPeer(ComboBox owner) : base(owner)
        {
        }

        protected override List<AutomationPeer> GetChildrenCore()
        {
            ComboBox comboBox = Owner as ComboBox;

            IEnumerable<FrameworkElement> allChildren = GetAllChildren(comboBox);

            List<AutomationPeer> childItemAutomationPeers = allChildren
                .Where(child => _textBoxTreeItems.Contains(child.Name) && child is TextBox)
                .Select(child => new TextBoxAutomationPeer((TextBox)child))
                .Cast<AutomationPeer>()
                .ToList();

            // The text box peers come first in the list, and a null base result becomes an empty
            // list so AddRange never receives null.
            childItemAutomationPeers.AddRange(base.GetChildrenCore() ?? new List<AutomationPeer>());
            return childItemAutomationPeers;
        }

        /// <summary>
        /// Depth-first and pre-order: each element is added before its own descendants, and nodes
        /// that are not FrameworkElements are left out but still searched through.
        /// </summary>
        static IEnumerable<FrameworkElement> GetAllChildren(DependencyObject parent)
        {
            if (parent == null)
            {
                return new List<FrameworkElement>();
            }

            List<FrameworkElement> children = new List<FrameworkElement>();
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);

                if (child is FrameworkElement)
                {
                    children.Add(child as FrameworkElement);
                }

                children.AddRange(GetAllChildren(child));
            }

            return children;
        }
    }
}
