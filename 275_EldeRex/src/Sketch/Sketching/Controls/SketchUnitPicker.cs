using System;
using Android.Content;
using Android.Util;
using Android.Widget;

namespace EldeRex.Sketch.Sketching.Controls
{
    /// <summary>
    /// The measurement picker of the measurement dialog (layout id measurementPicker): holds a length, or a slope,
    /// in sketch units, in imperial or metric form (SetType), kept between the limits SetConstraints gives.
    /// </summary>
    public class SketchUnitPicker : LinearLayout, IConstrainedValue<double>
    {
        private double _value;

        public SketchUnitPicker(Context context) : base(context) { }

        public SketchUnitPicker(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public bool IsMetric { get; private set; }

        public bool IsSlope { get; private set; }

        public double Min { get; private set; } = double.MinValue;

        public double Max { get; private set; } = double.MaxValue;

        public void SetType(bool isMetric, bool isSlope)
        {
            IsMetric = isMetric;
            IsSlope = isSlope;
        }

        public void SetConstraints(double min, double max)
        {
            Min = min;
            Max = max;
            _value = Clamp(_value);
        }

        /// <summary>The picked value; a value outside the limits is held at the nearest limit.</summary>
        public double Value
        {
            get => _value;
            set => _value = Clamp(value);
        }

        private double Clamp(double value) => Math.Max(Min, Math.Min(Max, value));
    }
}
