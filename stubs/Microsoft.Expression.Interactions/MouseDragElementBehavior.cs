// A stand-in for the Blend SDK's MouseDragElementBehavior (Microsoft.Expression.Interactions): a System.Windows.Interactivity
// behaviour that drags the element it is attached to with the left mouse button, moving it by a translation in its
// RenderTransform, and raises DragBegun, Dragging and DragFinished with the mouse event of each step.
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Media;

namespace Microsoft.Expression.Interactivity.Layout
{
    public class MouseDragElementBehavior : Behavior<FrameworkElement>
    {
        private Point _lastPosition;
        private bool _dragging;

        public event MouseEventHandler DragBegun;
        public event MouseEventHandler Dragging;
        public event MouseEventHandler DragFinished;

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.MouseLeftButtonDown += OnMouseLeftButtonDown;
            AssociatedObject.MouseMove += OnMouseMove;
            AssociatedObject.MouseLeftButtonUp += OnMouseLeftButtonUp;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.MouseLeftButtonDown -= OnMouseLeftButtonDown;
            AssociatedObject.MouseMove -= OnMouseMove;
            AssociatedObject.MouseLeftButtonUp -= OnMouseLeftButtonUp;
            base.OnDetaching();
        }

        private UIElement Parent
        {
            get { return VisualTreeHelper.GetParent(AssociatedObject) as UIElement ?? AssociatedObject; }
        }

        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _lastPosition = e.GetPosition(Parent);
            _dragging = AssociatedObject.CaptureMouse();
            if (_dragging)
            {
                DragBegun?.Invoke(AssociatedObject, e);
                e.Handled = true;
            }
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (!_dragging)
                return;
            Point position = e.GetPosition(Parent);
            Translation.X += position.X - _lastPosition.X;
            Translation.Y += position.Y - _lastPosition.Y;
            _lastPosition = position;
            Dragging?.Invoke(AssociatedObject, e);
        }

        private void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (!_dragging)
                return;
            _dragging = false;
            AssociatedObject.ReleaseMouseCapture();
            DragFinished?.Invoke(AssociatedObject, e);
        }

        /// <summary>The translation in the element's RenderTransform, added to what it held before.</summary>
        private TranslateTransform Translation
        {
            get
            {
                var translate = AssociatedObject.RenderTransform as TranslateTransform;
                if (translate != null && !translate.IsFrozen)
                    return translate;
                var group = AssociatedObject.RenderTransform as TransformGroup;
                if (group != null && !group.IsFrozen && group.Children.Count > 0 && group.Children[group.Children.Count - 1] is TranslateTransform last)
                    return last;
                translate = new TranslateTransform();
                Transform existing = AssociatedObject.RenderTransform;
                if (existing == null || existing.Value.IsIdentity)
                {
                    AssociatedObject.RenderTransform = translate;
                }
                else
                {
                    group = new TransformGroup();
                    group.Children.Add(existing);
                    group.Children.Add(translate);
                    AssociatedObject.RenderTransform = group;
                }
                return translate;
            }
        }
    }
}
