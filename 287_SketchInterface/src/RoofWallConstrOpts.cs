using Sketch.CoreEnumerations;

namespace Sketch.Interface
{
    /// <summary>
    /// Construction options for walls close to roof surfaces.
    /// </summary>
    /// <exclude/>
    public class RoofWallConstrOpts : SketchOpts, Sketch.CoreInterface.IRoofWallConstrOpts
    {
        private bool _roofFramingUsePlates;
        private FramingCenterID _roofFramingWallCenter;
        private string _roofFramingWallSheathing;
        private FrameWallTrimmerStyleID _roofFramingWallTrimmerStyle;
        private WallConstructionID _roofWallConst;
        private string _roofWallFrameMat;

        private string _roofMetalStudMaterial;
        private FramingCenterID _roofMetalStudCenter;
        private string _roofHeadTrack;
        private string _roofFloorTrack;

        internal override void SetDefaults(IPriceList pl, ISketchTranslator translator, string profileCode,
            bool isMetric)
        {
            // Defaults cover both stick-frame and metal-stud wall options, so switching
            // RoofWallConst later still finds materials already filled in.
            _roofWallConst = WallConstructionID.WC_FRAMED;
            _roofWallFrameMat = GetDefaultPersistName(pl, profileCode, translator, "SKDDRWS");
            // Stick framing and metal studs both start at the same wall spacing but are stored
            // apart and can diverge.
            _roofFramingWallCenter = FramingCenterID.FRMC_SIXTEEN;
            _roofFramingWallTrimmerStyle = FrameWallTrimmerStyleID.FWTS_SINGLE_TRIMMER;
            // Plates are used by default for walls near roof surfaces.
            _roofFramingUsePlates = true;
            _roofFramingWallSheathing = GetDefaultPersistName(pl, profileCode, translator, "SKDDRWSG");

            _roofMetalStudCenter = FramingCenterID.FRMC_SIXTEEN;
            _roofMetalStudMaterial = GetDefaultPersistName(pl, profileCode, translator, "SKDDRMS");
            _roofHeadTrack = GetDefaultPersistName(pl, profileCode, translator, "SKDDRMSHT");
            _roofFloorTrack = GetDefaultPersistName(pl, profileCode, translator, "SKDDRMSFT");
        }

        /// <summary>
        /// Use plate material for construction of walls near roof surfaces
        /// </summary>
        [PersistAs("RoofFramingUsePlates")]
        public bool RoofFramingUsePlates
        {
            get { return _roofFramingUsePlates; }
            set { _roofFramingUsePlates = value; }
        }

        /// <summary>
        /// Gets or sets the framing center for walls close to roof surfaces
        /// </summary>
        [PersistAs("RoofFramingWallCenter")]
        public FramingCenterID RoofFramingWallCenter
        {
            get { return _roofFramingWallCenter; }
            set { _roofFramingWallCenter = value; }
        }

        /// <summary>
        /// The sheathing material for walls supporting roof surfaces
        /// </summary>
        [PersistAs("RoofFramingWallSheathing")]
        public SheathingMaterialID RoofFramingWallSheathingDepr
        {
            // Write-only bridge for old sheathing ids: an unknown id yields "" and replaces the
            // current sheathing name.
            set
            {
                string sheathing = SheathingMaterial.GetCode(value) ?? "";
                RoofFramingWallSheathing = sheathing;
            }
        }

        /// <summary>
        /// The name of the sheathing material for walls supporting roof surfaces
        /// </summary>
        [PersistAs("RoofFramingWallSheathingNew")]
        public string RoofFramingWallSheathing
        {
            get { return _roofFramingWallSheathing; }
            set { _roofFramingWallSheathing = value; }
        }

        /// <summary>
        /// The trimmer style for frame walls close to a roof surface
        /// </summary>
        [PersistAs("RoofFramingWallTrimmerStyle")]
        public FrameWallTrimmerStyleID RoofFramingWallTrimmerStyle
        {
            get { return _roofFramingWallTrimmerStyle; }
            set { _roofFramingWallTrimmerStyle = value; }
        }

        /// <summary>
        /// The construction type of the wall where a roof surface is close
        /// </summary>
        [PersistAs("RoofWallConst")]
        public WallConstructionID RoofWallConst
        {
            get { return _roofWallConst; }
            set { _roofWallConst = value; }
        }

        /// <summary>
        /// The framing material to use for walls supporting a roof surface
        /// </summary>
        [PersistAs("RoofWallFrameMat")]
        public string RoofWallFrameMat
        {
            get { return _roofWallFrameMat; }
            set { _roofWallFrameMat = value; }
        }

        /// <summary>
        /// Metal-stud material, spacing and head and floor tracks sit beside the stick-frame
        /// fields; these four have no id-based form to convert from.
        /// </summary>
        [PersistAs("RoofMetalStudMaterial")]
        public string RoofMetalStudMaterial
        {
            get { return _roofMetalStudMaterial; }
            set { _roofMetalStudMaterial = value; }
        }

        [PersistAs("RoofMetalStudCenter")]
        public FramingCenterID RoofMetalStudCenter
        {
            get { return _roofMetalStudCenter; }
            set { _roofMetalStudCenter = value; }
        }

        [PersistAs("RoofHeadTrack")]
        public string RoofHeadTrack
        {
            get { return _roofHeadTrack; }
            set { _roofHeadTrack = value; }
        }

        [PersistAs("RoofFloorTrack")]
        public string RoofFloorTrack
        {
            get { return _roofFloorTrack; }
            set { _roofFloorTrack = value; }
        }
    }
}
