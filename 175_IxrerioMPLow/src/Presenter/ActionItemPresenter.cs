/*
 * Builds action items into the shared ActionItemCollections, and opens or closes the action bar
 * from the number of selected projects.
 */
using System;
using System.Windows.Input;
using Ixrerio.MP.Low.Model;
using Core.Sys.Windows;

namespace Ixrerio.MP.Low.Presenter
{
	public class ActionItemPresenter : PresenterBase
	{
		public Action<KeyPressedData, Action> AddShortcutToDictionary;

		#region Properties
		public ActionItemCollections ItemCollections
		{
			get;
			set;
		} = new ActionItemCollections();

		private bool _isActionBarOpen;
		public bool IsActionBarOpen
		{
			get
			{
				return _isActionBarOpen; ;
			}
			set
			{
				_isActionBarOpen = value;

				OnChange(() => IsActionBarOpen);
			}
		}
		#endregion

		/// <summary>
		/// A shortcut key is passed with the same action to AddShortcutToDictionary, if that is
		/// set. The font flag picks the "V" or "M" prefix for the icon and toggle text; for
		/// example, iconText "x" with UseVibraniumFont gives "Vx". A non-empty toggleText yields a
		/// ToggleActionItem, and the SingleAction and MultiAction flags decide which lists receive
		/// the item: both, one or neither.
		/// </summary>
		public ActionItem CreateNewActionItem(ActionFlags options, string iconText, string desc, Action actionMethod, string automationId, Key shortCutKey = Key.None, string toggleText = null)
		{
			if (shortCutKey != Key.None)
			{
				KeyPressedData k = new KeyPressedData(shortCutKey, options.HasFlag(ActionFlags.ShortcutKeyUsesCtrl), options.HasFlag(ActionFlags.ShortcutKeyUsesShift), options.HasFlag(ActionFlags.ShortcutKeyUsesAlt));
				AddShortcutToDictionary?.Invoke(k, actionMethod);
			}
      
			string fontPrefix = options.HasFlag(ActionFlags.UseVibraniumFont) ? "V" : "M";
			ActionItem item = string.IsNullOrEmpty(toggleText) ?
				new ActionItem($"{fontPrefix}{iconText}", desc, new RelayCommand(actionMethod), automationId) :
				new ToggleActionItem($"{fontPrefix}{iconText}", desc, new RelayCommand(actionMethod), automationId, $"{fontPrefix}{toggleText}");

			if (options.HasFlag(ActionFlags.SingleAction))
			{
				ItemCollections.SingleSelectionActionItems.Add(item);
			}
			if (options.HasFlag(ActionFlags.MultiAction))
			{
				ItemCollections.MultiSelectionActionItems.Add(item);
			}
			return item;
		}

		public void RefreshActionItems(int numSelectedProjects)
		{
			// The mode is set first so that ActiveActionItems refers to the right list; for
			// example, 0 projects closes the bar, 1 uses the single list, 3 uses the multi list,
			// and the bar opens only if that list is non-empty.
			ItemCollections.IsInMultiSelectionMode = numSelectedProjects > 1;
			IsActionBarOpen = numSelectedProjects > 0 && ItemCollections.ActiveActionItems.Count > 0;
		}
	}
}
