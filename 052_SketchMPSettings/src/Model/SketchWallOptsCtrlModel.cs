/*
 * Wraps a wall construction options object, held in the inherited _opts field, so a settings page
 * can bind to it. Every value property reads and writes that object through a WallConstrOpts cast,
 * and most string and enum setters also recompute a matching Selected index into a drop-down list.
 * LoadComboLists builds those lists from item stores and resource strings and derives each index
 * from the current options, so the indices only have lists to point into after it has run.
 * SetFields pushes values in from another options object, GetOpts hands back _opts itself, and
 * CompareData reports whether another options object holds the same sixteen values.
 */
using System.Collections.ObjectModel;
using Sketch.Interface;

namespace Sketch.MP.Settings.Model
{
    /// <summary>
    ///  CompareData defines a sketchWallOptsCntlModel contents to be equivalent to another SketchWallOptsCntlModel
    /// instance.
    /// </summary>
    public class SketchWallOptsCtrlModel : SketchOptionsCtrlModel
    {
        #region Public Properties

        /// <summary>
        /// Like the two spacing values, this has no drop-down index to keep in step, so the setter
        /// just writes through to _opts.
        /// </summary>
        public WallConstructionID WallConst
        {
            get { return ((WallConstrOpts)_opts).WallConst; }
            set { ((WallConstrOpts)_opts).WallConst = value; }
        }

        public string FramingFoundationSill
        {
            get { return ((WallConstrOpts)_opts).FramingFoundationSill; }
            set
            {
                ((WallConstrOpts)_opts).FramingFoundationSill = value;
                // Reads the value back from _opts after storing it and looks up its position in
                // FoundationSillMaterialList, so the drop-down follows a change made from code;
                // the lookup runs against whatever list is loaded at that moment.
                SelectedFoundationSillMaterial =
                    GetSelectedIndex(FoundationSillMaterialList, ((WallConstrOpts)_opts).FramingFoundationSill);
            }
        }

        public FoundationSillID FramingFoundationSillState
        {
            get { return ((WallConstrOpts)_opts).FramingFoundationSillState; }
            set
            {
                ((WallConstrOpts)_opts).FramingFoundationSillState = value;
                // The drop-down index is the enum's raw numeric value. SillPlateModeList is filled
                // in enum order starting at AUTO_SILL, so when AUTO_SILL is 0 a value of 2 selects
                // the third entry.
                SelectedSillPlateMode = (int)value;
            }
        }

        public string FramingWallMaterial
        {
            get { return ((WallConstrOpts)_opts).FramingWallMaterial; }
            set
            {
                ((WallConstrOpts)_opts).FramingWallMaterial = value;
                // Same store-then-locate pattern as the sill material, here against WallStudsList.
                SelectedWallStuds =
                    GetSelectedIndex(WallStudsList, ((WallConstrOpts)_opts).FramingWallMaterial);
            }
        }

        public FramingCenterID FramingWallCenter
        {
            get { return ((WallConstrOpts)_opts).FramingWallCenter; }
            set
            {
                ((WallConstrOpts)_opts).FramingWallCenter = value;
                // Only two positions exist: FRMC_SIXTEEN selects index 0 and every other
                // FramingCenterID selects index 1. This matches the order in which LoadComboLists
                // adds the two strings.
                SelectedWallStudCenter = value == FramingCenterID.FRMC_SIXTEEN ? 0 : 1;
            }
        }

        public string FramingWallHeaderMaterial
        {
            get { return ((WallConstrOpts)_opts).FramingWallHeaderMaterial; }
            set
            {
                ((WallConstrOpts)_opts).FramingWallHeaderMaterial = value;
                SelectedHeaderSize =
                    GetSelectedIndex(HeaderSizeList, ((WallConstrOpts)_opts).FramingWallHeaderMaterial);
            }
        }

        public TopPlateID FramingWallTopPlates
        {
            get { return ((WallConstrOpts)_opts).FramingWallTopPlates; }
            set
            {
                ((WallConstrOpts)_opts).FramingWallTopPlates = value;
                // The index is one below the enum's numeric value, so a top plate value of 1
                // selects entry 0 and a value of 2 selects entry 1 of TopPlateList.
                SelectedTopPlate = (int)value - 1;
            }
        }

