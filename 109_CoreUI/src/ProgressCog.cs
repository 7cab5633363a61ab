/*
 * Draws one progress segment as a single Path on a canvas, either a trimmed ring segment of Angle
 * degrees that starts at RotationAngle, or a full ring once Angle reaches 360. Every registered
 * property shares one change callback, and that callback discards the path and builds a new one
 * from the current values. Each property change therefore causes a full rebuild. The constructor
 * draws once with the defaults, where numbers are 0 and brushes are null, so nothing visible
 * appears until the radii and a brush are set. Angles run clockwise from north around the point
 * given by CenterX and CenterY.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Core.UI
{
    public class ProgressCog : Canvas
    {
        public double Angle
        {
            get { return (double)base.GetValue(ProgressCog.AngleProperty); }
            set { base.SetValue(ProgressCog.AngleProperty, value); }
        }

        public double CenterX
        {
            get { return (double)base.GetValue(ProgressCog.CenterXProperty); }
            set { base.SetValue(ProgressCog.CenterXProperty, value); }
        }

        public double CenterY
        {
            get { return (double)base.GetValue(ProgressCog.CenterYProperty); }
            set { base.SetValue(ProgressCog.CenterYProperty, value); }
        }

        public double CogEndRadius
        {
            get { return (double)base.GetValue(ProgressCog.CogEndRadiusProperty); }
            set { base.SetValue(ProgressCog.CogEndRadiusProperty, value); }
        }

        /// <summary>
        /// Out-of-range values are dropped without error, but only through this wrapper; a binding,
        /// style or direct SetValue skips the check.
        /// </summary>
        public double CogSpacingFactor
        {
            get { return (double)base.GetValue(ProgressCog.CogSpacingFactorProperty); }
            set
            {
                const double min = 0.0;
                const double max = 1.0;
                if (value >= min && value <= max)
                {
                    base.SetValue(ProgressCog.CogSpacingFactorProperty, value);
                }
            }
        }

        public Brush Fill
        {
            get { return (Brush)base.GetValue(ProgressCog.FillProperty); }
            set { base.SetValue(ProgressCog.FillProperty, value); }
        }

        public double InnerRadius
        {
            get { return (double)base.GetValue(ProgressCog.InnerRadiusProperty); }
            set { base.SetValue(ProgressCog.InnerRadiusProperty, value); }
        }

        public double Radius
        {
            get { return (double)base.GetValue(ProgressCog.RadiusProperty); }
            set { base.SetValue(ProgressCog.RadiusProperty, value); }
        }

        public double RotationAngle
        {
            get { return (double)base.GetValue(ProgressCog.RotationAngleProperty); }
            set { base.SetValue(ProgressCog.RotationAngleProperty, value); }
        }

        public Brush Stroke
        {
            get { return (Brush)base.GetValue(ProgressCog.StrokeProperty); }
            set { base.SetValue(ProgressCog.StrokeProperty, value); }
        }

        public double StrokeThickness
        {
            get { return (double)base.GetValue(ProgressCog.StrokeThicknessProperty); }
            set { base.SetValue(ProgressCog.StrokeThicknessProperty, value); }
        }

        /// <summary>
        /// A plain property rather than a dependency property, so setting it does not redraw the
        /// path.
        /// </summary>
        public double PieceValue { get; set; }

        /// <summary>
        /// None of the registrations gives a default, so doubles start at 0 and brushes at null;
        /// every change calls OnDependencyPropertyChanged.
        /// </summary>
        public static readonly DependencyProperty AngleProperty =
            DependencyProperty.Register(
                "Angle",
                typeof(double),
                typeof(ProgressCog),
                new PropertyMetadata(OnDependencyPropertyChanged));    

        public static readonly DependencyProperty CenterXProperty =
            DependencyProperty.Register(
                "CenterX",
                typeof(double),
                typeof(ProgressCog),
                new PropertyMetadata(OnDependencyPropertyChanged));

        public static readonly DependencyProperty CenterYProperty =
            DependencyProperty.Register(
                "CenterY",
                typeof(double),
                typeof(ProgressCog),
                new PropertyMetadata(OnDependencyPropertyChanged));    

        public static readonly DependencyProperty CogEndRadiusProperty =
            DependencyProperty.Register(
                "CogEndRadius",
                typeof(double),
                typeof(ProgressCog),
                new PropertyMetadata(OnDependencyPropertyChanged));

        public static readonly DependencyProperty CogSpacingFactorProperty =
            DependencyProperty.Register(
                "CogSpacingFactor",
                typeof(double),
                typeof(ProgressCog),
                new PropertyMetadata(OnDependencyPropertyChanged));

        public static readonly DependencyProperty FillProperty =
            DependencyProperty.Register(
                "Fill",
                typeof(Brush),
                typeof(ProgressCog),
                new PropertyMetadata(OnDependencyPropertyChanged));

        public static readonly DependencyProperty InnerRadiusProperty =
            DependencyProperty.Register(
                "InnerRadius",
                typeof(double),
                typeof(ProgressCog),
                new PropertyMetadata(OnDependencyPropertyChanged));

        public static readonly DependencyProperty RadiusProperty =
            DependencyProperty.Register(
                "Radius",
                typeof(double),
                typeof(ProgressCog),
                new PropertyMetadata(OnDependencyPropertyChanged));
                
        public static readonly DependencyProperty RotationAngleProperty =
            DependencyProperty.Register(
                "RotationAngle",
                typeof(double),
                typeof(ProgressCog),
                new PropertyMetadata(OnDependencyPropertyChanged));

        public static readonly DependencyProperty StrokeProperty =
            DependencyProperty.Register(
                "Stroke",
                typeof(Brush),
                typeof(ProgressCog),
                new PropertyMetadata(OnDependencyPropertyChanged));

        public static readonly DependencyProperty StrokeThicknessProperty =
            DependencyProperty.Register(
                "StrokeThickness",
                typeof(double),
                typeof(ProgressCog),
                new PropertyMetadata(OnDependencyPropertyChanged));

        private const double DEGREES_IN_HALF_CIRCLE = 180.0;
        private const double DEGREES_IN_QTR_CIRCLE = 90.0;

        public ProgressCog()
        {
            AddPathToCanvas();
        }

        /// <summary>
        /// Clearing first keeps exactly one path on the canvas after each rebuild.
        /// </summary>
        private void AddPathToCanvas()
        {
            this.Children.Clear();
            this.Children.Add(ConstructPath());
        }

        protected Path ConstructPath()
        {
            // At 360 or more, the start and end points would coincide and the arcs would collapse,
            // so a full ring is drawn instead.
            if (this.Angle >= 360.0)
            {
                return CreateZeroProgressPath();
            }

            // Half the spacing factor is trimmed off each end; for example, Angle 90, factor 0.2
            // and RotationAngle 0 give span 9, start 9, end 81 and cogAngle 72.
            double cogSpanAngle = this.CogSpacingFactor / 2.0 * this.Angle;
            double startAngle = this.RotationAngle + cogSpanAngle;
            double endAngle = this.RotationAngle + this.Angle - cogSpanAngle;
            double cogAngle = endAngle - startAngle;
            Point innerStart = ComputeCartesianCoordinate(startAngle, InnerRadius, CenterX, CenterY);
            Point innerEnd = ComputeCartesianCoordinate(endAngle, InnerRadius, CenterX, CenterY);

            double cogRadius = Radius - InnerRadius;
            // Both outer points are pushed out from their inner points along the same mid-span
            // direction, startAngle + cogAngle/2, which equals endAngle - cogAngle/2; in the
            // example above both use 45 degrees, so the side edges are parallel rather than
            // radial.
            Point outerStart = ComputeCartesianCoordinate(startAngle + cogAngle / 2.0, cogRadius, innerStart.X, innerStart.Y);
            Point outerEnd = ComputeCartesianCoordinate(endAngle - cogAngle / 2.0, cogRadius, innerEnd.X, innerEnd.Y);

            var pathFigure = new PathFigure();
            pathFigure.StartPoint = innerStart;

            // The flag follows the untrimmed Angle, not cogAngle.
            bool isLargeArc = this.Angle > DEGREES_IN_HALF_CIRCLE;
            // Both arcs use CogEndRadius as their radius, independent of Radius and InnerRadius,
            // so that property alone sets their curvature.
            Size arcSize = new Size(CogEndRadius, CogEndRadius);

            // The outline runs innerStart, outerStart, outer arc, outerEnd, innerEnd, inner arc,
            // and ends back at innerStart.
            pathFigure.Segments.Add(new LineSegment() { Point = outerStart });

            // Outer arc from outerStart to outerEnd.
            pathFigure.Segments.Add(new ArcSegment()
                {
                    Point = outerEnd,
                    Size = arcSize,
                    IsLargeArc = isLargeArc,
                    SweepDirection = SweepDirection.Clockwise,
                    RotationAngle = 0.0
                });

            pathFigure.Segments.Add(new LineSegment() { Point = innerEnd });

            // Inner arc from innerEnd to innerStart.
            pathFigure.Segments.Add(new ArcSegment()
                {
                    Point = innerStart,
                    Size = arcSize,
                    IsLargeArc = isLargeArc,
                    SweepDirection = SweepDirection.Clockwise,
                    RotationAngle = 0.0
                });

            // The brushes and thickness are copied at build time; because changing them also
            // rebuilds, the path stays in step.
            var pathGeometry = new PathGeometry();
            pathGeometry.Figures.Add(pathFigure);
            Path path = new Path();
            path.Fill = this.Fill;
            path.Stroke = Stroke;
            path.StrokeThickness = StrokeThickness;
            path.Data = pathGeometry;
            return path;
        }

        /// <summary>
        /// EvenOdd leaves the area shared by both circles unfilled, so the inner disc becomes a
        /// hole; Radius 50 and InnerRadius 40 give a band 10 wide.
        /// </summary>
        private Path CreateZeroProgressPath()
        {
            Path path = new Path();
            path.Fill = this.Fill;
            path.Stroke = Stroke;
            path.StrokeThickness = StrokeThickness;
            GeometryGroup ring = new GeometryGroup();
            ring.FillRule = FillRule.EvenOdd;
            var center = new Point(CenterX, CenterY);
            
            // Outer circle.
            ring.Children.Add(new EllipseGeometry()
                {
                    Center = center,
                    RadiusX = Radius,
                    RadiusY = Radius
                });

            // Inner circle.
            ring.Children.Add(new EllipseGeometry()
                {
                    Center = center,
                    RadiusX = InnerRadius,
                    RadiusY = InnerRadius
                });

            path.Data = ring;
            return path;
        }

        /// <summary>
        /// Computes the Cartesian coordinate of a radial point.
        /// </summary>
        /// <param name="angle">The angle of the radial point in degrees (clockwise direction from 
        /// the north).</param>
        /// <param name="radius">The radius of the radial point.</param>
        /// <param name="offsetX">The X offset of the cartesian origin from the radial origin 
        /// (usually the panel's center).</param>
        /// <param name="offsetY">The Y offset of the cartesian origin from the radial origin
        /// (usually the panel's center).</param>
        private static Point ComputeCartesianCoordinate(double angle, double radius, double offsetX, double offsetY)
        {
            const double DEGREES_TO_RADIANS = Math.PI / 180.0;
            
            // Subtracting 90 moves zero to north in y-down screen space; angle 0 gives radian -π/2
            // and point (0, -r) above the origin, and angle 90 gives (r, 0) to the right, hence
            // clockwise.
            double radian = DEGREES_TO_RADIANS * (angle - 90.0);

            double x = radius * Math.Cos(radian);
            double y = radius * Math.Sin(radian);
            Point point = new Point(x, y);
            
            // Shifts the point from the radial origin to the given offset, such as the canvas
            // centre or an inner point.
            point.Offset(offsetX, offsetY);
            
            return point;
        }

        /// <summary>
        /// Registered for every property of the class, so any change rebuilds the whole path.
        /// </summary>
        protected static void OnDependencyPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ProgressCog progressCog = d as ProgressCog;
            if (progressCog != null)
            {
                progressCog.AddPathToCanvas();
            }
        }
    }
}
