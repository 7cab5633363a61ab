using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;
using JetBrains.Annotations;

namespace Core.Sys
{
	public class ContextMenuController : BaseController
	{
		private string _header;
		private bool _isCheckable;
		private bool _isChecked;
		private string _shortCutKey;
		private ObservableCollection<ContextMenuController> _items;
		private Brush _headerBorderBrush = new SolidColorBrush(Colors.Transparent);
		private FontWeight _headerFontWeight = FontWeights.Normal;

		/// <summary>
		/// Defines a general menu item with no onClick function. An onClick function can be attached later.
		/// This constructor is useful for groupings of menu items, allowing the group to have a parent item.
		/// </summary>
		/// <param name="name">Identifier for the menu.</param>
		/// <param name="header">Menu display value.</param>
		/// <param name="automationID"></param>
		public ContextMenuController(string name, string header, string automationID) : base(name, automationID)
		{
			// A no-op command keeps MenuCommand non-null, since IsEnabled reads and writes through
			// it.
			MenuCommand = new MenuRelayCommand(() => {});
			SetMenu(name, header);
			SetBoolDefaults();
		}

		/// <summary>
		/// Defines a general menu item with an action to execute when onClicked.
		/// </summary>
		/// <param name="name">Identifier for the menu.</param>
		/// <param name="header">Menu display value.</param>
		/// <param name="onCommand">Action to take when onClicked.</param>
		/// <param name="automationID"></param>
		/// <summary>
		/// The forms without an automation id, as Core.MP's SmartListModel calls them.
		/// </summary>
		public ContextMenuController(string name, string header, System.Action onCommand) : this(name, header, onCommand, null)
		{
		}

		public ContextMenuController(string name, string header, bool isVisible, bool isEnable, bool isSeparator) : this(name, header, isVisible, isEnable, isSeparator, null)
		{
		}

		public ContextMenuController(string name, string header, System.Action onCommand, string automationID) : base(name, automationID)
		{
			MenuCommand = new MenuRelayCommand(onCommand);
			SetMenu(name, header);
			SetBoolDefaults();
		}

		/// <summary>
		/// A menu item with an action and the parameter passed to it, with no automation ID (Core.UI.WPF's PagedSmartList).
		/// </summary>
		public ContextMenuController(string name, string header, System.Action<object> onCommand, object menuCommandParameter) : this(name, header, onCommand, menuCommandParameter, null)
		{
		}

		/// <summary>
		/// Defines a general menu item with an action and parameter to execute when onClicked.
		/// </summary>
		/// <param name="name">Identifier for the menu.</param>
		/// <param name="header">Menu display value.</param>
		/// <param name="onCommand">Action to take when onClicked.</param>
		/// <param name="menuCommandParameter">Paramter to pass to the onCommand method.</param>
		/// <param name="automationID"></param>
		public ContextMenuController(string name, string header, System.Action<object> onCommand, object menuCommandParameter, string automationID) : base(name, automationID)
		{
			// The parameter is stored separately so the binding can pass it back when the item is
			// clicked.
			MenuCommand = new MenuRelayCommand<object>(onCommand);
			MenuCommandParameter = menuCommandParameter;
			SetMenu(name, header);
			SetBoolDefaults();
		}

		/// <summary>
		/// Defines a general menu item.
		/// </summary>
		/// <param name="name">Identifier for the menu.</param>
		/// <param name="header">Menu display value.</param>
		/// <param name="isVisible">Indicates visibility of the menu item.</param>
		/// <param name="isEnable">Indicates if the menu item will be clickable.</param>
		/// <param name="isSeparator">States whether or not the menu item should act as a separator line.</param>
		/// <param name="automationID"></param>
		public ContextMenuController(string name, string header, bool isVisible, bool isEnable, bool isSeparator, string automationID) : base(name, automationID)
		{
			// The command must exist before IsEnabled is set below, because that setter writes to
			// MenuCommand.
			MenuCommand = new MenuRelayCommand(() => { });
			MenuItems = new ObservableCollection<ContextMenuController>();
			Name = name;
			Header = header;
			IsVisible = isVisible;
			IsEnabled = isEnable;
			IsSeparator = isSeparator;
			IsCheckable = false;
		}

