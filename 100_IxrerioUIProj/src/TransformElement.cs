/*
 * Pans, zooms and rotates an element inside a parent through one TransformGroup of scale,
 * translate and rotate, applied in that order. Zoom keeps the midpoint of the visible area in
 * place, and UpdateStart followed by Translate drag the element by the mouse movement. After each
 * offset change the translation is clamped so the scaled element covers the parent, with limits
 * that change at 90, 180 and 270 degrees because the rotation is applied last. Rotate only sets
 * the angle; the new limits take effect on the next offset change, zoom or drag.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Core.Sys;
using Core.Sys.NoRes;
using Jalterel.Core.Calculations;

namespace Ixrerio.UI.Proj
{
    public class TransformElement<T, P> : IZoomable where T : FrameworkElement where P : FrameworkElement
    {
        private T _element;
        private readonly P _parent;
        /// <summary>
        /// Starts at 1, matching a new ScaleTransform, and stays between 1 and MaxZoom.
        /// </summary>
        public double Scale { get; private set; } = 1;
        protected double MaxZoom { get; set; }

        public TransformElement([NotNull]T element, [NotNull] P parent, double maxZoom)
        {
            _element = element;
            _parent = parent;
            MaxZoom = maxZoom;
        }

        protected Point Start { get; set; }
        protected Point Origin { get; set; }

        protected double Height => _element.Height;
        protected double Width => _element.Width;

        /// <summary>
        /// At 90 or 270 degrees the element's width lies along the parent's height, so the parent's
        /// sides are swapped.
        /// </summary>
        protected double ParentWidth
        {
            get
            {
                if (SysMath.CompareDoubles(Math.Abs(RotateTransform!.Angle), 90) == 0 ||
                    SysMath.CompareDoubles(Math.Abs(RotateTransform.Angle), 270) == 0)
                {
                    return _parent.Height;
                }
                return _parent.Width;
            }
        }

        protected double ParentHeight
        {
            get
            {
                if (SysMath.CompareDoubles(Math.Abs(RotateTransform!.Angle), 90) == 0 ||
                    SysMath.CompareDoubles(Math.Abs(RotateTransform.Angle), 270) == 0)
                {
                    return _parent.Width;
                }
                return _parent.Height;
            }
        }

        /// <summary>
        /// Offsets are given for the unrotated element and mapped to the rotated one. At 90 degrees
        /// with Width 400, Scale 2 and offsets 10 and 20, X becomes 400 times minus 1 minus 20,
        /// which is -420, and Y becomes 10, before clamping.
        /// </summary>
        public void SetOffset(double offsetX, double offsetY, double angle)
        {
            var tempOffsetX = offsetX;
            var tempOffsetY = offsetY;
            if (SysMath.CompareDoubles(angle, 90) == 0 || SysMath.CompareDoubles(angle, -270) == 0)
            {
                tempOffsetX = Width * (1 - Scale) - offsetY;
                tempOffsetY = offsetX;
            }
            if (SysMath.CompareDoubles(angle, -90) == 0 || SysMath.CompareDoubles(angle, 270) == 0)
            {
                tempOffsetX = offsetY;
                tempOffsetY = Height * (1 - Scale) - offsetX;
            }
            if (SysMath.CompareDoubles(Math.Abs(angle), 180) == 0)
            {
                tempOffsetX = Width * (1 - Scale) - offsetX;
                tempOffsetY = Height * (1 - Scale) - offsetY;
            }

            TranslateTransform!.X = tempOffsetX;
            TranslateTransform!.Y = tempOffsetY;
            AdjustTransForm();
        }

        public double OffsetX => TranslateTransform.X;
        public double OffsetY => TranslateTransform.Y;

        /// <summary>
        /// Returns null when the group has no TranslateTransform, which can happen if
        /// RenderTransform was already a TransformGroup built elsewhere.
        /// </summary>
        protected TranslateTransform TranslateTransform => TransFormGroups.Children
            .FirstOrDefault(tr => tr is TranslateTransform) is { } transform
            ? transform as TranslateTransform : null;

        protected ScaleTransform ScaleTransform => TransFormGroups.Children
            .FirstOrDefault(tr => tr is ScaleTransform) is { } transform
            ? transform as ScaleTransform : null;

        protected RotateTransform RotateTransform => TransFormGroups.Children
            .FirstOrDefault(tr => tr is RotateTransform) is { } transform
            ? transform as RotateTransform : null;

        /// <summary>
        /// Created only when RenderTransform is not a TransformGroup; scale, translate and rotate
        /// are added in this order because a TransformGroup applies its children in order.
        /// </summary>
        protected TransformGroup TransFormGroups
        {
            get
            {
                if (_element?.RenderTransform as TransformGroup is not { } transGroup)
                {
                    var newGroup = new TransformGroup();
                    newGroup.Children.Add(new ScaleTransform());
                    newGroup.Children.Add(new TranslateTransform());
                    newGroup.Children.Add(new RotateTransform());

                    _element.RenderTransform = newGroup;
                    transGroup = _element.RenderTransform as TransformGroup;
                }

                return transGroup;
            }
        }

        /// <summary>
        /// Starts from the parent's center and, for 90, -270 or 180 degrees, moves it by the
        /// difference between the parent and the element, so it matches where the rotated element
        /// actually sits.
        /// </summary>
        private Point MidPoint()
        {
            // Find the element's offset from parent's center
            var midpoint = new Point(ParentWidth / 2.0, ParentHeight / 2.0);

            if (SysMath.CompareDoubles(RotateTransform.Angle, 90) == 0 || SysMath.CompareDoubles(RotateTransform.Angle, -270) == 0 || SysMath.CompareDoubles(Math.Abs(RotateTransform.Angle), 180) == 0)
            {
                midpoint = new Point(midpoint.X, midpoint.Y - (ParentHeight - Height));
            }

            if (SysMath.CompareDoubles(RotateTransform.Angle, -90) == 0 || SysMath.CompareDoubles(RotateTransform.Angle, 270) == 0 || SysMath.CompareDoubles(Math.Abs(RotateTransform.Angle), 180) == 0)
            {
                midpoint = new Point(midpoint.X - (ParentWidth - Width), midpoint.Y);
            }
            return midpoint;
        }

        public void ZoomIncremental(double zoom)
        {
            Zoom(Math.Round(Scale + zoom, 2));
        }

        /// <summary>
        /// Keeps the point at Start fixed on screen. With Start.X 200, old scale 1 and X 0, the
        /// point is at 200; at scale 2 X becomes 200 minus 400, which is -200, before clamping.
        /// </summary>
        public void Zoom(double newZoom)
        {
            // ScaleTransform requires a valid value
            var scaleTransform = ScaleTransform;
            if (scaleTransform == null) { return; }

            var translateTransform = TranslateTransform;
            if (translateTransform == null) { return; }

            // don't zoom past the max scale
            if (SysMath.CompareDoubles(newZoom, MaxZoom) > 0) { return; }
            if (SysMath.CompareDoubles(newZoom, 1) < 0) { return; }

            Scale = newZoom;

            Start = MidPoint();
            // Origin is updated too, so a drag without a new UpdateStart continues from the zoomed
            // offset.
            Origin = new Point(translateTransform.X, translateTransform.Y);

            var absoluteX = Start.X * scaleTransform.ScaleX + translateTransform.X;
            var absoluteY = Start.Y * scaleTransform.ScaleY + translateTransform.Y;

            scaleTransform.ScaleX = Scale;
            scaleTransform.ScaleY = Scale;

            translateTransform.X = absoluteX - Start.X * scaleTransform.ScaleX;
            translateTransform.Y = absoluteY - Start.Y * scaleTransform.ScaleY;

            AdjustTransForm();
        }

        public void Rotate(double angle)
        {
            // rotate transform requires valid object
            RotateTransform.Angle = angle;
        }

        /// <summary>
        /// Must be called on mouse down before Translate, which measures movement from Start and
        /// Origin. The position in element coordinates is mapped through scale and translate into
        /// the space before rotation.
        /// </summary>
        public void UpdateStart(MouseButtonEventArgs e)
        {
            var pos = e.GetPosition(_element);
            Start = new Point(
                pos.X * ScaleTransform.ScaleX + TranslateTransform.X,
                pos.Y * ScaleTransform.ScaleY + TranslateTransform.Y);
            Origin = new Point(TranslateTransform.X, TranslateTransform.Y);
        }

        /// <summary>
        /// Moves the translation by the distance between Start and the current mouse position, both
        /// taken in the same scaled and translated space.
        /// </summary>
        public void Translate(MouseEventArgs e)
        {
            var pos = e.GetPosition(_element);
            var newPos = new Point(
                pos.X * ScaleTransform.ScaleX + TranslateTransform.X,
                pos.Y * ScaleTransform.ScaleY + TranslateTransform.Y);
            var x = Start.X - newPos.X;
            var y = Start.Y - newPos.Y;

            // translate transform requires valid object
            var translateTransform = TranslateTransform;
            if (translateTransform == null) { return; }

            translateTransform.X = Origin.X - x;
            translateTransform.Y = Origin.Y - y;

            AdjustTransForm();
        }

        /// <summary>
        /// Lower limits are applied before upper ones, so when a minimum exceeds its maximum the
        /// maximum wins. Unrotated, with parent width 300, element width 200 and scale 1, MinTTX is
        /// 100 and MaxTTX is 0, so X ends at 0.
        /// </summary>
        protected void AdjustTransForm()
        {
            var translateTransform = TranslateTransform;

            // check x axis to see if it is out of bounds
            translateTransform.X = translateTransform.X >= MinTTX ? translateTransform.X : MinTTX;

            // check y axis to see if it is out of bounds
            translateTransform.Y = translateTransform.Y >= MinTTY ? translateTransform.Y : MinTTY;

            //check x axis
            translateTransform.X = translateTransform.X <= MaxTTX ? translateTransform.X : MaxTTX;

            // check y axis
            translateTransform.Y = translateTransform.Y <= MaxTTY ? translateTransform.Y : MaxTTY;
        }

        #region Min Max Calculations

        /// <summary>
        /// Unrotated and at 90 degrees the element's left edge may not move right of the parent's
        /// left edge, so the maximum is 0.
        /// </summary>
        public double MaxTTX
        {
            get
            {
                // max TT X depends on whether the image is rotated -90, 270, or 180
                if (SysMath.CompareDoubles(RotateTransform.Angle, -90) == 0 ||
                    SysMath.CompareDoubles(RotateTransform.Angle, 270) == 0 ||
                    SysMath.CompareDoubles(Math.Abs(RotateTransform.Angle), 180) == 0)
                { return Width - ParentWidth; }
                return 0;
            }
        }

        public double MaxTTY
        {
            get
            {
                // max TT Y depends on whether the image is rotated 90, -270, or 180
                if (SysMath.CompareDoubles(RotateTransform.Angle, 90) == 0 ||
                    SysMath.CompareDoubles(RotateTransform.Angle, -270) == 0 ||
                    SysMath.CompareDoubles(Math.Abs(RotateTransform.Angle), 180) == 0)
                { return Height - ParentHeight; }
                return 0;
            }
        }

        public double MinTTX
        {
            get
            {
                if (SysMath.CompareDoubles(RotateTransform.Angle, -90) == 0 ||
                    SysMath.CompareDoubles(RotateTransform.Angle, 270) == 0 ||
                    SysMath.CompareDoubles(Math.Abs(RotateTransform.Angle), 180) == 0)
                {
                    return Width * (1 - ScaleTransform.ScaleX);
                }
                // The scaled right edge may not move inside the parent: with parent width 300,
                // Width 400 and scale 2, X must be at least -500.
                return ParentWidth - Width * ScaleTransform.ScaleX;
            }
        }

        public double MinTTY
        {
            get
            {
                if (SysMath.CompareDoubles(RotateTransform.Angle, 90) == 0 ||
                    SysMath.CompareDoubles(RotateTransform.Angle, -270) == 0 ||
                    SysMath.CompareDoubles(Math.Abs(RotateTransform.Angle), 180) == 0)
                {
                    // At 90, -270 or 180 degrees the scaled element grows away from its rotated
                    // origin, so the limit depends only on Height and scale: Height 200 at scale 2
                    // gives -200.
                    return Height * (1 - ScaleTransform.ScaleY);
                }
                return ParentHeight - Height * ScaleTransform.ScaleY;
            }
        }

        #endregion
    }
}
