/*
 * Keeps every cell that shares a FeatureName at one common height. A static dictionary, keyed by
 * name, holds the largest height reported so far. A static event tells each subscribed cell to
 * copy that value into its Height. Each cell reports its ActualHeight once, on Loaded.
 * FreezeHeight stops a cell from following later changes, and Reset clears the stored heights.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Core.Sys;

namespace Ixrerio.UI.EWD.XactContents.ItemComparison
{
	public class FeatureGridCell : ContentControl
	{
		public static readonly DependencyProperty FeatureNameProperty =
			DependencyProperty.Register("FeatureName", typeof(string), typeof(FeatureGridCell), new PropertyMetadata(String.Empty));

		/// <summary>
		/// Shared by all instances, so heights persist across grids until Reset is called.
		/// </summary>
		private static readonly Dictionary<string, double> _rowSizes = new Dictionary<string, double>();
		private static event EventHandler RowHeightChanged;

		public string FeatureName
		{
			get { return (string) GetValue(FeatureNameProperty); }
			set { SetValue(FeatureNameProperty, value); }
		}

		private double RowHeight
		{
			get
			{
				double height;

				// A name seen for the first time is stored as NaN, meaning no height recorded yet.
				if (_rowSizes.TryGetValue(FeatureName, out height) == false)
				{
					_rowSizes.Add(FeatureName, Double.NaN);
					return Double.NaN;
				}

				return height;
			}

			set
			{
				// Zero, negative or near-zero heights are dropped, and so is NaN when NaN is
				// already stored.
				if (Double.IsNaN(value) && Double.IsNaN(RowHeight) || value < 0.001)
				{
					return;
				}

				// If either the height is Nan, or the value is greater, reset the height and raise the event
				if (Double.IsNaN(RowHeight) || Double.IsNaN(value) || value > RowHeight)
				{
					// The stored height only grows here. With 20 stored, 30 replaces it and
					// resizes every subscribed cell, while 15 leaves 20 in place.
					_rowSizes[FeatureName] = value;
					EventHandler handler = RowHeightChanged;
					if (handler != null)
					{
						handler(this, EventArgs.Empty);
					}
				}
			}
		}

		public static void Reset()
		{
			_rowSizes.Clear();
		}

		public void FreezeHeight()
		{
			RowHeightChanged -= OnRowHeightChanged;
		}

		public FeatureGridCell()
		{
			Loaded += OnLoaded;
			RowHeightChanged += OnRowHeightChanged;
		}

		private void OnRowHeightChanged(object sender, EventArgs eventArgs)
		{
			Height = RowHeight;
		}

		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			// ActualHeight is read after the first layout, and the handler is removed so later
			// Loaded events do not report again.
			RowHeight = ActualHeight;
			Loaded -= OnLoaded;
		}
	}
}
