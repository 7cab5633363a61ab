using Sketch.CoreEnumerations;

namespace Sketch.Interface
{
    /// <summary>
    /// Construction options for roof systems.
    /// </summary>
    /// <exclude/>
    public class RoofConstrOpts : SketchOpts, Sketch.CoreInterface.IRoofConstrOpts
    {
        private CollarTiePosition _collarTiePos;
        private string _collarTies;
        private string _commonRafters;
        private int _hipCount;
        private string _hipRafters;
        private string _ridgeBeam;
        private int _ridgeCount;
        private FramingCenterID _roofCenters;
        private FramingCenterID _roofCentersStick;
        private RoofConstruction _roofConst;
        private string _roofSheathing;
        private string _roughFascia;

        internal override void SetDefaults(IPriceList pl, ISketchTranslator translator, string profileCode,
            bool isMetric)
        {
            // Roof framing defaults to stick construction; every material field is filled from the
            // price list default for the profile, keyed by the code passed in.
            _roofConst = RoofConstruction.RFT_STICK_FRAME;
            _roofCenters = FramingCenterID.FRMC_TWENTIFOUR;
            // Stick framing carries its own center spacing, separate from RoofCenters, so both are
            // seeded here.
            _roofCentersStick = FramingCenterID.FRMC_TWELVE;
            _roofSheathing = GetDefaultPersistName(pl, profileCode, translator, "SKDDRSG");
            _commonRafters = GetDefaultPersistName(pl, profileCode, translator, "SKDDCR");
            // One ridge beam and one hip rafter are the starting counts; nothing in this class
            // keeps them above zero.
            _ridgeCount = 1;
            _ridgeBeam = GetDefaultPersistName(pl, profileCode, translator, "SKDDRR");
            _hipCount = 1;
            _hipRafters = GetDefaultPersistName(pl, profileCode, translator, "SKDDHR");
            // Collar ties start above the bearing plates; the position is stored apart from the
            // tie material.
            _collarTiePos = CollarTiePosition.Bottom;
            _collarTies = GetDefaultPersistName(pl, profileCode, translator, "SKDDCT");
            _roughFascia = GetDefaultPersistName(pl, profileCode, translator, "SKDDRF");

        }

        /// <summary>
        /// The location for the collar ties.
        /// </summary>
        [PersistAs("CollarTiePos")]
        public CollarTiePosition CollarTiePos
        {
            get { return _collarTiePos; }
            set { _collarTiePos = value; }
        }

        /// <summary>
        /// The framing material to be used for framing Collar Ties.
        /// </summary>
        [PersistAs("CollarTieMat")]
        public FRAME_MATERIAL_ID CollarTiesOld
        {
            // Write-only bridge for data saved with a numeric material id: the id is mapped to its
            // persist name and stored through CollarTies, so only the name form is kept.
            set
            {
                var item = DataDrivenMethods.GetStaticItem(value);
                // An id with no static item leaves the current name in place rather than clearing
                // it.
                if (item != null)
                {
                    CollarTies = item.PersistName;
                }
            }
        }

        /// <summary>
        /// The name of the framing material to be used for framing Collar Ties.
        /// </summary>
        [PersistAs("CollarTieMatNew")]
        public string CollarTies
        {
            get { return _collarTies; }
            set { _collarTies = value; }
        }

        /// <summary>
        /// The framing material to be used for framing Common Rafters.
        /// </summary>
        [PersistAs("CommonRafters")]
        public FRAME_MATERIAL_ID CommonRaftersOld
        {
            // Same conversion as CollarTiesOld: an unknown id is ignored and the existing rafter
            // name stays.
            set
            {
                var item = DataDrivenMethods.GetStaticItem(value);
                if (item != null)
                {
                    CommonRafters = item.PersistName;
                }
            }
        }

        /// <summary>
        /// The name of the framing material to be used for framing Common Rafters.
        /// </summary>
        [PersistAs("CommonRaftersNew")]
        public string CommonRafters
        {
            get { return _commonRafters; }
            set { _commonRafters = value; }
        }

        /// <summary>
        /// The number of hip rafters to be used when framing the roof system.
        /// </summary>
        [PersistAs("HipCount")]
        public int HipCount
        {
            get { return _hipCount; }
            set { _hipCount = value; }
        }

