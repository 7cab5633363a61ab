/*
 * Runs the trigger's actions and marks the key event handled when the element receives a
 * configured key, and an exact modifier combination if one is set. The KeyDown handler is hooked
 * once the element has loaded and unhooked on detach.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;

using Core.Sys;

namespace Core.UI.WPF {
	public class KeyDownTrigger : TriggerBase<FrameworkElement>
	{
		protected override void OnAttached()
		{
			base.OnAttached();

			AssociatedObject.Loaded += (sender, args) =>
			{             
				AssociatedObject.KeyDown += Visual_KeyDown;                
			};
		}

		protected override void OnDetaching()
		{
			base.OnDetaching();

			AssociatedObject.KeyDown -= Visual_KeyDown;
		}

		[CanBeNull]
		public string Key { get; set; }

		[CanBeNull]
		public string Modifiers { get; set; }

		private void Visual_KeyDown(object sender, KeyEventArgs e)
		{
			if (string.IsNullOrWhiteSpace(Key)) return;

			if (string.IsNullOrWhiteSpace(Modifiers))
			{
				if (IsTriggerKey(Key, e))
				{
					InvokeActions(e);
					e.Handled = true;
				}
			}
			else
			{
				if (IsTriggerKey(Key, e))
				{
					// Modifiers such as "Ctrl+Shift" are matched case-insensitively, and unknown
					// names add nothing.
					var modifiersList = Modifiers.Split('+');
					var modifier = ModifierKeys.None;

					foreach (var m in modifiersList)
					{
						if (m.ToLower() == "ctrl") modifier |= PlatformHelpers.GetCmdCtrlKey();
						if (m.ToLower() == "shift") modifier |= ModifierKeys.Shift;
						if (m.ToLower() == "alt") modifier |= ModifierKeys.Alt;
						if (m.ToLower() == "win") modifier |= ModifierKeys.Windows;
					}

					// The match is exact: with "Ctrl", pressing Ctrl+Shift does not fire.
					if (modifier == Keyboard.Modifiers)
					{
						InvokeActions(e);
						e.Handled = true;
					}
				}
			}
		}

		private static bool IsTriggerKey([NotNull] string triggerKey, KeyEventArgs e)
		{
			// Key may list alternatives such as "Enter|Escape", each compared case-sensitively
			// with the enum name.
			var keysList = triggerKey.Split('|');

			string key;

			// While Alt is held, WPF reports Key.System and puts the real key in SystemKey.
			if (e.Key == System.Windows.Input.Key.System)
				key = Enum.GetName(typeof (Key), e.SystemKey);
			else
				key = Enum.GetName(typeof (Key), e.Key);

			foreach (var k in keysList)
			{
				if (k == key) return true;
			}
			return false;
		}
	}
}