        public FrameWallTrimmerStyleID FramingWallTrimmerStyle
        {
            get { return ((WallConstrOpts)_opts).FramingWallTrimmerStyle; }
            set
            {
                ((WallConstrOpts)_opts).FramingWallTrimmerStyle = value;
                // Index equals the numeric enum value, in line with TrimmerStyleList being filled
                // from FWTS_SINGLE_TRIMMER upward.
                SelectedTrimmerStyle = (int)value;
            }
        }

        public string FramingWallSheathing
        {
            get { return ((WallConstrOpts)_opts).FramingWallSheathing; }
            set
            {
                ((WallConstrOpts)_opts).FramingWallSheathing = value;
                SelectedWallSheathing =
                    GetSelectedIndex(WallSheathingList, ((WallConstrOpts)_opts).FramingWallSheathing);
            }
        }

        public string FoundationWallRebarSize
        {
            get { return ((WallConstrOpts)_opts).FoundationWallRebarSize; }
            set
            {
                ((WallConstrOpts)_opts).FoundationWallRebarSize = value;
                SelectedRebarSize =
                    GetSelectedIndex(RebarSizeList, ((WallConstrOpts)_opts).FoundationWallRebarSize);
            }
        }

        public double FoundationWallVerticleSpacing
        {
            get { return ((WallConstrOpts)_opts).FoundationWallVerticleSpacing; }
            // The double is cast to long under checked. A fraction is dropped, so 12.7 becomes 12,
            // and NaN or a value outside the long range throws OverflowException instead of
            // wrapping.
            set { ((WallConstrOpts)_opts).FoundationWallVerticleSpacing = checked((long)value); }
        }

        public double FoundationWallHorizontalSpacing
        {
            get { return ((WallConstrOpts)_opts).FoundationWallHorizontalSpacing; }
            // Same checked truncation as the vertical spacing: 7.9 becomes 7, and out-of-range
            // input throws.
            set { ((WallConstrOpts)_opts).FoundationWallHorizontalSpacing = checked((long)value); }
        }

        public string FoundationWallCMUBlockSize
        {
            get { return ((WallConstrOpts)_opts).FoundationWallCMUBlockSize; }
            set
            {
                ((WallConstrOpts)_opts).FoundationWallCMUBlockSize = value;
                SelectedCMUBlockSize =
                    GetSelectedIndex(CMUBlockSizeList, ((WallConstrOpts)_opts).FoundationWallCMUBlockSize);
            }
        }

        public string CavityInsulation
        {
            get { return ((WallConstrOpts)_opts).CavityInsulation; }
            set
            {
                ((WallConstrOpts)_opts).CavityInsulation = value;
                SelectedCavityInsulation =
                    GetSelectedIndex(CavityInsulationList, ((WallConstrOpts)_opts).CavityInsulation);
            }
        }

        public string CavityBrickFacing
        {
            get { return ((WallConstrOpts)_opts).CavityBrickFacing; }
            set
            {
                ((WallConstrOpts)_opts).CavityBrickFacing = value;

                SelectedCavityBrickFacing =
                    GetSelectedIndex(CavityBrickFacingList, ((WallConstrOpts)_opts).CavityBrickFacing);
            }
        }

        public string CavityLWBlock
        {
            get { return ((WallConstrOpts)_opts).CavityLWBlock; }
            set
            {
                ((WallConstrOpts)_opts).CavityLWBlock = value;
                SelectedCavityBlock =
                    GetSelectedIndex(CavityBlockList, ((WallConstrOpts)_opts).CavityLWBlock);
            }
        }

        // fdn sill materials
        public ObservableCollection<SKDDItem> FoundationSillMaterialList { get; set; }

        /// <summary>
        /// Position of the current sill material in FoundationSillMaterialList. It is written by
        /// the FramingFoundationSill setter and by LoadComboLists, and like the other Selected
        /// indices it raises no change notification itself.
        /// </summary>
        public int SelectedFoundationSillMaterial { get; set; }

        // wall studs
        public ObservableCollection<SKDDItem> WallStudsList { get; set; }

        public int SelectedWallStuds { get; set; }

        // wall sheathing
        public ObservableCollection<SKDDItem> WallSheathingList { get; set; }

