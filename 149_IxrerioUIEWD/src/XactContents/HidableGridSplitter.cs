/*
 * Collapses and restores the grid column to the right of this splitter as the splitter's
 * visibility changes. Setting IsVisibleWithEvent copies the value to Visibility. It then either
 * restores the width kept in _storedSize or saves the current width and sets it to zero. The
 * Loaded handler does the same collapse once for a splitter that starts out hidden.
 * _collapsedState stops a second collapse from overwriting the saved width with zero.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Ixrerio.UI.EWD.XactContents
{
	public class HidableGridSplitter : GridSplitter
	{
		/// <summary>
		/// Width of the next column as it was before the last collapse; it is written back when the
		/// splitter becomes visible.
		/// </summary>
		private GridLength _storedSize;
		private bool _collapsedState;
		public HidableGridSplitter()
		{
			Loaded += HideableGridSplitter_Loaded;
		}

		/// <summary>
		/// Detaches the Loaded handler that the constructor attached.
		/// </summary>
		public void CleanUp()
		{
			Loaded -= HideableGridSplitter_Loaded;
		}

		private void HideableGridSplitter_Loaded(object sender, EventArgs e)
		{
			// Just hide on startup
			var parent = Parent as Grid;
			if (parent == null) return;
			var row = Grid.GetColumn(this);
			// A splitter in the last column has no column to its right, so nothing changes; with
			// three column definitions, a splitter in column 2 returns here.
			if (row + 1 >= parent.ColumnDefinitions.Count) return;

			var rowDef = parent.ColumnDefinitions[row + 1];
			if (Visibility != Visibility.Visible && !_collapsedState)
			{
				_storedSize = rowDef.Width;
				rowDef.Width = new GridLength(0);
				_collapsedState = true;
			}
		}

		public Visibility IsVisibleWithEvent
		{
			get { return (Visibility) GetValue(IsVisibleWithEventProperty); }
			set { SetValue(IsVisibleWithEventProperty, value); }
		}

		public static readonly DependencyProperty IsVisibleWithEventProperty =
			DependencyProperty.Register("IsVisibleWithEvent", typeof (Visibility), typeof (HidableGridSplitter), new PropertyMetadata(Visibility.Visible, IsVisibleWithEventChanged));

		private static void IsVisibleWithEventChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
		{
			if (dependencyPropertyChangedEventArgs.NewValue == dependencyPropertyChangedEventArgs.OldValue) { return; }

			var splitter = dependencyObject as HidableGridSplitter;
			if (splitter == null) return;
			splitter.Visibility = (Visibility)dependencyPropertyChangedEventArgs.NewValue;
			var parent = splitter.Parent as Grid;
			if (parent == null) return;
			int row = Grid.GetColumn(splitter);
			if (row + 1 >= parent.ColumnDefinitions.Count) return;

			// Finds the first other child whose Grid.Row value equals the splitter's column index.
			// Its right margin is 5 while the splitter is visible and 0 while hidden.
			var leftContent = splitter.GetLeftContent();
			var rowDef = parent.ColumnDefinitions[row + 1];

			if (splitter.Visibility == Visibility.Visible)
			{
				if (leftContent != null) leftContent.Margin = new Thickness(0, 0, 5, 0);
				rowDef.Width = splitter._storedSize;
				splitter._collapsedState = false;
			}
			else if (!splitter._collapsedState)
			{
				// Skipped when already collapsed, so _storedSize keeps the real width and not the
				// zero set earlier.
				if (leftContent != null) leftContent.Margin = new Thickness(0, 0, 0, 0);
				splitter._storedSize = rowDef.Width;
				rowDef.Width = new GridLength(0);
				splitter._collapsedState = true;
			}
		}

		/// <summary>
		/// Returns null when the parent is not a Grid or no child matches.
		/// </summary>
		private FrameworkElement GetLeftContent()
		{
			var parent = Parent as Grid;

			if (parent == null) return null;
			var col = Grid.GetColumn(this);
			foreach (var child in parent.Children)
			{
				var content = child as FrameworkElement;
				if (content != null)
				{
					if ((int)content.GetValue(Grid.RowProperty) == col && content != this)
					{
						return content;
					}
				}
			}
			return null;
		}
	}
}
