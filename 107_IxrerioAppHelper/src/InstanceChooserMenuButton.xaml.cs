/*
 * A drop-down button that lists instances by name; choosing one reports its integer key through
 * the InstanceSelected callback. Initialize must run after construction to fill the menu and show
 * the current instance's name.
 */
namespace Ixrerio.App.Helper
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Core.UI;
    using Telerik.Windows.Controls;

    /// <summary>
    /// Interaction logic for InstanceChooserMenuButton.xaml
    /// </summary>
    public partial class InstanceChooserMenuButton : ControlBase
    {
        public Action<int> InstanceSelected;

        public InstanceChooserMenuButton()
        {
			this.InitializeComponent();
        }

        public void Initialize(int currentInstance, List<KeyValuePair<int, string>> listOfInstances)
        {
            this._instanceChooserBtn.DropDownContent = this.BuildContextMenu(listOfInstances);
            // If no entry has the current key, FirstOrDefault yields a default pair, so the button
            // content is null.
            this._instanceChooserBtn.Content = listOfInstances.FirstOrDefault(x => x.Key == currentInstance).Value;
        }

        private RadContextMenu BuildContextMenu(List<KeyValuePair<int, string>> listOfInstances)
        {
            var contextMenu = new RadContextMenu();
            foreach (var instance in listOfInstances)
            {
                var item = new RadMenuItem() { Header = instance.Value };
                // Each handler captures its own loop variable, so a click passes that item's key;
                // with no callback set, the click does nothing.
                item.Click += (sender, args) =>
                {
                    if (this.InstanceSelected != null)
                        this.InstanceSelected(instance.Key);
                };

                contextMenu.Items.Add(item);
            }

            return contextMenu;
        }
    }
}