        /// <summary>
        /// The framing material to be used for framing Hip Rafters.
        /// </summary>
        [PersistAs("HipRafters")]
        public FRAME_MATERIAL_ID HipRaftersOld
        {
            // Converts an old hip rafter id into a name; an unmatched id changes nothing.
            set
            {
                var item = DataDrivenMethods.GetStaticItem(value);
                if (item != null)
                {
                    HipRafters = item.PersistName;
                }
            }
        }

        /// <summary>
        /// The name of the framing material to be used for framing Hip Rafters.
        /// </summary>
        [PersistAs("HipRaftersNew")]
        public string HipRafters
        {
            get { return _hipRafters; }
            set { _hipRafters = value; }
        }

        /// <summary>
        /// The framing material to be used for framing Ridge Beams.
        /// </summary>
        [PersistAs("RidgeBeam")]
        public FRAME_MATERIAL_ID RidgeBeamOld
        {
            // Converts an old ridge beam id into a name; an unmatched id changes nothing.
            set
            {
                var item = DataDrivenMethods.GetStaticItem(value);
                if (item != null)
                {
                    RidgeBeam = item.PersistName;
                }
            }
        }

        /// <summary>
        /// The name of the framing material to be used for framing Ridge Beams.
        /// </summary>
        [PersistAs("RidgeBeamNew")]
        public string RidgeBeam
        {
            get { return _ridgeBeam; }
            set { _ridgeBeam = value; }
        }

        /// <summary>
        /// The number of Ridge Beams in the system.
        /// </summary>
        [PersistAs("RidgeCount")]
        public int RidgeCount
        {
            get { return _ridgeCount; }
            set { _ridgeCount = value; }
        }

        /// <summary>
        /// The first framing center spacing for the roof framing.
        /// </summary>
        [PersistAs("RoofCenters")]
        public FramingCenterID RoofCenters
        {
            // The general roof spacing; RoofCentersStick holds the separate stick-framing spacing.
            get { return _roofCenters; }
            set { _roofCenters = value; }
        }

        /// <summary>
        /// The second stick framing center spacing for the roof framing.
        /// </summary>
        [PersistAs("RoofCentersStick")]
        public FramingCenterID RoofCentersStick
        {
            get { return _roofCentersStick; }
            set { _roofCentersStick = value; }
        }

        /// <summary>
        /// The construction type of the roof system.
        /// </summary>
        [PersistAs("RoofConst")]
        public RoofConstruction RoofConst
        {
            get { return _roofConst; }
            set { _roofConst = value; }
        }

        /// <summary>
        /// The sheathing material to be used on the roof.
        /// </summary>
        [PersistAs("RoofSheathing")]
        public SheathingMaterialID RoofSheathingDepr
        {
            // Unlike the framing converters, an unmatched sheathing id is not skipped: it becomes
            // an empty string and overwrites any earlier RoofSheathing value.
            set
            {
                // A null code is mapped to "" so the stored name is never null after this setter
                // runs.
                string sheathing = SheathingMaterial.GetCode(value) ?? "";
                RoofSheathing = sheathing;
            }
        }

        /// <summary>
        /// The name of the sheathing material to be used on the roof.
        /// </summary>
        [PersistAs("RoofSheathingNew")]
        public string RoofSheathing
        {
            get { return _roofSheathing; }
            set { _roofSheathing = value; }
        }

        /// <summary>
        /// The framed material to be used for rough fascia.
        /// </summary>
        [PersistAs("RoughFascia")]
        public FRAME_MATERIAL_ID RoughFasciaOld
        {
            set
            {
                // Unlike the other converters, this one writes the field directly and not through
                // the RoughFascia property, so any logic added to that setter would be skipped
                // here.
                var item = DataDrivenMethods.GetStaticItem(value);
                if (item != null)
                {
                    _roughFascia = item.PersistName;
                }
            }
        }

        /// <summary>
        /// The name of the framed material to be used for rough fascia.
        /// </summary>
        [PersistAs("RoughFasciaNew")]
        public string RoughFascia
        {
            get { return _roughFascia; }
            set { _roughFascia = value; }
        }
    }
}
