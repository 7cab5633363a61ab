using System.Collections.ObjectModel;
using Core.Sys;
using Sketch.Interface;
using Sketch.MP.Settings.Model;

namespace Sketch.MP.Settings.Presenter
{
    /// <summary>
    /// Presenter for the footing page; the size setters convert doubles to whole numbers before
    /// storing them in the model.
    /// </summary>
    public class SketchFootingOptsCtrlPresenter : PreferencePagePresenter<SketchFootingOptsCtrlModel>
    {
        public SketchFootingOptsCtrlPresenter(SketchFootingOptsCtrlModel model) : base(model)
        {
            InitializeUnits();
        }

        private void InitializeUnits()
        {
            // Metric uses centimetres with a 50 increment and imperial uses inches with 127, each
            // counted in SpinnerSmallUnit.
            if (_model.UseMetric)
            {
                SpinnerSmallUnit = SketchDimensionUnit.CentimeterFractional;
                SpinnerIncrement = 50;
            }
            else
            {
                SpinnerSmallUnit = SketchDimensionUnit.Inch;
                SpinnerIncrement = 127;
            }
        }

        /// <summary>
        /// Spinner small unit.
        /// </summary>
        public SketchDimensionUnit SpinnerSmallUnit { get; private set; }

        /// <summary>
        /// Spinner increment value to be used for Big and Small dimension spinners.
        /// </summary>
        /// <remarks>Values are generated in terms of SpinnerSmallUnit.</remarks>
        public double SpinnerIncrement { get; private set; }

        public SketchOpts Opts
        {
            get { return _model.Opts; }
        }
        
        /// <summary>
        /// Indicates if the footing construction is framed.
        /// </summary>
        public bool IsFramed
        {
            get
            {
                // Any construction other than None counts as framed, so other values show as
                // checked too.
                if (FootingConstruction != FootingConstructionID.FC_NONE)
                    return true;
                return false;
            }
            set
            {
                // Unchecking always sets None and checking always sets Frame, so a different
                // non-None value is overwritten.
                FootingConstruction = value ? FootingConstructionID.FC_CONCRETE : FootingConstructionID.FC_NONE;
            }
        }

        /// <summary>
        /// Gets/sets the footing construction.
        /// </summary>
        public FootingConstructionID FootingConstruction
        {
            get
            {
                return _model.FootingConstruction;
            }
            set
            {
                // IsFramed is computed from this value, so it is notified here as well.
                _model.FootingConstruction = value;
                OnChange("FootingConstruction");
                OnChange("IsFramed");
            }
        }

        /// <summary>
        /// Gets/sets the footing height. 
        /// </summary>
        public double FootingHeight
        {
            get
            {
                return _model.FootingHeight;
            }
            set
            {
                // The fraction is truncated toward zero, 12.9 is stored as 12 and -0.5 as 0;
                // values outside the long range or NaN throw OverflowException before the model is
                // changed.
                _model.FootingHeight = checked((long)value);
                OnChange("FootingHeight");
            }
        }

        /// <summary>
        /// Gets/sets the footing width. 
        /// </summary>
        public double FootingWidth
        {
            get
            {
                return _model.FootingWidth;
            }
            set
            {
                // The fraction is truncated toward zero; values outside the long range or NaN
                // throw OverflowException.
                _model.FootingWidth = checked((long)value);
                OnChange("FootingWidth");
            }
        }

        /// <summary>
        /// Gets/sets the footing J bar type. 
        /// </summary>
        public string FootingJBarType
        {
            get
            {
                return _model.FootingJBarType;
            }
            set
            {
                _model.FootingJBarType = value;
                OnChange("FootingJBarType");
            }
        }

        /// <summary>
        /// Gets/sets the footing spacer distance.
        /// </summary>
        public double FootingSpacerDist
        {
            get
            {
                return _model.FootingSpacerDist;
            }
            set
            {
                // The fraction is truncated toward zero; values outside the long range or NaN
                // throw OverflowException.
                _model.FootingSpacerDist = checked((long)value);
                OnChange("FootingSpacerDist");
            }
        }

        /// <summary>
        /// Gets/sets the footing rebar size. 
        /// </summary>
        public string FootingRebarSize
        {
            get
            {
                return _model.FootingRebarSize;
            }
            set
            {
                _model.FootingRebarSize = value;
                OnChange("FootingRebarSize");
            }
        }

        /// <summary>
        /// Gets/sets the footing rebar count. 
        /// </summary>
        public int FootingRebarCount
        {
            get
            {
                return _model.FootingRebarCount;
            }
            set
            {
                _model.FootingRebarCount = value;
                OnChange("FootingRebarCount");
            }
        }

        /// <summary>
        /// Gets a collection of J Bar types.
        /// </summary>
        /// <remarks>Mainly used to populate a comboBox selection.</remarks>
        public ObservableCollection<SKDDItem> JBarTypeList
        {
            get { return _model.JBarTypeList; }
        }

        /// <summary>
        /// Gets/sets the jBar type index into jBarTypeList.
        /// </summary>
        public int SelectedJBarType
        {
            get
            {
                return _model.SelectedJBarType;
            }
            set
            {
                _model.SelectedJBarType = value;
                // The index must be within JBarTypeList; the model stores the index before this
                // lookup can throw.
                FootingJBarType = JBarTypeList[SelectedJBarType].PersistName;
                OnChange("SelectedJBarType");
            }
        }

        /// <summary>
        /// Gets a collection of rebar sizes.
        /// </summary>
        /// <remarks>Mainly used to populate a comboBox selection.</remarks>
        public ObservableCollection<SKDDItem> RebarSizeList
        {
            get { return _model.RebarSizeList; }
        }

        /// <summary>
        /// Gets/sets the rebar size index into rebarSizeList.
        /// </summary>
        public int SelectedRebarSize
        {
            get
            {
                return _model.SelectedRebarSize;
            }
            set
            {
                _model.SelectedRebarSize = value;
                // The index must be within RebarSizeList; the model stores the index before this
                // lookup can throw.
                FootingRebarSize = RebarSizeList[SelectedRebarSize].PersistName;
                OnChange("SelectedRebarSize");
            }
        }

        public IFootingConstrOpts GetOpts()
        {
            return _model.GetOpts();
        }

        public void SetFields(IFootingConstrOpts opts)
        {
            _model.SetFields(opts);
        }
    }
}
