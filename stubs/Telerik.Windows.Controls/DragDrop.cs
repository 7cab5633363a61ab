// Stand-in for Telerik's drag-and-drop manager, for Core.UI (109) and Core.UI.WPF (014): it runs on WPF's own
// DragDrop. An element with AllowDrag raises DragInitialize when the left button moves it, then WPF carries
// the data that the handlers put in DragInitializeEventArgs.Data, and DragDropCompleted follows; DragOver,
// PreviewDragOver, DragLeave and Drop reach the handlers with Telerik's argument type.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Telerik.Windows.DragDrop
{
    /// <summary>Args of DragOver, PreviewDragOver, DragLeave and Drop.</summary>
    public class DragEventArgs : RadRoutedEventArgs
    {
        internal DragEventArgs(System.Windows.DragEventArgs e) : base(e.RoutedEvent, e.Source)
        {
            Inner = e;
        }

        internal System.Windows.DragEventArgs Inner { get; private set; }
        public IDataObject Data { get { return Inner.Data; } }
        public DragDropEffects Effects { get { return Inner.Effects; } set { Inner.Effects = value; } }
        public DragDropEffects AllowedEffects { get { return Inner.AllowedEffects; } }
        public Point GetPosition(IInputElement relativeTo) { return Inner.GetPosition(relativeTo); }
    }

    /// <summary>Args of DragInitialize: the handler sets what is dragged.</summary>
    public class DragInitializeEventArgs : RadRoutedEventArgs
    {
        public DragInitializeEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source) { }
        public object Data { get; set; }
        public DragDropEffects AllowedEffects { get; set; }
        public object DragVisual { get; set; }
        public Point DragVisualOffset { get; set; }
        public Point RelativeStartPoint { get; set; }
        public bool Cancel { get; set; }
    }

    /// <summary>Args of DragDropCompleted.</summary>
    public class DragDropCompletedEventArgs : RadRoutedEventArgs
    {
        public DragDropCompletedEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source) { }
        public object Data { get; set; }
        public DragDropEffects Effects { get; set; }
    }

    public delegate void DragEventHandler(object sender, DragEventArgs e);

    /// <summary>Args of GiveFeedback: the handler may set the cursor.</summary>
    public class GiveFeedbackEventArgs : RadRoutedEventArgs
    {
        internal GiveFeedbackEventArgs(System.Windows.GiveFeedbackEventArgs e) : base(e.RoutedEvent, e.Source)
        {
            Inner = e;
        }

        internal System.Windows.GiveFeedbackEventArgs Inner { get; private set; }
        public DragDropEffects Effects { get { return Inner.Effects; } }

        /// <summary>Shows the cursor in place of the default drag cursors.</summary>
        public void SetCursor(Cursor cursor)
        {
            Inner.UseDefaultCursors = false;
            Mouse.SetCursor(cursor);
        }
    }

    public delegate void GiveFeedbackEventHandler(object sender, GiveFeedbackEventArgs e);

    /// <summary>Telerik's drag-and-drop entry points, over WPF's DragDrop.</summary>
    public static class DragDropManager
    {
        public static readonly RoutedEvent DragInitializeEvent = EventManager.RegisterRoutedEvent(
            "DragInitialize", RoutingStrategy.Bubble, typeof(EventHandler<DragInitializeEventArgs>), typeof(DragDropManager));
        public static readonly RoutedEvent DragDropCompletedEvent = EventManager.RegisterRoutedEvent(
            "DragDropCompleted", RoutingStrategy.Bubble, typeof(EventHandler<DragDropCompletedEventArgs>), typeof(DragDropManager));

        public static readonly DependencyProperty AllowDragProperty = DependencyProperty.RegisterAttached(
            "AllowDrag", typeof(bool), typeof(DragDropManager), new PropertyMetadata(false, OnAllowDragChanged));

        private static readonly DependencyProperty StartPointProperty = DependencyProperty.RegisterAttached(
            "StartPoint", typeof(Point?), typeof(DragDropManager));

        private static readonly Dictionary<Delegate, System.Windows.DragEventHandler> Wrapped = new Dictionary<Delegate, System.Windows.DragEventHandler>();

        public static void SetAllowDrag(DependencyObject element, bool value) { element.SetValue(AllowDragProperty, value); }
        public static bool GetAllowDrag(DependencyObject element) { return (bool)element.GetValue(AllowDragProperty); }

        // Whether a drag may start while the mouse is captured (100's folder tree): WPF's DragDrop starts either way, so the value is only kept.
        public static readonly DependencyProperty AllowCapturedDragProperty = DependencyProperty.RegisterAttached(
            "AllowCapturedDrag", typeof(bool), typeof(DragDropManager), new PropertyMetadata(false));
        public static void SetAllowCapturedDrag(DependencyObject element, bool value) { element.SetValue(AllowCapturedDragProperty, value); }
        public static bool GetAllowCapturedDrag(DependencyObject element) { return (bool)element.GetValue(AllowCapturedDragProperty); }

        public static void AddDragInitializeHandler(DependencyObject element, EventHandler<DragInitializeEventArgs> handler) { ((UIElement)element).AddHandler(DragInitializeEvent, handler); }
        /// <summary>The same, also for events already marked handled (149's grouping tree).</summary>
        public static void AddDragInitializeHandler(DependencyObject element, EventHandler<DragInitializeEventArgs> handler, bool handledEventsToo) { ((UIElement)element).AddHandler(DragInitializeEvent, handler, handledEventsToo); }
        public static void RemoveDragInitializeHandler(DependencyObject element, EventHandler<DragInitializeEventArgs> handler) { ((UIElement)element).RemoveHandler(DragInitializeEvent, handler); }
        public static void AddDragDropCompletedHandler(DependencyObject element, EventHandler<DragDropCompletedEventArgs> handler) { ((UIElement)element).AddHandler(DragDropCompletedEvent, handler); }
        /// <summary>With handledEventsToo (100's image viewer and folder tree), also for a completion already handled.</summary>
        public static void AddDragDropCompletedHandler(DependencyObject element, EventHandler<DragDropCompletedEventArgs> handler, bool handledEventsToo) { ((UIElement)element).AddHandler(DragDropCompletedEvent, handler, handledEventsToo); }
        public static void RemoveDragDropCompletedHandler(DependencyObject element, EventHandler<DragDropCompletedEventArgs> handler) { ((UIElement)element).RemoveHandler(DragDropCompletedEvent, handler); }

        public static void AddDragOverHandler(DependencyObject element, DragEventHandler handler, bool handledEventsToo = false) { Add(element, System.Windows.DragDrop.DragOverEvent, handler, handledEventsToo); }
        public static void RemoveDragOverHandler(DependencyObject element, DragEventHandler handler) { Remove(element, System.Windows.DragDrop.DragOverEvent, handler); }
        public static void AddPreviewDragOverHandler(DependencyObject element, DragEventHandler handler, bool handledEventsToo = false) { Add(element, System.Windows.DragDrop.PreviewDragOverEvent, handler, handledEventsToo); }
        public static void RemovePreviewDragOverHandler(DependencyObject element, DragEventHandler handler) { Remove(element, System.Windows.DragDrop.PreviewDragOverEvent, handler); }
        public static void AddDragLeaveHandler(DependencyObject element, DragEventHandler handler, bool handledEventsToo = false) { Add(element, System.Windows.DragDrop.DragLeaveEvent, handler, handledEventsToo); }
        public static void RemoveDragLeaveHandler(DependencyObject element, DragEventHandler handler) { Remove(element, System.Windows.DragDrop.DragLeaveEvent, handler); }
        public static void AddDragEnterHandler(DependencyObject element, DragEventHandler handler, bool handledEventsToo = false) { Add(element, System.Windows.DragDrop.DragEnterEvent, handler, handledEventsToo); }
        public static void RemoveDragEnterHandler(DependencyObject element, DragEventHandler handler) { Remove(element, System.Windows.DragDrop.DragEnterEvent, handler); }

        /// <summary>Hands WPF's GiveFeedback on the element to the handler with Telerik's argument type.</summary>
        public static void AddGiveFeedbackHandler(DependencyObject element, GiveFeedbackEventHandler handler)
        {
            AddGiveFeedbackHandler(element, handler, false);
        }

        /// <summary>The same, also for events already marked handled (149's grouping tree).</summary>
        public static void AddGiveFeedbackHandler(DependencyObject element, GiveFeedbackEventHandler handler, bool handledEventsToo)
        {
            System.Windows.GiveFeedbackEventHandler wrapper;
            if (!WrappedFeedback.TryGetValue(handler, out wrapper))
            {
                wrapper = (s, e) =>
                {
                    var args = new GiveFeedbackEventArgs(e);
                    handler(s, args);
                    if (args.Handled) e.Handled = true;
                };
                WrappedFeedback[handler] = wrapper;
            }
            ((UIElement)element).AddHandler(System.Windows.DragDrop.GiveFeedbackEvent, wrapper, handledEventsToo);
        }

        /// <summary>Takes off a handler AddGiveFeedbackHandler put on (081's level list).</summary>
        public static void RemoveGiveFeedbackHandler(DependencyObject element, GiveFeedbackEventHandler handler)
        {
            System.Windows.GiveFeedbackEventHandler wrapper;
            if (WrappedFeedback.TryGetValue(handler, out wrapper))
                ((UIElement)element).RemoveHandler(System.Windows.DragDrop.GiveFeedbackEvent, wrapper);
        }

        private static readonly Dictionary<GiveFeedbackEventHandler, System.Windows.GiveFeedbackEventHandler> WrappedFeedback =
            new Dictionary<GiveFeedbackEventHandler, System.Windows.GiveFeedbackEventHandler>();

        public static void AddDropHandler(DependencyObject element, DragEventHandler handler, bool handledEventsToo = false) { Add(element, System.Windows.DragDrop.DropEvent, handler, handledEventsToo); }
        public static void RemoveDropHandler(DependencyObject element, DragEventHandler handler) { Remove(element, System.Windows.DragDrop.DropEvent, handler); }

        private static void Add(DependencyObject element, RoutedEvent routedEvent, DragEventHandler handler, bool handledEventsToo)
        {
            System.Windows.DragEventHandler wrapper;
            if (!Wrapped.TryGetValue(handler, out wrapper))
            {
                wrapper = (s, e) =>
                {
                    var args = new DragEventArgs(e);
                    handler(s, args);
                    if (args.Handled) e.Handled = true;
                };
                Wrapped[handler] = wrapper;
            }
            var ui = (UIElement)element;
            // Adding any DragOver, PreviewDragOver, DragEnter, DragLeave or Drop handler turns on
            // AllowDrop for the element in this stub, whereas with Telerik's manager the element's
            // AllowDrop has to be set separately.
            ui.AllowDrop = true;
            ui.AddHandler(routedEvent, wrapper, handledEventsToo);
        }

        private static void Remove(DependencyObject element, RoutedEvent routedEvent, DragEventHandler handler)
        {
            System.Windows.DragEventHandler wrapper;
            if (Wrapped.TryGetValue(handler, out wrapper))
                ((UIElement)element).RemoveHandler(routedEvent, wrapper);
        }

        private static void OnAllowDragChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ui = d as UIElement;
            if (ui == null) return;
            ui.PreviewMouseLeftButtonDown -= OnMouseDown;
            ui.PreviewMouseMove -= OnMouseMove;
            if ((bool)e.NewValue)
            {
                ui.PreviewMouseLeftButtonDown += OnMouseDown;
                ui.PreviewMouseMove += OnMouseMove;
            }
        }

        private static void OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            var ui = (UIElement)sender;
            ui.SetValue(StartPointProperty, e.GetPosition(ui));
        }

        private static void OnMouseMove(object sender, MouseEventArgs e)
        {
            var ui = (UIElement)sender;
            var start = (Point?)ui.GetValue(StartPointProperty);
            if (start == null || e.LeftButton != MouseButtonState.Pressed) return;
            var delta = e.GetPosition(ui) - start.Value;
            if (Math.Abs(delta.X) < SystemParameters.MinimumHorizontalDragDistance &&
                Math.Abs(delta.Y) < SystemParameters.MinimumVerticalDragDistance) return;
            ui.SetValue(StartPointProperty, null);

            var init = new DragInitializeEventArgs(DragInitializeEvent, e.OriginalSource) { RelativeStartPoint = start.Value };
            ui.RaiseEvent(init);
            if (init.Cancel || init.Data == null) return;
            // Only the data and the allowed effects go to WPF's DoDragDrop, and nothing here reads
            // the handler's DragVisual or DragVisualOffset, so no drag visual appears, unlike
            // Telerik's manager, which shows DragVisual next to the pointer during the drag.
            var effects = System.Windows.DragDrop.DoDragDrop(ui, init.Data, init.AllowedEffects);
            ui.RaiseEvent(new DragDropCompletedEventArgs(DragDropCompletedEvent, ui) { Data = init.Data, Effects = effects });
        }
    }
}

