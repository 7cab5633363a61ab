/*
 * Provides a view-model for a tree node. Most setters store a value and raise a change
 * notification. IsEnabled is routed through the node's command, and selecting the node runs that
 * command. The constructors differ only in the command they build, each finishing with
 * SetDefaults. Child nodes live in an observable collection, so bound trees follow additions and
 * removals.
 */
namespace Core.Sys
{
	using System;
	using System.Collections.ObjectModel;
	using System.Windows;
	using System.Windows.Media;

	public class TreeNodeController : BaseController
	{
		public enum DefaultIcon
		{
			None,
			Inbox,
			Outbox,
			SentItems,
			Messages,
			InnerItems,
			Valid,
			Invalid,
			// Named by 109 (Core.UI), which no version of the enum held; added at the end, no number moved.
			Group = 8,
			Class = 9,
			/// <summary>
			/// IsValid and InValid share the numbers of Valid and Invalid, so comparisons treat
			/// each pair as the same icon.
			/// </summary>
			IsValid = Valid,
			InValid = Invalid,
		}

		public const int BASE_TEXT_BOX_HEIGHT = 15;

		private string _header;
		private object _param;
		private bool _isSelected;
		private bool _isExpanded;
		private string _count;
		private DefaultIcon _icon;
		private TextWrapping _textWrap;
		private int _maximumWidth;
		private double _fontSize;
		private string _toolTip;
		
		#region Properties

		public string Header
		{
			get { return _header; }
			set { _header = value; OnChange("Header"); }
		}

		public string ToolTip
		{
			get { return _toolTip; }
			set { _toolTip = value; OnChange("ToolTip"); }
		}

		public bool IsEnabled
		{
			// IsEnabled has no field of its own: it reads and writes NodeCommand, so it works only
			// after a constructor has created the command.
			get { return NodeCommand.IsEnabled; }
			set { NodeCommand.IsEnabled = value; OnChange("IsEnabled"); }
		}

		public object CommandParameter
		{
			get { return _param; }
			set { _param = value; OnChange("CommandParameter"); }
		}

		public bool IsSelected
		{
			get { return _isSelected; }
			set
			{
				_isSelected = value;
				// The command runs only when the node becomes selected, never on deselection, and
				// again on every repeated true assignment. CanExecute is queried with null, while
				// Execute receives CommandParameter.
				if (NodeCommand != null && NodeCommand.CanExecute(null) && value)
				{
					NodeCommand.Execute(CommandParameter);
				}
				OnChange("IsSelected");
			}
		}

		public bool IsExpanded
		{
			get { return _isExpanded; }
			set { _isExpanded = value; OnChange("IsExpanded"); }
		}

		public DefaultIcon Icon
		{
			get { return _icon; }
			set
			{
				// Unlike the other setters, Icon raises a notification only when the value
				// actually changes.
				if (_icon != value)
				{
					_icon = value;
					OnChange("Icon");
				}
			}
		}

		/// <summary>
		/// IconStretch and ShowCount are plain auto-properties, so changing them after binding
		/// raises no notification.
		/// </summary>
		public Stretch IconStretch { get; set; }

		public string Count
		{
			get { return _count; }
			set { _count = value; OnChange("Count"); }
		}

		public bool ShowCount { get; set; }
		
		public TextWrapping TextWrap
		{
			get { return _textWrap; }
			set { _textWrap = value; OnChange("TextWrap"); }
		}

		public int MaximumWidth
		{
			get { return _maximumWidth; }
			set { _maximumWidth = value; OnChange("MaximumWidth"); }
		}

		public double FontSize
		{
			get { return _fontSize; }
			set { _fontSize = value; OnChange("FontSize"); }
		}

		#endregion
		
		public ObservableCollection<TreeNodeController> NodeItems { get; set; }
		public RelayCommandBase NodeCommand { get; private set; }

		private void SetDefaults()
		{
			IsVisible = true;
			IsEnabled = true;
			IconStretch = Stretch.UniformToFill;
			TextWrap = TextWrapping.Wrap;
			MaximumWidth = int.MaxValue;
			FontSize = 12D;
		}

		public TreeNodeController(string name, string header, string automationID) : base(name, automationID)
		{
			Header = header;
			NodeItems = new ObservableCollection<TreeNodeController>();
			NodeCommand = new RelayCommand(() => { });
			CommandParameter = null;
			SetDefaults();
		}

		public TreeNodeController(string name, string header, Action onCommand, string automationID) : base(name, automationID)
		{
			Header = header;
			NodeItems = new ObservableCollection<TreeNodeController>();
			NodeCommand = new RelayCommand(onCommand);
			CommandParameter = null;
			SetDefaults();
		}

		public TreeNodeController(string name, string header, Action<object> onCommand, object commandParam, string automationID) : base(name, automationID)
		{
			Header = header;
			NodeItems = new ObservableCollection<TreeNodeController>();
			NodeCommand = new RelayCommand<object>(onCommand);
			CommandParameter = commandParam;
			SetDefaults();
		}
	}
}
