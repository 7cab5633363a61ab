using System.Windows.Input;
using Core.Sys.NoRes;
using Core.Sys.Windows;

namespace Ixrerio.MP.Low.Presenter
{
	public enum ActionItemType
	{
		Button,
		ToggleButton,
		// Named by 157 (Ixrerio.UI.Low's action bar template selector) for members this enum holds under other names;
		// added at the end as the same numbers, no number moved.
		Normal = Button,
		Toggle = ToggleButton
	}
	/// <summary>
	/// One button in the action bar; IsVisible and IsEnabled start true and raise change
	/// notifications so bound buttons update.
	/// </summary>
	public class ActionItem : PresenterBase
	{
		#region Fields
		private bool _isEnabled = true;
		private bool _isVisible = true;
		#endregion Fields

		#region Properties


		/// <summary>
		/// Image key
		/// </summary>
		public string IconText
		{
			get;
			set;
		}
		/// <summary>
		/// Mouse over text
		/// </summary>
		public string Description
		{
			get;
			set;
		}
		/// <summary>
		/// For UI test automation
		/// </summary>
		public string AutomationID
		{
			get;
			set;
		}
		/// <summary>
		/// Action to do when clicked. You are already inside the disaptcher and ready to go.
		/// </summary>
		public ICommand ClickCommand
		{
			get;
			set;
		}
		public bool IsVisible
		{
			get
			{
				return _isVisible;
			}
			set
			{
				_isVisible = value;

				OnChange(() => IsVisible);
			}
		}
		public bool IsEnabled
		{
			get
			{
				return _isEnabled;
			}
			set
			{
				_isEnabled = value;

				OnChange(() => IsEnabled);
			}
		}
		public virtual ActionItemType ButtonType
		{
			get;
			set;
		}
		#endregion Properties

		#region Constructor

		/// <summary>
		/// Every argument is marked NotNull; the values are stored as given with no checks or
		/// prefixes added here.
		/// </summary>
		public ActionItem([NotNull]string iconText, [NotNull]string desc, [NotNull]ICommand action, [NotNull]string automationId)
		{
			IconText = iconText;
			Description = desc;
			ClickCommand = action;
			AutomationID = automationId;
		}
		#endregion Constructor
	}
}
