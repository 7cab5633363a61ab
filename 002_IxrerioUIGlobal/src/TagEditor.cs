// The tag editor, written from its callers (Ixrerio.UI.ProjMan's add/edit resource dialog places it in its XAML and
// hands it a TagEditorPresenter; TagPaneConverter creates one the same way): the class and its XAML are not in the tree.
// A picker of the presenter's available tags beside a box for the chosen tag's value.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Core.UI;
using Ixrerio.MP.Global.Presenter;

namespace Ixrerio.UI.Global
{
    public class TagEditor : ControlBase
    {
        public TagEditor()
        {
            var tags = new ComboBox { DisplayMemberPath = "Name", MinWidth = 120, Margin = new Thickness(0, 0, 4, 0) };
            tags.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("AvailableTags"));
            tags.SetBinding(Selector.SelectedItemProperty, new Binding("SelectedTag") { Mode = BindingMode.TwoWay });
            tags.SetBinding(IsEnabledProperty, new Binding("ComboBoxEnabled"));

            var value = new TextBox();
            value.SetBinding(TextBox.TextProperty, new Binding("TagValue") { Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
            value.LostFocus += (sender, e) =>
            {
                var presenter = DataContext as TagEditorPresenter;
                if (presenter != null) presenter.TextTagLostFocus();
            };

            var grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            Grid.SetColumn(value, 1);
            grid.Children.Add(tags);
            grid.Children.Add(value);
            Content = grid;
        }

        /// <summary>
        /// Binds the editor to the presenter, then lets the presenter record the tag it starts from.
        /// </summary>
        public void Initialize(TagEditorPresenter presenter)
        {
            DataContext = presenter;
            presenter.Initialized();
        }
    }
}
