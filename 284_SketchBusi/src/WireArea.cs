/*
 * Models a roof area as an ordered list of point IDs whose coordinates live in the parent wire
 * frame or face, which turns them into a polygon on demand. That polygon drives the area variables
 * (SF, SQ, M2), drawing, hit testing, side measurements and label placement. The area variables
 * add a waste amount derived from the lengths of the frame's edges around this face. Every edit to
 * the point list, and any ID fixup that touches at least one point, raises ModifiedPointsFlag,
 * which nothing in this class clears. Read and Write handle the point IDs and AreaID before
 * delegating to the base group, and both use the same order.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.Utils;

namespace Sketch.Busi
{
	[Serializable]
	public class WireArea : Group, IDumpableObject
	{
		/// <summary>
		/// Point IDs only; the parent RoofWireFrame resolves them to coordinates in GetPoly, so
		/// their order sets the polygon's vertex order.
		/// </summary>
		private SktIDs _pointIDs = new SktIDs();
        /// <summary>
        /// Ref. copy - do not use to Add/Replace etc.
        /// This class is the only one that should manage _pointIDs
        /// </summary>
        public SktIDs PointIDs { get { return _pointIDs; } }
        /// <summary>
        /// Set by SetPoints, the remove/replace/insert methods, and FixupIDs when the list is
        /// non-empty; nothing in this class sets it back to false.
        /// </summary>
        public bool ModifiedPointsFlag { get; protected set; }
        /// <summary>
        /// Matched against the view's WireAreaID in display and selection: a view value of 0 or
        /// less shows every area, a positive value limits highlighting and selection to the
        /// matching area.
        /// </summary>
        public int AreaID { get; set; }
        
		/// <summary>
		/// Chains onto Group's type set so IsA(TypeID.WireArea) also succeeds for subclasses that
		/// call this from their own AddToTypeIDs.
		/// </summary>
		protected static void AddToTypeIDs(TypeIDs typeIDs)
		{
			Group.AddToTypeIDs(typeIDs);
			typeIDs.Add(TypeID.WireArea);
		}

		private static TypeIDs InitTypeIDs()
		{
			TypeIDs typeIDs = new TypeIDs();
			AddToTypeIDs(typeIDs);
			return typeIDs;
		}

		/// <summary>
		/// Built once and shared by every instance created through the public constructor.
		/// </summary>
		private static readonly TypeIDs _typeIDs = InitTypeIDs();

        public WireArea(ObjectsContainer container, SktID objID)
			: this(container, TypeID.WireArea, objID, true, _typeIDs)
		{}

		/// <summary>
		/// Subclasses pass their own type ID and type set. The default name and label visibility
		/// are applied only when the object is newly created, not while the container is reading a
		/// saved sketch.
		/// </summary>
		protected WireArea(ObjectsContainer container, TypeID typeID, SktID objID, bool hasLabel, TypeIDs typeIDs)
			: base(container, typeID, objID, hasLabel, typeIDs)
		{
            GroupType = SktGroupingType.Area;
            if (!container.IsReading)
            {
                Name = RC.GetStr("ROOF_WIRE_AREA_DEFAULT_NAME");
                ShowLabel = true;
            }
		}

		public override bool Read(InStream stream)
		{
            stream.ReadField(SketchTag.ATTR_SKT_FN_WIRE_FACE_POINT_IDS, _pointIDs); // must read before base so hasLabel logic applies correctly
            // A local is needed because a property cannot be passed by ref to ReadField.
            int areaID = AreaID;
            stream.ReadField(SketchTag.ATTR_SKT_FN_AREA_ID, ref areaID);
            AreaID = areaID;
			return base.Read(stream);
        }

        public void SetModifiedPointsFlag()
        { ModifiedPointsFlag = true; }

        /// <summary>
        /// Field order mirrors Read: point IDs, then AreaID, then the base group's data.
        /// </summary>
        public override void Write(OutStream stream)
		{
            stream.WriteField(SketchTag.ATTR_SKT_FN_WIRE_FACE_POINT_IDS, _pointIDs, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_AREA_ID, AreaID, false);
			base.Write(stream);
		}

        /// <summary>
        /// Only a WireArea source contributes AreaID and points; SetPoints replaces the whole list
        /// and raises the modified flag. Other sources go straight to the base copy.
        /// </summary>
        protected override bool CopyFrom(Base srcObj, Fixup<SktID> pFixup, SktIDPath pPath)
		{
			if(srcObj.IsA(TypeID.WireArea))
			{
				WireArea srcWireArea = (WireArea)srcObj;
				AreaID = srcWireArea.AreaID;

				SetPoints(srcWireArea.PointIDs);
			}
			return base.CopyFrom(srcObj, pFixup, pPath);
		}

		/// <summary>
		/// Remaps each point ID in place. The flag is raised inside the loop, so an empty list
		/// leaves it unchanged.
		/// </summary>
		public override void FixupIDs(Fixup<SktID> fixup)
		{
            for (int i = 0; i < _pointIDs.Count; i++)
            {
                SktID id = _pointIDs[i];
                fixup.FixupID(ref id);
                _pointIDs[i] = id;
                ModifiedPointsFlag = true;
            }

			base.FixupIDs(fixup);
		}

        public override bool GetVariable(string variable, out double value, ISketchTransferItemDoc item, bool includeNonLineItemVariables)
        {
            value = 0;
            string var = variable;
            // Strips any variable formatting before the name is compared.
            UnformatVarName(ref var);
            string v = var.ToUpper();
            // v is already upper-cased, so the three names match in any case; any other name falls
            // through to return false with value 0.
            if(String.Compare(v, "sf", System.StringComparison.CurrentCultureIgnoreCase) == 0
            || String.Compare(v, "sq", System.StringComparison.CurrentCultureIgnoreCase) == 0
            || String.Compare(v, "m2", System.StringComparison.CurrentCultureIgnoreCase) == 0
                  )
            {
                // M2 gets its own divisor, while SF and SQ share one. For example, a polygon area
                // of 4,645,152 with SF gives 4,645,152 / 2.322576e+06 = 2.
                double divisor = v.Equals("M2") ? 2.5e+07 : 2.322576e+06;
                value = GetAreaSku() / divisor;
                // Waste is added to the base area before any conversion to squares, so the sq
                // value already includes waste. With a null item, as from CreatbrimeRelXMLData,
                // RoofWaste.Apply decides whether any waste is computed.
                value += CalculateWaste(value, item); // due to dblclick to instantly add
                // SQ is the SF result, waste included, scaled by 0.01; for example 250 SF plus 10
                // waste gives 2.6 SQ.
                if(String.Compare(v, "sq", System.StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    value *= 0.01;
                }

                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Marks ridge-cap edges with DoubleLength when the item's calc does not already name the
        /// neighbouring face's width variable, so CalculateWaste counts those edges twice.
        /// </summary>
        private void CheckRidgeHipCapEdges(RoofWireLines edges, ISketchTransferItemDoc item)
        { // 7/2017 - Find all faces and roof calc lines that the cap edge lies on. This is then replicated in Calculations code
            // to avoid doubling the length if a line exist in the calcEdges.
            // NOTE that if a calc line (e.g. hpi) is shared between two faces, both faces get double length cap lines - only one calc line at this time though ??
            // Search the calc lines for the variable to avoid adding to the count, and pass new version of edges for SetValues
            RoofWireFace face = this as RoofWireFace;
            // Works only for a RoofWireFace with an item whose definition has auto ridge/hip cap;
            // in any other case the edges are left untouched.
            if(edges == null || item == null || face == null || item.ItemDef == null || !item.ItemDef.HasAutoRidgeHipCap)
            {
                return;
            }
            Group group = GetGroup();
            ExpressionEvaluator eval = new ExpressionEvaluator();

            // Loads the group's variable rules into the evaluator so Expand can substitute them in
            // the item's calc.
            group.GetVariableRules(eval); // add our local list

            string expanded = eval.Expand(item.Calc);
            List<string> list = new List<string>();
            Tokenizer tok = new Tokenizer(expanded);
            Tokenizer.TOKEN token = tok.GetNext();
            // Collects every identifier in the expanded calc, upper-cased, so the containment test
            // below is case-insensitive.
            while(token != Tokenizer.TOKEN.TK_END)
            {
                if(token == Tokenizer.TOKEN.TK_IDENTIFIER)
                {
                    list.Add(tok.TokenAsStr.ToUpper());
                }
                token = tok.GetNext();
            }
            // Search for width variable like FA_FB
            foreach(RoofWireLine edge in edges)
            {
                if(edge.IsRidgeCapType())
                {
                    SktFaceID thisID = face.FaceID;
                    foreach(SktFaceID fid in edge.FaceIDs)
                    {
                        // Skips this face's own ID; only the other faces sharing the cap edge are
                        // tested.
                        if(fid != thisID)
                        {
                            string test = (fid.ToFaceName() + item.Unit).ToUpper();
                            // The name is the face name plus the item's unit. One missing name is
                            // enough to double the edge, so the loop stops at the first.
                            if(!list.Contains(test))
                            {
                                edge.DoubleLength = true;
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns 0 when RoofWaste.Apply rejects the item or the parent is not a RoofWireFrame.
        /// Otherwise it gathers this face's edges, flags some of them to count twice, sums their
        /// lengths by line type, clears the flags again, and passes the totals to the item
        /// definition's waste formula.
        /// </summary>
        protected double CalculateWaste(double baseArea, ISketchTransferItemDoc item)
        {
            if(RoofWaste.Apply(item))
            {
                RoofWireFrame roofWireFrame = Parent as RoofWireFrame;
                if(roofWireFrame != null)
                {
                    double totalHip = 0;
                    double totalRidge = 0;
                    double totalValley = 0;
                    double totalIV = 0;
                    double totalRafter = 0;
                    double totalValleyCut = 0;

                    RoofWireLines edges;
                    SketchBuildNumberEnum buildNumber = BuildNumber;
                    // The sketch's build number chooses how edges are found. Newer builds also set
                    // up each line's face IDs, which the cap and valley checks below read.
                    if(buildNumber >= SketchBuildNumberEnum.BUILD_2017_MAY_SU26)
                    {
                        edges = roofWireFrame.GetLinesAndSetUpLineFaceIDs(this); // must be set up for IsWrongEave
                    }
                    else
                    {
                        edges = roofWireFrame.FindFaceEdges(this);
                    }
                    // From this build on, face-group mode narrows the edges to the face group, and
                    // the ridge/hip cap doubling is applied.
                    if(buildNumber >= SketchBuildNumberEnum.BUILD_2016_DEC_SU24)
                    {
                        RoofWireFace face = this as RoofWireFace;
                        if(IsWireFaceGroupMode && face != null)
                        {
                            edges = face.FilterOutWireLinesNotInFaceGroup(edges);
                        }
                        CheckRidgeHipCapEdges(edges, item);
                    }

                    foreach(RoofWireLine line in edges)
                    {
                        RoofWireFace face = this as RoofWireFace;
                        // A valley edge with no other connected face is flagged to count twice in
                        // the totals.
                        if(face != null && line.LineType == RoofWireLineType.Valley && line.GetOtherConnectedFace(face, true) == null)
                        {
                            line.DoubleLength = true;
                        }
                    }

                    // Totals are summed per line type, honouring the DoubleLength flags set above,
                    // the metric setting and the build number.
                    edges.GetLinesValuesForWaste(out totalValleyCut,
                        out totalValley,
                        out totalRafter,
                        out totalHip,
                        out totalRidge,
                        out totalIV,
                        GetIsMetric(),
                        buildNumber
                        );

                    // The edge objects belong to the frame, so the flags are cleared to keep them
                    // from affecting the next caller.
                    foreach(RoofWireLine edge in edges)
                    {
                        edge.DoubleLength = false; // if batch sketch is open, may give unexpected results.
                    }

                    return item.ItemDef.CalculateRoofWaste(baseArea,
                        totalHip, totalRafter, totalRidge, totalValley, totalValleyCut, totalIV,
                        item.SketchOptionsList, (uint)buildNumber);
                }
            }
            return 0.0;
        }

        private double GetAreaXYSku()
        {
            return GetPoly().AreaXY();
        }
        private double GetAreaSku()
        {
            return GetPoly().Area();
        }
        /// <summary>
        /// Emits XML only when wireAreas is set: a group element keyed by this ID with the AreaID
        /// attribute, plus one VAR child. The VAR gets name and value attributes only when
        /// GetVariable succeeds, which it does for SF. The item is null here, so any waste depends
        /// on RoofWaste.Apply.
        /// </summary>
        public override void CreatbrimeRelXMLData(XmlDocument doc, XmlElement parent, bool roofAnnot, bool wireAreas)
        {
            if(wireAreas)
            {
                XmlElement list;
                XmlElement node = CreatbrimeRelXMLDataGroupEle(doc, parent, IDMethods.ConvertToString(ID), TypeID.Level, true, out list);
                node.WriteAttribute(SketchTag.ATTR_SKT_FN_AREA_ID, AreaID);
                XmlElement var = doc.CreateElement("VAR");
                list.AppendChild(var);
                double value;
                if(GetVariable("SF", out value, null, false))
                {
                    var.WriteAttribute("name", "SF");
                    // N2 formats the value with two decimals, using the current culture's group
                    // and decimal separators.
                    var.WriteAttribute("value", value.ToString("N2"));
                }
            }
        }

        /// <summary>
        /// Read from the containing level on each call, not stored.
        /// </summary>
        public bool IsWireFaceGroupMode
        { get { return GetLevel().IsWireFaceGroupMode; } }

		/// <summary>
		/// Under a RoofWireFrame the polygon is built from this area's own point IDs. Under a
		/// RoofWireFace it is the parent face's polygon. Under any other parent the result is null.
		/// </summary>
		public Polygon GetPoly()
		{
            if(Parent.IsA(TypeID.RoofWireFrame))
            {
                RoofWireFrame wireFrame = (RoofWireFrame)Parent;
                return wireFrame.GetPolygon(PointIDs);
            }
            else if(Parent.IsA(TypeID.RoofWireFace))
            {
                RoofWireFace wireFace = (RoofWireFace)Parent;
                return wireFace.GetPolygon();
            }
            return null;
        }

        /// <summary>
        /// Replaces the list with a new SktIDs built from ptIds and raises the modified flag.
        /// </summary>
        public void SetPoints(SktIDs ptIds)
        {
            _pointIDs = new SktIDs(ptIds);
            ModifiedPointsFlag = true;
        }

        /// <summary>
        /// This and the three methods after it forward the edit to SktIDs and raise the modified
        /// flag, keeping all point edits inside this class.
        /// </summary>
        public void RemovePoint(SktID id)
        {
            _pointIDs.Remove(id);
            ModifiedPointsFlag = true;
        }

        public void ReplacePointID(SktID oldID, SktID newID)
        {
            _pointIDs.Replace(oldID, newID);
            ModifiedPointsFlag = true;
        }

        public void InsertPointBefore(SktID newID, SktID insertBeforeID)
        {
            _pointIDs.InsertBefore(newID, insertBeforeID);
            ModifiedPointsFlag = true;
        }

        public void InsertPointAfter(SktID newID, SktID insertAfterID)
        {
            _pointIDs.InsertAfter(newID, insertAfterID);
            ModifiedPointsFlag = true;
        }
        // determine if this wire area contains this particular line
        public bool ContainsLine(RoofWireFrame rwf, RoofWireLine line)
        {
            RoofWireLines edges = rwf.FindFaceEdges(this);
            return edges.Contains(line);
        }

        /// <summary>
        /// Subset plus equal count. Duplicates are not detected: {A,A,B} tested against a list
        /// {A,B,C} passes, since A and B are present and both counts are 3.
        /// </summary>
        public bool HasExactPoints(SktIDs ptIds)
        {
            return HasPoints(ptIds) && ptIds != null && ptIds.Count == PointIDs.Count;
        }

        public bool HasPoints(SktIDs ptIds)
        {
            // A null or empty query never matches, so an empty list is not treated as a subset of
            // every area.
            if(ptIds == null || ptIds.Count == 0)
            {
                return false;
            }

            foreach(SktID id in ptIds)
            {
                if(!PointIDs.Contains(id))
                {
                    return false;
                }
            }
            return true;
        }

        public bool HasPoint(SktID ptId)
        {
            return PointIDs.Contains(ptId);
        }

        /// <summary>
        /// Returns an empty collection unless the parent is a RoofWireFrame2; the points include
        /// those of nested child areas.
        /// </summary>
        public RoofWirePoints GetPoints()
        {
            RoofWireFrame2 wireFrame = Parent as RoofWireFrame2;
            if(wireFrame == null)
            {
                return new RoofWirePoints();
            }
            SktIDs ptIds = AllPointIDs;
            return wireFrame.GetPointsForFace(ptIds);
        }
        // get points for this area and all children
        public SktIDs AllPointIDs
        {
            get
            {
                SktIDs ids = new SktIDs(PointIDs);
                IEnumerable<WireArea> areas = this.ChildrenOfType<WireArea>();
                // add all of the children
                foreach(WireArea child in areas)
                {
                    SktIDs childIds = child.AllPointIDs;
                    foreach(SktID id in childIds)
                    {
                        ids.Add(id);
                    }
                }

                return ids;
            }
        }

        /// <summary>
        /// When the view's area filter allows this area and it is highlighted or selected (outside
        /// temporary drawing), a blue fill at alpha 75 is drawn first. The overhang polygon is
        /// preferred, falling back to the polygon of the point IDs, and the original fill alpha is
        /// restored afterwards.
        /// </summary>
        public override void SkyNetDisplay(DisplayParams dp)
        {
			bool setupSpecial = false;
			int specialColor = -1;						
            int colorAlpha = dp.engine.GetFillAlpha();
            int specialAlpha = colorAlpha;

			if(dp.view.WireAreaID <= 0 || dp.view.WireAreaID == AreaID)
			{
				if(SktMath.IsFlagOn(dp.dispFlags, (uint)DispFlags.Highlighted) || dp.view.IsObjSelected(ID))
				{
					if(!SktMath.IsFlagOn(dp.dispFlags, (uint)DispFlags.Temp))
					{
						setupSpecial = true;
						specialColor = SysCore.STDCOLOR_BLUE;
						specialAlpha = 75;
					}
				}
			}
			
			if(setupSpecial)
			{
				if(Parent.IsA(TypeID.RoofWireFrame))
				{
					RoofWireFrame roofWireFrame = Parent as RoofWireFrame;
					if(roofWireFrame != null)
					{
						Polygon ovylPoly = roofWireFrame.GetFaceOverhangPolygon(this.ID);
						if(ovylPoly == null)
							ovylPoly = roofWireFrame.GetPolygon(PointIDs);
                        
                        PointD org = PointD.Origin;


                        dp.engine.SetFillColor(specialColor);
                        dp.engine.SetFillAlpha(specialAlpha);
                        dp.engine.Polygon(ovylPoly, org, RenderFillType.RFT_FILL);
                        dp.engine.SetFillAlpha(colorAlpha);
                    }
				}
			}
			
            base.SkyNetDisplay(dp);
            // PlanDisplay is called here only when IsA(TypeID.WireArea, false) matches.
            if(IsA(TypeID.WireArea, false))
            {
                base.PlanDisplay(dp);
            }
        }

        /// <summary>
        /// Same drawing as PlanDisplay, but with no wire-mode check, no highlight border, and the
        /// fill drawn at alpha 150 with the previous alpha restored afterwards.
        /// </summary>
        public  void ScopePlanDisplay(DisplayParams dp)
        {
            RenderFillType fill;
            if(StandardSetDrawProps(dp, 22, out fill))
            {
                int alpha = dp.engine.GetFillAlpha();
                dp.engine.SetFillAlpha(150);

                Polygon poly = GetPoly();
                dp.engine.SetZOrder(2);
                dp.engine.Polygon(poly, RenderFillType.RFT_FILL);
                dp.engine.SetFillAlpha(alpha);
            }
            
            IEnumerable<Sector> sectors = this.AllRecursive<Sector>();
            foreach(Sector sector in sectors)
            {
                sector.PlanDisplay(dp);
            }
            IEnumerable<RefLine> refLines = this.AllRecursive<RefLine>();
            foreach(RefLine refLine in refLines)
            {
                refLine.PlanDisplay(dp);
            }
            IEnumerable<RefPoint> refPoints = this.AllRecursive<RefPoint>();
            foreach(RefPoint refPoint in refPoints)
            {
                refPoint.PlanDisplay(dp);
            }
            // The group label is drawn once, by a top-level face (not a sub-group) while
            // face-group mode is on.
            if(IsWireFaceGroupMode && IsA(TypeID.RoofWireFace, false) && !IsSubGroup())
            {
                RoofWireFace wireFace = (RoofWireFace)this;
                wireFace.DisplayGroupLabel(dp);
            }
        }
        /// <summary>
        /// Draws nothing outside wire mode. Otherwise it draws the fill at Z order 2, a blue
        /// highlight when not in group mode, then every nested Sector, RefLine and RefPoint, and
        /// finally the group label.
        /// </summary>
        public override void PlanDisplay(DisplayParams dp)
        {
            if(!RoofWireFrame2.IsWireMode(this))
            { // don't display if not in wire mode
                return;
            }

            RenderFillType fill;
            if(StandardSetDrawProps(dp, 22, out fill))
            {
                dp.engine.SetZOrder(2);
                dp.engine.Polygon(GetPoly(), RenderFillType.RFT_FILL);
            }

			// Temporary drawing skips the highlight; only the view's highlighted state is checked
			// here, not selection.
			if(!SktMath.IsFlagOn(dp.dispFlags, (uint)DispFlags.Temp) && dp.view.IsObjHighlighted(ID))
			{
                if(!IsWireFaceGroupMode)
                { // new 4/26/17 - don't draw border when in group mode
                    int colorAlpha = dp.engine.GetFillAlpha();
                    int specialColor = SysCore.STDCOLOR_BLUE;
                    RoofWireFrame roofWireFrame = Parent as RoofWireFrame;
                    if(roofWireFrame != null)
                    {
                        Polygon ovylPoly = roofWireFrame.GetFaceOverhangPolygon(this.ID);
                        if(ovylPoly == null)
                            ovylPoly = roofWireFrame.GetPolygon(PointIDs);

                        PointD org = PointD.Origin;
                        dp.engine.SetFillColor(specialColor);
                        dp.engine.SetFillAlpha(75);
                        dp.engine.Polygon(ovylPoly, org, RenderFillType.RFT_FILL);
                        dp.engine.SetFillAlpha(colorAlpha);
                    }
                }
			}

			IEnumerable<Sector> sectors = this.AllRecursive<Sector>();
			foreach(Sector sector in sectors)
			{
				sector.PlanDisplay(dp);
			}
			IEnumerable<RefLine> refLines = this.AllRecursive<RefLine>();
			foreach(RefLine refLine in refLines)
			{
				refLine.PlanDisplay(dp);
			}
			IEnumerable<RefPoint> refPoints = this.AllRecursive<RefPoint>();
			foreach(RefPoint refPoint in refPoints)
			{
				refPoint.PlanDisplay(dp);
			}
            if(IsWireFaceGroupMode && IsA(TypeID.RoofWireFace, false) && !IsSubGroup())
			{
				RoofWireFace wireFace = (RoofWireFace)this;
				wireFace.DisplayGroupLabel(dp);
			}
		}

        /// <summary>
        /// Returns -1 when not selectable, 1 for a hit on the face label, 2 for a point inside the
        /// polygon, and 0 for a miss.
        /// </summary>
        public override int PlanSelect(DisplayParams dp, PointD pt, SelectionRecord record = null)
        {
            SelectiveViewMode mode = GetSelectiveViewMode(_piElementType, _piElementClass, dp);
            if(dp != null)
            {
                // && binds tighter than ||: the area is rejected when hidden or outlined, or when
                // not in wire mode and any of these holds: working-with is off, show-all is on, or
                // the view filters to another AreaID.
                if(mode == SelectiveViewMode.HIDE || mode == SelectiveViewMode.OUTLINE || 
                   !RoofWireFrame2.IsWireMode(this) && (!dp.view.IsExtDisplayFlagOn(ExtDisplayFlag.WorkingWith) ||
                                                        dp.view.IsExtDisplayFlagOn(ExtDisplayFlag.ShowAll) ||
                                                    dp.view.WireAreaID > 0 && dp.view.WireAreaID != AreaID))
                {
                    return -1;
                }
            }
            // Render windows never select wire areas.
            if(dp.view.IsExtDisplayFlagOn(ExtDisplayFlag.IsRenderWindow))
            {
                return -1;
            }
            bool hit = GetPoly().IsPtInside(pt);
            bool label = false;
            // for wire face group mode we should be able to hit a label anywhere along the base line
            RoofWireFace face = this as RoofWireFace;
            if(face != null)
            {
                SktFaceID fid;
                label = face.IsPtInFaceLabel(dp, pt, out fid);
            }

            int res = hit ? 2 : 0;
            // A label hit outranks a polygon hit: a point both inside the polygon and on the label
            // returns 1.
            res = label ? 1 : res;
            return res;
        }

        /// <summary>
        /// Same rejection rules as point selection; returns 1 when the rectangle overlaps the
        /// polygon and 0 otherwise.
        /// </summary>
        public override int PlanSelect(DisplayParams dp, Rect rect)
        {
            SelectiveViewMode mode = GetSelectiveViewMode(_piElementType, _piElementClass, dp);
            if(dp != null)
            {
                if(mode == SelectiveViewMode.HIDE || mode == SelectiveViewMode.OUTLINE ||
                   !RoofWireFrame2.IsWireMode(this) && (!dp.view.IsExtDisplayFlagOn(ExtDisplayFlag.WorkingWith) ||
                                                        dp.view.IsExtDisplayFlagOn(ExtDisplayFlag.ShowAll) ||
                                                    dp.view.WireAreaID > 0 && dp.view.WireAreaID != AreaID))
                {
                    return -1;
                }
            }
            if(dp.view.IsExtDisplayFlagOn(ExtDisplayFlag.IsRenderWindow))
            {
                return -1;
            }

            return rect.Overlap(GetPoly()) == false ? 0 : 1;
        }

        public override bool GetMeasurements(Measurements mmts, uint sets, bool is3DView)
        {
            // Adds one linear measurement per polygon side; the side index is stored as the
            // measurement's MSR_TYPE, which GetLinearMeasurement reads back.
            int count = GetPoly().Count;
            Document doc = Document;
            for(int i = 0; i < count; ++i)
            {
                if(is3DView)
                {
                    mmts.Add(new LinearMeasurement(this, (MSR_TYPE)i, true, doc));
                }
                else
                {
                    mmts.Add(new LinearMeasurement(this, (MSR_TYPE)i, doc));
                }
            }
            return base.GetMeasurements(mmts, sets, is3DView);
        }

        /// <summary>
        /// The measurement ID indexes a side of the polygon. A face uses its 3D polygon. A 3D
        /// measurement on a face under a RoofWireFrame rebuilds the polygon from the frame's points
        /// in the face's context and gets an offset along the face normal. Out-of-range indices
        /// fall back to the base class.
        /// </summary>
        public override bool GetLinearMeasurement(LinearMeasurement mmt, out PointD pt0, out PointD pt1)
        {
            mmt.SetDisplayFlag((uint)LMET_DISPDATAPTR.ENDPTS, true);

            Polygon poly;
            RoofWireFace face = this as RoofWireFace;
            if(face != null)
            {
                poly = face.Polygon3D();
            }
            else
            {
                poly = GetPoly();
            }
            PointD offset = PointD.Origin;
            if(mmt.Is3D)
            {
                RoofWireFrame wf = Parent as RoofWireFrame;
                RoofWireFace f = this as RoofWireFace;
                if(wf != null && f != null)
                {
                    offset = f.FacePlaneEq.GetNormal();
                    // The normal is flipped when it points downward, so the offset always has Z of
                    // 0 or more.
                    if(offset.Z < 0.0)
                        offset = -offset;
                    poly.Clear();
                    foreach(SktID ptId in PointIDs)
                    {
                        PointD pt;
                        wf.GetPoint(ptId, f, out pt);
                        poly.AddPoint(pt);
                    }
                }
            }
            int index = (int)mmt.GetID();
            if(index >= 0 && index < poly.Count)
            {
                LineSeg side = poly.GetSide(index);
                // Clockwise polygons have their side reversed, so the endpoints follow
                // counter-clockwise order.
                if(poly.IsCWXY())
                {
                    side = side.Reverse();
                }
                pt0 = side.P0;
                pt1 = side.P1;
                if(mmt.Is3D && !offset.IsZero())
                { // offset 3d so they are slightly away from the underlying plane.
                    mmt.Container3D.Add(new LMC_FilterCameraBlockedByPlane(offset));
                    mmt.Container3D.Add(new LMC_OffsetAlongVec(offset, false, true, false));
                }
                return true;
            }
            return base.GetLinearMeasurement(mmt, out pt0, out pt1);
        }
        #region Autolabel code

        public override PointD GetAutoLabelPosition()
        {
            FindLabelPosition flp = new FindLabelPosition();
            Polygon poly = GetPoly();
            
            return flp.Find(poly, 0.6);
		}

		#endregion

        public override bool HasPropertiesHotspot()
        {
            return true;
        }

        public override bool HasMoveHotspot()
        {
            return true;
        }

		public virtual string DumpPoints()
		{
			return GetPoly().DumpPoints();
		}
        #region Selective View

        protected override bool GetSelectiveViewFlags(out SelectiveViewFlags hide, out SelectiveViewFlags outline)
        {
            hide = SelectiveViewFlags.ROOFS_HIDE;
            outline = SelectiveViewFlags.ROOFS_OUTLINE;
            return true;
        }
        #endregion

        /// <summary>
        /// Appends matches to foundAreas, skipping areas already in it, so repeated calls over
        /// overlapping lists add each face only once.
        /// </summary>
        public static void FindFacesByEdge<T>(IEnumerable<T> areas, RoofWireFrame rwf, RoofWireLine line, List<T> foundAreas) where T : WireArea
        {
            foreach(T wireArea in areas)
            {
                RoofWireLines edges = rwf.FindFaceEdges(wireArea);
                if(edges != null && edges.Contains(line))
                {
                    if(!foundAreas.Contains(wireArea))
                    {
                        foundAreas.Add(wireArea);
                    }
                }
            }
        }

        /// <summary>
        /// Adds every area that holds all of the given points, without checking whether it is
        /// already in foundAreas.
        /// </summary>
        public static void FindFacesByPoints<T>(List<T> areas, SktIDs ptIDs, List<T> foundAreas) where T : WireArea
        { // less confined than FindFaceByPoints
            foreach(T wireArea in areas)
            {
                if(wireArea.HasPoints(ptIDs))
                {
                    foundAreas.Add(wireArea);
                }
            }
        }

        /// <summary>
        /// Adds only areas whose point count also equals the query's, per HasExactPoints.
        /// </summary>
        public static void FindFaceByPoints<T>(List<T> areas, SktIDs ptIDs, List<T> foundAreas) where T : WireArea
        { // more confined than FindFacesByPoints
            foreach(T wireArea in areas)
            {
                if(wireArea.HasExactPoints(ptIDs))
                {
                    foundAreas.Add(wireArea);
                }
            }
        }
        // Z-Order draw by Area
        public static int ComparePrecedenceByArea(Base pObj1, Base pObj2)
        {
            if(pObj1 == pObj2)
            {
                return 0;
            }
            WireArea wa1 = pObj1 as WireArea;
            WireArea wa2 = pObj2 as WireArea;
            if(wa1 != null)
            {
                if(wa2 != null)
                {
                    double area0 = wa1.GetPoly().AreaXY();
                    double area1 = wa2.GetPoly().AreaXY();
                    if(area0 < area1)
                        return -1;
                    return 1;
                }
                return -1;
            }
            return 1;
        }

        /// <summary>
        /// Same comparison with the sign flipped, so larger areas come first and non-WireArea
        /// objects come before wire areas.
        /// </summary>
        public static int ComparePrecedenceByAreaLargest(Base pObj1, Base pObj2)
        {
            return -ComparePrecedenceByArea(pObj1, pObj2);
        }
	}
}
