using System;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace EldeRex.Sketch.Sketching.Controls
{
    /// <summary>
    /// The sketch's measurement bar (layout id two_measurement_picker): shows one or two measurements of the edit in
    /// progress, in imperial or metric form (SetType). SketchRenderView shows it, updates it while the user drags, and
    /// hides it; Show and Hide report back through ShowComplete and HideComplete. The owner's Done, Canceled,
    /// WallSurfaceToggled and UserMeasurementChanged handlers are the bar's answers to the user.
    /// </summary>
    public class SketchTwoMeasureUnitPicker : LinearLayout
    {
        public SketchTwoMeasureUnitPicker(Context context) : base(context) { }

        public SketchTwoMeasureUnitPicker(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public Action Canceled { get; set; }
        public Action Done { get; set; }
        public Action WallSurfaceToggled { get; set; }
        public Action<double> UserMeasurementChanged { get; set; }
        public Action ShowComplete { get; set; }
        public Action HideComplete { get; set; }

        public bool IsMetric { get; private set; }

        /// <summary>The first measurement, in sketch units.</summary>
        public double Value0 { get; private set; }

        /// <summary>The second measurement, in sketch units (shown only when HasTwoMeasurements).</summary>
        public double Value1 { get; private set; }

        public bool HasTwoMeasurements { get; private set; }

        public void SetType(bool isMetric)
        {
            IsMetric = isMetric;
        }

        public void Show()
        {
            Visibility = ViewStates.Visible;
            ShowComplete?.Invoke();
        }

        public void Hide()
        {
            Visibility = ViewStates.Gone;
            HideComplete?.Invoke();
        }

        /// <summary>Sets the measurements shown when the bar opens, and whether there is a second one.</summary>
        public void Update(double value0, double value1, bool hasTwoMeasurements)
        {
            Value0 = value0;
            Value1 = value1;
            HasTwoMeasurements = hasTwoMeasurements;
        }

        /// <summary>Shows the measurements as they change while the user drags.</summary>
        public void LiveUpdate(double value0, double value1)
        {
            Value0 = value0;
            Value1 = value1;
        }
    }
}
