/*
 * Combo box item that reports highlight changes to the IsHighlightedChanged callback only on real
 * transitions, and treats the mouse leaving as losing the highlight. A click callback can take
 * over handling of the left-button release.
 */
using System;
using System.Threading;
using System.Windows.Input;

using Core.Sys;
using Telerik.Windows.Controls;


namespace Ixrerio.UI.EWD.XactContents
{
	public class UsableRadComboBoxItem : RadComboBoxItem
	{
		#region Delegates and events

		/// <summary>
		/// Receives the item's DataContext; returning true skips the base release handling.
		/// </summary>
		public Func<object, bool> MouseClickedItem;
		public Action<UsableRadComboBoxItem, bool> IsHighlightedChanged;

		#endregion

		#region Construction and finalization

		public UsableRadComboBoxItem()
		{
			
		}

		#endregion

		#region Protected methods

		protected override void OnMouseLeave(MouseEventArgs e)
		{
			// Moves the state from 1 to 0, and fires only when it was 1, so a false is never
			// reported twice in a row.
			bool raiseEvent = Interlocked.CompareExchange(ref _stateThatILastReported, 0, 1) != 0;
			if (raiseEvent) { SysAction.RunAction(IsHighlightedChanged, this, false); }

			base.OnMouseLeave(e);
		}

		protected override void OnIsHighlightedChanged(bool oldValue, bool newValue)
		{
			int reportValue = (newValue == true) ? 1 : 0;
			// Example: with state 0 and newValue true, 1 is stored and 0 returned, which differs
			// from 1, so true is reported. After a mouse leave the state is 0, so a change to
			// false fails the comparand 1, returns 0 and raises nothing.
			bool raiseEvent = Interlocked.CompareExchange(ref _stateThatILastReported, reportValue, (newValue == true) ? 0 : 1) != reportValue;
			if (raiseEvent) { SysAction.RunAction(IsHighlightedChanged, this, newValue); }

			base.OnIsHighlightedChanged(oldValue, newValue);
		}

		protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
		{
			bool handledEvent = SysFunc.RunFunc(MouseClickedItem, DataContext, false);
			
			if (handledEvent == false) { base.OnMouseLeftButtonUp(e); }
		}

		#endregion

		public void SetIsHighlighted(bool highlighted)
		{
			IsHighlighted = highlighted;
		}

		#region Fields

		/// <summary>
		/// 1 when true was the last value reported, 0 otherwise.
		/// </summary>
		private int _stateThatILastReported;

		#endregion
	}
}
