/*
 * Models a linear dimension between two measured points. It keeps the dimension in sync with its
 * measured object, lays out its offset line, tails, arrow head and one or two labels, and draws it
 * in plan, camera and 3D views. Update pulls fresh endpoints and lengths from the object.
 * ComputeDetails and ComputeTextDetails then turn them into offset line points, tail vectors and
 * text positions, cached until the measurement is dirty or the view scale changes. Draw, Select,
 * GetTextBounds and the overlap and duplicate checks read those cached fields, so ComputeDetails
 * must run before them; 3D measurements go through a separate container, and measurements stacked
 * on one line share an offset index through two-way shared-offset lists.
 */
using System;

using Sketch.Interface.Extras;


namespace Sketch.Busi
{
    [System.Serializable()]
    public class LinearMeasurement : Measurement
    {
        /// <summary>
        /// Layout factors below are multiples of the label text height, each paired with a floor in
        /// drawing units. For example, the offset line sits Max(textHeight * OFFSET_SIZE,
        /// MIN_OFFSET_LEN) from the measured points, so a 1000-unit text height gives 800 while a
        /// 500-unit one falls back to 762.
        /// </summary>
        public const double OFFSET_SIZE = 0.8;
        /// <summary>
        /// Used in place of OFFSET_SIZE when _flags bit 0x4000 is set, which pushes the offset line
        /// further out.
        /// </summary>
        public const double EXTRA_OFFSET_SIZE = 1.2;
        public const double MIN_OFFSET_LEN = 762.0;
        /// <summary>
        /// Tail half-length factor: each tail reaches Max(textHeight * TAIL_SIZE, MIN_TAIL_LEN) to
        /// either side of an offset line end, or uses SLASH_SIZE when that end is drawn as a slash.
        /// </summary>
        public const double TAIL_SIZE = 0.3;
        public const double SLASH_SIZE = 0.2;
        public const double MIN_TAIL_LEN = 127.0;
        /// <summary>
        /// Arrow head leg length as a fraction of the text height; ComputeDetails uses it to build
        /// _headOffset.
        /// </summary>
        public const double HEAD_SIZE = 0.4;
        /// <summary>
        /// Fraction of the text height used as padding in three places: the gap left in the offset
        /// line for the label, the fit test that sets _flags 0x200, and the spacing between two
        /// stacked labels.
        /// </summary>
        public const double TEXT_PADDING = 0.15;
        /// <summary>
        /// Lock and angle icons are drawn at this fraction of the text height.
        /// </summary>
        public const double IMAGE_TO_TEXT = 0.9;
        /// <summary>
        /// Tolerance passed to IsSegOnSegXY in GetOffset when deciding whether two measurement
        /// lines overlap.
        /// </summary>
        public const double OFFSET_OVERLAP_EPS = 32.0;
        /// <summary>
        /// GetTextAngle flips any text direction above MAX_ANGLE or below MIN_ANGLE by 180 degrees,
        /// so the label angle always stays inside this 180-degree window.
        /// </summary>
        public const double MAX_ANGLE = 95.0;
        public const double MIN_ANGLE = -85.0;

        /// <summary>
        /// Distance from the measured midpoint to the exploded text position, applied in
        /// ComputeTextDetails.
        /// </summary>
        public const double EXPLODE_DIST = 2286.0;

        /// <summary>
        /// Set by Update from the measured object, or by SetNewMsrInfo, Coalesce and Transform;
        /// lengths, duplicate tests and coalescing all use these rather than the offset points.
        /// </summary>
        private Sketch.Sys.PointD _pt0; // pt0 and pt1 are the measured pts,
        private Sketch.Sys.PointD _pt1; // as opposed to _linePts, the offset pts
        /// <summary>
        /// Picks which ends get tails and where the arrow head goes: -1 draws only the pt1 tail
        /// with a head at pt0, 1 draws only the pt0 tail with a head at pt1, and 0 draws both tails
        /// and no head.
        /// </summary>
        private int _orientation; // -1, 0, 1; 1 = pt1 orientation
        /// <summary>
        /// Bit flags: 0x1 and 0x2 draw the pt0 and pt1 tails as slashes, and 0x10 moves the offset
        /// line to the other side. 0x20000 drops the offset entirely, 0x40000000 shows both
        /// dimensions as two labels, and 0x80000000 makes the single length a 3D distance.
        /// </summary>
        private uint _dispFlags;
        /// <summary>
        /// With both dimensions shown, _length1 is the 3D distance and _length2 the XY distance.
        /// Otherwise only _length1 is used, holding whichever of arc length, wall opening width, 3D
        /// distance or XY distance Update chose.
        /// </summary>
        private double _length1;
        private double _length2;
        private LockOptions _lockState1; // LockState for Measurement1
        private LockOptions _lockState2; // LockState for Measurement2

        /// <summary>
        /// Offset line endpoints, always two entries, computed in ComputeDetails by shifting
        /// _pt0/_pt1 off the measured points or moving them onto a concentric arc; drawing,
        /// centring and selection all use these.
        /// </summary>
        private Sketch.Sys.PointD[] _linePts;
        /// <summary>
        /// Half-tail vectors for the pt0 and pt1 ends; each tail is drawn from end + offset to end
        /// - offset.
        /// </summary>
        private Sketch.Sys.PointD[] _tailOffsets;
        /// <summary>
        /// Vector from the arrow tip to one corner of the head triangle; it is only refreshed while
        /// _orientation is non-zero.
        /// </summary>
        private Sketch.Sys.PointD _headOffset;
        /// <summary>
        /// Label and icon anchors set in ComputeTextDetails. Text is drawn left-justified from
        /// them, so each label anchor sits half a text width before the label centre.
        /// </summary>
        private Sketch.Sys.PointD _textPos1;
        private Sketch.Sys.PointD _lockImagePos1;
        private Sketch.Sys.PointD _angleImagePos1;
        private Sketch.Sys.PointD _textPos2;
        private Sketch.Sys.PointD _lockImagePos2;
        /// <summary>
        /// Used instead of _textPos1 when the measurement is exploded; it lies EXPLODE_DIST from
        /// the measured midpoint, turned _explodedTextRotation degrees from the measured direction.
        /// </summary>
        private Sketch.Sys.PointD _explodedTextPos;
        /// <summary>
        /// In degrees; Init starts it at 45 and PositionExplodedText steps it by 90.
        /// </summary>
        private double _explodedTextRotation;
        /// <summary>
        /// Label sizes measured by the engine with the current font. They stay zero until the first
        /// layout, which Select uses as its cue to lay out first.
        /// </summary>
        private double _textWidth1;
        private double _textWidth2;
        private double _textHeight;
        /// <summary>
        /// Formatted labels; _labelStr2 is only refreshed while both dimensions are shown.
        /// </summary>
        private string _labelStr1;
        private string _labelStr2;
        /// <summary>
        /// Its rounding is reset from the view on every layout pass before lengths are formatted
        /// into labels.
        /// </summary>
        private Sketch.Interface.Extras.SktUnitConvert _converter; // meas rounding
        private bool _isMetric; // doc
        /// <summary>
        /// When Flat, the measurement is straight and _linePts are a parallel offset of the
        /// measured points; otherwise they lie on a concentric arc around its centre.
        /// </summary>
        private Sketch.Sys.Arc _arcInfo;
        /// <summary>
        /// Stack position among measurements sharing a line. Each step adds two base offsets, so
        /// indices 0, 1 and 2 place the line at 1, 3 and 5 times the base offset.
        /// </summary>
        private int _offsetIdx;
        // all shared offsets share the same offsetIdx
        private System.Collections.Generic.List<LinearMeasurement> _sharedOffsetMsrs;

        /// <summary>
        /// Cached text rectangle for GetTextBounds. ComputeDetails clears it whenever it actually
        /// recomputes, so a polygon still holding four or more points means the layout has not
        /// changed since it was built.
        /// </summary>
        private Sketch.Sys.Polygon _bounds;

        /// <summary>
        /// Heights added to the pt0 and pt1 ends in camera views, raising the offset line, the
        /// labels and the draw point above the measured points.
        /// </summary>
        public double Pt0HeightOffset3D = 0.0;
        public double Pt1HeightOffset3D = 0.0;

        /// <summary>
        /// Non-null only for 3D measurements; Is3D tests exactly this, and most methods branch to a
        /// 3D path when it is set.
        /// </summary>
        private LinearMeasurement3DContainer _3Dcontainer;
        /// <summary>
        /// True when the host reports the ROLL_ZOOM feature; passed to the view's GetMsrFontPoints
        /// together with the font size.
        /// </summary>
        private bool _ignoreZoom;

        /// <summary>
        /// The four constructors differ only in whether a 3D container is created and whether the
        /// base records the measurement as coalesceable; all of them finish in Init.
        /// </summary>
        public LinearMeasurement(IMeasurable pObj, MSR_TYPE id, Document pDoc)
            : base(pObj, id, false)
        {
            Init(pDoc, false);
        }

        public LinearMeasurement(IMeasurable pObj, MSR_TYPE id, bool meas3d, Document pDoc)
            : base(pObj, id, false)
        {
            Init(pDoc, meas3d);
        }
        
        public LinearMeasurement(IMeasurable pObj, MSR_TYPE id, Document pDoc, bool coalesceable)
            : base(pObj, id, coalesceable)
        {
            Init(pDoc, false);
        }

        public LinearMeasurement(IMeasurable pObj, MSR_TYPE id, bool meas3d, Document pDoc, bool coalesceable)
            : base(pObj, id, coalesceable)
        {
            Init(pDoc, meas3d);
        }

        public override string ToString()
        {
            return string.Format("LinearMeasurement Label: {0}", _labelStr1);
        }

        public string Label => _labelStr1;

        /// <summary>
        /// Builds the copy through the document-less constructor, so Init starts it imperial with
        /// no view rounding; CopyFrom then overwrites units, converter and geometry. Both the copy
        /// and this measurement end up dirty.
        /// </summary>
        public override Measurement CreateCopy()
        {
            var pMsr = new LinearMeasurement(_pObj, _id, null);
            pMsr.CopyFrom(this);
            dirty = true;

            return pMsr;
        }
        /// <summary>
        /// Copies measured points, flags, lengths, lock states and the cached layout, cloning the
        /// two point arrays so later layout passes on the copy do not write into the source.
        /// Shared-offset links, cached bounds, exploded rotation and height offsets are left as
        /// they were. The explicit cast requires source to be a LinearMeasurement.
        /// </summary>
        public override void CopyFrom(Measurement source)
        {
            var lmSrc = (LinearMeasurement)source;
            base.CopyFrom(source);

            _pt0 = lmSrc._pt0;
            _pt1 = lmSrc._pt1;
            _orientation = lmSrc._orientation;
            _dispFlags = lmSrc._dispFlags;
            _length1 = lmSrc._length1;
            _length2 = lmSrc._length2;
            _lockState1 = lmSrc._lockState1;
            _lockState2 = lmSrc._lockState2;
            _linePts = (Sketch.Sys.PointD[])lmSrc._linePts.Clone();
            _tailOffsets = (Sketch.Sys.PointD[])lmSrc._tailOffsets.Clone();
            _headOffset = lmSrc._headOffset;
            _textPos1 = lmSrc._textPos1;
            _explodedTextPos = lmSrc._explodedTextPos;
            _lockImagePos1 = lmSrc._lockImagePos1;
            _angleImagePos1 = lmSrc._angleImagePos1;
            _textPos2 = lmSrc._textPos2;
            _lockImagePos2 = lmSrc._lockImagePos2;
            _textWidth1 = lmSrc._textWidth1;
            _textWidth2 = lmSrc._textWidth2;
            _textHeight = lmSrc._textHeight;
            _labelStr1 = lmSrc._labelStr1;
            _labelStr2 = lmSrc._labelStr2;
            _converter = lmSrc._converter;
            _isMetric = lmSrc._isMetric;
            _arcInfo = lmSrc._arcInfo;
            _offsetIdx = lmSrc._offsetIdx;

            dirty = true;

            // The 3D container is deep-copied only when the source has one.
            if (lmSrc.Is3D)
            {
                _3Dcontainer = lmSrc._3Dcontainer.CreateCopy();
            }
        }