        public int SelectedWallSheathing { get; set; }

        // rebar size 
        public ObservableCollection<SKDDItem> RebarSizeList { get; set; }

        public int SelectedRebarSize { get; set; }

        // cmu block size
        public ObservableCollection<SKDDItem> CMUBlockSizeList { get; set; }

        public int SelectedCMUBlockSize { get; set; }

        // header size
        public ObservableCollection<SKDDItem> HeaderSizeList { get; set; }

        public int SelectedHeaderSize { get; set; }

        // sill plate mode
        public ObservableCollection<string> SillPlateModeList { get; set; }

        /// <summary>
        /// Writing this index does not update FramingFoundationSillState; only the state-to-index
        /// direction is wired in this class.
        /// </summary>
        public int SelectedSillPlateMode { get; set; }

        // wallstudcenter
        public ObservableCollection<string> WallStudCenterList { get; set; }

        public int SelectedWallStudCenter { get; set; }

        // trimmer style
        public ObservableCollection<string> TrimmerStyleList { get; set; }

        public int SelectedTrimmerStyle { get; set; }

        // topplateset
        public ObservableCollection<string> TopPlateList { get; set; }

        public int SelectedTopPlate { get; set; }

        // cavity block
        public ObservableCollection<SKDDItem> CavityBlockList { get; set; }

        public int SelectedCavityBlock { get; set; }

        // cavity insulation
        public ObservableCollection<SKDDItem> CavityInsulationList { get; set; }

        public int SelectedCavityInsulation { get; set; }

        // cavity facing
        public ObservableCollection<SKDDItem> CavityBrickFacingList { get; set; }

        public int SelectedCavityBrickFacing { get; set; }

        #endregion

        #region Overridden Methods

        /// <summary>
        /// Returns a fresh WallConstrOpts; every property in this class casts _opts to that type.
        /// </summary>
        protected override SketchOpts GetOptsCtrl()
        {
            return new WallConstrOpts();
        }

        /// <summary>
        /// Compare this object's Values with the skOpts opbject's values.
        /// </summary>
        /// <param name="skOpts"></param>
        /// <returns>0 is no difference; !0 found a difference</returns>
        public override int CompareData(SketchOpts skOpts)
        {
            // This compares skOpts with the model's own properties, which read _opts. The result
            // is 1 when skOpts is null or not a WallConstrOpts.
            WallConstrOpts wallOpts = skOpts as WallConstrOpts;
            if (wallOpts != null)
            {
                // Each right-hand name is this model's property, which reads _opts, so skOpts is
                // compared field by field against _opts. Strings compare by value with ==, and the
                // spacings compare exactly, so a difference in any one of the sixteen values falls
                // through to return 1.
                if (wallOpts.WallConst == WallConst &&
                    wallOpts.FramingFoundationSill == FramingFoundationSill &&
                    wallOpts.FramingFoundationSillState == FramingFoundationSillState &&
                    wallOpts.FramingWallMaterial == FramingWallMaterial &&
                    wallOpts.FramingWallCenter == FramingWallCenter &&
                    wallOpts.FramingWallHeaderMaterial == FramingWallHeaderMaterial &&
                    wallOpts.FramingWallTopPlates == FramingWallTopPlates &&
                    wallOpts.FramingWallTrimmerStyle == FramingWallTrimmerStyle &&
                    wallOpts.FramingWallSheathing == FramingWallSheathing &&
                    wallOpts.FoundationWallRebarSize == FoundationWallRebarSize &&
                    wallOpts.FoundationWallVerticleSpacing == FoundationWallVerticleSpacing &&
                    wallOpts.FoundationWallHorizontalSpacing == FoundationWallHorizontalSpacing &&
                    wallOpts.FoundationWallCMUBlockSize == FoundationWallCMUBlockSize &&
                    wallOpts.CavityBrickFacing == CavityBrickFacing &&
                    wallOpts.CavityInsulation == CavityInsulation &&
                    wallOpts.CavityLWBlock == CavityLWBlock)
                {
                    return 0;
                }
            }

            return 1;
        }

