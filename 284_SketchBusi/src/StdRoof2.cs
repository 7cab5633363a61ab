/*
 * Maintains a standard roof's shape: its type, eave and hip heights, ridges, slopes and framing
 * materials. It also rebuilds the roof's face planes from those values. SetRoofType is the main
 * switch: it reads the current eave height and slopes from the old type, then either resets them
 * to defaults or carries them over. It then hands off to a type-specific setup (gambrel, turret,
 * manual or barrel) and reapplies the slope through the property system. GenerateFaces runs after
 * geometry changes: it orders the footprint, builds face equations in a fixed sequence, then
 * attaches the footprint to every face. The state shared by all of these is _faces, _ridges,
 * _ridgeCount and _roofType, and most methods that change geometry clear _faces first.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;

namespace Sketch.Busi
{
    /// <summary>
    /// Standard roof objects.
    /// </summary>
    [Serializable]
    public partial class StdRoof2 : Roof2
    {
        /// <summary>
        /// Starts at the same value in Construct and when SetRoofType resets to defaults.
        /// </summary>
        uint _flags;

        /// <summary>
        /// Persistent item names taken from the price list defaults in Construct; they stay null
        /// when no price list is available.
        /// </summary>
        string _ridgeBeamMatID;
        int _ridgeBeamCount;
        string _hipRafterMatID;
        int _hipRafterCount;
        string _commonRafterMatID;

        string _collarTieMatID;
        CollarTiePosition _collarTiePos;
        string _subfasciaMatID;

        /// <summary>
        /// Framing spacing choices; SetRoofType resets _frameCenterID to the sixteen value when it
        /// holds the cast value 100 and the new type is not None.
        /// </summary>
        FramingCenterID _frameCenterID;
        FramingCenterID _frameCenterStickID;
        double _frameCustomCenters;
        int _frameTrussPlies;

        RoofConstruction _roofFramingType;
        string _roofSheathing;

        /// <summary>
        /// set when and only when a roof object is created as part of a multi roof, this avoids this issue
        /// MSS-2956
        /// </summary>
        public bool MultiRoofTypeSelected { get; set; }

        /// <summary>
        /// Adds the base class IDs before this class's own ID, so the list holds the ancestor chain
        /// followed by StdRoof2.
        /// </summary>
        public static void AddToTypeIDs(TypeIDs typeIDs)
        {
            Roof2.AddToTypeIDs(typeIDs);
            typeIDs.Add(TypeID.StdRoof2);
        }

        /// <summary>
        /// Returns a new TypeIDs filled by AddToTypeIDs.
        /// </summary>
        private static TypeIDs InitTypeIDs()
        {
            TypeIDs typeIDs = new TypeIDs();
            AddToTypeIDs(typeIDs);
            return typeIDs;
        }

        /// <summary>
        /// Third-party measurements, scaled together by ScaleThirdPartyVars.
        /// </summary>
        double _thirdPartyRidge;
        double _thirdPartyHip;
        double _thirdPartyValley;
        double _thirdPartyPerim;
        bool _extendRoofWalls;
        bool _autoExtendWalls;
        double _roofWallHeight;

        bool _aerialCreated;

        /// <summary>
        /// Exposed read-only through the Bad3rdParty properties below.
        /// </summary>
        bool _bad3rdPartyPerim;
        bool _bad3rdPartyRidge;
        bool _bad3rdPartyHip;
        bool _bad3rdPartyVal;

        /// <summary>
        /// Fixed-length storage sized to DimDefs.MaxRidgeCount; _ridgeCount tells how many entries
        /// are in use. SetBarrelArch writes indices 0 to 14, so the array must hold at least 15
        /// entries.
        /// </summary>
        RidgeInfo[] _ridges;                                            // array of ridges.
        /// <summary>
        /// Set to true each time GenerateFaces runs.
        /// </summary>
        bool _resetCachedMsrmnts;

        public bool Bad3rdPartyPerim { get { return _bad3rdPartyPerim; } }
        public bool Bad3rdPartyRidge { get { return _bad3rdPartyRidge; } }
        public bool Bad3rdPartyHip { get { return _bad3rdPartyHip; } }
        public bool Bad3rdPartyVal { get { return _bad3rdPartyVal; } }

        readonly LineSegs _hipMeasurements = new LineSegs();

        List<PointD> _hipPoints;

        const double ARROW_SIZE = 444.5;
        const double ARROW_LENGTH = 3048.0;
        const int STOP_THE_MADNESS = 100;
        const int LAST_CASE = 100;
        const int SPAN_CASE_OFFSET = 100;

        public StdRoof2(ObjectsContainer container, SktID objID) :
            base(container, TypeID.StdRoof2, objID, _typeIDs)
        {
            Construct();
        }

        /// <summary>
        /// Seeds every field with its default. The framing material names are only filled when the
        /// host has a price list.
        /// </summary>
        private void Construct()
        {
            _roofType = RoofType.None;
            _orientation = new PointD(1.0, 0.0, 0.0);

            SetEaveHeight(Side.A, DimDefs.DefaultEaveHeight);
            if (RoofType != RoofType.Turret) SetEaveHeight(Side.B, DimDefs.DefaultEaveHeight);

            _flags = (uint)0x00000050;      // text orientation is middle

            _eaveOverhangCustom = DimDefs.DefaultEaveOverhang;

            _ridgeCount = 1;
            _ridges = new RidgeInfo[DimDefs.MaxRidgeCount];
            _hipPoints = new List<PointD>(4);

            MultiRoofTypeSelected = false;

            RoofRidge.SetDefaults(_ridges[0], DimDefs.DefaultRidgeHeight);

            _ridgeBeamCount = 1;

            _hipRafterCount = 1;

            _collarTiePos = CollarTiePosition.None;

            _frameCenterID = FramingCenterID.FRMC_SIXTEEN;
            _frameCenterStickID = FramingCenterID.FRMC_TWELVE;
            _frameCustomCenters = DimDefs.DefaultCustomSpacing;
            _frameTrussPlies = 1;

            _color = DrawProps.GetDrawProp(DrawingProps.ROOF_SURFACE).FillColor;
            _textureID = 0;

            // Material defaults are looked up by item code, current profile and translator.
            // Without a price list the five material IDs keep their default of null.
            var host = Host;
            var ipl = host.GetIPriceList(false);
            if (null != ipl)
            {
                // here we'll set the Persistent IDs for the struct. members to the default items IDs of the current profile
                var profile = host.ProfileCode;
                var translator = host.Translator;

                _commonRafterMatID = ipl.GetDefaultPersistName("SKDDCR", profile, translator);
                _ridgeBeamMatID = ipl.GetDefaultPersistName("SKDDRR", profile, translator);
                _hipRafterMatID = ipl.GetDefaultPersistName("SKDDHR", profile, translator);
                _collarTieMatID = ipl.GetDefaultPersistName("SKDDCT", profile, translator);
                _subfasciaMatID = ipl.GetDefaultPersistName("SKDDRF", profile, translator);
            }

            _roofFramingType = RoofConstruction.RFT_STICK_FRAME;
            _roofSheathing = string.Empty;
            _extendRoofWalls = true;
            _autoExtendWalls = true;

            _roofWallHeight = 0.0;

            _thirdParty = false;
            _thirdPartyRidge = 0.0;
            _thirdPartyHip = 0.0;
            _thirdPartyValley = 0.0;
            _thirdPartyPerim = 0.0;
        }

        /// <summary>
        /// Sets the roof type for standard roofs.
        /// </summary>
        /// <param name="newType">New roof type.</param>
        /// <param name="setToDefaults">Should all parameters set to defaults?.</param>
        /// <param name="suppressUpdate">Suppresses the update after the slope property is set.</param>
        /// <returns>A result that's in error if there is a problem changing roof types.</returns>
        /// <remarks>If <code>setToDefaults</code> is true then the roof type will always change.</remarks>
        public Result SetRoofType(RoofType newType, bool setToDefaults, bool suppressUpdate)
        {
            // The metric flag decides whether the slope is rounded to whole degrees and whether
            // the slope property is given in degrees.
            bool metric = GetIsMetric();
            Result rv = new Result();

            // Nothing to do when the type is unchanged, unless a reset to defaults is requested.
            if ((newType == _roofType) && !setToDefaults)
                return rv;

            // Faces are cleared so they are rebuilt for the new shape.
            _faces.Clear();

            // Finds the lowest current eave as the base for the new type. Turret, barrel and
            // gambrel use side A only. Other types take the lower of sides A and B, and hip types
            // also include the base height of each hip end. Example: A=2400, B=2600, hip end 0
            // base 2300 gives 2300.
            double eaveHeight;
            if ((_roofType == RoofType.Turret) || (_roofType == RoofType.Barrel) || (_roofType == RoofType.Gambrel))
                eaveHeight = GetEaveHeight(Side.A);
            else
            {
                eaveHeight = Math.Min(GetEaveHeight(Side.A), GetEaveHeight(Side.B));
                if (IsHipType(_roofType, true))
                {
                    for (int i = 0; i < 2; ++i)
                    {
                        if (IsHipEnd(i))
                            eaveHeight = Math.Min(GetHipBaseHeight(i), eaveHeight);
                    }
                }
            }

            // In metric the default slope is snapped to a whole number of degrees, so an angle of
            // 26.57 degrees becomes 27.
            double slope = DimDefs.DefaultRoofSlope;
            if (metric)
                slope = SysCore.DegreesToSlope(SktMath.Round(SysCore.SlopeToDegree(slope), 0));
            double[] slopes = new double[2] { slope, slope };

            // When not resetting, the old roof's slope is carried over. Single-ridge, shed and
            // hip-ledge roofs give CalcSlope(0). Hip types keep each hip end's slope, using 0 for
            // a non-hip end. A move into Manual from another non-hip type zeroes both end slopes.
            // Turrets use CalcTurretSlope.
            if (!setToDefaults)
            {
                if (IsSingleRidgeType(_roofType) || (_roofType == RoofType.Shed) || (_roofType == RoofType.HipLedge))
                {
                    slope = CalcSlope(0);
                    if (IsHipType(_roofType, true))
                    {
                        slopes[0] = IsHipEnd(0) ? GetHipSlope(0) : 0.0;
                        slopes[1] = IsHipEnd(1) ? GetHipSlope(1) : 0.0;
                    }
                    else if (newType == RoofType.Manual && _roofType != RoofType.Manual)
                    {
                        slopes[0] = 0.0;
                        slopes[1] = 0.0;
                    }
                }
                else if (_roofType == RoofType.Turret)
                    slope = CalcTurretSlope();
            }

            // Tests the old type, because _roofType is only overwritten further down.
            if (_roofType == RoofType.Turret)
                ResetToNormalFP();

            // A reset puts eaves, hip bases, flags, overhang and ridge count back to their
            // defaults, whatever the type.
            if (setToDefaults)
            {
                SetEaveHeight(Side.A, DimDefs.DefaultEaveHeight);
                SetEaveHeight(Side.B, DimDefs.DefaultEaveHeight);

                SetHipBaseHeight(0, DimDefs.DefaultEaveHeight);
                SetHipBaseHeight(1, DimDefs.DefaultEaveHeight);

                _flags = (uint)0x00000050;
                _eaveOverhangCustom = DimDefs.DefaultEaveOverhang;
                _ridgeCount = 1;
            }
            else if ((_roofType == RoofType.Shed) || (_roofType == RoofType.HipLedge))
            {
                SetEaveHeight(Side.B, eaveHeight);
                SetEaveHeight(Side.A, eaveHeight);

                if (newType == RoofType.HipLedge)
                {
                    SetHipBaseHeight(0, eaveHeight);
                    SetHipBaseHeight(1, eaveHeight);
                }
            }
            else if (IsHipType(newType, true) && !IsHipType(_roofType, true))
            {
                SetHipBaseHeight(0, eaveHeight);
                SetHipBaseHeight(1, eaveHeight);
            }

            // The previous type is kept because the Hip case and the slope-property test below
            // need it.
            PrevRoofType = _roofType;
            _roofType = newType;

            // Hip and manual roofs receive the slopes gathered above; every other type has both
            // end slopes zeroed.
            if (IsHipType(newType, true) || (_roofType == RoofType.Manual))
            {
                SetHipEndSlope(Side.HipC, slopes[0]);
                SetHipEndSlope(Side.HipD, slopes[1]);
            }
            else
            {
                SetHipEndSlope(Side.HipC, 0.0);
                SetHipEndSlope(Side.HipD, 0.0);
            }

            // Sets the ridge count for each type. Gambrel, turret, manual and barrel hand off to
            // their setup method, whose result becomes the return value. A type without a case
            // leaves _ridgeCount and rv as they were.
            switch (newType)
            {
                case RoofType.None:
                    _ridgeCount = 1;
                    break;
                case RoofType.DutchHip:
                    SetEaveHeight(Side.HipC, eaveHeight);
                    SetEaveHeight(Side.HipD, eaveHeight);
                    SetEaveHeight(Side.A, eaveHeight);
                    SetEaveHeight(Side.B, eaveHeight);
                    SetHipEndGableHeight(Side.HipC, DimDefs.DefaultDutchGableHeight);
                    SetHipEndGableHeight(Side.HipD, DimDefs.DefaultDutchGableHeight);
                    _ridgeCount = 1;
                    break;
                case RoofType.Hip:
                    if (PrevRoofType == RoofType.PartialHip)
                    {
                        SetEaveHeight(Side.HipC, eaveHeight);
                        SetEaveHeight(Side.HipD, eaveHeight);
                    }
                    _ridgeCount = 1;
                    break;
                case RoofType.PartialHip:
                    _hipWidth = DimDefs.DefaultPartialHipWidth;
                    _ridgeCount = 1;
                    break;
                case RoofType.Shed:
                case RoofType.HipLedge:
                    _ridgeCount = 0;
                    break;
                case RoofType.Gambrel:
                    rv = SetGambrel();
                    break;
                case RoofType.Turret:
                    _ridgeCount = 1;
                    rv = SetTurret();
                    break;
                case RoofType.Manual:
                    rv = SetCustom();
                    break;
                case RoofType.Barrel:
                    rv = SetBarrel();
                    break;
            }
            // Fixes issue with turning the roof shape inside out by moving one of its points. MSS-2574
            if (newType != RoofType.None && _frameCenterID == (FramingCenterID)100) _frameCenterID = FramingCenterID.FRMC_SIXTEEN;

            // Property locks are cleared before the slope property is written below.
            ClearRoofPropLocks();

            // The slope property is only reapplied on a reset or when either the old or the new
            // type is not single-ridge. A change between two single-ridge types skips it.
            if (setToDefaults || !IsSingleRidgeType(PrevRoofType) || !IsSingleRidgeType(newType))
            {
                if (IsSingleRidgeType(newType) || (newType == RoofType.HipLedge) || (newType == RoofType.Shed))
                {
                    UpdateType updateType = UpdateType.Edit;
                    // Shed and turret use the single-slope property; the other types use the
                    // shared slope. In metric the value is given in whole degrees.
                    var type = (newType == RoofType.Shed || newType == RoofType.Turret) ? PropID.SlopeSingle : PropID.Slope;

                    var prop = new Property(type, metric) {Value = slope};
                    if (metric)
                        prop.Value = SktMath.Round(SysCore.SlopeToDegree(slope), 0);
                    // SetProperty may change updateType by reference. The document update then
                    // uses that value unless suppressUpdate is set.
                    SetProperty(prop, ref updateType, null);
                    SetPropertyLocked(type, false);
                    if (!suppressUpdate)
                        Property.UpdateAfterSetProperty(Document, GetLevel(), updateType);
                }
            }

            // A Dutch gable must fit under the ridge. If the gable height is more than the ridge
            // height minus FACIA_WIDTH, both gables are set to half the ridge height. Example:
            // ridge 3000 and a gable too tall give gables of 1500.
            if (newType == RoofType.DutchHip)
            {
                if ((GetRidgeHeight(0) - FACIA_WIDTH) < GetHipEndGableHeight(Side.HipC))
                {
                    double halfRidge = GetRidgeHeight(0) / 2.0;
                    SetHipEndGableHeight(Side.HipC, halfRidge);
                    SetHipEndGableHeight(Side.HipD, halfRidge);
                }
            }

            return rv;
        }

        /// <summary>
        /// Manual roofs place their label inside the footprint polygon with FindLabelPosition; the
        /// other types use the base placement.
        /// </summary>
        public override PointD GetAutoLabelPosition()
        {
            if (_roofType == RoofType.Manual)
            {
                var flp = new FindLabelPosition();
                var poly = GetFPPoly();
                return flp.Find(poly, 0.6);
            }
            return base.GetAutoLabelPosition();
        }

        /// <summary>
        /// Multiplies all four third-party measurements by one factor, so 2.0 doubles each of them.
        /// </summary>
        public void ScaleThirdPartyVars(double scaler)
        {
            _thirdPartyValley *= scaler;
            _thirdPartyPerim *= scaler;
            _thirdPartyHip *= scaler;
            _thirdPartyRidge *= scaler;
        }

        /// <summary>
        /// Sets up a roof fitted to a room. It makes sure the level has a roof-area annotation
        /// label, then builds one face per room wall. It returns false when the room footprint is
        /// concave or empty.
        /// </summary>
        public bool CreateAutoRoof(Room pRoom)
        {
            Name = @"Roof1";
            ShowLabel = true;

            Roof2FP fp = GetFP();
            fp.IsLoop = true;
            _ridgeCount = 0;

            // check for existence of roof annotation label
            bool found = false;
            var lvl = GetLevel();
            // One existing roof annotation label is enough to skip making another.
            foreach (var lbl in lvl.ChildrenOfType<Lbl>())
            {
                if (lbl.IsRoofAnnotation)
                {
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                // get level/room's roof area annotation position
                PointD position = lvl.GetRoofAnnotationPosition();

                // create area-of-roof label
                Lbl lbl = lvl.AddChildObject<Lbl>();
                lbl.Position = position;
                lbl.IsRoofAnnotation = true;
                lbl.IsVisible = true;

                // call roof annotation template to build up the roof area information
                string area;
                RoofAnnotation.DoRoofAnnotation(lvl, false, out area);
            }

            return InitCustomFaceEq(pRoom);
        }

        /// <summary>
        /// A collar tie position outside the table's range returns 0.0 instead of reading past the
        /// array.
        /// </summary>
        public static double GetCollarTiePosition(CollarTiePosition type)
        {
            if (type < 0 || (int)type >= collarTiePositions.Length)
                return 0.0;
            else
                return collarTiePositions[(int)type];
        }

        /// <summary>
        /// Gambrel roofs cannot be truss-framed, so trusses are switched to stick framing. Each
        /// rafter length is half the distance from the eave center to the peak, plus 10 percent.
        /// Example: width 8000 and ridge 3000 give a magnitude of 5000, so each rafter is 2500 *
        /// 1.1 = 2750.
        /// </summary>
        Result SetGambrel()
        {
            if (RoofFramingType == RoofConstruction.RFT_TRUSS)
                RoofFramingType = RoofConstruction.RFT_STICK_FRAME;

            double ridgeHeight = GetDefaultRidgeHeight(RoofType.Gambrel);
            var maxPoint = new PointD(CalcWidth() / 2.0, ridgeHeight, 0.0);
            double raftersLength = maxPoint.Magnitude / 2.0 * 1.1;
            return SetGambrel_Rafter(ridgeHeight, raftersLength, raftersLength, false, false);
        }

        Result SetTurret()
        {
            return SetTurret(DimDefs.defaultSegmentCount, true);
        }

        /// <summary>
        /// Stores the segment count. When setFP is true, it resizes the turret footprint to the
        /// longer side of the current footprint's bounding rectangle. The default turret ridge
        /// height is then passed on as the eave height.
        /// </summary>
        Result SetTurret(int segCount, bool setFP)
        {
            _segmCount = segCount;

            if (setFP)
            {
                var poly = GetFPPoly();
                var rect = CalcOuterRect(poly);
                rect.LongShort(out double longDim, out double _);
                SetTurretFPWidth(longDim, true);
            }

            var eaveHeight = GetDefaultRidgeHeight(RoofType.Turret);
            return SetTurret_HeightNoneLocked(eaveHeight, false);
        }

        /// <summary>
        /// Barrel roofs also drop truss framing. Eave height is clamped to zero or more.
        /// </summary>
        Result SetBarrel()
        {
            if (RoofFramingType == RoofConstruction.RFT_TRUSS)
                RoofFramingType = RoofConstruction.RFT_STICK_FRAME;

            double eaveHeight = Math.Max(GetEaveHeight(Side.A), 0.0);

            double barrelHeight = 0.0;
            // Ridge 7 is the barrel's center ridge. Its height is reused unless there are fewer
            // than 7 ridges or it equals the eave; in those cases a default height is worked out
            // from the eave.
            if (_ridgeCount >= 7)
                barrelHeight = GetRidgeHeight(7);

            if ((_ridgeCount < 7) || (SktMathExt.EQ(barrelHeight, eaveHeight)))
                barrelHeight = CalcDefaultBarrelHeight(eaveHeight);

            // determined on the fly, and validly, whether we're overriding this.
            _changeToBarrel = true;

            return SetBarrelArch(CalcWidth(), eaveHeight, barrelHeight, false);
        }

        /// <summary>
        /// The result is always OK, so the type always becomes Manual.
        /// </summary>
        Result SetCustom()
        {
            Result rv = new Result(ResultCodes.RC_OK, null);
            if (!rv.IsError())
                _roofType = RoofType.Manual;

            return rv;
        }

        /// <summary>
        /// Applies manual-roof dialog values. If needed it converts the roof to Manual first, then
        /// sets eaves, overhangs, ridges and hip ends, and last recalculates the understructure.
        /// </summary>
        public void CommitManualRoofChanges(IManualRoofParameters param)
        {
            if (RoofType != RoofType.Manual)
                // emulate legacy behavior
                SetRoofType(RoofType.Manual, false, false);
            else
                PrevRoofType = RoofType.Manual;

            // Width is measured once and used to turn ridge distances into fractions. Example:
            // RidgeDist1 3000 with width 12000 gives position 0.25.
            double width = CalcWidth();

            // The int casts truncate toward zero, so 2437.9 becomes 2437.
            SetEaveHeight(Side.A, (int)param.LeftEave);
            SetEaveHeight(Side.B, (int)param.RightEave);
            SetOverhangForAllWalls(param.EaveOverhang, false);
            SetOverhangForAllWalls(param.RakeOverhang, true);

            // Ridges are removed from the end or added at mid-width until the count matches. Only
            // the first three ridges take values from the parameters.
            while (RidgeCount > param.RidgeCount)
                RemoveRidge(RidgeCount - 1);
            while (RidgeCount < param.RidgeCount)
                AddRidge(0.50);

            if (param.RidgeCount > 0)
            {
                SetRidgePosition(0, param.RidgeDist1 / width);
                SetRidgeHeight(0, (int)param.RidgeHeight1);
            }
            if (param.RidgeCount > 1)
            {
                SetRidgePosition(1, param.RidgeDist2 / width);
                SetRidgeHeight(1, (int)param.RidgeHeight2);
            }
            if (param.RidgeCount > 2)
            {
                SetRidgePosition(2, param.RidgeDist3 / width);
                SetRidgeHeight(2, (int)param.RidgeHeight3);
            }

            // A zero hip slope makes that end a non-hip end, so its hip base and Dutch height are
            // left as they are.
            int slope = (int)param.HipSlope1;
            SetHipSlope(0, slope);
            if (slope != 0)
            {
                SetHipBaseHeight(0, (int)param.HipBase1);
                SetDutchHipGableHeight(0, (int)param.DutchHeight1);
            }

            slope = (int)param.HipSlope2;
            SetHipSlope(1, slope);
            if (slope != 0)
            {
                SetHipBaseHeight(1, (int)param.HipBase2);
                SetDutchHipGableHeight(1, (int)param.DutchHeight2);
            }

            CustomRoofRecalcUnderstructure();
        }

        /// <summary>
        /// Negative overhang values are skipped, which keeps the current overhangs. After the roof
        /// is edited, the dormer flag is cleared, the level's roof surfaces are updated and
        /// grouping is reprocessed for the whole document.
        /// </summary>
        public void CommitDormerRoofChanges(DormerRoofParameters param)
        {
            AdjustHeight(param.EaveHeight);
            SetSingleRidge_Slope(param.Slope, false);
            if (SktMathExt.GE0(param.EaveOverhang))
                SetOverhangForAllWalls(param.EaveOverhang, false);
            if (SktMathExt.GE0(param.RakeOverhang))
                SetOverhangForAllWalls(param.RakeOverhang, true);

            IsDormer = false;
            Roof2.UpdateRoofSurfaces(GetLevel(), false, true, true, false);
            var doc = Document;
            var processor = new UpdateGroupingProcessor(null);
            processor.Process(doc);
        }

        /// <summary>
        /// _hipWidth is stored first, even when it is wider than the roof; in that case the hip
        /// eaves are left as they are. The gable height is the ridge height minus hipWidth /
        /// (1524/slopeA + 1524/slopeB). Example: both slopes 1524, hipWidth 2000 and ridge 3000
        /// give a span of 1000 and a height of 2000. Either slope being zero gives 0.
        /// </summary>
        void SetPartialHipEndHeight(double hipWidth)
        {
            _hipWidth = hipWidth;

            double slopeA = CalcSlope(0);
            double slopeB = CalcSlope(1);
            double width = CalcWidth();
            if (hipWidth > width)
                return;

            double gableHeight = 0.0;
            if ((slopeA != 0.0) && (slopeB != 0.0))
            {
                double span = _hipWidth / ((1524.0 / slopeA) + (1524.0 / slopeB));
                gableHeight = _ridges[0].height - span;
            }
            SetEaveHeight(Side.HipC, gableHeight);
            SetEaveHeight(Side.HipD, gableHeight);
        }

        /// <summary>
        /// Turns the chosen ends into hips. An end that becomes a hip now with a slope of zero or
        /// less borrows the other argument's slope, or else the other end's current slope. Choosing
        /// a single end zeroes the slope of the opposite end.
        /// </summary>
        public void SetHip_Ends(HIP_TYPE ends, double slopeA, double slopeB)
        {
            _faces.Clear();
            if ((ends == HIP_TYPE.HP_END_A) || (ends == HIP_TYPE.HIP_BOTH))
            {
                if (!IsHipEnd(0))
                {
                    if (slopeA <= 0)
                        slopeA = (slopeB > 0) ? slopeB : GetHipSlope(1);
                }
                SetHipSlope(0, slopeA);
                if (ends == HIP_TYPE.HP_END_A)
                    SetHipSlope(1, 0.0);
            }
            if ((ends == HIP_TYPE.HP_END_B) || (ends == HIP_TYPE.HIP_BOTH))
            {
                if (!IsHipEnd(1))
                {
                    if (slopeB <= 0)
                        slopeB = (slopeA > 0) ? slopeA : GetHipSlope(0);
                }
                SetHipSlope(1, slopeB);
                if (ends == HIP_TYPE.HP_END_B)
                    SetHipSlope(0, 0.0);
            }
            // MSS-3082
            if (_roofType == RoofType.DutchHip)
            {
                if ((ends == HIP_TYPE.HP_END_A) && GetHipEndGableHeight(Side.HipC) == 0.0)
                    SetHipEndGableHeight(Side.HipC, DimDefs.DefaultDutchGableHeight);
                if ((ends == HIP_TYPE.HP_END_B) && GetHipEndGableHeight(Side.HipD) == 0.0)
                    SetHipEndGableHeight(Side.HipD, DimDefs.DefaultDutchGableHeight);
            }
        }

        /// <summary>
        /// Is only to be used for single ridge hips (parent portions).  This is typically
        /// used during a force attach, since multi-ridged roofs are not likely to be able
        /// to be grafted onto single ridges.
        /// </summary>
        public void PrepareHipForOrientationChange(PointD toolOrient)
        {
            // The angle between the current and new orientation decides which end maps to which
            // side.
            PointD parentOrient = Orientation;
            double orientationDeltaAngle = parentOrient.AngleBetweenXY(toolOrient, true);
            bool parentXYorientation = orientationDeltaAngle.LT(Math.PI);
            // A half-turn only mirrors the ridge, for example 0.3 becoming 0.7, and swaps the two
            // hip slopes.
            if (orientationDeltaAngle.EQ(Math.PI))
            {
                // inside an opposite hip extend.  Just invert the ridge and swap
                // the hip slopes.
                SetRidgePosition(0, 1.0 - GetRidgePosition(0));
                double tmpSlopeC = GetHipEndSlope(Side.HipC);
                double tmpSlopeD = GetHipEndSlope(Side.HipD);
                SetHipEndSlope(Side.HipC, tmpSlopeD);
                SetHipEndSlope(Side.HipD, tmpSlopeC);
                return;
            }

            // slope2 equals slope1 unless the two sides have different slopes, in which case it
            // comes from the last ridge face.
            double slope1 = CalcSlope(0);
            double slope2 = slope1;
            double eave1Height = GetEaveHeight(Side.A);
            double eave2Height = GetEaveHeight(Side.B);
            double hipSlopeC = GetHipEndSlope(Side.HipC);
            double hipSlopeD = GetHipEndSlope(Side.HipD);
            double hipHeightC = GetEaveHeight(Side.HipC);
            double hipHeightD = GetEaveHeight(Side.HipD);
            double roofLength = CalcLength();
            if (!GetSameSlopes())
                slope2 = CalcSlope(RidgeCount);

            // get the new ridge position and height.
            CalcRidgeFromSlope(hipSlopeC, hipSlopeD, out double position, out double height,
                                hipHeightC, hipHeightD, roofLength);

            SetRidgeHeight(0, height);
            SetRidgePosition(0, parentXYorientation ? position : 1.0 - position);

            // now set all of the remaining parameters.
            SetEaveHeight(Side.A, (parentXYorientation ? hipHeightC : hipHeightD));
            SetEaveHeight(Side.B, (parentXYorientation ? hipHeightD : hipHeightC));
            SetHipEndSlope(Side.HipC, parentXYorientation ? slope2 : slope1);
            SetHipEndSlope(Side.HipD, parentXYorientation ? slope1 : slope2);
            SetHipBaseHeight(0, parentXYorientation ? eave2Height : eave1Height);
            SetHipBaseHeight(1, parentXYorientation ? eave1Height : eave2Height);
        }

        /// <summary>
        /// Checks are made in order: negative width, then negative height, then a barrel lower than
        /// the eave. With trial set, only the checks run and nothing is changed.
        /// </summary>
        Result SetBarrelArch(double width, double eaveHeight, double barrelHeight, bool trial)
        {
            if (width < 0.0)
                return new Result(ResultCodes.RC_VALIDATION_FAILED, null);
            if (barrelHeight < 0.0)
                return new Result(ResultCodes.RC_NEGATIVE_HEIGHT, RS.IDS_NEGATIVE_HEIGHT);
            if (barrelHeight < eaveHeight)
                return new Result(ResultCodes.RC_NEGATIVE_SLOPE, RS.IDS_NEGATIVE_BARREL_ROOF_SLOPE);

            if (!trial)
            {
                // position of the ridges (center ridge at 8) w.r.t. the width - 0.5
                double[] ridgePos = new double[7];
                // Angles run from 11.25 to 78.75 degrees in steps of 11.25 degrees. Each angle
                // sets one pair of ridges mirrored about the center ridge at index 7.
                ridgePos[0] = 11.25;
                for (int i = 1; i < 7; ++i)
                    ridgePos[i] = ridgePos[i - 1] + 11.25;

                _ridgeCount = 15;

                SetRidgePosition(7, 0.5);
                SetRidgeHeight(7, barrelHeight);

                // Ridge i and ridge 14-i share the height eave + sin(a)*(barrel - eave) and sit (1
                // - cos a)/2 in from each edge. Example: eave 2400, barrel 4400 and a = 11.25 give
                // a height of about 2790 at positions of about 0.0096 and 0.9904.
                for (int i = 0; i < 7; ++i)
                {
                    double ridgeHeight = Math.Sin(Angle.DegToRad(ridgePos[i])) * (barrelHeight - eaveHeight);
                    double ridgeOffset = Math.Cos(Angle.DegToRad(ridgePos[i]));
                    ridgeOffset = 1.0 - ridgeOffset;
                    ridgeOffset *= 0.5;
                    _ridges[i].height = (ridgeHeight + eaveHeight);
                    _ridges[i].position = (0.0 + ridgeOffset);

                    _ridges[14 - i].height = (ridgeHeight + eaveHeight);
                    _ridges[14 - i].position = 1.0 - ridgeOffset;
                }
                SetEaveHeight(Side.A, eaveHeight);
                SetEaveHeight(Side.B, eaveHeight);
                SetHipEndSlope(Side.HipC, 0.0);
                SetHipEndSlope(Side.HipD, 0.0);

                _roofType = RoofType.Barrel;
            }

            return new Result(ResultCodes.RC_OK, null);
        }

        /// <summary>
        /// Rebuilds all faces. The footprint is put in clockwise order before any face equation is
        /// built. Ridge, hip, custom, turret and roof-wall equations are then set up in turn,
        /// followed by eave heights, shape heights and the understructure polygon.
        /// </summary>
        public override void GenerateFaces(bool endDrag)
        {
            _resetCachedMsrmnts = true;
            Polygon fp = GetFPPoly();

            CreateFaces();

            if (!fp.IsCWXY())
                GetFP().Reverse();

            var rect = CalcOuterRect(fp);
            InitRidgeFaceEq(rect);
            InitHipFaceEq(rect);

            InitCustomFaceEq();
            InitTurretFaceEq();
            InitRoofWallHasFaceEq(); // MSS-3266

            UpdateFacesEaveHeight();

            UpdateShapeHeight();

            CalcUnderStructPoly(_usPoly);

            // post process all roof faces to add the fp of each room and determine
            // any faces that are concave at that room.
            for (int i = 0; i < _faces.Count; ++i)
            {
                var face = _faces[i];
                face.GetSharedRoofInfo().Clear();
                face.GetSubfaces().Clear();
                face.GetSharedSubfaces().Clear();
                face.FPPolys.Clear();
                face.FPPolys.Add(fp);

                if (face.RoofWallID.IsValid())
                {
                    var roofWall = GetByID<RoofWall>(face.RoofWallID);
                    if ((null != roofWall) && roofWall.HasRoofFace)
                    {
                        // A roof-wall face that can no longer exist is removed. The index is
                        // stepped back so the face that moved into its place is not skipped.
                        if (!roofWall.CanHaveRoofWallFace())
                        {
                            _faces.RemoveAt(i);
                            --i;
                        }
                        else
                        {
                            face.OnConcave = DoesRoofWallHaveConcaveCorner(roofWall.FPIndex, fp);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing when _custRoomId does not resolve to a room.
        /// </summary>
        void InitCustomFaceEq()
        {
            var pRoom = GetByID<Room>(_custRoomId);
            if (null == pRoom)
                return;

            InitCustomFaceEq(pRoom);
        }

        /// <summary>
        /// Builds one sloped face per room wall. Faces are cleared before the validity check, so a
        /// concave or empty room leaves the roof with no faces.
        /// </summary>
        bool InitCustomFaceEq(Room pRoom)
        {
            List<bool> missingWalls;

            _faces.Clear();

            var fp = GetFP();
            // Example: _slope 1524 gives atan(1), which is 45 degrees.
            double ridgeAngle = Math.Atan(_slope * (1.0 / 1524.0));		// don't care if this gets normalized or not.
            // The roof base sits at the room's ceiling: the level floor elevation plus the room's
            // floor offset plus its ceiling height.
            BaseElev = GetLevel().FloorElev + pRoom.FloorLevelOffset + pRoom.CeilingHeight;

            var geom = new Room.GEOMETRY();
            pRoom.GetGeometry(geom, true);

            if (geom.fp.IsConcave() || (geom.fp.Count == 0))
                return false;

            // The missing-wall flags are reversed together with the footprint so side indices keep
            // matching.
            if (geom.fp.IsCCWXY())
            {
                geom.fp.Reverse();
                Polygon.ReverseCorrespondingSideList(geom.missingWall);
            }

            missingWalls = new List<bool>();
            missingWalls.AddRange(geom.missingWall);

            var room_fp = new Polygon(geom.fp);
            geom.fp.InflateUniformXY(_eaveOverhangCustom);

            // The footprint grows by the overhang. If it is still convex, each side without a wall
            // has its endpoints moved back onto the room side, shifted along it by the overhang,
            // so that side gets no outward overhang.
            if (!geom.fp.IsConcave())
            {
                for (var i = 0; i < missingWalls.Count; ++i)
                {
                    if (missingWalls[i])
                    {
                        room_fp.GetSide(i, out var fromPt, out var toPt);
                        var offsetRoom = PointD.ScaledVectorXY(toPt, fromPt, _eaveOverhangCustom);
                        geom.fp.CircSetPoint(i, fromPt + offsetRoom);
                        geom.fp.CircSetPoint(i + 1, toPt - offsetRoom);
                    }
                }
            }

            // The roof footprint's control points are replaced by the grown polygon, placed at
            // BaseElev.
            fp.ClearControlPoints();
            for (var i = 0; i < geom.fp.Count; ++i)
            {
                var pt = geom.fp[i];
                pt = pt.SetZ(BaseElev);
                fp.AddControlPoint(pt);
                geom.fp.SetPoint(i, pt);
            }

            fp.ResetPhysicalSegLists();
            for (var outerI = 0; outerI < geom.fp.Count; ++outerI)
            {
                // Sides past the end of the flag list count as walls. A side with a missing wall
                // gets no face and no physical segment.
                if ((missingWalls.Count <= outerI) || !missingWalls[outerI])
                {
                    geom.fp.GetSide(outerI, out var prevPt, out var corner);
                    var vector1 = PointD.Vector(prevPt, corner);
                    var roofFaceDirVector = vector1.RotateXYMinus90();

                    // rotate the vec a little bit the 'outside' of the room - I don't know why we need to do this,
                    // but it is what Sketch does, it seems like an odd way to check for the roof face.
                    Transform transform = new Transform();
                    transform.Rotate(Angle.ToTurnDegrees(Angle.RadToDeg(-ridgeAngle)), vector1);
                    roofFaceDirVector = transform.Matrix.Transform(roofFaceDirVector);

                    PointD roofPlanePt = corner + roofFaceDirVector;
                    Polygon tri_fp = new Polygon(prevPt, corner, roofPlanePt);  // internal fp

                    var face = new Roof2.Face(this);
                    face.eq = tri_fp.CalcPlaneEquation(false);
                    tri_fp = new Polygon(geom.fp);
                    // The whole footprint is projected onto that plane. If the result is
                    // counterclockwise it is reversed and the equation is recalculated.
                    tri_fp.ProjectZToPlane(face.eq); // ensure that everything's planar
                    if (tri_fp.IsCCWXY())
                    {
                        tri_fp.Reverse();
                        face.eq = tri_fp.CalcPlaneEquation();
                    }
                    face.FPPolys.Add(tri_fp);

                    _faces.Add(face);

                    fp.AddPhysicalSeg(true, outerI, prevPt, corner);
                }
            }

            GiveFacesUniqueNames(false, null);

            UpdateLabelPosition();

            return true;
        }

        /// <summary>
        /// Projects the z values of every face shape onto its container after the faces change.
        /// </summary>
        void UpdateShapeHeight()
        {
            List<Shape> svObs = new List<Shape>();
            ShapeIterator.GetFaceShapes(this, svObs);
            svObs.ForEach((shape) =>
            {
                shape.ProjectZToContainer();
            });
        }
    }
}