		/// <summary>
		/// Sets menu display and recognition values.
		/// </summary>
		/// <param name="name">Identifier for the menu.</param>
		/// <param name="header">Menu display value.</param>
		private void SetMenu(string name, string header)
		{
			MenuItems = new ObservableCollection<ContextMenuController>();
			Name = name;
			Header = header;
		}

		/// <summary>
		/// Sets the standard booleans to their defaults.
		/// </summary>
		private void SetBoolDefaults()
		{
			IsVisible = true;
			IsEnabled = true;
			IsSeparator = false;
			IsCheckable = false;
		}

		/// <summary>
		/// Gets a separator for a context menu, which is a horizontal line.
		/// </summary>
		/// <returns>A separator for a context menu, which is a horizontal line.</returns>
		[NotNull]
		public static ContextMenuController GetSeperator()
		{
			// An empty name, header and automation id; only the separator flag makes it draw as a
			// line.
			return new ContextMenuController(string.Empty, string.Empty, true, true, true, string.Empty);
		}

		/// <summary>
		/// Adds a context menu item to the list of children items.
		/// </summary>
		/// <param name="menuItem">Item to add as a child.</param>
		public void AddMenuItem(ContextMenuController menuItem)
		{
			MenuItems.Add(menuItem);
		}

		/// <summary>
		/// Clean up method to allow for garbage collection in cases of memory leaks.
		/// </summary>
		public void CleanUp()
		{
			// After this, reading or setting IsEnabled throws because MenuCommand is null.
			MenuCommand = null;
		}

		[NotNull]
		public ObservableCollection<ContextMenuController> MenuItems 
		{
			get { return _items; }
			set
			{
				_items = value;
				OnChange("MenuItems");
			}
		}

		public string ImagePath { get; set; }

		public RelayCommandBase MenuCommand { get; private set; }

		public object MenuCommandParameter { get; private set; }

		public string Header
		{
			get { return _header; }
			set
			{
				_header = value;
				OnChange("Header");
			}
		}

		[NotNull]
		public Brush HeaderBorderBrush
		{
			get { return _headerBorderBrush; }
			set
			{
				_headerBorderBrush = value;
				OnChange("HeaderBorderBrush");
			}
		}

		[NotNull]
		public FontWeight HeaderFontWeight
		{
			get { return _headerFontWeight; }
			set
			{
				_headerFontWeight = value;
				OnChange("HeaderFontWeight");
			}
		}

		/// <summary>
		/// This hides the base IsEnabled, so enabled state lives on the command and the base field
		/// is only set by the base constructor.
		/// </summary>
		public bool IsEnabled
		{
			get { return MenuCommand.IsEnabled; }
			set
			{
				MenuCommand.IsEnabled = value;
				OnChange("IsEnabled");
			}
		}

		public bool IsCheckable
		{
			get { return _isCheckable; }
			set
			{
				_isCheckable = value;
				OnChange("IsCheckable");
			}
		}

		public bool IsChecked
		{
			get { return _isChecked; }
			set
			{
				_isChecked = value;
				OnChange("IsChecked");
			}
		}

		/// <summary>
		/// This raises no change notification, so it must be set before the item is bound.
		/// </summary>
		public bool IsSeparator { get; set; }

		/// <summary>
		/// Indicates whether or not the menu item has child items.
		/// </summary>
		public bool HasSubMenu
		{
			// MenuItems is assigned by every constructor, so this never meets a null collection.
			get { return MenuItems.Count > 0; }
		}

		public string ShortCutKey
		{
			get { return _shortCutKey; }
			set
			{
				_shortCutKey = value;
				OnChange("ShortCutKey");
			}
		}
	}
}