        /// <summary>Gets the options.</summary>
        /// <returns></returns>
        public IWallConstrOpts GetOpts()
        {
            // Returns the _opts object itself, not a copy, so a caller's later edits to the result
            // show up in this model. Each assignment below reads a model property that itself
            // reads _opts, so every value is written back unchanged. The targets are
            // WallConstrOpts properties rather than the model's setters, so no Selected index is
            // recomputed.
            var wallOpts = (WallConstrOpts)_opts;
            wallOpts.WallConst = WallConst;
            wallOpts.FramingFoundationSill = FramingFoundationSill;
            wallOpts.FramingFoundationSillState = FramingFoundationSillState;
            wallOpts.FramingWallMaterial = FramingWallMaterial;
            wallOpts.FramingWallCenter = FramingWallCenter;
            wallOpts.FramingWallHeaderMaterial = FramingWallHeaderMaterial;
            wallOpts.FramingWallTopPlates = FramingWallTopPlates;
            wallOpts.FramingWallTrimmerStyle = FramingWallTrimmerStyle;
            wallOpts.FramingWallSheathing = FramingWallSheathing;
            wallOpts.FoundationWallRebarSize = FoundationWallRebarSize;
            wallOpts.FoundationWallVerticleSpacing = FoundationWallVerticleSpacing;
            wallOpts.FoundationWallHorizontalSpacing = FoundationWallHorizontalSpacing;
            wallOpts.FoundationWallCMUBlockSize = FoundationWallCMUBlockSize;
            wallOpts.CavityBrickFacing = CavityBrickFacing;
            wallOpts.CavityInsulation = CavityInsulation;
            wallOpts.CavityLWBlock = CavityLWBlock;

            return wallOpts;
        }

        /// <summary>
        /// Sets the fields.
        /// </summary>
        /// <param name="opts">The opts.</param>
        public void SetFields(IWallConstrOpts opts)
        {
            // A null argument leaves the model untouched. Each assignment goes through this
            // model's setters. Besides storing into _opts, the string values refresh their
            // Selected indices against the lists loaded at the time, some enum values set their
            // index directly, and the spacings go through the checked long conversion.
            if (opts != null)
            {
                FoundationWallCMUBlockSize = opts.FoundationWallCMUBlockSize;
                FoundationWallHorizontalSpacing = opts.FoundationWallHorizontalSpacing;
                FoundationWallRebarSize = opts.FoundationWallRebarSize;
                FoundationWallVerticleSpacing = opts.FoundationWallVerticleSpacing;
                FramingFoundationSill = opts.FramingFoundationSill;
                FramingFoundationSillState = opts.FramingFoundationSillState;
                FramingWallCenter = opts.FramingWallCenter;
                FramingWallHeaderMaterial = opts.FramingWallHeaderMaterial;
                FramingWallMaterial = opts.FramingWallMaterial;
                FramingWallSheathing = opts.FramingWallSheathing;
                FramingWallTopPlates = opts.FramingWallTopPlates;
                FramingWallTrimmerStyle = opts.FramingWallTrimmerStyle;
                CavityBrickFacing = opts.CavityBrickFacing;
                CavityInsulation = opts.CavityInsulation;
                CavityLWBlock = opts.CavityLWBlock;
                WallConst = opts.WallConst;
            }
        }

