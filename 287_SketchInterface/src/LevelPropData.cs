/*
 * Serializable per-level properties for a sketch document that raise change notifications for
 * bound views. The spinner unit, spinner increment and elevation limits are worked out on each
 * read from UseMetric, and DeleteBtnVisible follows Editable.
 */
using Sketch.Interface.Extras;
using System;

namespace Sketch.Interface
{
    [Serializable]
    public class LevelPropData : SketchDocPropData
    {
        private double _ele;
        private bool _editable;
        private bool _useMetric;
        private bool _isExteriorLevel;
        private bool _hideLevelMeasurements;
        public int TempOrderData { get; set; }

        public double Elevation
        {
            get { return _ele; }
            set
            {
                // Change is raised only when SktMathExt.EQ reports the new elevation as different,
                // so setting the same value again does not notify.
                if (!SktMathExt.EQ(_ele, value))
                {
                    _ele = value;
                    NotifyPropertyChanged("Elevation");
                }
            }

        }

        public bool Editable
        {
            get { return _editable; }
            // DeleteBtnVisible reads Editable, so it is notified alongside it; unlike Elevation,
            // this setter notifies even when the value is unchanged.
            set { _editable = value; NotifyPropertyChanged("Editable"); NotifyPropertyChanged("DeleteBtnVisible"); }
        }

        public bool UseMetric
        {
            get { return _useMetric; }
            // Setting this raises no change notification, even though SpinnerSmallUnit,
            // SpinnerIncrement, MaxElevation and MinElevation are all computed from it.
            set { _useMetric = value; }
        }

        public bool IsExteriorLevel
        {
            get
            {
                return _isExteriorLevel;
            }
            set
            {
                _isExteriorLevel = value;
                NotifyPropertyChanged("IsExteriorLevel");
                NotifyPropertyChanged("DeleteBtnVisible");
            }
        }

        public bool HideLevelMeasurements
        {
            get { return _hideLevelMeasurements; }
            set { _hideLevelMeasurements = value; NotifyPropertyChanged("HideLevelMeasurements"); }
        }

        public bool DeleteBtnVisible { get { return Editable; } }

        public SktDimensionUnit SpinnerSmallUnit
        {
            get
            {
                if (!UseMetric)
                {
                    return SktDimensionUnit.Foot;
                }

                return SktDimensionUnit.Meter;
            }
        }

        public double SpinnerIncrement
        {
            get
            {
                if (!UseMetric)
                {
                    // The non-metric step is 12 × 127 = 1524; the metric step is 50.
                    return 12 * 127;
                }

                return 50;
            }
        }

        public double MaxElevation
        {
            // Limits come from the DimDefs entry for the current unit system and are looked up
            // again on every read.
            get { return DimDefs.GetDimDef(UseMetric).MaxFloorElevation; }
        }

        public double MinElevation
        {
            get { return DimDefs.GetDimDef(UseMetric).MinFloorElevation; }
        }

        public override string ToString()
        {
            return Name;
        }

        public bool Default { get; set; }

        // Named by Sketch.UI.Controls' UnderlayCombo (081) and Sketch.UI's BottomToolBar (042), which no version of
        // this class held: whether the exterior level's check box is checked, and whether it shows.
        public bool ExtLvlChecked { get; set; }
        public bool ExtLvlChkVisible { get; set; }
    }
}