namespace Telerik.Windows.DragDrop
{
    /// <summary>The data a drag carries, by format (Sketch.UI.Controls' (081) level list sets two entries).</summary>
    public interface IDragPayload : IDataObject { }

    /// <summary>A payload over WPF's DataObject (which is sealed).</summary>
    internal class DragPayload : IDragPayload
    {
        private readonly DataObject _data = new DataObject();
        public object GetData(string format) { return _data.GetData(format); }
        public object GetData(Type format) { return _data.GetData(format); }
        public object GetData(string format, bool autoConvert) { return _data.GetData(format, autoConvert); }
        public bool GetDataPresent(string format) { return _data.GetDataPresent(format); }
        public bool GetDataPresent(Type format) { return _data.GetDataPresent(format); }
        public bool GetDataPresent(string format, bool autoConvert) { return _data.GetDataPresent(format, autoConvert); }
        public string[] GetFormats() { return _data.GetFormats(); }
        public string[] GetFormats(bool autoConvert) { return _data.GetFormats(autoConvert); }
        public void SetData(object data) { _data.SetData(data); }
        public void SetData(string format, object data) { _data.SetData(format, data); }
        public void SetData(Type format, object data) { _data.SetData(format, data); }
        public void SetData(string format, object data, bool autoConvert) { _data.SetData(format, data, autoConvert); }
    }