        /// <summary>
        /// Rounds each dimension down to a power of two, then halves both together until neither
        /// exceeds 1024. Width 300 becomes 256. A width of 2048 with height 25 first gives 2048 and
        /// 16, then one halving gives 1024 and 8. Values that are already powers of two, and 0,
        /// pass the first step unchanged.
        /// </summary>
        public static void CalcWidthHeight(ref int width, ref int height)
        {
            int num;
            if (width != 1 && (width & (width - 1)) != 0)
            {
                num = 1;
                while (num * 2 < width)
                {
                    num *= 2;
                }
                width = num;
            }
            if (height != 1 && (height & (height - 1)) != 0)
            {
                num = 1;
                while (num * 2 < height)
                {
                    num *= 2;
                }
                height = num;
            }

            while (width > 1024 || height > 1024)
            {
                width = width / 2;
                height = height / 2;
            }
        }

        // START 3D
        public bool Is3D => _3Dcontainer != null;
        public LinearMeasurement3DContainer Container3D { get => _3Dcontainer; private set => _3Dcontainer = value; }
        // END 3D

        public int GetOrientation()
        {
            return _orientation;
        }

        /// <summary>
        /// Marks the layout dirty so the next ComputeDetails rebuilds the tails and arrow head.
        /// </summary>
        public void SetOrientation(int value)
        {
            _orientation = value;
            dirty = true;
        }

        public bool IsDisplayFlagOn(uint flag)
        {
            return SktMath.IsFlagOn(_dispFlags, flag);
        }

        /// <summary>
        /// Each setter marks the measurement dirty; the getters do not.
        /// </summary>
        public void SetDisplayFlag(uint flag, bool value)
        {
            SktMath.AssignFlag(ref _dispFlags, flag, value);
            dirty = true;
        }

        public void SetDisplayFlags(uint flags)
        {
            _dispFlags = flags;
            dirty = true;
        }

        public uint GetDisplayFlags()
        {
            return _dispFlags;
        }

        /// <summary>
        /// forMsr2 selects the lock state of the second label, the one shown when both dimensions
        /// are on.
        /// </summary>
        public void SetLockState(LockOptions opt, bool forMsr2)
        {
            if (forMsr2)
            {
                _lockState2 = opt;
            }
            else
            {
                _lockState1 = opt;
            }

            dirty = true;
        }

        public LockOptions GetLockState(bool forMsr2)
        {
            if (forMsr2)
            {
                return _lockState2;
            }

            return _lockState1;
        }

        /// <summary>
        /// Allocates the two-point layout arrays and picks metric or imperial from the document,
        /// defaulting to imperial without one. It takes rounding from the document's internal
        /// working view, using the roof rounding for roof measurements, and sets the exploded text
        /// to start on the 45-degree diagonal.
        /// </summary>
        private void Init(Document pDoc, bool meas3d)
        {
            _linePts = new Sketch.Sys.PointD[2];
            _tailOffsets = new Sketch.Sys.PointD[2];
            if (pDoc != null)
            {
                _isMetric = pDoc.GetIsMetric();
            } else
            {
                _isMetric = false;
            }

            _converter = new Sketch.Interface.Extras.SktUnitConvert();
            _converter.SetDefaults(_isMetric);

            SkipOverlapCheck = false;

            if (pDoc != null)
            {
                var v = pDoc.GetView("--Internal Working View--");
                if (v != null)
                {
                    SetRounding(IsRoof() ? v.RoofMsrRounding : v.MsrRounding);
                }

                var h = pDoc.Host;
                // Only reached with a document, so document-less copies keep _ignoreZoom false.
                _ignoreZoom = h.HasFeature(Sketch.Interface.ClientFeature.ROLL_ZOOM);
            }

            // START 3D
            if ( meas3d )
            {
                Container3D = new LinearMeasurement3DContainer();
            }
            // END 3D

            _explodedTextRotation = 45.0;
        }

        /// <summary>
        /// incr is converted through the SKU helpers: to MetricRounding for metric documents,
        /// otherwise to the imperial Rounding.
        /// </summary>
        public void SetRounding(double incr)
        {
            if (_isMetric)
            {
                _converter.MetricRounding = Sketch.Interface.Extras.SktUnitConvert.GetMetricRoundingFromSKU(incr);
                return;
            }
            
            _converter.Rounding = Sketch.Interface.Extras.SktUnitConvert.GetRoundingFromSKU(incr);
        }

        public override SKT_MSR_TYPE GetMsrType()
        {
            if ( !this.Is3D )
            {
                return SKT_MSR_TYPE.MMT_LINEAR;
            }

            return SKT_MSR_TYPE.MMT_LINEAR_3D;
        }

        /// <summary>
        /// Refreshes from the measured object first. With both dimensions shown, threeD picks the
        /// 3D length (_length1) over the XY length (_length2); otherwise threeD has no effect.
        /// </summary>
        public override double GetValue(
            bool threeD
            )
        {
            Update();

            if (SktMath.IsFlagOn(_dispFlags, 0x40000000))
            {
                if (threeD)
                {
                    return _length1;
                }
                else
                {
                    return _length2;
                }
            }

            return _length1;
        }

        /// <summary>
        /// Draws at z-order 9. 3D measurements go through Draw3dContainer, which only draws in
        /// camera and 3D elevation views.
        /// </summary>
        public override void Display(DisplayParams dp)
        {
            dp.engine.SetZOrder(9);

            if (Is3D )
            {
                Draw3dContainer(dp);

                return;
            }

            Draw(dp);
        }

