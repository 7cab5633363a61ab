using System.Windows.Input;
using Core.Sys.NoRes;

namespace Ixrerio.MP.Low.Presenter
{
	/// <summary>
	/// Toggle variant of an action item; it starts as a toggle button and carries a second icon
	/// text for the toggled state.
	/// </summary>
	public class ToggleActionItem : ActionItem
	{
		private bool _isToggled;

		/// <summary>
		/// The text that will be displayed in the second state of the toggle
		/// </summary>
		public string ToggledIconText
		{
			get;
			set;
		}
		/// <summary>
		/// The OLD value, UI uses <see cref="ActionItem.ButtonType"/>
		/// </summary>
		public bool IsToggled
		{
			get
			{
				return _isToggled;
			}
			set
			{
				_isToggled = value;

				OnChange(() => IsToggled);
			}
		}
		/// <summary>
		/// Defaults to ToggleButton so the UI picks the toggle template without the caller setting
		/// it.
		/// </summary>
		public override ActionItemType ButtonType
		{
			get;
			set;
		} = ActionItemType.ToggleButton;

		public ToggleActionItem([NotNull]string iconText, [NotNull]string desc, [NotNull]ICommand action, [NotNull]string automationId, [NotNull]string toggleIconText)
			: base(iconText, desc, action, automationId)
		{
			ToggledIconText = toggleIconText;
		}
	}
}