    /// <summary>Makes payloads and reads them back (the data converter is not used).</summary>
    public static class DragDropPayloadManager
    {
        public static IDragPayload GeneratePayload(object dataConverter) { return new DragPayload(); }

        /// <summary>Puts an entry of the given format into the payload (149's grouping tree).</summary>
        public static void SetData(object draggedData, string format, object value)
        {
            var data = draggedData as IDataObject;
            if (data != null) data.SetData(format, value);
        }

        /// <summary>The entry of the given format, or null when the drag data holds none.</summary>
        public static object GetDataFromObject(object draggedData, string format)
        {
            var data = draggedData as IDataObject;
            return data != null && data.GetDataPresent(format) ? data.GetData(format) : null;
        }
    }

    /// <summary>The element shown under the pointer while dragging: a plain ContentControl.</summary>
    public class DragVisual : ContentControl { }
}

namespace Telerik.Windows.DragDrop.Behaviors
{
    /// <summary>Makes the element shown while a list's items are dragged (the namespace's entry point; Telerik's
    /// drag-drop behaviours take one).</summary>
    public interface IDragVisualProvider { }
}

namespace Telerik.Windows.Controls
{
    /// <summary>The visual shown while dragging: a plain ItemsControl with the cue's tooltip settings.</summary>
    public class TreeViewDragCue : ItemsControl
    {
        public static readonly DependencyProperty IsDropPossibleProperty =
            DependencyProperty.Register("IsDropPossible", typeof(bool), typeof(TreeViewDragCue));
        public static readonly DependencyProperty DragTooltipVisibilityProperty =
            DependencyProperty.Register("DragTooltipVisibility", typeof(Visibility), typeof(TreeViewDragCue));
        public static readonly DependencyProperty DragTooltipContentProperty =
            DependencyProperty.Register("DragTooltipContent", typeof(object), typeof(TreeViewDragCue));
        public static readonly DependencyProperty DropImpossibleIconTemplateProperty =
            DependencyProperty.Register("DropImpossibleIconTemplate", typeof(DataTemplate), typeof(TreeViewDragCue));

        public bool IsDropPossible { get { return (bool)GetValue(IsDropPossibleProperty); } set { SetValue(IsDropPossibleProperty, value); } }
        public Visibility DragTooltipVisibility { get { return (Visibility)GetValue(DragTooltipVisibilityProperty); } set { SetValue(DragTooltipVisibilityProperty, value); } }
        public object DragTooltipContent { get { return GetValue(DragTooltipContentProperty); } set { SetValue(DragTooltipContentProperty, value); } }
        public DataTemplate DropImpossibleIconTemplate { get { return (DataTemplate)GetValue(DropImpossibleIconTemplateProperty); } set { SetValue(DropImpossibleIconTemplateProperty, value); } }
    }

    /// <summary>The drag cue of the tree-list view (149's item trees): the tree's cue.</summary>
    public class TreeListViewDragCue : TreeViewDragCue { }
}