        /// <summary>
        /// Load the lists within this model from their respective stores
        /// </summary>
        public override void LoadComboLists()
        {
            // Each store is loaded first and the position of the current _opts value is found in
            // it second, so every index refers to the list just built. The store keys are passed
            // as they stand.
            FoundationSillMaterialList =
                LoadSKDDItems("SKDDFSP");
            SelectedFoundationSillMaterial =
                GetSelectedIndex(FoundationSillMaterialList,
                    ((WallConstrOpts)_opts).FramingFoundationSill);
            WallStudsList =
                LoadSKDDItems("SKDDWS");
            SelectedWallStuds =
                GetSelectedIndex(WallStudsList,
                    ((WallConstrOpts)_opts).FramingWallMaterial);
            WallSheathingList =
                LoadSKDDItems("SKDDWSG");
            SelectedWallSheathing =
                GetSelectedIndex(WallSheathingList,
                    ((WallConstrOpts)_opts).FramingWallSheathing);
            RebarSizeList =
                LoadSKDDItems("SKDDWRS");
            SelectedRebarSize =
                GetSelectedIndex(RebarSizeList,
                    ((WallConstrOpts)_opts).FoundationWallRebarSize);
            CMUBlockSizeList =
                LoadSKDDItems("SKDDWB");
            SelectedCMUBlockSize =
                GetSelectedIndex(CMUBlockSizeList,
                    ((WallConstrOpts)_opts).FoundationWallCMUBlockSize);
            HeaderSizeList =
                LoadSKDDItems("SKDDWH");
            SelectedHeaderSize =
                GetSelectedIndex(HeaderSizeList,
                    ((WallConstrOpts)_opts).FramingWallHeaderMaterial);
            // sill plate mode
            SillPlateModeList = new ObservableCollection<string>();
            // Adds one resource string per enum value, from AUTO_SILL through NO_SILL inclusive
            // and in ascending numeric order. As a result, a list position equals the value's
            // numeric offset from AUTO_SILL.
            for (var foSill = FoundationSillID.AUTO_SILL;
                foSill <= FoundationSillID.NO_SILL;
                foSill++)
            {
                SillPlateModeList.Add(Data.Res.RC.GetStr(SketchResIDAttribute.GetSketchResID(foSill)));
            }

            // Uses the raw enum value as the index, the same mapping as the
            // FramingFoundationSillState setter.
            SelectedSillPlateMode = (int)FramingFoundationSillState;
            // wallstudcenter
            WallStudCenterList = new ObservableCollection<string>();
            // The sixteen entry goes in first and the twenty-four entry second; the 0/1 mapping
            // below and in the FramingWallCenter setter relies on this order.
            WallStudCenterList.Add(Data.Res.RC.GetStr("FFC_SIXTEEN"));
            WallStudCenterList.Add(Data.Res.RC.GetStr("FFC_TWENTIFOUR"));
            SelectedWallStudCenter =
                FramingWallCenter == FramingCenterID.FRMC_SIXTEEN ? 0 : 1;
            // trimmer style
            TrimmerStyleList = new ObservableCollection<string>();
            // Fills the list from FWTS_SINGLE_TRIMMER through FWTS_DOUBLE_TRIMMER inclusive, in
            // enum order, for the raw-value index set after the loop.
            for (var trimStyle = FrameWallTrimmerStyleID.FWTS_SINGLE_TRIMMER;
                    trimStyle <= FrameWallTrimmerStyleID.FWTS_DOUBLE_TRIMMER;
                    trimStyle++)
            {
                TrimmerStyleList.Add(Data.Res.RC.GetStr(SketchResIDAttribute.GetSketchResID(trimStyle)));
            }

            SelectedTrimmerStyle = (int)FramingWallTrimmerStyle;
            // topplate
            TopPlateList = new ObservableCollection<string>();
            // Walks TopPlateID from ONE to TWO inclusive; the minus one below maps these onto
            // positions 0 and 1 when ONE's numeric value is 1.
            for (var topPlateSet = TopPlateID.ONE;
                topPlateSet <= TopPlateID.TWO;
                 topPlateSet++)
            {
                TopPlateList.Add(Data.Res.RC.GetStr(SketchResIDAttribute.GetSketchResID(topPlateSet)));
            }

            SelectedTopPlate = (int)FramingWallTopPlates - 1;
            // cavity block
            CavityBlockList =
                LoadSKDDItems("SKDDCB");
            // The three cavity lists follow the same load-then-locate pattern as the framing lists
            // above, each keyed on its own _opts string.
            SelectedCavityBlock =
                GetSelectedIndex(CavityBlockList, ((WallConstrOpts)_opts).CavityLWBlock);
            // cavity insulation
            CavityInsulationList =
                LoadSKDDItems("SKDDCI");
            SelectedCavityInsulation =
                GetSelectedIndex(CavityInsulationList,
                    ((WallConstrOpts)_opts).CavityInsulation);
            // cavity facing
            CavityBrickFacingList =
                LoadSKDDItems("SKDDCBF");
            SelectedCavityBrickFacing =
                GetSelectedIndex(CavityBrickFacingList,
                    ((WallConstrOpts)_opts).CavityBrickFacing);
        }

        #endregion
    }
}
