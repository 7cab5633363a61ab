/*
 * A roof line that keeps a flattened segment, its kind (edge, rake, ridge, valley, flashing and so
 * on), the ids of the faces it touches and an index. It stores only the kind, face ids and index
 * in the stream. A point hit test records whether the cursor is over the line, and plan display
 * then draws it thicker. The kind is exposed as an editable property. For pricing it offers a
 * single length variable, LF or LM by the document's unit system, from a definition cache shared
 * by all instances and rebuilt under a lock.
 */
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Data.Res;
using Sketch.Sys;
using Sketch.Interface.Extras;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Sketch.Busi
{
    [Serializable]
    public class RoofLine : Dimensioned
    {
        /// <summary>
        /// Stored as an int by Write; Read starts from Invalid before reading the field into it.
        /// </summary>
        public enum RoofLineType
        {
            Invalid = -1,
            Edge = 0,
            Rake = 1,
            FlatRidge = 2,
            Valley = 3,
            HipRidge = 4,
            Flashing = 5,
            StepFlashing = 6
        }

        #region Creation, Destruction, and Initialization
        /// <summary>
        /// Set only by Initialize and CopyFrom; Write here does not store it, nor _line.
        /// </summary>
        private Roof2 _roof;
        /// <summary>
        /// Used for the hover highlight, the point hit test and the length variable, so it must be
        /// set by Initialize before those run.
        /// </summary>
        private LineSeg _line;              // flattened
        private RoofLineType _type;
        private List<SktFaceID> _faceIds;
        /// <summary>
        /// Starts at -1 in the constructor until FPinx or Read sets it.
        /// </summary>
        private long _fpInx;
        /// <summary>
        /// Written by the point PlanSelect and read by PlanDisplay, so the highlight follows the
        /// latest point hit test on this line.
        /// </summary>
        private bool _mouseOver = false;
        private GeomD _controlPts;
        /// <summary>
        /// Shared by every RoofLine and touched in GetVariableDefs only inside lock (_varDefs); the
        /// three fields below are the settings the cached definitions were built for.
        /// </summary>
        private static readonly VariableDefs _varDefs = new VariableDefs();
        private static bool _lastVarDefRequestWasNonLineItem = false;
        private static string _lastVarDefLanguage = System.Threading.Thread.CurrentThread.CurrentCulture.Name;
        private static bool _lastVarDefWasMetric = false;

        static private readonly TypeIDs _typeIDs = InitTypeIDs();

        /// <summary>
        /// Base type ids are added before RoofLine, so the set holds the whole chain up to this
        /// class.
        /// </summary>
        public static void AddToTypeIDs(TypeIDs typeIDs)
        {
            Dimensioned.AddToTypeIDs(typeIDs);
            typeIDs.Add(TypeID.RoofLine);
        }

        private static TypeIDs InitTypeIDs()
        {
            TypeIDs typeIDs = new TypeIDs();
            AddToTypeIDs(typeIDs);
            return typeIDs;
        }

        /// <summary>
        /// Only the face list, index and control points get values here; the roof, line and kind
        /// come later from Initialize, CopyFrom or (kind only) Read.
        /// </summary>
        public RoofLine(ObjectsContainer container, SktID objID)
            : base(container, TypeID.RoofLine, objID, _typeIDs)
        {
            _faceIds = new List<SktFaceID>();
            _fpInx = -1;
            _controlPts = new GeomD();
        }

        public void Initialize(Roof2 roof, LineSeg seg, RoofLineType type)
        {
            _roof = roof;
            _line = seg;
            _type = type;
        }

        #endregion // Creation, Destruction, and Initialization

        #region Properties

        /// <summary>
        /// The setter replaces the list reference rather than copying its items.
        /// </summary>
        public List<SktFaceID> FaceIds
        {
            get { return _faceIds; }
            set { _faceIds = value; }
        }

        public RoofLineType LineType
        {
            get { return _type; }
        }

        public long FPinx
        {
            get { return _fpInx; }
            set { _fpInx = value; }
        }

        public LineSeg Line
        {
            get { return _line; }
        }
        #endregion // Properties        

        #region Reading and Writing

        /// <summary>
        /// Fields are read in the same tag order Write uses: kind, face ids, index. The result of
        /// base.Read is ignored and true is returned.
        /// </summary>
        public override bool Read(InStream stream)
        {
            base.Read(stream);

            int rlt = (int)RoofLineType.Invalid;
            stream.ReadField(SketchTag.ATTR_SKT_FN_ROOF_LINE_NEW_TYPE, ref rlt);
            _type = (RoofLineType)rlt;

            stream.ReadField(SketchTag.ATTR_SKT_FN_ROOF_LINE_FACE_IDS, _faceIds);
            stream.ReadField(SketchTag.ATTR_SKT_FN_ROOF_LINE_FP_INX, ref _fpInx);

            return true;
        }

        public override void Write(OutStream stream)
        {
            base.Write(stream);
            stream.WriteField(SketchTag.ATTR_SKT_FN_ROOF_LINE_NEW_TYPE, (int)_type, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_ROOF_LINE_FACE_IDS, _faceIds, false);           
            stream.WriteField(SketchTag.ATTR_SKT_FN_ROOF_LINE_FP_INX, _fpInx, false);
        }
        #endregion // Reading and Writing

        #region Drawing and Selection

        /// <summary>
        /// The highlight is drawn first at width 3, then the base class draws its own display.
        /// </summary>
        public override void PlanDisplay(DisplayParams dp)
        {
            if (_line != null && _mouseOver)
            {
                dp.engine.SetLineWidth(3.0);
                dp.engine.LineStrip(_line.GetPoints());
            }

            base.PlanDisplay(dp);
        }

        /// <summary>
        /// Fails if the base copy fails or the source is not a RoofLine. Only roof, line and kind
        /// are taken; face ids and the index keep this object's values. The line reference is
        /// shared with the source.
        /// </summary>
        protected override bool CopyFrom(Base srcObj, Fixup<SktID> fixup, SktIDPath pPath)
        {
            if (!base.CopyFrom(srcObj, fixup, pPath))
                return false;

            if (!srcObj.IsA(TypeID.RoofLine))
                return false;

            RoofLine src = (RoofLine)srcObj;

            _roof = src._roof;
            _line = src._line;
            _type = src._type;

            Dirty = true;

            return true;
        }

        protected override bool GetSelectiveViewFlags(out SelectiveViewFlags hide, out SelectiveViewFlags outline)
        {
            hide = SelectiveViewFlags.ROOFS_HIDE;
            outline = SelectiveViewFlags.ROOFS_OUTLINE;

            return true;
        }

        /// <summary>
        /// A line whose element is shown as outline or hidden in the current selective view can't
        /// be picked by point or rectangle.
        /// </summary>
        public override bool CanSelect(DisplayParams dp)
        {
            if (GetSelectiveViewMode(_piElementType, _piElementClass, dp) == SelectiveViewMode.OUTLINE ||
                GetSelectiveViewMode(_piElementType, _piElementClass, dp) == SelectiveViewMode.HIDE)
                return false;
            return base.CanSelect(dp);
        }

        /// <summary>
        /// Hit means the point projects inside the segment (SnapT in 0..1) and lies within the
        /// view's selection distance in XY. A point past an end gives t above 1 and misses even if
        /// close. Returning early when selection is barred leaves _mouseOver as it was.
        /// </summary>
        public override int PlanSelect(DisplayParams dp, PointD pt, SelectionRecord record = null)
        {
            if (!CanSelect(dp))
                return 0;

            if (_line.SnapT(pt).Range0_1())
            {
                double dist = _line.DistanceXY(pt);

                if (dist < dp.view.GetSelectionDistance())
                {
                    _mouseOver = true;
                 
                    if (record != null)
                        record.SetAsLinearDistance(dist, false);

                    return 1;
                }
            }

            _mouseOver = false;
            return 0;
        }

        public override int PlanSelect(DisplayParams dp, Rect rect)
        {
            if (!CanSelect(dp))
                return 0;

            return base.PlanSelect(dp, rect);
        }
        #endregion // Drawing and Selection

        #region Property Interface
        public override void GetProperties(Properties props)
        {
            base.GetProperties(props);

            AddProperty(PropID.RoofLineType, props);
        }

        // sets the prop with the current value
        public override bool GetProperty(PropID id, Property prop)
        {
            if (id == PropID.RoofLineType)
                prop.Value = _type;

            else
                return base.GetProperty(id, prop);

            return true;
        }

        // Sets the value of the given Property.
        public override Result SetProperty(Property prop, ref UpdateType updateFlags, Properties dependentProps)
        {
            Result result = new Result();
            if (prop.ID == PropID.RoofLineType)
                _type = (RoofLineType)prop.Value;

            else
                result = base.SetProperty(prop, ref updateFlags, dependentProps);

            return result;
        }

        public override bool IsValidProperty(Property prop)
        {
            if (prop == null)
                return false;

            bool valid;
            // Kind is the one property this class accepts; all others fall through to the base.
            switch (prop.ID)
            {
                // this type is read-only
                case PropID.EdgeCoincidenceTolerance:
                case PropID.Length:
                case PropID.Line2D:
                    valid = false;
                    break;

                case PropID.RoofLineType:
                    valid = true;
                    break;

                default:
                    valid = base.IsValidProperty(prop);
                    break;
            }

            return valid;
        }

        public override bool HasPropertiesHotspot()
        {
            return true;
        }
        #endregion // Property Interface

        #region Variable Interface

        // value is in units of the document, except for lengths that can be given in other units
        public override bool GetVariable(string variable, out double value, ISketchTransferItemDoc item,
            bool includeNonLineItemVariables)
        {
            // Name match ignores case, and LF and LM return the same value: the unit follows the
            // document, not the name. Internal lengths are 1524 per foot and 5000 per metre
            // (1524/5000 = 0.3048). A 3048-long line gives 2 in imperial, 0.6096 in metric.
            string name = variable;
            UnformatVarName(ref name);
            value = 0.0;

            bool isMetric = GetIsMetric();

            string name2 = name.ToUpper();
            if (name2.Equals("LF") ||
                name2.Equals("LM"))
            {
                value = _line.GetLength() / (isMetric ? 5000 : 1524);
                return true;
            }
            return false;
        }

        // for controlling the variables available in pricing folders.
        // The flag inclSubgroups is not used yet, but lets you know all variable defs in a subtree.
        public override VariableDefs GetVariableDefs(bool inclSubgroups, bool includeNonLineItemVariables)
        {
            // This function has to be thread safe because it is called from a worker thread, so the
            // shared static definitions are only touched under a lock.
            lock (_varDefs)
            {
                bool isMetric = GetIsMetric();
                // The cache is cleared when this or the previous request included non-line-item
                // variables, or when the UI culture or unit system differs from the last build,
                // since the label comes from a localized string.
                if (includeNonLineItemVariables || _lastVarDefRequestWasNonLineItem
                    || Thread.CurrentThread.CurrentUICulture.Name != _lastVarDefLanguage
                    || isMetric != _lastVarDefWasMetric)
                {
                    _varDefs.Clear();
                    _lastVarDefLanguage = Thread.CurrentThread.CurrentUICulture.Name;
                    _lastVarDefWasMetric = isMetric;
                }

                _lastVarDefRequestWasNonLineItem = includeNonLineItemVariables;

                // Filled only when empty, so repeated line-item requests in the same culture and
                // units reuse the entry.
                if (_varDefs.Count == 0)
                {
                    if (!isMetric)
                        _varDefs.Add(new VariableDef("LF", SKT_DIM_UNIT.SKT_DIM_FOOT, 1, RC.GetStr("LENGTH")));
                    else
                        _varDefs.Add(new VariableDef("LM", SKT_DIM_UNIT.SKT_DIM_METER, 1, RC.GetStr("LENGTH")));
                }

                // A copy is returned so callers never hold the shared list outside the lock.
                return new VariableDefs(_varDefs);
            }
        }

        // This gets the DG Var that is being hovered over when the mouse is over this
        // object, or this object's children. This function is used by Pricing to
        // determine which folder to show.
        public override bool GetVariableCandidates(DisplayParams dp, PointD pt, VariableRefs variables, bool buddy,
            bool defaultsOnly)
        {
            // PlanSelect here also updates the hover flag as a side effect; when defaultsOnly or
            // buddy is set the hit test is skipped.
            if (defaultsOnly || PlanSelect(dp, pt) != 0 || buddy)
            {
                if (!GetIsMetric())
                    variables.Add(CreateVariableRef(FormatLongVarName("LF")));
                else
                    variables.Add(CreateVariableRef(FormatLongVarName("LM")));

                return true;
            }
            return false;
        }
        #endregion  // Variable Interface
    }
}
