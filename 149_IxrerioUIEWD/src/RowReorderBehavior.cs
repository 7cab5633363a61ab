/*
 * Lets users reorder the rows of a RadGridView by dragging them, and hands the result to a bound
 * command instead of moving items itself. When the grid loads, Telerik drag-drop handlers are
 * attached to it and to its scroll viewer, and unloading removes them. Starting a drag packs the
 * selected items into a DragDropDetails payload. Each DragOver works out the target index, stores
 * it in that same payload and draws a colored line on the hovered row. Drop reads the index back
 * and executes RowDroppedCommand, while _lastRow lets the next DragOver or the completed drag
 * clear the old line.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Core.Sys;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using Telerik.Windows.DragDrop;
using Telerik.Windows.DragDrop.Behaviors;
using Telerik.Windows.Media.Imaging;
using System.Windows.Interactivity;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;
using DragEventArgs = Telerik.Windows.DragDrop.DragEventArgs;
using GiveFeedbackEventArgs = Telerik.Windows.DragDrop.GiveFeedbackEventArgs;

namespace Ixrerio.UI.EWD
{
    public class RowReorderBehavior : Behavior<RadGridView>
    {
	    protected const string DRAG_DROP_DETAILS_KEY = "DragDropDetails";

	    /// <summary>
	    /// Row that currently shows the drop-position line. It is set to null when a drop is
	    /// refused, so that no later step clears a line that was never drawn.
	    /// </summary>
	    protected GridViewRow _lastRow;

	    /// <summary>
	    /// Added to the pointer's start point to place the drag visual. Its value is stored under
	    /// the property registered as ToolTipOffsetProperty.
	    /// </summary>
	    public Point DragIndicatorOffset
	    {
		    get { return (Point) GetValue(ToolTipOffsetProperty); }
		    set { SetValue(ToolTipOffsetProperty, value); }
	    }

	    public static readonly DependencyProperty ToolTipOffsetProperty =
		    DependencyProperty.Register("DragIndicatorOffset", typeof (Point), typeof (RowReorderBehavior),
		    new PropertyMetadata(new Point()));

		[CanBeNull]
		public DataTemplate DraggedSingleItemTemplate
		{
			get { return (DataTemplate) GetValue(DraggedItemTemplateProperty); }
		    set { SetValue(DraggedItemTemplateProperty, value); }
		}

		public static readonly DependencyProperty DraggedItemTemplateProperty = 
			DependencyProperty.Register("DraggedSingleItemTemplate", typeof (DataTemplate), typeof (RowReorderBehavior), 
			new PropertyMetadata(null));


		[CanBeNull]
		public DataTemplate DraggedMultipleItemsTemplate
		{
			get { return (DataTemplate) GetValue(DraggedMultipleItemsTemplateProperty); }
			set { SetValue(DraggedMultipleItemsTemplateProperty, value); }
		}

		public static readonly DependencyProperty DraggedMultipleItemsTemplateProperty = 
			DependencyProperty.Register("DraggedMultipleItemsTemplate", typeof (DataTemplate), typeof (RowReorderBehavior), 
			new PropertyMetadata(null));


		public Color PositionBorderColor
		{
			get { return (Color)GetValue(PositionBorderColorProperty); }
			set { SetValue(PositionBorderColorProperty, value); }
		}

		public static readonly DependencyProperty PositionBorderColorProperty =
			DependencyProperty.Register("PositionBorderColor", typeof(Color), typeof(RowReorderBehavior),
			new PropertyMetadata(new Color()));

	    #region RowDroppedCommand Property

	    [CanBeNull]
	    public RelayCommand<RowReorderEventArgs> RowDroppedCommand
	    {
	        get { return (RelayCommand<RowReorderEventArgs>) GetValue(RowDroppedCommandProperty); }
	        set { SetValue(RowDroppedCommandProperty, value); }
	    }

	    public static readonly DependencyProperty RowDroppedCommandProperty =
	        DependencyProperty.Register("RowDroppedCommand", typeof (RelayCommand<RowReorderEventArgs>),
	        typeof (RowReorderBehavior),
	        new PropertyMetadata(null));

	    #endregion

		#region IsEnabled property

		public bool IsEnabled
		{
		    get { return (bool) GetValue(IsEnabledProperty); }
		    set { SetValue(IsEnabledProperty, value); }
		}

		public static readonly DependencyProperty IsEnabledProperty =
		    DependencyProperty.Register("IsEnabled", typeof (bool), typeof (RowReorderBehavior),
		    new PropertyMetadata(true));

		#endregion

		protected override void OnAttached()
		{
			base.OnAttached();

		    // Removing the handler before adding it keeps a single subscription if OnAttached runs
		    // again on the same grid.
		    AssociatedObject.Unloaded -= AssociatedObjectOnUnloaded;
		    AssociatedObject.Unloaded += AssociatedObjectOnUnloaded;

            AssociatedObject.Loaded -= AssociatedObjectOnLoaded;
            AssociatedObject.Loaded += AssociatedObjectOnLoaded;
		}

		protected override void OnDetaching()
		{
			base.OnDetaching();

            AssociatedObject.Loaded -= AssociatedObjectOnLoaded;
		    AssociatedObject.Unloaded -= AssociatedObjectOnUnloaded;
		}

        private void SubscribeToDragDropEvents()
        {
            DragDropManager.AddDragInitializeHandler(AssociatedObject, OnDragInitialize);
            DragDropManager.AddGiveFeedbackHandler(AssociatedObject, OnGiveFeedback);
            DragDropManager.AddDragDropCompletedHandler(AssociatedObject, AssociatedObjectDragDropCompletedHandler);

            ////Drag and drop
            DragDropManager.AddDragOverHandler(AssociatedObject, AssociatedObjectDragOver);
            DragDropManager.AddDropHandler(AssociatedObject, AssociatedObjectDrop);
        }

	    private void UnsubscribeFromDragDropEvents()
	    {
            DragDropManager.RemoveDragInitializeHandler(AssociatedObject, OnDragInitialize);
            DragDropManager.RemoveGiveFeedbackHandler(AssociatedObject, OnGiveFeedback);
	        DragDropManager.RemoveDragOverHandler(AssociatedObject, AssociatedObjectDragOver);
	        DragDropManager.RemoveDropHandler(AssociatedObject, AssociatedObjectDrop);
            DragDropManager.RemoveDragDropCompletedHandler(AssociatedObject, AssociatedObjectDragDropCompletedHandler);

	        // The scroll viewer's handler is added in the Loaded handler rather than in
	        // SubscribeToDragDropEvents, so it has to be removed here on its own.
	        GridViewScrollViewer scrollViewer = AssociatedObject.ChildrenOfType<GridViewScrollViewer>().FirstOrDefault();
	        if (scrollViewer != null)
	        {
	            DragDropManager.RemoveDragOverHandler(scrollViewer, ScrollViewerDragOver);
	        }
	    }

		private void AssociatedObjectOnLoaded(object sender, RoutedEventArgs routedEventArgs)
	    {
            // Loaded can fire more than once for the same grid, and unsubscribing first keeps the
            // handlers from stacking and running twice per event.
            UnsubscribeFromDragDropEvents();
            SubscribeToDragDropEvents();

		    // The scroll viewer is found by walking the grid's visual tree, so this lookup is done
		    // here after load.
		    GridViewScrollViewer scrollViewer = AssociatedObject.ChildrenOfType<GridViewScrollViewer>().FirstOrDefault();
		    if (scrollViewer != null)
		    {
			    DragDropManager.AddDragOverHandler(scrollViewer, ScrollViewerDragOver);
		    }
	    }

		private void AssociatedObjectOnUnloaded(object sender, RoutedEventArgs routedEventArgs)
		{
		    UnsubscribeFromDragDropEvents();
		}

		private void ScrollViewerDragOver(object sender, DragEventArgs e)
		{
			var scrollViewer = sender as GridViewScrollViewer;
			if (scrollViewer == null) return;

			double mousePosition = e.GetPosition(scrollViewer).Y;

			// Auto-scrolls while the pointer is inside a 40-pixel band at the top or bottom,
			// faster the closer it is to the edge. At the top, Y=10 scrolls up by 30*(40-10)/40 =
			// 22.5. At the bottom of a 400-high viewer, Y=390 is 10 from the edge and scrolls down
			// by 20*30/40 = 15.
			if (mousePosition > 0 && mousePosition < 40)
			{
				double offset = scrollViewer.VerticalOffset - 30*(40 - mousePosition)/40;
				scrollViewer.ScrollToVerticalOffset(offset);
			}

			if (mousePosition > scrollViewer.ActualHeight - 40 && mousePosition < scrollViewer.ActualHeight)
			{
				double offset = scrollViewer.VerticalOffset + 20*(40 - (scrollViewer.ActualHeight - mousePosition))/40;
				scrollViewer.ScrollToVerticalOffset(offset);
			}
		}

		private void AssociatedObjectDragDropCompletedHandler(object sender, DragDropCompletedEventArgs e)
		{
			// Runs whether the drag ended in a drop or was cancelled, so the last line is always
			// cleared.
			RemoveBorderFromRow(_lastRow);
		}

		private void AssociatedObjectDragOver(object sender, DragEventArgs e)
		{
			var details = DragDropPayloadManager.GetDataFromObject(e.Data, DRAG_DROP_DETAILS_KEY) as DragDropDetails;
			// The hovered row is found by walking up from the element under the pointer.
			var currentRow = ((FrameworkElement) e.OriginalSource).ParentOfType<GridViewRow>();
			if (details == null || details.DraggedItems == null || currentRow == null || !IsEnabled) return;

			// The previous line is cleared before anything else, so at most one row is marked.
			RemoveBorderFromRow(_lastRow);

			var position = GetDropPosition(e.GetPosition(currentRow), currentRow);

			DataItemCollection items = AssociatedObject.Items;
			int currentRowIndex = items.IndexOf(currentRow.DataContext);
			// After targets the next slot, capped at Count so that the lower half of the last row
			// means append. For example, with 5 items the lower half of row 4 gives 5, while
			// Before uses the row's own index.
			int dropIndex = position == DropPosition.After ? Math.Min(items.Count, currentRowIndex + 1) : currentRowIndex;

			ObservableCollection<object> selectedItems = AssociatedObject.SelectedItems;
			// With several rows selected, a target slot that holds a selected item is refused: the
			// effect becomes None, no line is drawn, and DropIndex keeps the last accepted value.
			// A dropIndex equal to Count is never refused here.
			if (selectedItems != null && selectedItems.Count > 1
			    && dropIndex >= 0 && dropIndex < items.Count
			    && selectedItems.Contains(items[dropIndex]))
			{
				_lastRow = null;
				e.Effects = DragDropEffects.None;
				e.Handled = true;
				return;
			}

			e.Effects = DragDropEffects.Move;

			// The payload is the object Drop receives, so Drop uses the index from the last
			// accepted DragOver.
			details.DropIndex = dropIndex;
			
			AddBorderToRow(position, currentRow);
			_lastRow = currentRow;
			
			e.Handled = true;
		}

		/// <summary>
		/// Override point that lets derived behaviors force a position for particular rows.
		/// </summary>
		protected virtual DropPosition GetDropPosition(Point position, [NotNull] GridViewRow row)
		{
			return GetDropPositionFromPoint(position, row);
		}

		protected static void RemoveBorderFromRow([CanBeNull] GridViewRow row)
		{
			if (row == null) return;

			// Clears the line and resets the margin of the row's first Border descendant.
			row.BorderBrush = new SolidColorBrush();
			row.BorderThickness = new Thickness(0);
			Border border = row.ChildrenOfType<Border>().FirstOrDefault();
			if (border != null)
			{
				border.Margin = new Thickness(0);
			}
		}

		protected virtual void OnDragInitialize(object sender, DragInitializeEventArgs e)
		{
			((GridViewDataControl) AssociatedObject).CancelEdit();

			var selectedItems = AssociatedObject.SelectedItems;
			// With nothing selected, or with the behavior disabled, e.Data stays unset, so
			// DragOver and Drop find no details and ignore the drag.
			if (selectedItems.Count == 0 || !IsEnabled) return;

			IDragPayload payload = DragDropPayloadManager.GeneratePayload(null);
		    // DraggedItems holds the grid's SelectedItems collection itself.
		    var details = new DragDropDetails
		    {
		        DraggedItems = selectedItems
		    };

		    payload.SetData(DRAG_DROP_DETAILS_KEY, details);

            e.Data = payload;

            // Several selected rows show the whole collection through the multiple-items template,
            // and one row shows just that item through the single-item template. Either template
            // may be null.
            if (selectedItems.Count > 1)
			{
				e.DragVisual = new DragVisual
				{
					Content = selectedItems,
					ContentTemplate = DraggedMultipleItemsTemplate
				};
			}
			else
			{
				e.DragVisual = new DragVisual
				{
					Content = selectedItems[0],
					ContentTemplate = DraggedSingleItemTemplate
				};
			}

		    Point startPoint = e.RelativeStartPoint;
		    Point offset = DragIndicatorOffset;

            // For example, a start point of (12,5) with an offset of (10,-4) gives (22,1).
            if (offset != new Point(0, 0))
            {
                startPoint= new Point(startPoint.X + offset.X, 
					startPoint.Y + offset.Y);
            }

		    e.DragVisualOffset = startPoint;
		    // All effects are allowed here, and DragOver then narrows them to Move or None.
		    e.AllowedEffects = DragDropEffects.All;
		}

		private void OnGiveFeedback(object sender, GiveFeedbackEventArgs e)
		{
			// Forces the arrow cursor for the whole drag, in place of the default effect cursors.
			e.SetCursor(Cursors.Arrow);
			e.Handled = true;
		}

		private void AssociatedObjectDrop(object sender, DragEventArgs e)
		{
			var details = DragDropPayloadManager.GetDataFromObject(e.Data, DRAG_DROP_DETAILS_KEY) as DragDropDetails;
            if (details == null || details.DraggedItems == null || !IsEnabled) return;

            var items = (IList) AssociatedObject.ItemsSource;
            if (e.Effects != DragDropEffects.None)
            {
                // A DropIndex above Count becomes Count-1, while Count itself (append) passes
                // through unchanged. The default -1, left when no DragOver was accepted, makes the
                // command be skipped.
                int index = details.DropIndex > items.Count ? items.Count - 1 : details.DropIndex;
                var action = RowDroppedCommand;

                if (action != null && index >= 0)
                {
                    // No items are moved here, so the command's owner must reorder the source.
                    action.Execute(new RowReorderEventArgs {DropIndex = index, RowsToMove = details.DraggedItems});
                }
            }
		}

		/// <summary>
		/// Payload shared by drag start, DragOver and Drop, where a DropIndex of -1 means no target
		/// has been chosen yet.
		/// </summary>
		protected class DragDropDetails
		{
			public DragDropDetails()
			{
                DropIndex = -1;
			}

            public IList DraggedItems { get; set; }
			public int DropIndex { get; set; }
	    }

		protected void AddBorderToRow(DropPosition dropPosition, [NotNull] GridViewRow row)
		{
			row.BorderBrush = new SolidColorBrush(PositionBorderColor);
			row.BorderThickness = new Thickness(0, 1, 0, 0);

			// Before draws a 1-pixel line in PositionBorderColor on the row's top edge, and After
			// draws it on the bottom edge.
			if (dropPosition == DropPosition.Before)
			{
				row.BorderThickness = new Thickness(0, 1, 0, 0);
				return;
			}

			row.BorderThickness = new Thickness(0, 0, 0, 1);
		}

		public DropPosition GetDropPositionFromPoint(Point absoluteMousePosition, [NotNull] GridViewRow row)
		{
			// DragOver passes a point relative to the row, so the upper half means Before and the
			// middle or lower half means After. With a row 30 high, Y=14 gives Before and Y=15
			// gives After.
			if (absoluteMousePosition.Y < row.ActualHeight / 2)
			{
				return DropPosition.Before;
			}

			return DropPosition.After;
		}
    }
}
