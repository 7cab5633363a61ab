/*
 * Edits an item definition through combo boxes for fixed option lists and a grid of check boxes
 * for placement locations. Assigning Itemdef2 loads the placement groups and title-cases their
 * names. It then fills and preselects the combo boxes from the definition and builds the check box
 * grid. SaveOptions writes the selected combo tags and the same group collection back to the
 * definition. The four option check boxes act as mutually exclusive categories through
 * ClearOthers. _lockClearOthers stops ClearOthers from running again while it, or the setup code,
 * changes their check states.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Sketch.Interface;
using Sketch.CoreInterface;
using Telerik.Windows.Controls;

namespace Ixrerio.UI.Global
{
    public partial class EditSketchObject : EditSketchObjectWrapper
    {
        private ItemDef2 _itemdef2;
        /// <summary>
        /// Placement groups from the definition. The check boxes bind to their items, so edits land
        /// in these objects and SaveOptions hands the same collection back.
        /// </summary>
        private ObservableCollection<ItemPropGroup> _placmentLocations;
        /// <summary>
        /// True while code is changing the option check boxes itself, so ClearOthers returns at
        /// once instead of resetting categories again.
        /// </summary>
        private bool _lockClearOthers;

        public EditSketchObject()
        {
            InitializeComponent();
        }

        public ItemDef2 Itemdef2
        {
            get { return _itemdef2; }
            set
            {
                _itemdef2 = value;
                if (_itemdef2 == null) { throw new Exception("Pass in a nonnull item def 2 please."); }
                // ToTitleCase changes group names in place, e.g. "front wall" becomes "Front
                // Wall"; words already in all capitals are left as they are.
                _placmentLocations = _itemdef2.GetPlacementLocations();
                foreach (ItemPropGroup group in _placmentLocations)
                {
                    group.DisplayName = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(group.DisplayName);
                }

                // Combo boxes are filled and preselected first, then the grid is built from the
                // groups loaded above.
                InitalizeOptions();
                BuildMatrix();
            }
        }

        public bool ReadOnly
        {
            set
            {
                // Write-only switch: true disables every setting and collapses the OK button.
                _settingsGrid.IsEnabled = !value;
                _btnOk.Visibility = value ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        public void SaveOptions()
        {
            // Arguments follow the parameter order of SetOptions. Each box gives its selected
            // item's Tag, or "<Not Set>" when it sits at index 0 or has nothing selected.
            _itemdef2.SetOptions(GetTagObject(_AttachType),
                GetTagObject(_doorType),
                GetTagObject(_doorStyle),
                GetTagObject(_doubleDoor),
                GetTagObject(_windowType),
                GetTagObject(_windowShape),
                GetTagObject(_flooringType),
                GetTagObject(_roofWaste),
                GetTagObject(_roofRounding));

            // The check boxes have already written into these items, so passing the collection
            // back saves the placement choices.
            _itemdef2.SetPlacementLocations(_placmentLocations);
        }

        private static object GetTagObject(RadComboBox combobox)
        {
            // Index 0 is the unset entry, which ClearOthers also uses as the cleared state;
            // SelectedIndex -1 also falls through to "<Not Set>".
            if (combobox.SelectedIndex > 0)
            {
                return ((RadComboBoxItem)combobox.SelectedItem).Tag;
            }
            return "<Not Set>";
        }

        private void BuildMatrix()
        {
            // Holds, for each group, a title followed by a bordered block of check box rows.
            var grid = new StackPanel
            {
                Orientation = Orientation.Vertical,
                HorizontalAlignment = HorizontalAlignment.Stretch,
                VerticalAlignment = VerticalAlignment.Stretch,
                CanVerticallyScroll = true
            };

            var elementMargins = new Thickness(12, 4, 4, 4);
            var titleMargins = new Thickness(8, 6, 0, 1);

            foreach (ItemPropGroup group in _placmentLocations)
            {
                var title = new TextBlock
                {
                    Text = group.DisplayName,
                    Margin = titleMargins,
                    FontSize = 12f,
                };
                grid.Children.Add(title);

                var mainSp = new StackPanel
                {
                    Orientation = Orientation.Vertical,
                    Margin = elementMargins
                };
                // Counts items in the current row; a new horizontal row starts every four items or
                // at a row-end delimiter.
                int cc = 0;
                StackPanel lastLinePanel = null;
                foreach (ItemProp element in group.Locations)
                {
                    // Example with items A B C D E: A starts the first row because no panel
                    // exists, and E arrives with cc at 4 and starts a second row, giving [A B C D]
                    // [E].
                    if (lastLinePanel == null || element.DisplayName == ItemProp.RowEndDelimiter ||
                        cc % 4 == 0)
                    {
                        if (lastLinePanel != null)
                        {
                            mainSp.Children.Add(lastLinePanel);
                        }
                        lastLinePanel = new StackPanel
                        {
                            Orientation = Orientation.Horizontal
                        };
                    }
                    cc++;
                    // A delimiter adds no control. Resetting cc lets the next item start a fresh
                    // row of up to four.
                    if (element.DisplayName == ItemProp.RowEndDelimiter)
                    {
                        cc = 0;
                        continue;
                    }
                    Control con = BuildElementControl(element);
                    lastLinePanel.Children.Add(con);
                }
                //add the last line panel
                if (lastLinePanel != null && lastLinePanel.Children.Count > 0)
                {
                    mainSp.Children.Add(lastLinePanel);
                }

                var border = new Border
                {
                    Child = mainSp
                };
                grid.Children.Add(border);
            }

            // Replaces whatever the border held before with the newly built grid.
            treeborder.Child = grid;
        }

        private static Control BuildElementControl(ItemProp item)
        {
            // A fixed width of 84 keeps the columns lined up across rows.
            var checkbox = new CheckBox
            {
                MaxWidth = 84,
                MinWidth = 84,
                Content = item.DisplayName
            };
            // IsChecked binds two-way by default, so ticking a box sets the item's Value, which
            // SaveOptions later saves.
            checkbox.SetBinding(ToggleButton.IsCheckedProperty, new System.Windows.Data.Binding("Value")
            {
                Source = item,
                NotifyOnTargetUpdated = true,
            });
            return checkbox;
        }

        /// <summary>
        /// Order matters: fill the boxes, clear every category, set the check states under the
        /// lock, enable the checked categories' boxes, then select the stored values.
        /// </summary>
        private void InitalizeOptions()
        {
            InitComboBox(_AttachType, _itemdef2.GetOptionsAttachTypes());
            InitComboBox(_flooringType, _itemdef2.GetOptionsFlooringType());
            InitComboBox(_doorType, _itemdef2.GetOptionsDoorType());
            InitComboBox(_doorStyle, _itemdef2.GetOptionsDoorStyle());
            InitComboBox(_doubleDoor, _itemdef2.GetOptionsDoubleDoor());
            InitComboBox(_windowType, _itemdef2.GetOptionsWindowType());
            InitComboBox(_windowShape, _itemdef2.GetOptionsWindowShape());
            InitComboBox(_roofWaste, _itemdef2.GetOptionsRoofWaste());
            InitComboBox(_roofRounding, _itemdef2.GetOptionsRoofRounding());

            //clear all others to init the state
            ClearOthers(null, null);

            // If these IsChecked changes raise ClearOthers, the lock makes it return at once, so
            // several categories stored in the definition can stay checked together.
            _lockClearOthers = true;

            _optDoor.IsChecked = _itemdef2.IsDoor;
            _optWindow.IsChecked = _itemdef2.IsWindow;
            if (_itemdef2.FlooringType != ItemDef2.FlooringTypeEnum.None)
            {
                _optFlooring.IsChecked = true;
            }
            _optRoof.IsChecked = _itemdef2.HasAnyRoofOptions();
            _lockClearOthers = false;

            // ClearOthers did not run for these changes, so the boxes of checked categories are
            // enabled here.
            if (_optDoor.IsChecked == true)
            {
                _doorType.IsEnabled = true;
                _doorStyle.IsEnabled = true;
                _doubleDoor.IsEnabled = true;
            }
            if (_optWindow.IsChecked == true)
            {
                _windowType.IsEnabled = true;
                _windowShape.IsEnabled = true;
            }
            if (_optFlooring.IsChecked == true)
            {
                _flooringType.IsEnabled = true;
            }
            if (_optRoof.IsChecked == true)
            {
                _roofWaste.IsEnabled = true;
                _roofRounding.IsEnabled = true;
            }

            // An item is picked only if its Tag has the value's type and equals it; otherwise the
            // box stays at index 0.
            SelectComboBoxItem(_AttachType, _itemdef2.AttachType);
            SelectComboBoxItem(_flooringType, _itemdef2.FlooringType);
            if (_itemdef2.DoorType != null)
            {
                // The stored door type is mapped through ItemDefTags before it is matched against
                // the tags.
                SelectComboBoxItem(_doorType, ItemDefTags.GetDoorTypeFromTag(_itemdef2.DoorType));
            }
            if (_itemdef2.DoorStyle != null)
            {
                SelectComboBoxItem(_doorStyle, ItemDefTags.GetDoorStyleFromTag(_itemdef2.DoorStyle));
            }
            if (_itemdef2.IsDoor)
            {
                // Double door goes by position: index 1 when DoubleDoor is true, 2 when false, and
                // index 0 stays the unset entry.
                _doubleDoor.SelectedIndex = _itemdef2.DoubleDoor ? 1 : 2;
            }
            if (_itemdef2.WindowType != null)
            {
                SelectComboBoxItem(_windowType, ItemDefTags.GetWindowStyleFromTag(_itemdef2.WindowType));
            }
            if (_itemdef2.OpeningShape != null)
            {
                SelectComboBoxItem(_windowShape, _itemdef2.OpeningShape);
            }
            if (_itemdef2.HasRoofWaste)
            {
                _roofWaste.SelectedIndex = 1;
            }
            // Both rounding flags are checked in turn; if both are true, the roll bundle entry is
            // selected last and wins.
            if (_itemdef2.HasBundleRounding)
            {
                SelectComboBoxItem(_roofRounding, "HasBundleRounding");
            }
            if (_itemdef2.HasRollBundleRounding)
            {
                SelectComboBoxItem(_roofRounding, "HasRollBundleRounding");
            }
        }

        private static void InitComboBox(RadComboBox box, IEnumerable<ItemProp> propList)
        {
            // A null list adds no items.
            if (propList == null)
            {
                return;
            }
            foreach (ItemProp item in propList)
            {
                // Tag holds the persist identifier. GetTagObject returns it on save, and
                // SelectComboBoxItem matches stored values against it.
                box.Items.Add(new RadComboBoxItem
                {
                    Content = item.DisplayName,
                    Tag = item.PersistIdentifier
                });
            }
        }

        private static void SelectComboBoxItem<T>(RadComboBox combobox, T selectValue)
        {
            // A null reference value selects nothing; value types always go on to the search.
            if (selectValue is ValueType == false && selectValue == null)
            {
                return;
            }
            foreach (RadComboBoxItem box in combobox.Items)
            {
                // Tags of a different type are skipped, so only a tag of type T can match. The
                // first equal tag wins.
                if (box.Tag == null || (!(box.Tag is T)))
                {
                    continue;
                }
                if (Equals(box.Tag, selectValue))
                {
                    combobox.SelectedItem = box;
                    break;
                }
            }

        }

        /// <summary>
        /// omitThis is the check box whose state changed. If it is now checked, its category's
        /// boxes are enabled at index 1, while every other category is reset to 0, disabled and
        /// unchecked. Example: checking the window box puts window type and shape at index 1, and
        /// clears door, flooring and roof.
        /// </summary>
        private void ClearOthers(object omitThis, RoutedEventArgs e)
        {
            if (_lockClearOthers)
            {
                return;
            }

            // Unchecking the other boxes below may raise this method again; the lock makes those
            // calls return at once.
            _lockClearOthers = true;
            //check the thing that called us, if it was unchecking
            if (omitThis != null)
            {
                var checkBox = omitThis as CheckBox;
                // A sender that is not a check box changes nothing, and the lock is released
                // before returning.
                if (checkBox == null)
                {
                    _lockClearOthers = false;
                    return;
                }
                // An indeterminate (null) state counts as unchecked, so unchecking any box clears
                // all categories.
                if (checkBox.IsChecked.HasValue == false ||
                    checkBox.IsChecked == false) //we are disabling it, so clear all
                {
                    omitThis = null;
                }
            }

            // At most one flag can be true, because omitThis is compared with each box.
            bool enableDoor = (omitThis == _optDoor);
            bool enableWindow = (omitThis == _optWindow);
            bool enableFlooring = (omitThis == _optFlooring);
            bool enableRoof = (omitThis == _optRoof);

            //field door to off state or on state
            if (!enableDoor)
            {
                _doorType.SelectedIndex = 0;
                _doorStyle.SelectedIndex = 0;
                _doubleDoor.SelectedIndex = 0;
                // Unchecking the other boxes here is what keeps the categories mutually exclusive.
                _optDoor.IsChecked = false;
            }
            else
            {
                _doorType.SelectedIndex = 1;
                _doorStyle.SelectedIndex = 1;
                _doubleDoor.SelectedIndex = 1;
            }
            _doorType.IsEnabled = enableDoor;
            _doorStyle.IsEnabled = enableDoor;
            _doubleDoor.IsEnabled = enableDoor;

            if (!enableWindow)
            {
                _windowType.SelectedIndex = 0;
                _windowShape.SelectedIndex = 0;
                _optWindow.IsChecked = false;
            }
            else
            {
                _windowType.SelectedIndex = 1;
                _windowShape.SelectedIndex = 1;
            }
            _windowType.IsEnabled = enableWindow;
            _windowShape.IsEnabled = enableWindow;

            if (!enableFlooring)
            {
                _flooringType.SelectedIndex = 0;
                _optFlooring.IsChecked = false;
            }
            else
            {
                _flooringType.SelectedIndex = 1;
            }
            _flooringType.IsEnabled = enableFlooring;

            if (!enableRoof)
            {
                _roofWaste.SelectedIndex = 0;
                _roofRounding.SelectedIndex = 0;
                _optRoof.IsChecked = false;
            }
            else
            {
                _roofWaste.SelectedIndex = 1;
                _roofRounding.SelectedIndex = 1;
            }
            _roofWaste.IsEnabled = enableRoof;
            _roofRounding.IsEnabled = enableRoof;

            _lockClearOthers = false;
        }
    }
}
