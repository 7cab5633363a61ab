using System.Windows;
using System.Windows.Data;
using Core.Sys;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Core.UI {
	/// <summary>
	/// Context menu for grid rows. Its items bind one way to ContextMenuItems on the data context.
	/// </summary>
	public class Xm8GridContextMenu : RadContextMenu {

		public static readonly DependencyProperty PreventHeaderContextMenuProperty = DependencyProperty.Register("PreventHeaderContextMenu", typeof(bool), typeof(Xm8GridContextMenu), new PropertyMetadata(false));

		public bool PreventHeaderContextMenu {
			get { return (bool) GetValue(PreventHeaderContextMenuProperty); }
			set { SetValue(PreventHeaderContextMenuProperty, value); }
		}

		public Xm8GridContextMenu() {
			var binding = new Binding("ContextMenuItems") { Mode = BindingMode.OneWay };
			SetBinding(ItemsSourceProperty, binding);

			Loaded += OnLoaded;
		}

		private void OnLoaded([CanBeNull] object sender, [CanBeNull] object args) {
			// Unsubscribed at once, so the styles are looked up on the first load only. A missing
			// resource leaves null, which keeps the default.
			Loaded -= OnLoaded;

			ItemContainerStyle = TryFindResource("ContextMenuStyle") as Style;
			ItemTemplate = TryFindResource("MenuItemTemplate") as DataTemplate;
		}

		protected override void OnOpened([CanBeNull] RadRoutedEventArgs e) {

			//Select the row when the context menu opens, we don't need to select cell because the current cell property will handle that
			//because of the styles that allow selecting when it's not the row level.
			var row = GetClickedElement<GridViewRow>();
			if (row != null) {
				row.IsSelected = row.IsCurrent = true;

				var cell = GetClickedElement<GridViewCell>();
				if (cell != null) {
					cell.IsCurrent = true;
				}
			}
			else if (PreventHeaderContextMenu) {
				// Any open that is not on a row is cancelled, not only one on a header.
				IsOpen = false;
			}

			base.OnOpened(e);
		}
	}
}