        /// <summary>
        /// Zero-length measurements are never drawn. 3D ones get their layout computed here but are
        /// skipped in plan views.
        /// </summary>
        public override bool PrepareForDraw(DisplayParams dp)
        {
            if ( _length1.EQ0())
            {
                return false;
            }

            if (Is3D )
            {
                ComputeDetails3D(dp);

                if (dp.view.Type == View.ViewType.Plan)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Lays this measurement out and decides whether it survives against those already accepted
        /// in tempList. The text props are applied to the engine first so that GetTextSize inside
        /// ComputeDetails measures with this measurement's font size. Returns false when
        /// CheckForOverlap reports a clash this measurement loses; SkipOverlapCheck or a null
        /// tempList skips the check, and 3D measurements always pass.
        /// </summary>
        public override bool PrepareForDraw(DisplayParams dp, System.Collections.Generic.List<Measurement> tempList, System.Collections.Generic.List<Measurement> completeList)
        {
            if (Is3D)
            {
                return true;
            }

            var tp = new Sketch.Sys.TextDrawProps(dp.view.GetFontPoints(SKT_FONT_SIZE.SKT_NORMAL_FONT, false))
            {
                sizePts = GetFontPoints(dp)
            };
            tp.SetProps(dp.engine);


            ComputeDetails(dp, false);
            if (tempList != null && !SkipOverlapCheck && CheckForOverlap(dp, tempList, completeList))
            {
                return false;
            }


            return true;
        }

        public bool SkipOverlapCheck { get; set; }

        /// <summary>
        /// Replaces the measured points directly, forces the arc flat and sets the XY length; dirty
        /// makes the next ComputeDetails rebuild the layout.
        /// </summary>
        public void SetNewMsrInfo(Sketch.Sys.PointD pt0, Sketch.Sys.PointD pt1)
        {
            _pt0 = pt0;
            _pt1 = pt1;
            _arcInfo = new Sketch.Sys.Arc(_arcInfo.Center, _arcInfo.StartPt, _arcInfo.EndPt, true);
            _length1 = _pt0.Distance2D(_pt1);
            dirty = true;
        }

        /// <summary>
        /// Chooses _explodedTextRotation so the exploded text fits the viewport and avoids other
        /// linear labels. With a preferred side, the start angle is that side's angle relative to
        /// the measured direction minus 45, wrapped into 0..359. For example, a measured direction
        /// of 0 and a preferred side at 90 give 45. Without a preferred side it starts at 45.
        /// </summary>
        private void PositionExplodedText(DisplayParams dp, System.Collections.Generic.List<Measurement> completeList)
        {
            if (dp == null || completeList == null)
            {
                return;
            }

            if (_preferredExplodeSide.HasValue)
            {
                var vec = _pt1 - _pt0;
                double angle = Sketch.Sys.SketchMath.Modulo((int)(360.0 - vec.Angle360 + _preferredExplodeSide.Value.Angle360 - 45.0), 360);
                _explodedTextRotation = angle;
            }
            else
            {
                _explodedTextRotation = 45.0;
            }

            // Lay out once at the start angle so the first test sees current text bounds.
            ComputeDetails(dp, false);

            var ll = new Sketch.Sys.PointD(dp.view.GetProjLeft(), dp.view.GetProjBottom(), 0.0);
            var ur = new Sketch.Sys.PointD(dp.view.GetProjRight(), dp.view.GetProjTop(), 0.0);
            var viewportBounds = new Sketch.Sys.BoundingCube(ll, ur);
            int tryIndex;

            bool doOverlap = true;

            // Each failed try turns the text a further 90 degrees: 45, 135, 225, 315, then past
            // 360 it wraps back to 45. After the fourth failure with the overlap test on, that
            // test is dropped and the loop keeps looking for a rotation that only has to fit the
            // viewport. If none is found, the last rotation stays.
            for (tryIndex = 0; tryIndex < 4; ++tryIndex)
            {
                var textBounds = GetTextBounds(dp);
                if (textBounds != null)
                {
                    var textBoundsBC = textBounds.GetBoundingCube();
                    if (Sketch.Sys.BoundingCube.IsAInsideBXY(ref textBoundsBC, ref viewportBounds, 1e-06) && (!doOverlap || CheckForOverlapNoModify(dp, completeList) < 0))
                    {
                        break;
                    }

                    _explodedTextRotation += 90.0;
                    if (_explodedTextRotation > 360.0)
                    {
                        _explodedTextRotation = 45.0;
                    }

                    // force is needed because changing the rotation does not set dirty, so the
                    // cached layout would otherwise be reused.
                    ComputeDetails(dp, true);

                    if (tryIndex == 3 && doOverlap)
                    {
                        doOverlap = false;
                        tryIndex = 0;
                    }
                }
            }
        }

        /// returns overlapped index, if >= 0, -1 otherwise
        private int CheckForOverlapNoModify(DisplayParams dp, System.Collections.Generic.List<Measurement> completeList)
        {
            if (dp == null || completeList == null)
            {
                return -1;
            }

            // Compares this text rectangle against every other 2D linear measurement in
            // completeList. Returns the first index whose text overlaps it or is crossed by the
            // leader from the measured midpoint to the exploded text.
            var tb = GetTextBounds(dp);
            if ( tb is null)
            {
                return -1;
            }

            var tbBC = tb.GetBoundingCube();


            // create line from measurement to text
            var mp = Sketch.Sys.PointD.GetMidPoint(_pt0, _pt1);
            var txtSeg = new Sketch.Sys.LineSeg(mp, _explodedTextPos);
            var ll = new Sketch.Sys.PointD(Math.Min(mp.X, _explodedTextPos.X), Math.Min(mp.Y, _explodedTextPos.Y), 0.0);
            var ur = new Sketch.Sys.PointD(Math.Max(mp.X, _explodedTextPos.X), Math.Max(mp.Y, _explodedTextPos.Y), 0.0);
            var seg = new Sketch.Sys.BoundingCube(ll, ur);

            for (int i = 0; i < completeList.Count; ++i)
            {
                var pMsr = completeList[i];
                if (pMsr == this || pMsr.GetMsrType() != SKT_MSR_TYPE.MMT_LINEAR)
                {
                    continue;
                }

                var tb2 = pMsr.GetTextBounds(dp);
                if (tb2 == null)
                {
                    continue;
                }

                var tb2BC = tb2.GetBoundingCube();
                if (Sketch.Sys.BoundingCube.OverlapsXY(ref tbBC, ref tb2BC, 1.0, false))
                {
                    return i;
                }

                // A cheap box test on the leader comes before the exact segment-polygon
                // intersection.
                if (Sketch.Sys.BoundingCube.OverlapsXY(ref seg, ref tb2BC, 1.0, false))
                {
                    var paneHitsOut = new Sketch.Sys.Polygons();
                    var paneMissesOut = new Sketch.Sys.Polygons();
                    if (tb2.LineSegIntersectXY(txtSeg, paneHitsOut, paneMissesOut, false, 1e-06))
                    {
                        return i;
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Walks the measurements already accepted in tempList, and a non-linear entry ends the
        /// walk with false. Outside camera views, an exploded measurement is re-placed instead of
        /// compared. On a text clash, an explodable measurement explodes. Otherwise the editable
        /// one wins, or with equal editability the longer one: if this wins, the other is removed
        /// from tempList and the index stepped back; if this loses, true is returned so the caller
        /// drops this one.
        /// </summary>
        private bool CheckForOverlap(DisplayParams dp, System.Collections.Generic.List<Measurement> tempList, System.Collections.Generic.List<Measurement> completeList)
        {
            if ( dp==null || tempList==null || completeList==null)
            {
                return false;
            }

            var tb = GetTextBounds(dp);
            if (tb is null)
            {
                return false;
            }

            // check for overlap with each msr in list,
            // then return only if true
            for (int i = 0; i < tempList.Count; ++i)
            {
                var pMsr = tempList[i];
                if (pMsr.GetMsrType() != SKT_MSR_TYPE.MMT_LINEAR)
                {
                    return false;
                }
                else if (dp.view.Type != View.ViewType.Camera && IsExploded())
                {
                    SetExplode(true);
                    PositionExplodedText(dp, completeList);
                }
                else
                {
                    var tb2 = pMsr.GetTextBounds(dp);
                    if (tb2 != null && tb.IntersectXY(tb2))
                    {
                        if ((dp.view.Type != View.ViewType.Camera) && IsExplodable())
                        {
                            SetExplode(true);
                            PositionExplodedText(dp, completeList);
                        }
                        else if (((IsEditable() && !pMsr.IsEditable()) || (IsEditable() == pMsr.IsEditable() && _length1 > ((LinearMeasurement)pMsr)._length1)))
                        {
                            tempList.RemoveAt(i);
                            --i;
                        }
                        else
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the text rectangle, or null for a zero length. With a display context it lays
        /// out first and returns the cached _bounds while it still holds a full rectangle.
        /// Otherwise it rebuilds the rectangle around the second label when both dimensions show,
        /// around the exploded text when exploded, or around the first label. The rectangle follows
        /// the measured or offset-arc direction, reversed when _flags 0x4 marks flipped text.
        /// </summary>
        public override Sketch.Sys.Polygon GetTextBounds(DisplayParams pDP)
        {
            Update();

            if (_length1.EQ0())
            {
                return null;
            }

            if (pDP != null)
            {
                ComputeDetails(pDP, false);

                if (_bounds != null && _bounds.Count >= 4)
                {
                    return _bounds;
                }
            }

            var normal = _arcInfo.Flat ? (Sketch.Sys.PointD.NormalizedVector(_pt0, _pt1)) : (Sketch.Sys.PointD.NormalizedVector(_linePts[0], _linePts[1]));

            if (SktMath.IsFlagOn(_flags, 0x4))
            {
                normal = -normal;
            }

            if (_bounds == null)
            {
                _bounds = new Sketch.Sys.Polygon(4);
            }

            // if meas both dims on
            if (SktMath.IsFlagOn(_dispFlags, 0x40000000))
            {
                _bounds.SetRect(_textPos2, _textWidth2, _textHeight, normal);
            }
            else if (IsExploded())
            {
                _bounds.SetRect(_explodedTextPos, _textWidth1, _textHeight, normal);
            }
            else
            {
                _bounds.SetRect(_textPos1, _textWidth1, _textHeight, normal);
            }

            return _bounds;
        }

        public override Sketch.Sys.BoundingCube GetBoundingCube()
        {
            return GetBoundingCube(null);
        }

        public override Sketch.Sys.BoundingCube GetBoundingCube(DisplayParams dp)
        {
            return GetBoundingCube(dp, false, false);
        }

        /// <summary>
        /// As AngularMeasurement's: brought up to date unless skipUpdates, the text box (laid out
        /// for dp) and, unless textOnly, the offset line points; a zero length has no bounds.
        /// </summary>
        public override Sketch.Sys.BoundingCube GetBoundingCube(DisplayParams dp, bool skipUpdates, bool textOnly)
        {
            if (!skipUpdates) { Update(); }

            Sketch.Sys.BoundingCube bc = Sketch.Sys.BoundingCube.Empty;
            // A zero length returns the empty cube without any layout work.
            if (_length1.EQ0()) { return bc; }

            if (dp != null && !skipUpdates) { ComputeDetails(dp, false); }

            if (_bounds != null && _bounds.Count > 0) { bc = bc + _bounds.GetBoundingCube(); }
            if (!textOnly && _linePts != null)
            {
                foreach (Sketch.Sys.PointD pt in _linePts) { bc = bc + pt; }
            }
            return bc;
        }

        /// <summary>
        /// Hit-tests the label area, not the line. The point must project within ±1 of a segment
        /// running from the text centre along the normal by half a text height (a full height with
        /// two labels). It must also project within ±1 of a segment along the text direction of
        /// half the wider label, lengthened for a lock icon. Since t may range from -1 to 1, each
        /// test covers both sides of the centre. Measurements with _flags 0x2000 never hit.
        /// </summary>
        public override bool Select(DisplayParams dp, Sketch.Sys.PointD point, out bool selected3d)
        {
            if( Is3D)
            {
                return Select3D(dp, point, out selected3d);
            }

            if (SktMath.IsFlagOn(_flags, 0x2000))
            {
                selected3d = false;
                return false;
            }

            selected3d = false;

            // _textHeight is zero until the first layout, so compute it before measuring the hit
            // area.
            if (_textHeight == 0.0)
            {
                ComputeDetails(dp, false);
            }

            Sketch.Sys.PointD normal;
            Sketch.Sys.PointD center;
            if (_arcInfo.Flat)
            {
                normal = GetNormalXY();
                center = GetCenterPt();
            }
            else
            {
                var arc = new Sketch.Sys.Arc(_arcInfo.Center, _linePts[0], _linePts[1]);
                center = arc.GetCenterPointOnArc();
                normal = Sketch.Sys.PointD.NormalizedVector(arc.Center, center);
            }

            // first test the top text rect
            Sketch.Sys.PointD drawPt;
            Sketch.Sys.PointD dummy;
            GetDrawLocation(dp, out drawPt, out dummy);
            // Shift the centre by the same viewport-clipping offset Draw applies to its text.
            center = center + dummy;
            var offset = normal * (_textHeight / 2.0);
            if (SktMath.IsFlagOn(_dispFlags, 0x40000000))
            {
                offset *= 2.0;
            }
            var seg = new Sketch.Sys.LineSeg(center, center + offset);

            double t = seg.SnapT(point);
            if (t < -1.0 || t > 1.0)
            {
                return false;
            }
            else if (SktMath.IsFlagOn(_dispFlags, 0x40000000))
            {
                // With two labels, the side of the centre that was hit decides whether the 3D
                // label was picked; the side is mirrored when the text is flipped.
                selected3d = (t > 0.0) == SktMath.IsFlagOn(_flags, 0x4);
            }

            // then test along the text width
            var normal90 = normal.RotateXY90();
            double width1px = _textWidth1;
            if (SktMath.IsFlagOn(_dispFlags, 0x40000000) && _textWidth2 > _textWidth1)
            {
                width1px = _textWidth2;
            }

            // If either lock state is set, the width segment grows by half a text height for the
            // lock icon and is shifted sideways by that amount.
            var isLocked = (GetLockState(false) != LockOptions.None || GetLockState(true) != LockOptions.None);
            double widthByTwo1 = width1px / 2.0;
            if (isLocked)
            {
                widthByTwo1 += _textHeight / 2.0; // add space for lock
            }

            normal90 = normal90 * widthByTwo1;
            offset = center + normal90;
            seg = new Sketch.Sys.LineSeg(center, offset);

            if (isLocked)
            {
                normal90 = normal90.ScaledVector(_textHeight / 2.0);
                if (SktMath.IsFlagOn(_flags, 0x4))
                {
                    normal90 = -normal90;
                }
                seg = seg.Translate(normal90);
            }

            t = seg.SnapT(point);
            if (t < -1.0 || t > 1.0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Refreshes the 3D layout but never reports a hit.
        /// </summary>
        public bool Select3D(DisplayParams dp, Sketch.Sys.PointD point, out bool selected3d)
        {
            ComputeDetails3D(dp);

            selected3d = false;

            return false;
        }

        /// <summary>
        /// Decides whether other duplicates this, and sets deleteMe true when this is the one to
        /// remove. Measurements of the same object and id always duplicate. Otherwise other must
        /// run parallel along this segment, match the displayed lengths within the rounding
        /// tolerance and cover the same span. Ties are broken by editability, then both-dims
        /// display, then locking, then position.
        /// </summary>
        public override bool IsDuplicate(Measurement other, out bool deleteMe)
        {
            if (this.GetMsrType() == SKT_MSR_TYPE.MMT_LINEAR_3D && other.GetMsrType() == SKT_MSR_TYPE.MMT_LINEAR_3D)
            {
                return IsDuplicate3dContainer((LinearMeasurement)other, out deleteMe);
            }

            deleteMe = false;
            // compare this vs other
            if (other.GetMsrType() != SKT_MSR_TYPE.MMT_LINEAR)
            {
                return false;
            }
            var measOther = (LinearMeasurement)other;

            // For a mostly horizontal measurement the one with the smaller pt0.Y is deleted, for a
            // mostly vertical one the one further left; a direction of (10, 2), for instance,
            // compares Y.
            if (GetObj() == other.GetObj() && GetID() == other.GetID())
            {
                var dirVec = Sketch.Sys.PointD.Vector(_pt0, _pt1);
                if (Math.Abs(dirVec.X) > Math.Abs(dirVec.Y))
                {
                    deleteMe = (_pt0.Y < measOther._pt0.Y);
                }
                else
                {
                    deleteMe = (_pt0.X < measOther._pt0.X);
                }

                return true;
            }
    
            // One rounding increment converted back to drawing units, so lengths that round to the
            // same label count as equal.
            var tolerance = (_isMetric) ? SktUnitConvert.GetSKUFromMetricRounding(_converter.MetricRounding) : 
                SktUnitConvert.GetSKUFromRounding(_converter.Rounding);
            
            var thisSeg = new Sketch.Sys.LineSeg(_pt0, _pt1);
            // SnapPoint gives the parameter of each of other's endpoints along this segment (0 at
            // _pt0, 1 at _pt1) plus the foot point; equal perpendicular distances at both ends are
            // taken as parallel.
            var projPt0 = thisSeg.SnapPoint(measOther._pt0, out Sketch.Sys.PointD pt0OnSeg, 1e-06);
            var projPt1 = thisSeg.SnapPoint(measOther._pt1, out Sketch.Sys.PointD pt1OnSeg, 1e-06);
            var ptDist0 = pt0OnSeg.Distance2D(measOther._pt0);
            var ptDist1 = pt1OnSeg.Distance2D(measOther._pt1);
            if ( (ptDist0).EQ(ptDist1))
            {
                // between either dim on
                bool isOtherFlagOn = SktMath.IsFlagOn(measOther._dispFlags, 0x40000000);
                bool isThisFlagOn = SktMath.IsFlagOn(_dispFlags, 0x40000000);
                // Compare the lengths each side displays: when exactly one shows both dimensions,
                // its XY length _length2 is matched against the other's _length1.
                if ( !isOtherFlagOn && !isThisFlagOn && !_length1.EQ(measOther._length1, tolerance) )
                {
                    return false;
                }
                else if (isOtherFlagOn && isThisFlagOn)
                {
                    if (!_length1.EQ(measOther._length1, tolerance) || !_length2.EQ(measOther._length2, tolerance))
                    {
                        return false;
                    }
                }
                else if (!isThisFlagOn && isOtherFlagOn)
                {
                    // either dims selected off
                    if (!_length1.EQ(measOther._length2, tolerance))
                    {
                        return false;
                    }
                }
                else if (isThisFlagOn && !isOtherFlagOn)
                {
                    // either dims selected off
                    if (!_length2.EQ(measOther._length1, tolerance))
                    {
                        return false;
                    }
                }


                // if their min and max overlaps
                if(projPt1 < projPt0)
                {
                    // Swap so projPt0 holds the smaller parameter.
                    var tmp = projPt0;
                    projPt0 = projPt1;
                    projPt1 = tmp;
                }

                // The tolerance as a fraction of this length. For example, length 1200 and
                // tolerance 12 accept parameters within 0.01 of 0 and of 1.
                var perimeter = tolerance / _length1;
                if(projPt0.EQ0(perimeter) && projPt1.EQ1(perimeter))
                {
                    // Tie-breaks in order: a non-editable duplicate yields to an editable one, a
                    // single label yields to both dimensions, and an unlocked first label yields
                    // to a locked one.
                    if (IsEditable() != other.IsEditable())
                    {
                        deleteMe = (other.IsEditable());
                        return true;
                    }
                    else if ( isThisFlagOn != isOtherFlagOn )
                    {
                        deleteMe = isOtherFlagOn;
                        return true;
                    }
                    else if ((GetLockState(false) == LockOptions.None) ^ (measOther.GetLockState(false) == LockOptions.None))
                    {
                        deleteMe = (GetLockState(false) == LockOptions.None);
                        return true;
                    }

                    // sort by less
                    var sortDir = Sketch.Sys.PointD.Vector(_pt0, _pt1);
                    if (Math.Abs(sortDir.X) > Math.Abs(sortDir.Y))
                    {
                        deleteMe = (_pt0.Y < measOther._pt0.Y);
                    }
                    else
                    {
                        deleteMe = (_pt0.X < measOther._pt0.X);
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 3D duplicate test on the container's actual endpoints. Lengths must agree within 1.0,
        /// and other's endpoints must project onto this direction at 0 and at the full length, in
        /// either order, within 1.0. A null other, or the same object and id, counts as a
        /// duplicate; deleteMe always stays false.
        /// </summary>
        bool IsDuplicate3dContainer(LinearMeasurement other, out bool deleteMe)
        {
            deleteMe = false;

            if ( other == null)
            {
                return true;
            }

            if (GetObj() == other.GetObj() && GetID() == other.GetID())
            {
                return true;
            }

            if (Container3D.actualLocation == null || other.Container3D.actualLocation == null)
            {
                return false;
            }

            var p0 = Container3D.actualLocation.P0;
            var p1 = Container3D.actualLocation.P1;
            var op0 = other.Container3D.actualLocation.P0;
            var op1 = other.Container3D.actualLocation.P1;

            var directionVec = p1 - p0;
            var odirectionVec = op1 - op0;
            var mag1 = directionVec.Magnitude;
            var mag2 = odirectionVec.Magnitude;

            if (!mag1.EQ(mag2, 1.0))
            {
                return false; // require to be same length
            }

            var tp0 = op0 - p0;
            var tp1 = op1 - p0;
            var tp0proj = tp0.DotProduct(directionVec) / mag1;
            var tp1proj = tp1.DotProduct(directionVec) / mag1;

            if (tp0proj.EQ(0.0, 1.0) && tp1proj.EQ(mag1, 1.0))
            {
                return true;
            }
            else if (tp0proj.EQ(mag1, 1.0) && tp1proj.EQ(0.0, 1.0))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Merges a collinear neighbour that shares an endpoint: the shared end moves to the
        /// neighbour's far end and the neighbour's length is added. possible reports whether the
        /// pair was a candidate, and both results are false when no endpoints meet with a matching
        /// direction. The slash flag of the moved end comes from the end of the other measurement
        /// that becomes the new end.
        /// </summary>
        public override bool Coalesce(Measurement other, out bool possible)
        {
            possible = false;

            LinearMeasurement msr = (LinearMeasurement)other;

            if (msr.GetMsrType() != SKT_MSR_TYPE.MMT_LINEAR || !IsCoalesceable() || !msr.IsCoalesceable())
            {
                return false;
            }

            var normal = Sketch.Sys.PointD.NormalizedVector(_pt0, _pt1);
            var otherNormal = Sketch.Sys.PointD.NormalizedVector(msr._pt0, msr._pt1);
            if (!normal.IsEqualOrOpposite(otherNormal))
            {
                return false;
            }

            var thisSeg = new Sketch.Sys.LineSeg(_pt0, _pt1);
            if (!thisSeg.IsPtOnLineXY(msr._pt0))
            {
                return false;
            }

            possible = true;
            var normalDot = normal.DotProduct(otherNormal);
            if (_pt0.IsEqualByDistanceXY(msr._pt0) && normalDot < 0.0)
            {
                _pt0 = msr._pt1;
                _length1 += msr._length1;
                SktMath.AssignFlag(ref _dispFlags, 0x1, SktMath.IsFlagOn(msr._dispFlags, 0x2));
                dirty = true;
                return true;
            }
            else if (_pt0.IsEqualByDistanceXY(msr._pt1) && normalDot > 0.0)
            {
                _pt0 = msr._pt0;
                _length1 += msr._length1;
                SktMath.AssignFlag(ref _dispFlags, 0x1, SktMath.IsFlagOn(msr._dispFlags, 0x1));
                dirty = true;
                return true;
            }
            else if (_pt1.IsEqualByDistanceXY(msr._pt0) && normalDot > 0.0)
            {
                // For example, this (0,0)-(10,0) and other (10,0)-(25,0) point the same way, so
                // _pt1 becomes (25,0) and _length1 becomes 10 + 15 = 25.
                _pt1 = msr._pt1;
                _length1 += msr._length1;
                SktMath.AssignFlag(ref _dispFlags, 0x2, SktMath.IsFlagOn(msr._dispFlags, 0x2));
                dirty = true;
                return true;
            }
            else if (_pt1.IsEqualByDistanceXY(msr._pt1) && normalDot < 0.0)
            {
                _pt1 = msr._pt0;
                _length1 += msr._length1;
                SktMath.AssignFlag(ref _dispFlags, 0x2, SktMath.IsFlagOn(msr._dispFlags, 0x1));
                dirty = true;
                return true;
            }

            possible = false;
            return false;
        }

        /// <summary>
        /// Reports whether this and pOther, each taken with its shared-offset group, overlap along
        /// one line with their offset lines on the same side. offsetOther becomes true when this
        /// measurement is the shorter one, and is left unchanged when false is returned.
        /// </summary>
        public bool GetOffset(LinearMeasurement pOther, ref bool offsetOther)
        {
            var thisSeg = GetSharedMsrsLineSeg();
            var otherSeg = pOther.GetSharedMsrsLineSeg();
            Sketch.Sys.LineSeg seg;
            if (thisSeg.IsSegOnSegXY(otherSeg, 0.001, false, OFFSET_OVERLAP_EPS, true, out seg))
            {
                var normal = GetNormalXY();
                var otherNormal = pOther.GetNormalXY();
                if (SktMath.IsFlagOn(_dispFlags, 0x10))
                {
                    normal = -normal;
                }
                if (SktMath.IsFlagOn(pOther._dispFlags, 0x10))
                {
                    otherNormal = -otherNormal;
                }

                if (normal.IsEqualByDistanceXY(otherNormal))
                {
                    double thisDist = _pt0.Distance2D(_pt1);
                    double otherDist = pOther._pt0.Distance2D(pOther._pt1);
                    offsetOther = (thisDist < otherDist);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Unit XY direction from _pt0 to _pt1 turned by -90 degrees; offset lines, tails and arrow
        /// heads are laid out along it.
        /// </summary>
        private Sketch.Sys.PointD GetNormalXY()
        {
            var normal = Sketch.Sys.PointD.NormalizedVectorXY(_pt0, _pt1);
            normal = normal.RotateXYMinus90();
            return normal;
        }

        /// <summary>
        /// Pulls current endpoints from the measured object, then recomputes _arcInfo and the
        /// lengths. If the object reports an arc, the orientation is also cleared. Otherwise the
        /// arc is forced flat and the length is the XY distance, the 3D distance or both, depending
        /// on the display flags. dirty is set only when the endpoints or the arc change, and that
        /// is what triggers the next relayout.
        /// </summary>
        public void Update()
        {
            if (Is3D)
            {
                Update3DContainer();

                return;
            }

            // Static measurements, and those whose object reports no points, keep their last
            // geometry.
            if (_pObj != null && !IsStatic() && _pObj.GetLinearMeasurement(this, out Sketch.Sys.PointD pt0, out Sketch.Sys.PointD pt1))
            {
                var changed = pt0 != _pt0 || pt1 != _pt1;
                if (changed)
                {
                    _pt0 = pt0;
                    _pt1 = pt1;
                }

                // The arc handed over starts flat; GetLinearArcMeasurement may fill it and may
                // also change _dispFlags.
                Sketch.Sys.Arc arc = new Sketch.Sys.Arc();
                arc = new Sketch.Sys.Arc(arc.Center, arc.StartPt, arc.EndPt, true);
                if (_pObj.GetLinearArcMeasurement(_id, ref arc, ref _dispFlags))
                {
                    if (!_arcInfo.Equals(ref arc))
                    {
                        _arcInfo = arc;
                        changed = true;
                    }

                    _orientation = 0;

                    // Wall opening surface sides report the opening width rather than the arc
                    // length.
                    if (_pObj is WallOpening && (_id == MSR_TYPE.MSR_SURFACE_S0 || _id == MSR_TYPE.MSR_SURFACE_S1))
                    {
                        var pWO = (WallOpening)_pObj;

                        _length1 = pWO.Width;
                    }
                    else
                    {
                        _length1 = _arcInfo.Length;
                    }

                    // A negative arc length is made positive so the label never shows a sign.
                    if (_length1 < 0.0)
                    {
                        _length1 = -_length1;
                    }
                }
                else if (SktMath.IsFlagOn(_dispFlags, 0x40000000))
                {
                    _arcInfo = new Sketch.Sys.Arc(_arcInfo.Center, _arcInfo.StartPt, _arcInfo.EndPt, true);
                    _length1 = _pt0.Distance(_pt1);
                    _length2 = _pt0.Distance2D(_pt1);
                }
                else if (SktMath.IsFlagOn(_dispFlags, 0x80000000))
                {
                    _arcInfo = new Sketch.Sys.Arc(_arcInfo.Center, _arcInfo.StartPt, _arcInfo.EndPt, true);
                    _length1 = _pt0.Distance(_pt1);
                }
                else
                {
                    _arcInfo = new Sketch.Sys.Arc(_arcInfo.Center, _arcInfo.StartPt, _arcInfo.EndPt, true);
                    _length1 = _pt0.Distance2D(_pt1);
                }

                if (changed)
                {
                    dirty = true;
                }
            }
        }

        /// <summary>
        /// 3D counterpart of Update. It clears the container's constraints on every call, then
        /// stores new endpoints and the 3D length only when they differ from the container's actual
        /// endpoints, or when it has none yet.
        /// </summary>
        private void Update3DContainer()
        {
            if( _pObj == null || IsStatic())
            {
                return;
            }

            _3Dcontainer.ClearConstraints();

            if ( !_pObj.GetLinearMeasurement(this, out Sketch.Sys.PointD pt0, out Sketch.Sys.PointD pt1))
            {
                return;
            }

            bool changed = true;

            if ( _3Dcontainer.IsSet)
            {
                _3Dcontainer.GetActualEndPoints( out Sketch.Sys.PointD curPt0, out Sketch.Sys.PointD curPt1);

                changed = (pt0 != curPt0 || pt1 != curPt1);
            }

            if (changed)
            {
                _3Dcontainer.Set(pt0, pt1);
                // A 3D measurement's length is always the full 3D distance between its endpoints.
                _length1 = (pt1 - pt0).Magnitude;
                dirty = true;
            }
        }

        /// <summary>
        /// Draws a plan or camera measurement from the cached layout: the offset line with a gap
        /// for the label, tails, an optional arrow head, an exploded leader, the labels, and lock
        /// or angle icons. Returns early when the offset line lies wholly outside the viewport.
        /// </summary>
        private void Draw(DisplayParams dp)
        {
            SetDrawProperties(dp);

            Sketch.Sys.PointD drawPt;
            Sketch.Sys.PointD drawOffset;
            if (!GetDrawLocation(dp, out drawPt, out drawOffset))
            {
                return;
            }

            // lines, tails and heads only when they are not suppressed
            if (!(SktMath.IsFlagOn(_flags, 8u) || SktMath.IsFlagOn(_flags, 512u) || SktMath.IsFlagOn(_flags, 2048u) || dp.view.IsExtDisplayFlagOn(0x4000)))
            {
                // Any of _flags 0x8, 0x200 (label wider than the span, set in ComputeTextDetails),
                // 0x800 or the view's extended flag 0x4000 suppresses the line, tails and heads,
                // but labels are still drawn. Inside, 3D-distance measurements whose ends differ
                // in height get a distinct pen colour.
                if (SktMath.IsFlagOn(_dispFlags, 0x80000000) && !_pt0.Z.EQ(_pt1.Z))
                {
                    dp.engine.SetPenColor(Sketch.Sys.SysCore.MakeArgb(0x4b, 0x99, 0xff));
                }

                // Holds the full width of the wider label, and the next line halves it. Width 2000
                // and height 1000 give a gap of 1000 + 150 = 1150 on each side of the draw point.
                double halfTextWidth1 = _textWidth1;
                if (SktMath.IsFlagOn(_dispFlags, 0x40000000) && _textWidth2 > _textWidth1)
                {
                    halfTextWidth1 = _textWidth2;
                }
                double halfTextWidthPlusPadding = (halfTextWidth1 * 0.5) + (_textHeight * TEXT_PADDING);

                var l1Pt0 = _linePts[0];
                var l1Pt1 = _linePts[1];

                if ( dp.view.Type == View.ViewType.Camera )
                {
                    l1Pt0 = l1Pt0.AddZ(Pt0HeightOffset3D);
                    l1Pt1 = l1Pt1.AddZ(Pt1HeightOffset3D);
                }

                if (!_arcInfo.Flat && l1Pt0 != l1Pt1)
                {
                    // shortens tails by half text width (measurement)
                    var tempArc = new Sketch.Sys.Arc(_arcInfo.Center, l1Pt0, l1Pt1);
                    Sketch.Sys.Arc arc1;
                    Sketch.Sys.Arc arc2;
                    tempArc.SplitArc(out arc1, out arc2, halfTextWidthPlusPadding);
                }
                else
                {
                    // shortens tails by half text width (measurement)
                    var pt0 = drawPt;
                    var pt1 = drawPt;
                    var pt0Dist = pt0.Distance2D(l1Pt0);
                    var pt1Dist = pt0.Distance2D(l1Pt1);
                    var seg = Sketch.Sys.PointD.NormalizedVector(l1Pt0, l1Pt1);
                    // Clamping to each end's distance from the draw point keeps the gap inside the
                    // line, so a segment shrinks to nothing rather than reversing.
                    var vec0 = seg * Math.Min(halfTextWidthPlusPadding, pt0Dist);
                    var vec1 = seg * Math.Min(halfTextWidthPlusPadding, pt1Dist);
                    pt0 -= vec0;
                    pt1 += vec1;

                    dp.engine.Line(l1Pt0, pt0);
                    dp.engine.Line(l1Pt1, pt1);
                }

                // tails
                if (_orientation != -1)
                {
                    // Tail at pt0 unless the orientation is -1, and at pt1 unless it is 1.
                    var pt0 = l1Pt0 + _tailOffsets[0];
                    var pt1 = l1Pt0 - _tailOffsets[0];
                    dp.engine.Line(pt0, pt1);
                }
                if (_orientation != 1)
                {
                    var pt0 = l1Pt1 + _tailOffsets[1];
                    var pt1 = l1Pt1 - _tailOffsets[1];
                    dp.engine.Line(pt0, pt1);
                }

                // arrow heads
                if (_orientation != 0)
                {
                    // Filled triangle made of the tip at the chosen end, the tip plus _headOffset,
                    // and the tip plus _headOffset turned 90 degrees.
                    var poly = new Sketch.Sys.GeomD();
                    var headNP = _headOffset.RotateXY90();

                    var pt0 = (_orientation==1) ? l1Pt1 : l1Pt0;
                    poly.AddPoint(pt0);
                    pt0 += _headOffset;
                    poly.AddPoint(pt0);
                    pt0 = poly.P0;
                    pt0 += headNP;
                    poly.AddPoint(pt0);
                    dp.engine.Polygon(poly, Sketch.Sys.RenderFillType.RFT_FILL); // fill
                }
            }

            // Leader from the measured midpoint covering 80% of the way to the exploded text.
            if (IsExploded())
            {
                var mp = Sketch.Sys.PointD.GetMidPoint(_pt0, _pt1);

                var pnt = _explodedTextPos - mp;
                pnt *= OFFSET_SIZE;

                dp.engine.Line(mp, mp + pnt);
            }

            double imageSize = _textHeight * IMAGE_TO_TEXT;

            var textAngle = GetTextAngle();
            Sketch.Sys.Mat4 mat = null;
            // Camera text uses a rotation aligned to the raised offset line. The icon size is
            // rounded down to a power of two, at most 1024, through CalcWidthHeight.
            if (dp.view.Type == View.ViewType.Camera)
            {
                mat = GetTextRotation(dp);


                int hi = 25;
                int low = (int)imageSize;

                LinearMeasurement.CalcWidthHeight(ref low, ref hi);

                imageSize = low;
            }

            var textRotationOrigin = drawPt;

            // With two labels in camera views, the first sits MIN_TAIL_LEN above the line,
            // bottom-aligned, and the second MIN_TAIL_LEN below, top-aligned, both in the text
            // frame.
            if (dp.view.Type == View.ViewType.Camera)
            {
                if (SktMath.IsFlagOn(_dispFlags, 0x40000000))
                {
                    var adjustTransform = new Sketch.Sys.Mat4();

                    adjustTransform.Translate(new Sketch.Sys.PointD(0.0, MIN_TAIL_LEN, 0.0));

                    dp.engine.Text3D(_labelStr1, textRotationOrigin, mat * adjustTransform, Sketch.Sys.SK_TEXT_JUSTIFY.SK_TEXT_CENTER, Sketch.Sys.SK_TEXT_JUSTIFY_VERTICAL.SK_TEXT_BOTTOM);
                }
                else
                {
                    dp.engine.Text3D(_labelStr1, textRotationOrigin, mat, Sketch.Sys.SK_TEXT_JUSTIFY.SK_TEXT_CENTER, Sketch.Sys.SK_TEXT_JUSTIFY_VERTICAL.SK_TEXT_CENTER);
                }
            }
            else if (IsExploded())
            {
                // Plan text is left-justified at an anchor already moved back half a width, plus
                // the viewport-clipping offset.
                dp.engine.Text(_labelStr1, _explodedTextPos + drawOffset, out double widthPx, out double heightPx, Sketch.Sys.SK_TEXT_JUSTIFY.SK_TEXT_LEFT);
            }
            else
            {
                dp.engine.Text(_labelStr1, _textPos1 + drawOffset, out double widthPx, out double heightPx, Sketch.Sys.SK_TEXT_JUSTIFY.SK_TEXT_LEFT);
            }

            if (SktMath.IsFlagOn(_dispFlags, 0x40000000))
            {
                if (dp.view.Type == View.ViewType.Camera)
                {
                    var adjustTransform = new Sketch.Sys.Mat4();

                    adjustTransform.Translate(new Sketch.Sys.PointD(0.0, -MIN_TAIL_LEN, 0.0));

                    dp.engine.Text3D(_labelStr2, textRotationOrigin, mat * adjustTransform, Sketch.Sys.SK_TEXT_JUSTIFY.SK_TEXT_CENTER, Sketch.Sys.SK_TEXT_JUSTIFY_VERTICAL.SK_TEXT_TOP);
                }
                else
                {
                    dp.engine.Text(_labelStr2, _textPos2 + drawOffset, out double widthPx, out double heightPx, Sketch.Sys.SK_TEXT_JUSTIFY.SK_TEXT_LEFT);
                }

                dp.engine.Angle(_angleImagePos1 + drawOffset, imageSize, imageSize, textAngle);
            }

            // Lock icons appear only when the view enables them (extended flag 0x2) and not in 3D
            // display mode; the Locked and Unlocked states pass different flags to the lock icon.
            if (dp.view.IsExtDisplayFlagOn(0x2) && !SktMath.IsFlagOn(dp.dispFlags, 0x10))
            {
                if (GetLockState(false) == LockOptions.Locked)
                {
                    dp.engine.Lock(_lockImagePos1 + drawOffset, Sketch.Sys.SysCore.STDCOLOR_DARKGRAY, false, imageSize, imageSize, textAngle);
                }
                if (GetLockState(false) == LockOptions.Unlocked)
                {
                    dp.engine.Lock(_lockImagePos1 + drawOffset, Sketch.Sys.SysCore.STDCOLOR_DARKGRAY, true, imageSize, imageSize, textAngle);
                }

                // With display flag 0x00800000, the second lock state is drawn at the first
                // label's lock position.
                if (SktMath.IsFlagOn(_dispFlags, 0x00800000))
                {
                    if (GetLockState(true) == LockOptions.Locked)
                    {
                        dp.engine.Lock(_lockImagePos1 + drawOffset, Sketch.Sys.SysCore.STDCOLOR_DARKGRAY, false, imageSize, imageSize, textAngle);
                    }
                    if (GetLockState(true) == LockOptions.Unlocked)
                    {
                        dp.engine.Lock(_lockImagePos1 + drawOffset, Sketch.Sys.SysCore.STDCOLOR_DARKGRAY, true, imageSize, imageSize, textAngle);
                    }
                }

                // if both dims on, add the second lock too
                if (SktMath.IsFlagOn(_dispFlags, 0x40000000))
                {
                    if (GetLockState(true) == LockOptions.Locked)
                    {
                        dp.engine.Lock(_lockImagePos2 + drawOffset, Sketch.Sys.SysCore.STDCOLOR_DARKGRAY, false, imageSize, imageSize, textAngle);
                    }
                    if (GetLockState(true) == LockOptions.Unlocked)
                    {
                        dp.engine.Lock(_lockImagePos2 + drawOffset, Sketch.Sys.SysCore.STDCOLOR_DARKGRAY, true, imageSize, imageSize, textAngle);
                    }
                }
            }
        }

        /// <summary>
        /// Finds where the label goes: by default the midpoint of the offset line, raised by the
        /// average height offset. Camera and 3D display take that point as is. In plan views the
        /// offset line is clipped to the viewport and the midpoint of the first visible piece is
        /// used instead; offset returns that shift so text and icons move with it. Returns false
        /// when no piece is visible.
        /// </summary>
        private bool GetDrawLocation(DisplayParams dp, out Sketch.Sys.PointD drawPt, out Sketch.Sys.PointD offset)
        {
            drawPt = this.GetCenterPt();
            drawPt = drawPt.AddZ(0.5 * (Pt0HeightOffset3D + Pt1HeightOffset3D));

            offset = Sketch.Sys.PointD.Origin;
            bool in3d = SktMath.IsFlagOn(dp.dispFlags, 0x10);
            if ((dp.view.Type == View.ViewType.Camera) || in3d)
            {
                return true;
            }

            var viewport = dp.view.GetViewPort();
            {
                // takes into account when one or both points of the measurement are outside the viewport:
                // the measurement line is clipped to the viewport while preserving its direction
                var vpPnts = viewport.GetPolygon();
                var vport = new Sketch.Sys.Polygon();
                foreach (var vp in vpPnts)
                {
                    // Viewport corners are unprojected into model space, with Y made non-negative
                    // first.
                    var vp2 = new Sketch.Sys.PointD(vp.X, Math.Abs(vp.Y), vp.Z);
                    var unprojected = dp.engine.UnProject(vp2);
                    vport.AddPoint(unprojected);
                }

                var segs = Sketch.Sys.LineSeg.IntersectAndSubsXY(_linePts[1] - _linePts[0], _linePts[0], vport, null, true);
                if (segs.Count < 1)
                {
                    return false;
                }
                var oldPt0 = drawPt;
                drawPt = segs[0].GetMidPoint();
                offset = drawPt - oldPt0;
            }

            return true;
        }

        /// <summary>
        /// Sets pen, fill and font for 2D drawing. Outside 3D display mode, rotated text above 7
        /// points drops one point. Colours go in order: thin lines in 3D display mode; blue bold
        /// for _flags 0x1 unless 0x2000 is set; the engine's current pen when the display flag
        /// 0x20000 asks for it; grey otherwise. _flags 0x2 then overrides with the bold highlight
        /// colour.
        /// </summary>
        private void SetDrawProperties(DisplayParams dp)
        {
            if(Is3D)
            {
                SetDrawProperties3D(dp);

                return;
            }

            Sketch.Sys.DrawProps ep = new Sketch.Sys.DrawProps();
            Sketch.Sys.RenderFontStyle fontStyle = 0;
            // get text angle for when vertical/upside down text issue
            var angle = GetTextAngle();

            int fontSize = GetFontPoints(dp);
            if ( !SktMath.IsFlagOn(dp.dispFlags, 0x10) &&
                !SktMathExt.EQ0(angle) && fontSize > 7
                )
            {
                fontSize--;
            }

            if ( SktMath.IsFlagOn(dp.dispFlags, 0x10))
            {
                ep.LineWidth = 0.2f;
            }
            else if ( SktMath.IsFlagOn(_flags, 0x1) && !SktMath.IsFlagOn(_flags, 0x2000))
            {
                ep.LineColor = Sketch.Sys.SysCore.MakeArgb(0x00, 0x00, 0xe0);
                ep.FillColor = Sketch.Sys.SysCore.MakeArgb(0x00, 0x00, 0xe0);
                fontStyle |= Sketch.Sys.RenderFontStyle.BOLD;
            }
            else if ( SktMath.IsFlagOn(dp.dispFlags, 0x20000))
            {
                ep.LineColor = dp.engine.GetPenColor();
                ep.FillColor = dp.engine.GetPenColor();
            }
            else
            {
                ep.LineColor = Sketch.Sys.SysCore.MakeArgb(0x60, 0x60, 0x60);
                ep.FillColor = Sketch.Sys.SysCore.MakeArgb(0x60, 0x60, 0x60);
            }

            if ( SktMath.IsFlagOn(_flags, 0x2))
            {
                ep.LineColor = Sketch.Sys.SysCore.STDCOLOR_HIGHLIGHT;
                ep.FillColor = Sketch.Sys.SysCore.STDCOLOR_HIGHLIGHT;
                fontStyle |= Sketch.Sys.RenderFontStyle.BOLD;
            }

            ep.SetProps(dp.engine);

            string font = "Arial";
            dp.engine.SetFont(font, fontSize, fontStyle, angle);
        }

        /// <summary>
        /// Same colour order as SetDrawProperties, without the 0x2000 exception and without any
        /// font change.
        /// </summary>
        private void SetDrawProperties3D(DisplayParams dp)
        {
            Sketch.Sys.DrawProps ep = new Sketch.Sys.DrawProps();

            if (SktMath.IsFlagOn(dp.dispFlags, 0x10))
            {
                ep.LineWidth = 0.2f;
            }
            else if (SktMath.IsFlagOn(_flags, 0x1))
            {
                ep.LineColor = Sketch.Sys.SysCore.MakeArgb(0x00, 0x00, 0xe0);
                ep.FillColor = Sketch.Sys.SysCore.MakeArgb(0x00, 0x00, 0xe0);
            }
            else if (SktMath.IsFlagOn(dp.dispFlags, 0x20000))
            {
                ep.LineColor = dp.engine.GetPenColor();
                ep.FillColor = dp.engine.GetPenColor();
            }
            else
            {
                ep.LineColor = Sketch.Sys.SysCore.MakeArgb(0x60, 0x60, 0x60);
                ep.FillColor = Sketch.Sys.SysCore.MakeArgb(0x60, 0x60, 0x60);
            }

            if (SktMath.IsFlagOn(_flags, 0x2))
            {
                ep.LineColor = Sketch.Sys.SysCore.STDCOLOR_HIGHLIGHT;
                ep.FillColor = Sketch.Sys.SysCore.STDCOLOR_HIGHLIGHT;
            }

            ep.SetProps(dp.engine);
        }

        /// <summary>
        /// Draws a 3D measurement only in camera and 3D elevation views, and only when the
        /// container can draw and text along its drawn endpoints is readable.
        /// </summary>
        private void Draw3dContainer(DisplayParams dp)
        {
            if ( !Is3D || (dp.view.Type != View.ViewType.Camera && dp.view.Type != View.ViewType.Elevation3D) )
            {
                return;
            }

            // Constraints are applied here only when the container asks; ComputeDetails3D applies
            // them on every relayout.
            if ( _3Dcontainer.NeedApplyConstraintsOnRender())
            {
                _3Dcontainer.ApplyConstraints(dp);
            }

            if ( !_3Dcontainer.CanDraw)
            {
                return;
            }

            _3Dcontainer.GetDrawEndPoints(out Sketch.Sys.PointD p0, out Sketch.Sys.PointD p1);

            if ( !MeasurableHelper.IsTextReadable(p0, p1, dp.engine))
            {
                return;
            }

            SetDrawProperties3D(dp);

            Sketch.Sys.Mat4 m = MeasurableHelper.GetTextRotationConstrainedToSegment(p0, p1, dp.engine);
        
            Sketch.Sys.PointD textOrigin = Sketch.Sys.PointD.GetMidPoint(p0, p1);

            // tails
            if (!SktMath.IsFlagOn(_flags, 0x8) && !SktMath.IsFlagOn(_flags, 0x200))
            {
                // Tails and guidelines use fixed colours here instead of the properties set above.
                dp.engine.SetPenColor(Sketch.Sys.SysCore.MakeArgb(0x00, 0x00, 0xFF));
                double halfTextWidthPlusPadding = (_textWidth1 * 0.5) + (_textHeight * TEXT_PADDING);

                Sketch.Sys.PointD vecp0p1=p1-p0;
                var dirp0p1 = vecp0p1.Normalize();
                var segMidHalfLen = vecp0p1.Magnitude * 0.5;

                // The line is drawn only when the label gap fits. A 3000-unit segment has a half
                // length of 1500, so an 1150 gap fits and two 350-unit pieces are drawn.
                if ( halfTextWidthPlusPadding < segMidHalfLen)
                {
                    var v = dirp0p1 * halfTextWidthPlusPadding;

                    var l0pt0 = p0;
                    var l0pt1 = textOrigin - v;
                    var l1pt0 = p1;
                    var l1pt1 = textOrigin + v;

                    dp.engine.Line(l0pt0, l0pt1);
                    dp.engine.Line(l1pt0, l1pt1);
                }

                if(_3Dcontainer.usetails)
                {
                    // Tails run along the text frame's Y axis, so they stay perpendicular to the
                    // label; their half-length is the tailsize set in ComputeDetails3D.
                    Sketch.Sys.PointD tvec = m.TransformVector(new Sketch.Sys.PointD(0.0, 1.0, 0.0)) * _3Dcontainer.tailsize;

                    Sketch.Sys.PointD v = p0 + tvec;
                    Sketch.Sys.PointD v1 = p0 - tvec;

                    dp.engine.Line(v, v1);

                    Sketch.Sys.PointD v2 = p1 + tvec;
                    Sketch.Sys.PointD v3 = p1 - tvec;

                    dp.engine.Line(v2, v3);
                }
                if (_3Dcontainer.useguidelines)
                {
                    // Guidelines join the drawn endpoints back to the actual measured endpoints; a
                    // pair is skipped when its squared distance is within 1.0 of zero.
                    dp.engine.SetPenColor(Sketch.Sys.SysCore.MakeArgb(200, 200, 200));
                    _3Dcontainer.GetActualEndPoints(out Sketch.Sys.PointD pp0, out Sketch.Sys.PointD pp1);

                    if (!((pp0-p0).MagnitudeSquared).EQ(0.0, 1.0))
                    {
                        
                        dp.engine.Line(p0, pp0);
                    }

                    if (!((pp1 - p1).MagnitudeSquared).EQ(0.0, 1.0))
                    {
                        dp.engine.Line(p1, pp1);
                    }

                }
            }

            // No label means nothing more to draw; the label comes from ComputeDetails3D.
            if ( String.IsNullOrEmpty(_labelStr1))
            {
                return;
            }
            dp.engine.SetFillColor(Sketch.Sys.SysCore.MakeArgb(0x00, 0x00, 0xFF));
            dp.engine.Text3D(_labelStr1, textOrigin, m, Sketch.Sys.SK_TEXT_JUSTIFY.SK_TEXT_CENTER, Sketch.Sys.SK_TEXT_JUSTIFY_VERTICAL.SK_TEXT_CENTER);
        }

        /// <summary>
        /// Small font in 3D display mode, normal otherwise; the view turns it into points, taking
        /// _ignoreZoom into account.
        /// </summary>
        private int GetFontPoints(DisplayParams dp)
        {
            var fontSize = SKT_FONT_SIZE.SKT_NORMAL_FONT;
            if (SktMath.IsFlagOn(dp.dispFlags, 0x10))
            {
                fontSize = SKT_FONT_SIZE.SKT_SMALL_FONT;
            }
            return dp.view.GetMsrFontPoints(fontSize, _ignoreZoom);
        }

        // create internal data from Measurable pObj data 
        private void ComputeDetails(DisplayParams dp, bool force)
        {
            // Builds the 2D layout: label strings and sizes, offset line points, tail vectors and
            // the arrow head, then the text positions. All work is skipped when nothing is dirty,
            // the scale is unchanged and force is false. Any real pass clears _bounds so that
            // GetTextBounds rebuilds it.
            if (Is3D)
            {
                ComputeDetails3D(dp);

                return;
            }

            // GetScale reports a scale change, and comparing with _lastScale also catches a
            // changed value it did not report.
            var currScale = dp.engine.GetScale( out bool hasChanged);

            if (!this.dirty && !hasChanged && !force)
            {
                if ((_lastScale).EQ(currScale))
                {
                    return;
                }
            }

            // clear rect
            if (_bounds != null)
            {
                _bounds.Clear();
            }
            _lastScale = currScale;

            this.dirty = false;

            var drawPoint = Sketch.Sys.PointD.Origin;

            // Rounding follows the view on every pass, so a changed view rounding shows up at the
            // next relayout.
            _converter.Rounding = Sketch.Interface.Extras.SktUnitConvert.GetRoundingFromSKU(
                IsRoof() ? dp.view.RoofMsrRounding : dp.view.MsrRounding);

            double width;

            var meas = _converter.MakeString(_length1, _converter.Format);

            _labelStr1 = meas;

            dp.engine.GetTextSize(_labelStr1, out _textWidth1, out _textHeight);
            if (SktMath.IsFlagOn(_dispFlags, 0x40000000))
            {
                meas = _converter.MakeString(_length2, _converter.Format);

                _labelStr2 = meas;

                dp.engine.GetTextSize(_labelStr2, out _textWidth2, out _textHeight);
            }

            var normal = GetNormalXY();

            // Arc measurements put the offset line on a concentric arc, inward by default or
            // outward with display flag 0x10, by Max(h * 0.8, 762).
            if (!_arcInfo.Flat)
            {
                // tails
                width = TAIL_SIZE;
                var radius = _arcInfo.Radius;
                if (SktMath.IsFlagOn(_dispFlags, 0x10))
                {
                    radius += Math.Max(_textHeight * OFFSET_SIZE, LinearMeasurement.MIN_OFFSET_LEN);
                }
                else
                {
                    radius -= Math.Max(_textHeight * OFFSET_SIZE, LinearMeasurement.MIN_OFFSET_LEN);
                }

                // Tails at the arc ends point radially from the arc centre, turned 45 degrees for
                // a slash end.
                _linePts[0] = _arcInfo.GetStartPointWithDiffRadius(radius);
                drawPoint = _arcInfo.GetVecFromCenter(_arcInfo.StartPt);
                drawPoint = drawPoint.Normalize();
                if (SktMath.IsFlagOn(_dispFlags, 0x1))
                {
                    var q = drawPoint.Quadrant();
                    drawPoint = drawPoint.RotateXY((q == 2u || q == 3u || q == 6u || q == 7u) ? Sketch.Sys.Angle.Turn.Neg45_0 : Sketch.Sys.Angle.Turn.Deg45_0);
                    width = LinearMeasurement.SLASH_SIZE;
                }
                drawPoint = drawPoint * Math.Max(_textHeight * width, LinearMeasurement.MIN_TAIL_LEN);
                _tailOffsets[0] = drawPoint;

                _linePts[1] = _arcInfo.GetEndPointWithDiffRadius(radius);
                drawPoint = _arcInfo.GetVecFromCenter(_arcInfo.EndPt);
                drawPoint = drawPoint.Normalize();
                if (SktMath.IsFlagOn(_dispFlags, 0x2))
                {
                    var q = drawPoint.Quadrant();
                    drawPoint = drawPoint.RotateXY((q == 2u || q == 3u || q == 6u || q == 7u) ? Sketch.Sys.Angle.Turn.Neg45_0 : Sketch.Sys.Angle.Turn.Deg45_0);
                    width = LinearMeasurement.SLASH_SIZE;
                }
                drawPoint = drawPoint * Math.Max(_textHeight * width, LinearMeasurement.MIN_TAIL_LEN);
                _tailOffsets[1] = drawPoint;
            }
            else
            {
                // Flat measurements shift both measured points along the normal. The base offset
                // is Max(h * 0.8, 762), or Max(h * 1.2, 762) when _flags 0x4000 is set. When this
                // or a shared measurement shows two labels it grows to at least 1.3 h, and the
                // stack index then multiplies it by 1 + 2 * index. With h = 1000, index 1 and
                // single labels this gives 800 * 3 = 2400.
                var heightMove = normal * _textHeight;
                var extraOffset = 0.0;
                // Either display flag 0x20000 leaves the offset at zero, so the line is drawn on
                // the measured points.
                if (!SktMath.IsFlagOn(_dispFlags, 0x20000) && !SktMath.IsFlagOn(dp.dispFlags, 0x20000))
                {
                    // both dims on, here or on a shared measurement, need room for two text rows
                    bool hasOtherOn = true;
                    if (!SktMath.IsFlagOn(_dispFlags, 0x40000000))
                    {
                        hasOtherOn = false;

                        if (this.HasSharedOffsetMsrs)
                        {
                            foreach (var msr in this.SharedOffsetMsrs)
                            {
                                if (SktMath.IsFlagOn(msr._dispFlags, 0x40000000))
                                {
                                    hasOtherOn = true;

                                    break;
                                }
                            }
                        }
                    }

                    var itsExploded = SktMath.IsFlagOn(_flags, 0x4000);
                    var multipler = itsExploded? EXTRA_OFFSET_SIZE : OFFSET_SIZE;
                    extraOffset = Math.Max(_textHeight * multipler, MIN_OFFSET_LEN);
                    if (hasOtherOn)
                    {
                        extraOffset = Math.Max(extraOffset, _textHeight + (_textHeight * TEXT_PADDING * 2));
                    }

                    extraOffset = extraOffset + (extraOffset * _offsetIdx * 2);
                }

                if (extraOffset > 0.0)
                {
                    drawPoint = normal * extraOffset;
                }
                if (SktMath.IsFlagOn(_dispFlags, 0x10))
                {
                    drawPoint = -drawPoint;
                }
                _linePts[0] = _pt0 + drawPoint;
                _linePts[1] = _pt1 + drawPoint;

                // tails after width has been computed
                for (int i = 0; i < 2; ++i)
                {
                    // Tails point along the normal, or 45 degrees off it for a slash end, with a
                    // length based on the text height.
                    width = LinearMeasurement.TAIL_SIZE;
                    drawPoint = normal;
                    if (SktMath.IsFlagOn(_dispFlags, (0 == i) ? 0x1u : 0x2u))
                    {
                        var q = drawPoint.Quadrant();
                        drawPoint = drawPoint.RotateXY((q == 2u || q == 3u || q == 6u || q == 7u) ? Sketch.Sys.Angle.Turn.Neg45_0 : Sketch.Sys.Angle.Turn.Deg45_0);
                        width = LinearMeasurement.SLASH_SIZE;
                    }
                    drawPoint = drawPoint * Math.Max(_textHeight * width, LinearMeasurement.MIN_TAIL_LEN);
                    _tailOffsets[i] = drawPoint;
                }

                // arrow heads
                if (_orientation != 0)
                {
                    // The head leg is h * 0.4 along the normal, scaled by -orientation so it
                    // points back from the tip, then turned 45 degrees. h = 1000 gives a 400-unit
                    // leg.
                    _headOffset = heightMove * (LinearMeasurement.HEAD_SIZE * -_orientation);
                    _headOffset = _headOffset.RotateXY(Sketch.Sys.Angle.Turn.Deg45_0);
                }
            }

            ComputeTextDetails(dp);
        }

        /// <summary>
        /// Places labels and icons around the offset line's centre. Along the line they move by
        /// half a label width so left-justified text ends up centred. Across it they move by half a
        /// text height, or a full height plus padding when two rows are needed. Everything is
        /// mirrored when GetTextAngle has flipped the text. It also sets _flags 0x200 when the
        /// label does not fit, follows the sloped line in camera views, and places the exploded
        /// text.
        /// </summary>
        private void ComputeTextDetails(DisplayParams dp)
        {
            if (dp==null)
            {
                return;
            }

            var center = Sketch.Sys.PointD.Origin;
            var draw = Sketch.Sys.PointD.Origin;

            // text pos is by default drawpoint if not flat arc
            if (_arcInfo.Flat)
            {
                _textPos1 = GetCenterPt();
            }
            else
            {
                var arc = new Sketch.Sys.Arc(_arcInfo.Center, _linePts[0], _linePts[1]);
                _textPos1 = arc.GetCenterPointOnArc();
            }

            // camera
            if (dp.view.Type == View.ViewType.Camera)
            {
                _textPos1 = new Sketch.Sys.PointD(_textPos1.X, _textPos1.Y, _textPos1.Z + (0.5 * (Pt0HeightOffset3D + Pt1HeightOffset3D)));
            }

            _textPos2 = _textPos1;
            _lockImagePos1 = _textPos1;
            _angleImagePos1 = _textPos1;
            _lockImagePos2 = _textPos1;


            // normal holds the unit direction along the offset line and normal2 the direction
            // across it.
            var normal = Sketch.Sys.PointD.NormalizedVectorXY(_linePts[0], _linePts[1]);
            var normal2 = normal.RotateXYMinus90();
            if (SktMath.IsFlagOn(_dispFlags, 0x40000000) || SktMath.IsFlagOn(dp.dispFlags, 0x20000))
            {
                draw = normal2 * (_textHeight * LinearMeasurement.TEXT_PADDING * 0.5);
                center = normal * (_textWidth2 / 2.0);
                normal2 *= (_textHeight + (_textHeight * LinearMeasurement.TEXT_PADDING * 0.5));
            }
            else
            {
                normal2 *= (_textHeight / 2.0);
            }

            var lockImageExtraOffset = normal * ((_textWidth1 / 2.0 + LinearMeasurement.TEXT_PADDING) * 1.25);
            normal *= _textWidth1 / 2.0;
            var angleImageExtraOffset = normal2 * 0.55;

            // GetTextAngle refreshes _flags 0x4, which the branch below reads.
            var angle = GetTextAngle();
            if (SktMath.IsFlagOn(_flags, 0x4))
            {
                _textPos1 = _textPos1 + (normal2 + normal);
                _lockImagePos1 = _lockImagePos1 + (normal2 - normal);

                // if both dims on, offset text1 and text2
                if (SktMath.IsFlagOn(_dispFlags, 0x40000000))
                {
                    _angleImagePos1 = _angleImagePos1 + (angleImageExtraOffset + lockImageExtraOffset);
                    _textPos2 = _textPos2 - draw + center;
                    _lockImagePos2 = _lockImagePos2 - draw;
                    _lockImagePos2 = _lockImagePos2 - center;
                }
            }
            else
            {
                _textPos1 = _textPos1 - normal2;
                _textPos1 = _textPos1 - normal;
                _lockImagePos1 = _lockImagePos1 - normal2;
                _lockImagePos1 = _lockImagePos1 + normal;

                // if both dims on, offset text1 and text2
                if (SktMath.IsFlagOn(_dispFlags, 0x40000000))
                {
                    _angleImagePos1 = _angleImagePos1 - angleImageExtraOffset;
                    _angleImagePos1 = _angleImagePos1 - lockImageExtraOffset;
                    _textPos2 = _textPos2 + draw;
                    _textPos2 = _textPos2 - center;
                    _lockImagePos2 = _lockImagePos2 + draw + center;
                }
            }

            // noGo
            if (!SktMath.IsFlagOn(_flags, 0x8))
            {
                // use pt0 with bigger width, rough check
                double sideLength = normal.Magnitude;
                // Fit test: 2 * half label width + 0.15 h must not exceed the displayed length.
                // Width 2000 and h 1000 give 2150, so a 2000-unit span sets _flags 0x200 and Draw
                // leaves out the line, tails and heads.
                double length = _length1;
                if (SktMath.IsFlagOn(_dispFlags, 0x40000000))
                {
                    if (sideLength < center.Magnitude)
                    {
                        sideLength = center.Magnitude;
                    }
                    length = _length2;
                }

                var pieceLength = 2.0 * sideLength + _textHeight * LinearMeasurement.TEXT_PADDING;
                SktMath.AssignFlag(ref _flags, 0x200, pieceLength > length);
            }

            // in the camera view the text follows the height of the measurement line
            if (dp.view.Type == View.ViewType.Camera)
            {
                // Only a sloped offset line needs this: each label takes the Z of its nearest
                // point on the raised line.
                if (!_linePts[0].GetAngleZ(_linePts[1]).EQ0())
                {
                    var p0 = _linePts[0];
                    var p1 = _linePts[1];

                    p0 = p0.AddZ(Pt0HeightOffset3D);
                    p1 = p1.AddZ(Pt1HeightOffset3D);

                    var seg = new Sketch.Sys.LineSeg(p0, p1);
                    double td = seg.SnapT(_textPos1);
                    Sketch.Sys.PointD du = seg.GetPointByT(td);

                    _textPos1 = _textPos1.SetZ(du.Z);

                    double td2 = seg.SnapT(_textPos2);
                    Sketch.Sys.PointD du2 = seg.GetPointByT(td2);

                    _textPos2 = _textPos2.SetZ(du2.Z);
                }

                // Camera views stop here, so exploded positions are not refreshed for them.
                return;
            }

            if (SktMath.IsFlagOn(_flags, 0x400))
            {
                // Exploded text sits EXPLODE_DIST from the measured midpoint along the measured
                // direction turned by _explodedTextRotation; at 45 degrees it lies on the
                // diagonal.
                var mp = Sketch.Sys.PointD.GetMidPoint(_pt0, _pt1);
                var extend = Sketch.Sys.PointD.NormalizedVector(_pt0, _pt1);

                extend = extend.RotateXY(Sketch.Sys.Angle.ToTurnDegrees(_explodedTextRotation));

                extend *= LinearMeasurement.EXPLODE_DIST;
                _explodedTextPos = mp + extend;
            }

        }

        /// <summary>
        /// 3D layout pass using the same dirty and scale cache as ComputeDetails, without a force
        /// option. It formats the label, sets the tail size to Max(0.3 h, 127) and reapplies the
        /// container's constraints.
        /// </summary>
        private void ComputeDetails3D(DisplayParams dp)
        {
            // START 3D
            var currScale = dp.engine.GetScale(out bool hasChanged);

            if (!this.dirty && !hasChanged)
            {
                if ((_lastScale).EQ(currScale))
                {
                    return;
                }
            }

            // clear rect
            if (_bounds != null)
            {
                _bounds.Clear();
            }
            _lastScale = currScale;
            // END

            this.dirty = false;


            _converter.Rounding = Sketch.Interface.Extras.SktUnitConvert.GetRoundingFromSKU(
                IsRoof() ? dp.view.RoofMsrRounding : dp.view.MsrRounding);

            {
                string meas = _converter.MakeString(_length1, _converter.Format);

                _labelStr1 = meas;
                dp.engine.GetTextSize(_labelStr1, out _textWidth1, out _textHeight);
            }

            _3Dcontainer.tailsize = Math.Max(_textHeight * LinearMeasurement.TAIL_SIZE, LinearMeasurement.MIN_TAIL_LEN);
            _3Dcontainer.textheight = _textHeight;
            _3Dcontainer.ApplyConstraints(dp);

            ComputeTextDetails3D(dp);
        }

        private void ComputeTextDetails3D(DisplayParams dp)
        {
            // empty for now
        }

        /// <summary>
        /// Returns the label angle in degrees, brought between MIN_ANGLE and MAX_ANGLE by adding or
        /// subtracting 180, and records any flip in _flags 0x4. A direction of 180 becomes 0 and
        /// -90 becomes 90, both flagged, while 95 stays unflagged. Callers must call this before
        /// reading 0x4.
        /// </summary>
        private double GetTextAngle()
        {
            Sketch.Sys.PointD dir = (!_arcInfo.Flat) ? (Sketch.Sys.PointD.Vector(_linePts[0], _linePts[1])) : (Sketch.Sys.PointD.Vector(_pt0, _pt1));

            var angle = dir.Angle;
            if (SktMathExt.GT(angle, LinearMeasurement.MAX_ANGLE))
            {
                angle = angle - 180.0;
                SktMath.SetFlag(ref _flags, 0x4);
            }
            else if (SktMathExt.LT(angle, LinearMeasurement.MIN_ANGLE))
            {
                angle = angle + 180.0;
                SktMath.SetFlag(ref _flags, 0x4);
            }
            else
            {
                SktMath.ClearFlag(ref _flags, 0x4);
            }

            return angle;
        }

        /// <summary>
        /// Rotation for camera text, aligned to the offset line raised by the height offsets.
        /// </summary>
        private Sketch.Sys.Mat4 GetTextRotation(DisplayParams dp)
        {
            Sketch.Sys.PointD p0 = _linePts[0].AddZ(Pt0HeightOffset3D);
            Sketch.Sys.PointD p1 = _linePts[1].AddZ(Pt1HeightOffset3D);

            return MeasurableHelper.GetTextRotationConstrainedToSegment(p0, p1, dp.engine);
        }

        public override void Transform(Sketch.Sys.Transform transform)
        {
            Transform(transform, null);
        }

        /// <summary>
        /// With pSrc, restarts from the source's measured points, and its arc when this one is
        /// curved, before transforming, so the result is the source transformed. A curved arc is
        /// rebuilt non-flat from its transformed centre and ends.
        /// </summary>
        public override void Transform(Sketch.Sys.Transform transform, Measurement pSrc)
        {
            if (pSrc != null)
            {
                var msrSrc = (LinearMeasurement)pSrc;
                _pt0 = msrSrc._pt0;
                _pt1 = msrSrc._pt1;
                if (!_arcInfo.Flat)
                {
                    _arcInfo = msrSrc._arcInfo;
                }
            }

            _pt0 = transform.Matrix.Transform(_pt0);
            _pt1 = transform.Matrix.Transform(_pt1);
            if (!_arcInfo.Flat)
            {
                _arcInfo = new Sketch.Sys.Arc(transform.Matrix.Transform(_arcInfo.Center), transform.Matrix.Transform(_arcInfo.StartPt), transform.Matrix.Transform(_arcInfo.EndPt), false);
            }
            dirty = true;
        }

        /// <summary>
        /// Midpoint of the offset line, so it is only meaningful after ComputeDetails has filled
        /// _linePts.
        /// </summary>
        private Sketch.Sys.PointD GetCenterPt()
        {
            return Sketch.Sys.PointD.GetMidPoint(_linePts[0], _linePts[1]);
        }

        // shared offset code
        public int OffsetIndex { get => _offsetIdx; set { _offsetIdx = value; if (HasSharedOffsetMsrs) { foreach (var m in SharedOffsetMsrs) { m._offsetIdx = _offsetIdx; } } dirty=true; } }
        /// <summary>
        /// A list never created and an empty list both mean no shared measurements;
        /// SharedOffsetMsrs creates the list on first access.
        /// </summary>
        public bool HasSharedOffsetMsrs { get { if (_sharedOffsetMsrs == null) { return false; } return _sharedOffsetMsrs.Count > 0; } }
        public System.Collections.Generic.List<LinearMeasurement> SharedOffsetMsrs { get { if (_sharedOffsetMsrs == null) { _sharedOffsetMsrs = new System.Collections.Generic.List<LinearMeasurement>(); } return _sharedOffsetMsrs; } }
        /// <summary>
        /// Joins msr to this measurement's group by linking it both ways to this and to each
        /// existing partner, so every member's list holds all the others. Passing this itself does
        /// nothing.
        /// </summary>
        public void AddSharedMsrToAll(LinearMeasurement msr)
        {
            if (this == msr)
            {
                return;
            }

            if (HasSharedOffsetMsrs)
            {
                foreach (var m in SharedOffsetMsrs)
                {
                    if (m != msr && m != this)
                    {
                        m.SharedOffsetMsrs.Add(msr);
                        msr.SharedOffsetMsrs.Add(m);
                    }
                }
            }
            SharedOffsetMsrs.Add(msr);
            msr.SharedOffsetMsrs.Add(this);
        }

        /// <summary>
        /// Unlinks this from each partner and empties its own list; the partners stay linked to one
        /// another.
        /// </summary>
        public void RemoveFromAllSharedMsrs()
        {
            if (HasSharedOffsetMsrs)
            {
                foreach (var m in SharedOffsetMsrs)
                {
                    if (m != this)
                    {
                        m.SharedOffsetMsrs.Remove(this);
                    }
                }
                SharedOffsetMsrs.Clear();
            }
        }

        /// <summary>
        /// Segment spanning the XY extents of this measurement and all its shared partners, or just
        /// its own measured segment when it has none; GetOffset compares these.
        /// </summary>
        public Sketch.Sys.LineSeg GetSharedMsrsLineSeg()
        {
            if (HasSharedOffsetMsrs)
            {
                var lsegs = new System.Collections.Generic.List<Sketch.Sys.LineSeg>();
                var thisSeg = new Sketch.Sys.LineSeg(_pt0, _pt1);
                lsegs.Add(thisSeg);
                foreach (var m in SharedOffsetMsrs)
                {
                    lsegs.Add(new Sketch.Sys.LineSeg(m._pt0, m._pt1));
                }

                return Sketch.Sys.LineSeg.GetExtentsXY(lsegs);
            }
            else
            {
                return new Sketch.Sys.LineSeg(_pt0, _pt1);
            }
        }

        /// <summary>
        /// Before duplicateToRemove goes, its shared-offset group passes to this measurement, but
        /// only if this has no group and the two spans intersect within MIN_TAIL_LEN. This joins
        /// the group through duplicateToRemove, which then leaves, so this stays linked to the
        /// remaining partners.
        /// </summary>
        public void MergeDuplicateMsrSharedOffsets(LinearMeasurement duplicateToRemove)
        {
            if (duplicateToRemove.GetMsrType() == SKT_MSR_TYPE.MMT_LINEAR && duplicateToRemove.HasSharedOffsetMsrs)
            {
                if (!HasSharedOffsetMsrs)
                {
                    // this copies the other duplicate's dups over
                    // if it's the one that's left (for dups and dup offsets)

                    var thisSeg = duplicateToRemove.GetSharedMsrsLineSeg();
                    var otherSeg = GetSharedMsrsLineSeg();
                    bool dummy;
                    uint dummy2;
                    Sketch.Sys.PointD dummy3;
                    thisSeg.IntersectsXY(otherSeg, out dummy2, out dummy, out dummy3, LinearMeasurement.MIN_TAIL_LEN);
                    if (dummy)
                    {
                        duplicateToRemove.AddSharedMsrToAll(this);
                    }
                }

                duplicateToRemove.RemoveFromAllSharedMsrs();
            }
        }
    }
}
