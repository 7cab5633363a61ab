/*
 * Wraps a FootingConstrOpts held in the base class's _opts and exposes its footing fields as
 * properties that read and write that object directly. The J-bar type and rebar size setters keep
 * the selected indices of two keyed pick lists in step with the stored text. SetFields copies
 * values in, GetOpts hands the wrapped object back, and CompareData tells whether another options
 * object holds the same values.
 */
namespace Sketch.MP.Settings.Model {
    using System;
    using System.Collections.ObjectModel;
    using Sketch.Interface;

    public class SketchFootingOptsCtrlModel : SketchOptionsCtrlModel {

        #region Properties

        /// <summary>
        /// Every property casts _opts to FootingConstrOpts, the type GetOptsCtrl returns, so _opts
        /// must be that type.
        /// </summary>
        public FootingConstructionID FootingConstruction {
            get { return ((FootingConstrOpts)_opts).FootingConstruction; }
            set {
                ((FootingConstrOpts)_opts).FootingConstruction = value;
            }
        }
        /// <summary>
        /// The long cast truncates toward zero, so 12.75 is stored as 12 and read back as 12.0.
        /// Width and spacer distance behave the same way.
        /// </summary>
        public Double FootingHeight {
            get { return ((FootingConstrOpts)_opts).FootingHeight; }
            set {
                ((FootingConstrOpts)_opts).FootingHeight = (long)value ;
            }
        }
        public Double FootingWidth {
            get { return ((FootingConstrOpts)_opts).FootingWidth; }
            set {
                ((FootingConstrOpts)_opts).FootingWidth = (long)value ;
            }
        }

        /// <summary>
        /// Storing the text also recomputes SelectedJBarType against JBarTypeList, so the combo
        /// selection follows the value.
        /// </summary>
        public String FootingJBarType {
            get { return ((FootingConstrOpts)_opts).FootingJBarType; }
            set {
                ((FootingConstrOpts)_opts).FootingJBarType = value;
                this.SelectedJBarType = GetSelectedIndex(this.JBarTypeList, this.FootingJBarType);
            }
        }
        public Double FootingSpacerDist {
            get { return ((FootingConstrOpts)_opts).FootingSpacerDist; }
            set {
                ((FootingConstrOpts)_opts).FootingSpacerDist = (long)value ;
            }
        }

        public String FootingRebarSize {
            get { return ((FootingConstrOpts)_opts).FootingRebarSize; }
            set {
                ((FootingConstrOpts)_opts).FootingRebarSize = value;
                this.SelectedRebarSize = GetSelectedIndex(this.RebarSizeList, this.FootingRebarSize);
            }
        }
        public Int32 FootingRebarCount {
            get { return ((FootingConstrOpts)_opts).FootingRebarCount; }
            set {
                ((FootingConstrOpts)_opts).FootingRebarCount = value;
            }
        }
        #endregion Properties

        #region Lists/Selected 

        public ObservableCollection<SKDDItem> JBarTypeList { get; set; }
        public Int32 SelectedJBarType { get; set; }
        
        public ObservableCollection<SKDDItem> RebarSizeList { get; set; }
        public Int32 SelectedRebarSize { get; set; }

        #endregion Lists/Selected

        #region Load/Save/Compare

        protected override SketchOpts GetOptsCtrl() {
            return new FootingConstrOpts();
        }
        /// <summary>
        /// Returns 0 only when skOpts is non-null and all seven fields equal this model's; returns
        /// 1 otherwise, including for null. A different SketchOpts subtype makes the cast throw.
        /// </summary>
        public override int CompareData(SketchOpts skOpts) {
            FootingConstrOpts opts = (FootingConstrOpts)skOpts;
            if ((
                    opts != null
                    && opts.FootingConstruction == this.FootingConstruction
                    && opts.FootingHeight == this.FootingHeight
                    && opts.FootingJBarType == this.FootingJBarType
                    && opts.FootingRebarCount == this.FootingRebarCount
                    && opts.FootingRebarSize == this.FootingRebarSize
                    && opts.FootingSpacerDist == this.FootingSpacerDist
                    && opts.FootingWidth == this.FootingWidth
                ) ) {
                return 0;
            }
            return 1;
        }
        /// <summary>
        /// Assigns each property back onto the same _opts instance it reads from and returns that
        /// instance, so the caller shares the model's object.
        /// </summary>
        public IFootingConstrOpts GetOpts() {
            FootingConstrOpts opts = (FootingConstrOpts)_opts;
            opts.FootingConstruction = this.FootingConstruction;
            opts.FootingHeight = this.FootingHeight;
            opts.FootingJBarType = this.FootingJBarType;
            opts.FootingRebarCount = this.FootingRebarCount;
            opts.FootingRebarSize = this.FootingRebarSize;
            opts.FootingSpacerDist = this.FootingSpacerDist;
            opts.FootingWidth = this.FootingWidth;
            return opts;
        }
        /// <summary>
        /// Goes through the setters, so height, width and spacer distance are truncated to whole
        /// numbers and both selected indices are refreshed.
        /// </summary>
        public void SetFields(IFootingConstrOpts opts) {
            this.FootingConstruction = opts.FootingConstruction;
            this.FootingHeight = opts.FootingHeight;
            this.FootingWidth = opts.FootingWidth;
            this.FootingJBarType = opts.FootingJBarType;
            this.FootingSpacerDist = opts.FootingSpacerDist;
            this.FootingRebarSize = opts.FootingRebarSize;
            this.FootingRebarCount = opts.FootingRebarCount;
        }
        #endregion Load/Save/Compare

        #region Load Combo Boxes

        /// <summary>
        /// After each list is loaded, its selected index is matched again to the current value,
        /// because earlier setter lookups ran against whatever list existed then.
        /// </summary>
        public override void LoadComboLists() {
            //Jbar Types
            JBarTypeList = this.LoadSKDDItems("SKDDJBL");
            this.SelectedJBarType = GetSelectedIndex(this.JBarTypeList, this.FootingJBarType);

            //Rebar Sizes
            this.RebarSizeList = this.LoadSKDDItems("SKDDFRS");
            this.SelectedRebarSize = GetSelectedIndex(this.RebarSizeList, this.FootingRebarSize);
        }
        #endregion Load Combo Boxes
    }
}
