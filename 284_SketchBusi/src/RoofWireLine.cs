/*
 * Models one line of a roof wire frame: two point IDs owned by the parent frame, a line type
 * (edge, ridge, hip, valley, flashing, transitions), an edge subtype, and the overhang and fascia
 * thickness values. Every geometric query goes through the parent frame. GetLine reads XY points,
 * and GetLine3D finds a face holding each end to get 3D positions; selection, drawing,
 * measurements and takeoff variables are built on those two. Property get and set fold Eave and
 * Rake into an Edge line plus an EdgeType, and clear the frame's cache when wire data change. The
 * break methods add replacement lines to the frame and then ask it to delete this line. A lazily
 * built bounding-cube render list is drawn for selected lines and is cleared whenever geometry
 * moves.
 */
using System.Collections.Generic;
using System.Linq;
using System;

using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.CoreEnumerations;
using Sketch.Utils;
using Sketch.Data.Res;

namespace Sketch.Busi
{
	//
	// A line in a RoofSketch.
	// A line contains point IDs referring to the points in the RoofSketch. A line belongs (is a child of) 
	// a Sketch
	// Clients access objects of this class via the ObjectsContainer interface
	//  which provides a cross-platform API
	//

	[Serializable]
	public class RoofWireLine : Dimensioned, IDumpableObject
	{
		/// <summary>
		/// Read and written as a plain int, so the numeric values of RoofWireLineType are what the
		/// file stores.
		/// </summary>
		private RoofWireLineType	_lineType;				// enum with values of Valley to indicate valley type of line
        /// <summary>
        /// Only meaningful on Edge lines. SetByPropertyLineType resets it to None for every choice
        /// except Eave and Rake, and IsEave and IsRake decide by slope when it is None.
        /// </summary>
        private RoofWireLineEdgeType _edgeType;             // enum with values of Eave, Rake, and Flat 
		/// <summary>
		/// Persisted through ReadBool and WriteBool; nothing else in this class reads it.
		/// </summary>
		public	bool				SubTypeParapet;			// when RoofLineType is Ridge, true indicates line is a parapet
		public	bool				SubTypeCorniceStrip;	// when RoofLineType is Ridge, true indicates line is a cornice strip

        /// <summary>
        /// Render list for the highlight box drawn in CameraDisplay; it is filled only when empty,
        /// so anything that moves the line must clear it, as Transform, both BreakLine methods and
        /// ClearBoundingCube do.
        /// </summary>
        private RenderList _boundingCube;

        /// <summary>
        /// Chosen face in wire-face group mode; 0 means unset, and GetParentFaceID then picks a
        /// default from FaceIDs and stores it here.
        /// </summary>
        private SktFaceID _parentFaceID;

        public List<SktID> SnapIgnoreIds = new List<SktID>();   //These are the points on either end of the catted roof wire line

        /// <summary>
        /// Both IDs refer to points held by the parent RoofWireFrame. Pt0Id to Pt1Id sets the
        /// direction of GetLine and of the T values used when breaking, while IsEqual and Connected
        /// accept the ends in either order.
        /// </summary>
        public SktID Pt0Id { get; set; }
        public SktID Pt1Id { get; set; }
        /// <summary>
        /// Filled from the file when the tag is present, or by SetLineID, which parses the Name
        /// after stripping the leading default code.
        /// </summary>
        public int LineID { get; set; }
        public string ImportName { get; set; } // show this name in Import screens
        public bool DoubleLength { get; set; }
        /// <summary>
        /// Only its absolute value is used as the offset distance in GetOverhangLineSegNonClipped,
        /// while the property editor limits it to 0 through DimDefs.MaxEaveOverhang.
        /// </summary>
        public double Overhang { get; set; } // only valid when LineType is Edge
        /// <summary>
        /// CameraDisplay uses a non-zero value as the fill color and also sets line width 4; at
        /// zero the color comes from the line type.
        /// </summary>
        public int ForceColor { get; set; } // if non-zero, force line this color 
        public RoofWireLineType LineType
        {
            get { return _lineType; }
            set { _lineType = value; }
        }

        public RoofWireLineEdgeType EdgeType                        // only valid when LineType is Edge
        {
            get { return _edgeType; }
            set { _edgeType = value; }
        }
        
        /// <summary>
        /// True only for Ridge and HipRidge; TransitionRidge is not counted.
        /// </summary>
        public bool IsRidgeCapType() => LineType == RoofWireLineType.Ridge || LineType == RoofWireLineType.HipRidge;

		/// <summary>
		/// This default survives Read when the file has no fascia field, because Read only
		/// overwrites it when ReadField reports success.
		/// </summary>
		public double FasciaThickness { get; set; } = 762.0;

		/// <summary>
		/// Supplies the options of the parent-face property and the default parent face. Read and
		/// Write do not touch it, so a line read from a file starts with an empty list.
		/// </summary>
		public List<SktFaceID> FaceIDs
        {
            get { return _faceIDs; }    // faceIDs are transient puts where this wire is connected to faces in planning and roof plane detection.  
            set { _faceIDs = value; }   // They are no longer maintained and used to be used in 3d wire editing classic for collect loops
        }
        List<SktFaceID> _faceIDs = new List<SktFaceID>();

        private int _wireAreaID;                                    // every wire line must belong to one area to assist
        public int WireAreaID                                       // in creating areas in 3D.  A 3D area contains multiple wire lines 
	    {
            get { return _wireAreaID; }                           // When a Sketch $V2 file is read, lines that are top level children of 
		    set { _wireAreaID = value; }                            // sketch (NOT in areas) have ID zero and should not be used.
	    }      

        #region " Static "

		/// <summary>
		/// Chains the base type IDs before adding RoofWireLine, so IsA answers true for this type
		/// and every base type; the static is hidden with new rather than overridden.
		/// </summary>
		new protected static void AddToTypeIDs( TypeIDs typeIDs )
		{
			Dimensioned.AddToTypeIDs( typeIDs );
			typeIDs.Add( TypeID.RoofWireLine );
		}

		/// <summary>
		/// Builds the type list once, at static initialization, and it is shared by every instance
		/// through the base constructor.
		/// </summary>
		private static TypeIDs InitTypeIDs()
		{
			TypeIDs typeIDs = new TypeIDs();
			AddToTypeIDs( typeIDs );
			return typeIDs;
		}

		private static TypeIDs _typeIDs = InitTypeIDs();

		#endregion " Static "

		#region " Creation, Copy  "

        /// <summary>
        /// distance within which a break point snaps to an end of the line
        /// </summary>
        const double SNAP_DISTANCE = 381.0;

        // Select results, as CameraSelect's comment gives them: -1 no hit, 0 an invalid
        // return, 1 ok (the edge), 2 the hotspot (near enough to highlight); callers count > 0 as a hit.
        const int NO_SELECT = -1;
        /// <summary>
        /// PlanSelect and CameraSelect return one of these four values; INVALID is a miss that
        /// still passes the early checks.
        /// </summary>
        const int INVALID = 0;
        const int EDGE_SELECT = 1;
        const int HIGHLIGHT_SELECT = 2;

        /// <summary>
        /// Returned as the default code, and TrimStart removes it from the Name in SetLineID before
        /// the number is parsed.
        /// </summary>
        private const char DEFAULT_CODE = 'L';

        /// <summary>
		/// Create an instance of a RoofWireLine within the Sketch container. 
		/// This constructor is not usually called by clients.  
		/// Clients should access RoofWire object via standard ObjectsContainer APIs
		/// </summary>
		/// <param name="container"></param>
		/// <param name="objID"></param>
		public RoofWireLine( ObjectsContainer container, SktID objID
            )
			: base( container, TypeID.RoofWireLine, objID, _typeIDs )
		{
            // Starts with an empty render list, so CameraDisplay can test IsEmpty without a null
            // check and build the box on first draw.
            _boundingCube = new RenderList();
		}

        /// <summary>
        /// Read from the level, not stored on the line; it gates the parent-face property and
        /// GetGroup's face lookup.
        /// </summary>
        public bool GetIsWireFaceGroupMode()
        {
            return GetLevel().IsWireFaceGroupMode;
        }
		/// <summary>
		/// This Function Copies every thing in this object to an other object of the same type (without considering ID)
		/// </summary>
		/// <param name="srcObj"></param>
		/// <param name="pFixup"></param>
        /// <param name="pPath"></param>
		/// <returns></returns>
		protected override bool CopyFrom( Base srcObj, Fixup<SktID> pFixup, SktIDPath pPath )
		{
			// The cast throws InvalidCastException if srcObj is not a RoofWireLine. Point IDs are
			// copied raw here and are remapped later by FixupIDs.
			RoofWireLine coOwner = ( RoofWireLine ) srcObj;
			
			Pt0Id	= coOwner.Pt0Id;
			Pt1Id	= coOwner.Pt1Id;
            LineType = coOwner.LineType;
            EdgeType = coOwner.EdgeType;
			WireAreaID   = coOwner.WireAreaID;
			LineID       = coOwner.LineID;
			Overhang     = coOwner.Overhang;
			FasciaThickness = coOwner.FasciaThickness;

            // Goes through GetParentFaceID, so the copy receives the source's resolved face: 0
            // outside wire-face group mode under a RoofWireFrame2, or a default picked from the
            // source's FaceIDs when none was set.
            this.SetParentFaceID(coOwner.GetParentFaceID());
            // A new list, so adding or clearing faces on one line does not change the other.
            FaceIDs = new List<SktFaceID>( coOwner.FaceIDs);

			ImportName = coOwner.ImportName;

            // Base state is copied after this class's fields, and its result is the one returned.
            return base.CopyFrom( srcObj, pFixup, pPath );
		}

		/// <summary>
		/// This function fixup all internal ids of object. It will be called in copy, fixup,  read, etc.
		/// </summary>
		/// <param name="fixup"></param>
		public override void FixupIDs( Fixup<SktID> fixup )
		{
			// Each ID goes through a local because a property cannot be passed by ref; the
			// remapped value is then written back. Face IDs are not remapped here.
			SktID ptID0 = this.Pt0Id;
			fixup.FixupID( ref ptID0 );
			this.Pt0Id = ptID0;

			SktID ptID1 = this.Pt1Id;
			fixup.FixupID( ref ptID1 );
			this.Pt1Id = ptID1;

            base.FixupIDs( fixup );
		}

		#endregion " Creation, Copy  "

		#region " Read/Write  "

		/// <summary>
		/// This function comes from IDumpableObject and reads the objects from a file in memory and assign them to current object.
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		public override bool Read( InStream stream )
		{
			// Point, parent-face, line-type and edge-type fields start at 0 before reading, so a
			// missing tag gives 0. The later numeric fields start from the current value and are
			// assigned only when ReadField returns true.
			SktID ptID = 0;
			stream.ReadField( SketchTag.ATTR_SKT_FN_PT0_INDEX, ref ptID );
			this.Pt0Id = ptID;

			ptID = 0;
			stream.ReadField( SketchTag.ATTR_SKT_FN_PT1_INDEX, ref ptID );
			this.Pt1Id = ptID;

            SktFaceID parentFaceID = 0;
            stream.ReadField(SketchTag.ATTR_SKT_FN_ROOF_LINE_PARENT_FACE, ref parentFaceID);
            // Assigned straight to the field, bypassing SetParentFaceID and any default
            // resolution.
            _parentFaceID = parentFaceID;

            int lt = 0;
			stream.ReadField( SketchTag.ATTR_SKT_FN_ROOF_LINE_TYPE, ref lt );
            // The int is cast to the enum without a range check; a value with no matching case
            // ends up as None in GetLineTypeForProperty.
            this.LineType = (RoofWireLineType) lt;

            int et = 0;
            stream.ReadField(SketchTag.ATTR_SKT_FN_ROOF_EDGE_TYPE, ref et);
            this.EdgeType = (RoofWireLineEdgeType)et;
            
            // Seeding with the current value keeps it when the tag is absent, even though the
            // result is also tested.
            int areaID = this.WireAreaID;
			if ( stream.ReadField( SketchTag.ATTR_SKT_FN_AREA_ID, ref areaID ) )
				this.WireAreaID = areaID;

            int lineID = this.LineID;
			if ( stream.ReadField( SketchTag.ATTR_SKT_FN_ROOF_WIRE_LINE_ID, ref lineID ) )
				this.LineID = lineID;

            double dblStore = Overhang;
			if ( stream.ReadField( SketchTag.ATTR_SKT_FN_ROOF_WIRE_LINE_OVERHANG, ref dblStore ) )
				Overhang = dblStore;			
			
            dblStore = FasciaThickness;
			if ( stream.ReadField( SketchTag.ATTR_SKT_FN_ROOF_WIRE_LINE_FASCIA_THICKNESS, ref dblStore ) )
				FasciaThickness = dblStore;

            // A missing tag leaves false, because the local is reset before each ReadBool.
            bool bParapet = false;
			stream.ReadBool( SketchTag.ATTR_SKT_FN_ROOF_LINE_PARAPET, ref bParapet );
			this.SubTypeParapet = bParapet;

            bool bCornice = false;
			stream.ReadBool( SketchTag.ATTR_SKT_FN_ROOF_LINE_CORNICE_STRIP, ref bCornice );
			this.SubTypeCorniceStrip = bCornice;

			// The base reads its own fields last, and only its result is returned; failures in the
			// reads above are not reported.
			bool b = base.Read( stream );
			return b;
		}
        [SktSketchSchemaSimpleType(TAG = "ATTR_SKT_FN_ROOF_LINE_TYPE", TypeOfData = SktTypeOfData.type_enumeration, FullEnumName = "Sketch.Busi.RoofWireLineType")]

        /// <summary>
        /// This function writes the object to the stream
        /// </summary>
        /// <param name="stream"></param>
        public override void Write( OutStream stream )
		{
			// Enums are written as ints to match Read, and the field order here matches the order
			// Read uses.
			stream.WriteField( SketchTag.ATTR_SKT_FN_PT0_INDEX, this.Pt0Id );
            stream.WriteField( SketchTag.ATTR_SKT_FN_PT1_INDEX, this.Pt1Id );
            stream.WriteField( SketchTag.ATTR_SKT_FN_ROOF_LINE_TYPE, ( int ) this.LineType );
            stream.WriteField( SketchTag.ATTR_SKT_FN_ROOF_EDGE_TYPE, (int)this.EdgeType );
            // GetParentFaceID can store a default face as a side effect of writing. It writes 0
            // outside wire-face group mode or when the parent is not a RoofWireFrame2, whatever
            // the field holds.
            stream.WriteField( SketchTag.ATTR_SKT_FN_ROOF_LINE_PARENT_FACE, GetParentFaceID() );
            stream.WriteField( SketchTag.ATTR_SKT_FN_AREA_ID, this.WireAreaID );
            stream.WriteField( SketchTag.ATTR_SKT_FN_ROOF_WIRE_LINE_ID, this.LineID );
			stream.WriteField( SketchTag.ATTR_SKT_FN_ROOF_WIRE_LINE_OVERHANG, this.Overhang );
			stream.WriteField( SketchTag.ATTR_SKT_FN_ROOF_WIRE_LINE_FASCIA_THICKNESS, this.FasciaThickness );

			stream.WriteBool( SketchTag.ATTR_SKT_FN_ROOF_LINE_PARAPET, this.SubTypeParapet );			
			stream.WriteBool( SketchTag.ATTR_SKT_FN_ROOF_LINE_CORNICE_STRIP, this.SubTypeCorniceStrip );
			base.Write( stream );
		}
		#endregion " Read/Write  "

		#region " Attributes Queries and Commands  "

		/// <summary>
		/// gets ID of point at other end of the line in sketch space (not ActiveWireArea)
		/// </summary>
		/// <param name="ptID"></param>
		/// <returns></returns>
        public SktID GetOppPtID( SktID ptID )
        {
            // For a line with ends 5 and 9, passing 9 returns 5 and passing 5 returns 9. Any other
            // ID returns 0, which GetAngle360 tests with IsValid.
            if (ptID == Pt0Id)
                return Pt1Id;

            if (ptID == Pt1Id)
                return Pt0Id;

            return 0;
        }

		#endregion " Attributes Queries and Commands  "

        #region " Properties "
        // This function retrun the value of a property by prop id from current object
		public override void GetProperties( Properties props )
		{
			// The parent-face property is offered only when the line knows at least one face;
			// IsValidProperty can still hide it.
			base.GetProperties( props );
            
            if (this.FaceIDs.Count > 0)
            {
                AddProperty(PropID.ROOF_LINE_PARENT_FACE, props);

            }
  
			AddProperty( PropID.ROOF_LINE_TYPE, props );

			AddProperty( PropID.OverhangOffset, props );
			AddProperty( PropID.FasciaThicknes, props );
		}

		// This function assign the value of the properties to this object
		public override bool GetProperty( PropID id, Property prop )
		{
			switch ( id )
			{
				// The value starts as the resolved parent face. If the stored face is still 0, the
				// first face in FaceIDs becomes the value; for example FaceIDs {3, 7} outside
				// group mode give value 3 with options 3 and 7. Every face is listed as an option
				// under its face name.
				case PropID.ROOF_LINE_PARENT_FACE:
					{
                        prop.Value = GetParentFaceID();

                        bool defaultFaceFound = false;
                        foreach (SktFaceID faceId in FaceIDs)
                        {
                            if (!defaultFaceFound && this._parentFaceID == 0)
                            {
                                prop.Value = faceId;
                                defaultFaceFound = true;
                            }
                            
                            prop.AddOption(faceId, IDMethods.ToFaceName(faceId));
                        }
					}

					break;
				// Shows the combined type from GetLineTypeForProperty. The two transition options
				// are offered only when the transition spec is on, and the whole choice is
				// read-only in Valbenix items mode or image inspection mode.
				case PropID.ROOF_LINE_TYPE:
                    {
                        prop.Value = GetLineTypeForProperty();
                        prop.AddOption(RoofWireLineTypeProperty.None, SktRC.StringNone);
                        prop.AddOption(RoofWireLineTypeProperty.Edge, RS.EDGE_AUTO);
                        prop.AddOption(RoofWireLineTypeProperty.Eave, RS.EAVE);
                        prop.AddOption(RoofWireLineTypeProperty.Rake, RS.RAKE);
                        prop.AddOption(RoofWireLineTypeProperty.Valley, RS.VALLEY);
                        prop.AddOption(RoofWireLineTypeProperty.Ridge, RS.RIDGE);
                        prop.AddOption(RoofWireLineTypeProperty.HipRidge, RS.HIP_RIDGE);
                        prop.AddOption(RoofWireLineTypeProperty.Flash, RS.FLASHING);
                        prop.AddOption(RoofWireLineTypeProperty.StepFlash, RS.STEP_FLASHING);
                        if (IsOn(Spec.UsbrimeRelRoofTransitionVars))
                        {
                            prop.AddOption(RoofWireLineTypeProperty.TransitionRidge, RS.T_RIDGE);
                            prop.AddOption(RoofWireLineTypeProperty.TransitionValley, RS.T_VALLEY);
                        }

                        if (ValbenixItemsModeIsOn() || ImageInspectionModeIsOn())
                        {
                            prop.ReadOnly = true;
                        }
                    }                    
					break;
				// Shown in inches or metric units, bounded from 0 to DimDefs.MaxEaveOverhang.
				case PropID.OverhangOffset:
					prop.Value = Overhang;
                    prop.SetDefaultUnits(SktDimensionUnit.Inch, GetIsMetric());
					prop.SetRange( 0, DimDefs.MaxEaveOverhang, 127.0 );
					break;
				// Shows the object ID as read-only text.
				case PropID.Name:
					prop.Value = ID.ConvertToString();
					prop.ReadOnly = true;
					break;
				// Same units and lower bound as the overhang, with DimDefs.MaxFasciaThickness as
				// the upper limit.
				case PropID.FasciaThicknes:
					prop.Value = FasciaThickness;
                    prop.SetDefaultUnits(SktDimensionUnit.Inch, GetIsMetric());
					prop.SetRange( 0, DimDefs.MaxFasciaThickness, 127.0 );
					break;
				default:
					return base.GetProperty( id, prop );
			}
			return true;
		}

		// This function sets the value of properties to current object.
		public override Result SetProperty( Property prop, ref UpdateType updateFlags, Properties dependentProps )
		{
			// Handled cases return this default Result; only the default branch returns the base
			// result.
			Result result = new Result();
			bool wireObjHasChanged = false;
			switch ( prop.ID )
			{
				// Accepted only when the value really is a face ID. No update flags are raised and
				// the frame cache is not cleared.
				case PropID.ROOF_LINE_PARENT_FACE:	// inherited value
					if (prop.IsSktFaceIDValue)
                    {
                        _parentFaceID = prop.SktFaceIDValue;
                    }
					break;
				// Casts Value to RoofWireLineTypeProperty, so the value must be one of those enum
				// values or a matching int. Marks the object CHANGED and clears the frame cache
				// below.
				case PropID.ROOF_LINE_TYPE:	// inherited value
                    {
                        SetByPropertyLineType((RoofWireLineTypeProperty)prop.Value);
                        updateFlags |= UpdateType.CHANGED;
                        wireObjHasChanged = true;
                    }                   
					break;
				// Values of any sign are stored; a non-double value is ignored. Geometry and
				// bounding-cube updates are requested because the overhang line moves.
				case PropID.OverhangOffset:  
					if ( prop.Value is double )
					{
						this.Overhang = ( double ) prop.Value;
						updateFlags |= UpdateType.Geometry;
						updateFlags |= UpdateType.UpdateBoundingCube;
						wireObjHasChanged = true;
					}
					break;
				// Negative values and non-doubles are dropped. An accepted value raises no update
				// flags but still clears the frame cache.
				case PropID.FasciaThicknes:
					if ( prop.Value is double )
					{
						double t = ( double ) prop.Value;
						if(t >= 0)
						{
							this.FasciaThickness = t;
							wireObjHasChanged = true;
						}
					}
			        break;
                    default:
                        result = base.SetProperty(prop, ref updateFlags, dependentProps);
                        break;
            }
            //call clearcache, cannot call clearcache on SetProperty in Dimensioned, since this also gets called when the roof plane direction changes,
            //which isn't folded into the RoofWirePoint and thus the Fascia
            if (wireObjHasChanged)
            {
                // Only a RoofWireFrame parent holds the cache, so lines under any other parent
                // skip this step.
                var wire = Parent as RoofWireFrame;
                if (wire != null)
                {
                    wire.ClearCache();
                }
            }
            return result;
		}

        /// <summary>
        /// Folds LineType and EdgeType into one choice. For example, Edge with EdgeType Rake gives
        /// Rake, and Edge with EdgeType None or Flat gives the automatic Edge. Any unmatched line
        /// type gives None.
        /// </summary>
        private RoofWireLineTypeProperty GetLineTypeForProperty()
        {
            switch (this.LineType)
            {
                case RoofWireLineType.Edge:
                    {
                        switch (EdgeType)
                        {
                            case RoofWireLineEdgeType.Eave: return RoofWireLineTypeProperty.Eave;
                            case RoofWireLineEdgeType.Rake: return RoofWireLineTypeProperty.Rake;
                            default: return RoofWireLineTypeProperty.Edge;
                        }
                    }                    
                case RoofWireLineType.Ridge:
                    return RoofWireLineTypeProperty.Ridge;
                case RoofWireLineType.Valley:
                    return RoofWireLineTypeProperty.Valley;
                case RoofWireLineType.HipRidge:
                    return RoofWireLineTypeProperty.HipRidge;
                case RoofWireLineType.Flash:
                    return RoofWireLineTypeProperty.Flash;
                case RoofWireLineType.StepFlash:
                    return RoofWireLineTypeProperty.StepFlash;
                case RoofWireLineType.TransitionRidge:
                    return RoofWireLineTypeProperty.TransitionRidge;
                case RoofWireLineType.TransitionValley:
                    return RoofWireLineTypeProperty.TransitionValley;
                default:
                    return RoofWireLineTypeProperty.None;
            }
        }

        /// <summary>
        /// The inverse of GetLineTypeForProperty. Eave and Rake set both LineType and EdgeType;
        /// every other choice sets only LineType. A value with no case leaves LineType unchanged.
        /// </summary>
        private void SetByPropertyLineType(RoofWireLineTypeProperty lineType)
        {
            switch (lineType)
            {
                case RoofWireLineTypeProperty.None:
                    this.LineType = RoofWireLineType.None;
                    break;
                case RoofWireLineTypeProperty.Edge:
                    this.LineType = RoofWireLineType.Edge;
                    break;
                case RoofWireLineTypeProperty.Eave:
                    this.LineType = RoofWireLineType.Edge;
                    EdgeType = RoofWireLineEdgeType.Eave;
                    break;
                case RoofWireLineTypeProperty.Rake:
                    this.LineType = RoofWireLineType.Edge;
                    EdgeType = RoofWireLineEdgeType.Rake;
                    break;
                case RoofWireLineTypeProperty.Ridge:
                    this.LineType = RoofWireLineType.Ridge;
                    break;
                case RoofWireLineTypeProperty.Valley:
                    this.LineType = RoofWireLineType.Valley;
                    break;
                case RoofWireLineTypeProperty.HipRidge:
                    this.LineType = RoofWireLineType.HipRidge;
                    break;
                case RoofWireLineTypeProperty.Flash:
                    this.LineType = RoofWireLineType.Flash;
                    break;
                case RoofWireLineTypeProperty.StepFlash:
                    this.LineType = RoofWireLineType.StepFlash;
                    break;
                case RoofWireLineTypeProperty.TransitionRidge:
                    this.LineType = RoofWireLineType.TransitionRidge;
                    break;
                case RoofWireLineTypeProperty.TransitionValley:
                    this.LineType = RoofWireLineType.TransitionValley;
                    break;
            }
            // Resetting here means that choosing Edge, or any non-edge type, clears an old Eave or
            // Rake, so IsEave and IsRake fall back to judging by slope.
            if (lineType != RoofWireLineTypeProperty.Eave && lineType != RoofWireLineTypeProperty.Rake)
            {
                EdgeType = RoofWireLineEdgeType.None;
            }
        }

        /// <summary>
        /// Returns false for a null property before reading its ID.
        /// </summary>
        public override bool IsValidProperty( Property prop )
		{
			if ( prop == null )
				return false;
			bool valid;
			switch ( prop.ID )
			{
                case PropID.ROOF_LINE_PARENT_FACE:
					// The parent face is editable only in wire-face group mode with a
					// RoofWireFrame2 parent, the same condition GetParentFaceID checks.
					valid = GetIsWireFaceGroupMode() && this.Parent != null && this.Parent.IsA( TypeID.RoofWireFrame2 );
					break;
				case PropID.ROOF_LINE_TYPE:
					valid = true;
					break;
				case PropID.OverhangOffset:
					// Overhang and fascia apply only to edge lines, so they are hidden for every
					// other type.
					valid = this.LineType == RoofWireLineType.Edge;
					break;
				case PropID.FasciaThicknes:
					valid = this.LineType == RoofWireLineType.Edge;
					break;
				case PropID.Name:
				case PropID.ShowLabel:
					// Name and ShowLabel are always hidden for wire lines, even though GetProperty
					// can still answer Name.
					valid = false;
					break;
				default:
					valid = base.IsValidProperty( prop );
					break;
			}
			return valid;
		}
        #endregion " Properties "
        #region " Geometry Calculation "
        /// <summary>
        /// Returns null unless the parent is a RoofWireFrame, the line is an Edge, exactly one face
        /// touches it and that face's polygon has a matching side. With Overhang 0 it returns the
        /// line unchanged; otherwise it offsets the line sideways and projects the result onto the
        /// face plane.
        /// </summary>
        public LineSeg GetOverhangLineSegNonClipped()
		{
			if ( this.Parent as RoofWireFrame == null )
				return null;
			if ( this.LineType != RoofWireLineType.Edge )
				return null;

			RoofWireFaces faces = GetConnectedFaces();
			// An edge between two faces, or one touching no face, has no single face to hang an
			// overhang from.
			if ( faces.Count != 1 )
				return null;

			RoofWireFace face = faces[ 0 ];
			LineSeg line = this.GetLine();
			if ( Overhang == 0 )
				return line;

			// An Overhang of -300 gives the same 300 offset as +300; the direction comes only from
			// the face.
			double overhang = Math.Abs(Overhang);
			Polygon polygon = face.Polygon2D;
			int side0Index = -1;
			//find line that is one side of pEdge --> there should only be one
			for ( int i = 0; i < polygon.Count; i++ )
			{
				if( AreTheSameXY( polygon.GetSide( i ), line ) )
				{
					side0Index = i;
					break;
				}
			}
			if ( side0Index < 0 )
				return null; // we did not find a matching line --> this is bad

			PointD pSurfNormal = polygon.GetSurfaceNormal();
			PointD pVectorSide0 = polygon.GetSide( side0Index ).GetVectorXY();
			// Crossing the face normal with the side vector gives a vector perpendicular to that
			// side, and normalizing it in XY makes the translation distance equal the overhang in
			// plan.
			PointD pVectorSide0XYNormalized = PointD.CrossProduct( pSurfNormal, pVectorSide0 ).NormalizeXY();
			PointD pVectorOverhang = pVectorSide0XYNormalized * overhang;
			
			LineSeg pOverhangLine = line.Translate( pVectorOverhang );
			PlaneEq plane = face.FacePlaneEq;
			// The translated line keeps the original Z values, so its Z is recomputed to lie on
			// the face plane.
			return pOverhangLine.ProjectZToPlane( plane );
		}

		/// <summary>
		/// Z is ignored, and each end is matched with IsEqualByDistanceXY, so segments with swapped
		/// ends count as the same.
		/// </summary>
		private static bool AreTheSameXY(LineSeg a, LineSeg b)
		{
            return (a.P0.IsEqualByDistanceXY(b.P0) && a.P1.IsEqualByDistanceXY(b.P1)) ||
                   (a.P0.IsEqualByDistanceXY(b.P1) && a.P1.IsEqualByDistanceXY(b.P0));
		}

        /// <summary>
        /// get line
        /// </summary>
        /// <returns></returns>
        public LineSeg GetLine()
        {
            // The cast and the point lookups throw if Parent is null or is not a RoofWireFrame;
            // callers that cannot guarantee this, such as GetOverhangLineSegNonClipped, check the
            // parent first.
            var frame = (RoofWireFrame)Parent;
            var p0 = frame.GetPointXY(this.Pt0Id);
            var p1 = frame.GetPointXY(this.Pt1Id);
            return new LineSeg(p0, p1);
        }
        /// <summary>
        /// This function gets the line. If the line has utilized shrink wrap mode, this will get the 3D line
        /// </summary>
        /// <returns></returns>
        public LineSeg GetLine3D()
        {
            // Both ends start at the origin. The result is a real 3D line only when a face, or a
            // hole inside a face, holds each end; otherwise it is a zero-length segment at the
            // origin, which GetLinearMeasurement detects.
            PointD p0 = PointD.Origin;
            PointD p1 = PointD.Origin;
            var frame = Parent as RoofWireFrame;
            if (frame != null)
            {
                RoofWireFace face0 = null;
                RoofWireFace face1 = null;
                // A face is remembered for each end as soon as it contains that point, and later
                // faces replace it until both ends have one.
                foreach (var face in frame.GetFaces())
                {
                    if (IsPointPartOfFace(face, Pt0Id))
                    {
                        face0 = face;
                    }

                    if (IsPointPartOfFace(face, Pt1Id))
                    {
                        face1 = face;
                    }

                    if (face0 != null && face1 != null)
                    {
                        break;
                    }
                }

                if (face0 != null && face1 != null)
                {
                    // Each end is read through the face that holds it, since the frame's GetPoint
                    // needs a face to give a 3D position.
                    frame.GetPoint(Pt0Id, face0, out p0);
                    frame.GetPoint(Pt1Id, face1, out p1);
                }
            }

            return new LineSeg(p0, p1);
        }
        /// <summary>
        /// This function splits the line into intervals, leaving out the parts covered by attached reference lines of a ridge in Valbenix items mode
        /// </summary>
        /// <returns></returns>
        public TIntervals GetLineIntervals()
        {
            var result = new TIntervals();
            // The whole line is the interval 0 to 1; each ridge reference line attached to it in
            // Valbenix items mode removes its own span, so the result may be split into several
            // pieces.
            result.AddAndCombine(new TInterval(true, 0, 1));

            // RefLine children live on the frame group two levels up, so without that group there
            // is nothing to subtract.
            var frameGroup = Parent?.Parent as RoofWireFrameGroup;
            if (frameGroup == null)
            {
                return result;
            }

            // Only ridge lines in Valbenix items mode are split; every other line keeps the single
            // 0 to 1 interval.
            if (this.LineType != RoofWireLineType.Ridge || !ValbenixItemsModeIsOn())
            {
                return result;
            }

            LineSeg line = GetLine();
            PointD lineP0 = line.P0;
            PointD lineP1 = line.P1;

            foreach (var child in frameGroup.ChildrenOfType<RefLine>())
            {
                if (child.AttachedToObjId == this.ID)
                {
                    GeomD controlPoints = child.GetControlPoints();
                    // Both control points are turned into T values along this line's XY segment.
                    // For example, T values 0.25 and 0.5 leave kept intervals 0 to 0.25 and 0.5 to
                    // 1.
                    double t0 = PointD.TValue(controlPoints[0], lineP0, lineP1);
                    double t1 = PointD.TValue(controlPoints[1], lineP0, lineP1);
                    result.AddAndCombine(new TInterval(false, t0, t1)); //AddAndCombine subtracts the intervals                    
                }
            }

            return result;
        }

        /// <summary>
        /// This function returns a list of lines that should be side by side with the valbenix items
        /// </summary>
        /// <returns></returns>
        public LineSegs GetLineSegsToDraw()
        {
            // Maps every interval flagged true onto the XY line, so a ridge with no attached
            // reference lines returns one segment covering the whole line.
            TIntervals tIntervals = GetLineIntervals();
            LineSeg wholeLine = GetLine();
            return tIntervals.GetLineSegsByBool(wholeLine, true);
        }
        #endregion " Geometry Calculation "

        #region " Draw  "
        /// <summary>
        /// هل هذه النقطة تنتمي الى الوجه ام لا
        /// </summary>
        private static bool IsPointPartOfFace(WireArea face, SktID ptID)
        {
            // A null face gives false. The face's own point IDs are checked first, then each
            // RoofWireHole child is searched recursively, so points on nested holes count as part
            // of the outer face.
            if (face == null)
            {
                return false;
            }
            if (face.PointIDs.Contains(ptID))
            {
                return true;
            }
            else
            {
                foreach (var hole in face.ChildrenOfType<RoofWireHole>())
                {
                    if (IsPointPartOfFace(hole, ptID))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// This function returns a value which indicates mouse point is on the line
        /// </summary>
        /// <param name="dp"></param>
        /// <param name="pt"></param>
        /// <param name="record"></param>
        public override int PlanSelect( DisplayParams dp, PointD pt, SelectionRecord record = null )
		{
            // Taken case by case, this rejects every call outside wire mode, because the EXT_UNSET
            // flag is either off or on. So a hit needs a display, CanSelect and wire mode.
            if (dp == null || !this.CanSelect(dp) || (!RoofWireFrame2.IsWireMode(this) && (!dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.EXT_UNSET)
                                                                                            || (this.WireAreaID > 0 && this.WireAreaID != dp.view.WireAreaID || dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.EXT_UNSET)))))
            {
				return NO_SELECT;
            }

			if ( dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.EXT_UNSET) )
				return NO_SELECT;

			PointD nearestPt;
			// SnapPointXY returns the T of the nearest point, and Range0_1 rejects points whose
			// projection falls beyond either end.
			double d = this.GetLine().SnapPointXY( pt, out nearestPt, 0.000001 );
			if ( SktMathExt.Range0_1( d ) )
			{
                var shortLineSelectDis = dp.view.GetSelectionDistance();
                double distance = nearestPt.Distance2D( pt );
                // With a selection distance of 10, a distance of 25 returns EDGE_SELECT, 45
                // returns HIGHLIGHT_SELECT, and 60 falls through to INVALID.
                if (SktMathExt.LE(distance, shortLineSelectDis * 3.0))
					return EDGE_SELECT;
                if (SktMathExt.LE(distance, shortLineSelectDis * 5.0))
					return HIGHLIGHT_SELECT;
			}

			return INVALID;
		}

        /// <summary>
        /// Uses the roof hide and outline flags, so wire lines follow the roofs' selective view
        /// settings.
        /// </summary>
        protected override bool GetSelectiveViewFlags(out SelectiveViewFlags hide, out SelectiveViewFlags outline)
        {
            hide = SelectiveViewFlags.ROOFS_HIDE;
            outline = SelectiveViewFlags.ROOFS_OUTLINE;
            return true;
        }

        /// <summary>
        /// Hidden or outlined roofs, or the EXT_UNSET display flag, block selection before the base
        /// checks run.
        /// </summary>
        public override bool CanSelect(DisplayParams dp)
        {
            SelectiveViewMode mode = GetSelectiveViewMode(_piElementType, _piElementClass, dp);
            if (mode == SelectiveViewMode.HIDE || mode == SelectiveViewMode.OUTLINE)
            {
                return false;
            }
            else if (dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.EXT_UNSET))
            {
                return false;
            }
            return base.CanSelect(dp);
        }

		/// <summary>
		/// Check whether lines are selected
		/// </summary>
		/// <param name="dp"></param>
		/// <param name="nearPt"></param>
		/// <param name="farPt"></param>
        /// <param name="intersectPt"></param>
        /// <param name="t"></param>
        /// <returns>-1 no hit, 0 is an invalid return, 1 ok, 2 hotspot</returns>
		public override int CameraSelect( DisplayParams dp, PointD nearPt, PointD farPt, out PointD intersectPt, out double t )
		{
            // The out values are set first so that every early return leaves the origin and T 0.
            intersectPt = PointD.Origin;
            t = 0;

            SelectiveViewMode mode = GetSelectiveViewMode(_piElementType, _piElementClass, dp);
            if (dp == null || !RoofWireFrame2.IsWireMode( this ) || mode == SelectiveViewMode.HIDE || mode == SelectiveViewMode.OUTLINE)
            {
                return NO_SELECT;
            }
            
			// Image alignment mode returns INVALID rather than NO_SELECT, so callers see a miss
			// that still passed the mode checks.
			if ( ImageAlignmentModeIsOn() )
				return INVALID;

			// Uses the 3D line, so ends that resolve to no face put both ends at the origin and
			// the projected segment collapses to a point.
			LineSeg line = this.GetLine3D();
			PointD wireSpan0 = line.P0;
			PointD wireSpan1 = line.P1;

			// Both ends and the near point are projected to screen space, so the hit test below
			// works in pixels.
			PointD segPt0 = dp.engine.Project( wireSpan0 );
			PointD segPt1 = dp.engine.Project( wireSpan1 );
			PointD pt = dp.engine.Project( nearPt );

			PointD projectedIntersectPt;
			double t0 = new LineSeg(segPt0,segPt1).SnapPointXY( pt,out projectedIntersectPt, 0.000001 );

			if ( SktMathExt.LT0( t0 ) || SktMathExt.GT1( t0 ) )
			{
				return INVALID;
			}

			if ( !SktMathExt.LE( projectedIntersectPt.Distance2D( pt ), 3.0 ) ) // if we don't hit within 3 pixels, doesn't count
			{
				return INVALID;
			}

			// Reuses the screen T on the 3D line to get a model point, which is then snapped onto
			// the pick ray.
			PointD projectedWireLinePoint = line.GetPointByT( t0 );

			LineSeg workingLineSeg = new LineSeg( nearPt, farPt );
			// T is measured along the ray from nearPt to farPt. Pulling it back by 0.001 and
			// clamping at 0 places the reported hit slightly toward the near point, but never
			// before it.
			t = workingLineSeg.SnapPoint( projectedWireLinePoint, out intersectPt, 0.000001 );
			t -= .001;
            t = Math.Max( 0.0, t );
			intersectPt = workingLineSeg.GetPointByT( t );
            return EDGE_SELECT;
        }

        /// <summary>
        /// adds the lines of the same type that are connected to this one
        /// </summary>
        /// <param name="buddies"></param>
        /// <param name="pt"></param>
        /// <param name="dp"></param>
        public override void GetBuddies( Bases buddies, PointD pt, DisplayParams dp )
        {
            // Adds the lines of the same type that connect to this one through shared end points,
            // directly or through other such lines.
            RoofWireLines connectedBuddies = GetConnectedBuddies();

            if(connectedBuddies != null)
                buddies.AddRange(connectedBuddies);
        }

        /// <summary>
        /// Lazily yields the siblings under a RoofWireFrame2 that have the same LineType and a
        /// different ID. EdgeType is not compared, so eaves and rakes are buddies of each other.
        /// </summary>
        private IEnumerable<RoofWireLine> GetAllBuddies()
        {
            var frame = Parent as RoofWireFrame2;
            if(frame != null)
            {
                foreach(var l in frame.ChildrenOfType<RoofWireLine>())
                {
                    if(l.ID != this.ID && l.LineType == this.LineType)
                    {
                        yield return l;
                    }
                }
            }
        }

        /// <summary>
        /// groups the lines of the same type into connected sets and returns the other lines of the set holding this one
        /// </summary>
        /// <returns></returns>
        private RoofWireLines GetConnectedBuddies()
        {
            // Groups are built incrementally, starting with a group holding only this line. Each
            // candidate joins every group it touches, and groups it bridges are merged. For
            // example, with this line A (1-2), B (2-3), C (5-6) and D (3-5) in that order, B joins
            // A, C starts a group, and D merges both, so the result is B, C and D.
            List<RoofWireLines> found = new List<RoofWireLines>();
            List<RoofWireLines> buffer = new List<RoofWireLines>();

            RoofWireLines newLines = new RoofWireLines();
            newLines.Add(this);

            found.Add(newLines);

            foreach(var l in GetAllBuddies())
            {
                bool addedToList = false;
                buffer.Clear();

                foreach(var lines in found)
                {
                    if(Connected(lines, l))
                    {
                        lines.Add(l);
                        buffer.Add(lines);
                        addedToList = true;
                    }
                }

                // A candidate that touched two or more groups was appended to each of them, so the
                // groups are merged into one.
                if(buffer.Count > 1)
                {
                    RoofWireLines newListLines = buffer[0];
                    found.Remove(buffer[0]);

                    for(int i = 1; i < buffer.Count; i++)
                    {
                        newListLines.AddRange(buffer[i]);
                        found.Remove(buffer[i]);
                    }
                    // The HashSet drops the copies of the bridging line that were added to each
                    // merged group; the resulting order is not defined.
                    newListLines = new RoofWireLines(new HashSet<RoofWireLine>(newListLines));
                    found.Add(newListLines);
                }

                if(!addedToList)
                {
                    RoofWireLines newListLines = new RoofWireLines();
                    newListLines.Add(l);
                    found.Add(newListLines);
                }
            }

            // This line is always in some group, because merging carries it along. The returned
            // list is that group without this line and may be empty.
            foreach(var buddyLines in found)
            {
                if(buddyLines.Contains(this))
                {
                    buddyLines.Remove(this);
                    return buddyLines;
                }
            }

            return null;
        }

        /// <summary>
        /// A null or empty set, or a null line, is never connected. Otherwise the line must share
        /// at least one end point ID with a member of the set.
        /// </summary>
        private static bool Connected(RoofWireLines lines, RoofWireLine line)
        {
            if(lines == null || lines.Count < 1 || line == null)
            {
                return false;
            }
            return lines.Any(l => l.Pt0Id == line.Pt0Id || l.Pt0Id == line.Pt1Id || l.Pt1Id == line.Pt0Id || l.Pt1Id == line.Pt1Id);
        }

        /// <summary>
        /// This function decides whether this object is selected or not
        /// </summary>
        /// <param name="dp"></param>
        /// <param name="rect"></param>
        /// <returns>returns rp.SKIP_SEARCH_FROM_HERE or rp.SKIP_SEARCH_THIS is there is a problem</returns>
        public override int PlanSelect( DisplayParams dp, Rect rect )
		{
            // Same gating as the point version of PlanSelect; a hit then only needs the rectangle
            // to overlap the XY line.
            if (dp == null || !this.CanSelect(dp) || (!RoofWireFrame2.IsWireMode(this) && (!dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.EXT_UNSET)
                                                                                            || (this.WireAreaID > 0 && this.WireAreaID != dp.view.WireAreaID || dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.EXT_UNSET)))))
            {
				return NO_SELECT;
            }

			if ( dp.view.IsExtDisplayFlagOn( ViewDisplayFlags.EXT_UNSET ) )
				return NO_SELECT;

			if ( rect.Overlap( GetLine() ) )
				return EDGE_SELECT;
			return INVALID;
		}

		/// <summary>
		/// display a line in 3D
		/// </summary>
		/// <param name="dp"></param>
		public override void CameraDisplay( DisplayParams dp )
		{
			// Draws only a box around the line, and only when the line is selected, highlighted or
			// scoped and not outlined; the line itself is drawn elsewhere.
			SelectiveViewMode mode = GetSelectiveViewMode( _piElementType, _piElementClass, dp );
			if ( mode == SelectiveViewMode.HIDE )
				return;

			bool bHighlighted = dp.view.IsObjHighlighted( this.ID );
			bool bSelected = dp.view.IsObjSelected( this.ID );
			bool bScoped = dp.view.IsObjScoped( this.ID );

			if ( mode != SelectiveViewMode.OUTLINE && ( bSelected || bHighlighted || bScoped ) )
			{
                //Check to see if rednerlist was initialized
                if (_boundingCube.IsEmpty())
                {
                    LineSeg line = this.GetLine3D();
                    // The same 63.5 lifts the box origin above the line's midpoint and sets both
                    // cross-section sizes of the box.
                    double deltaZ = 63.5;
                    PointD p0 = line.P0;
                    PointD p1 = line.P1;

                    LineSeg downsizedLine = new LineSeg(p0, p1);

                    //Middle Point
                    PointD cubeOrigin = downsizedLine.GetMidPoint();
                    //Raise the cube origin above the middle point of the line
                    cubeOrigin = cubeOrigin.AddZ(deltaZ);
                    //Z Axis
                    PointD zAxis = downsizedLine.GetVector();
                    //Y Axis
                    PointD yAxis = new PointD(0, 0, 1);
                    //X Axis
                    PointD xAxis = PointD.CrossProduct(zAxis, yAxis);

                    Polygons tempBoundingCubes = new Polygons();
                    //Create the bounding cube around the line
                    dp.engine.Cube(cubeOrigin, zAxis, xAxis, yAxis, downsizedLine.GetLength(), deltaZ, deltaZ, tempBoundingCubes);

                    foreach (Polygon bound in tempBoundingCubes)
                    {
                        _boundingCube.Polygon(bound, 0);
                    }

                    // The polygons are added once, so later frames reuse them until the list is
                    // cleared.
                    _boundingCube.SetWasRendered(true);

                }

                // ForceColor overrides the per-type color from RoofWireFrame.GetLineColorFromType
                // and is the only path here that sets a line width.
                if (ForceColor != 0)
                {
                    dp.engine.SetFillColor(ForceColor);
                    dp.engine.SetLineWidth(4);
                }
                else
                {
					int color= RoofWireFrame.GetLineColorFromType(this.LineType);
					dp.engine.SetFillColor(color);
				}

                //render the line to the canvas
                _boundingCube.Render(0, dp.engine, dp.view.DisplayFlagsValue, RenderFillType.RFT_BOTH);
            }
        }

        /// <summary>
        /// Public entry point for drawing this line's children in 3D.
        /// </summary>
        public void ChildrenCameraDisplay( DisplayParams dp )
        {
            this.CamerasDisplayChildren( dp );
        }


        /// <summary>
        /// Base moves the geometry first; clearing the box afterward makes the next CameraDisplay
        /// rebuild it at the new position.
        /// </summary>
        public override void Transform( Transform transform, Base pSource )
        {
            base.Transform(transform, pSource);

            //clear the bounding cube render list, it will be rendered again on next draw
            _boundingCube.Clear();
        }

        /// <summary>
        /// Both outputs stay null when the parent is not a RoofWireFrame. Among the lines the frame
        /// reports as connecting, only Edge lines other than this one count. A later match replaces
        /// an earlier one at the same end, and the loop stops once both ends have a neighbor.
        /// </summary>
        public static void GetConnectingEdgesByEndpoint(RoofWireLine roofLine, out RoofWireLine neighbor0, out RoofWireLine neighbor1)
        {
            neighbor0 = null;
            neighbor1 = null;

            var frame = roofLine.Parent as RoofWireFrame;
            if (frame == null)
                return;

            var lines = frame.GetConnectingLines(roofLine);

            foreach (var line in lines)
            {
                if (line.LineType == RoofWireLineType.Edge && roofLine.ID != line.ID)
                {
                    if (roofLine.Pt0Id == line.Pt0Id || roofLine.Pt0Id == line.Pt1Id)
                    {
                        neighbor0 = line;
                    }

                    if (roofLine.Pt1Id == line.Pt0Id || roofLine.Pt1Id == line.Pt1Id)
                    {
                        neighbor1 = line;
                    }
                }
                
                if (neighbor0 != null && neighbor1 != null)
                    return;
            }
        }

        /// <summary>
        /// Dumps the 3D line, so unresolved ends show as origin points.
        /// </summary>
        public string DumpPoints()
        {
            return GetLine3D().DumpPoints();
        }

        #endregion " Draw  "

        #region " Measurement "

        public override bool HasPropertiesHotspot()
        {
            return true;
        }

        /// <summary>
        /// Adds one break-type linear measurement; the 3D and 2D cases differ only in which
        /// LinearMeasurement overload is used.
        /// </summary>
        public override bool GetMeasurements(Measurements mmts, uint sets, bool is3D)
		{
			Document documentIMeasurable = Document;
			if ( !Measurable.AllowMeasurements( documentIMeasurable, this ) )
				return false;

			// Set up the linear measurements.
			if ( is3D )
				mmts.Add( new LinearMeasurement( this, MSR_TYPE.MSR_BREAK, true, documentIMeasurable ) );
			else
				mmts.Add( new LinearMeasurement( this, MSR_TYPE.MSR_BREAK, documentIMeasurable, true ) );

			return true;
		}

		public override bool GetLinearMeasurement(LinearMeasurement mmt, out PointD pt0, out PointD pt1)
		{
			// Only measurement ID 0 on a line with a parent is answered. When GetLine3D returns
			// both ends at the origin, the XY line is used and display flag 0x80000000u is
			// cleared; otherwise that flag is set.
			if ( mmt.GetID() == 0 && this.Parent != null )
			{
				var line = GetLine3D();
				pt0 = line.P0;
				pt1 = line.P1;
				if (pt0.IsZero() && pt1.IsZero())
				{
					line = GetLine();
					pt0 = line.P0;
					pt1 = line.P1;
					mmt.SetDisplayFlag( 0x80000000u, false );
				} else
				{
					mmt.SetDisplayFlag( 0x80000000u, true );
				}
				
				// 3D measurements get an offset along world up.
				if ( mmt.Is3D )
					mmt.Container3D.Add( new LMC_OffsetAlongVec( new PointD( 0, 0, 1 ), false, true, true ) );

				return true;
			}

			// Any other measurement ID, or a line without a parent, yields origin points and
			// false.
			pt0 = pt1 = PointD.Origin;
			return false;
		}

        public override void PlanDisplay( DisplayParams dp )
        {
            // Outside wire mode, or when roofs are hidden or outlined, nothing is drawn, not even
            // through the base class.
            SelectiveViewMode mode = GetSelectiveViewMode(_piElementType, _piElementClass, dp);
            if (!RoofWireFrame2.IsWireMode(this) || mode == SelectiveViewMode.HIDE || mode == SelectiveViewMode.OUTLINE)
            {
                return;
            }

			// The highlight is drawn before the base drawing so the line itself is painted over
			// it.
			if ( dp.view.IsObjHighlighted( this.ID ) )
				DrawHighlightedLine( dp, this );

			base.PlanDisplay( dp );
		}

        /// <summary>
        /// This function draw a high light line for line
        /// </summary>
        /// <param name="dp"></param>
        /// <param name="line"></param>
        private static void DrawHighlightedLine( DisplayParams dp, RoofWireLine line )
		{
            // Draws two thin blue lines parallel to the XY line, one on each side of it, to mark a
            // highlighted line in plan.
            if (line == null || dp == null)
            {
                return;
            }

			LineSeg lineSeg = line.GetLine();
			PointD vec = lineSeg.GetNonNormalizedVector();
            bool isMetric;
            double scale = dp.engine.GetScale(out isMetric);
			// Width is 4 divided by the view scale, so a scale of 0.5 gives 8; a zero scale falls
			// back to 127.0.
			double width = scale != 0 ? 4.0 / scale : 127.0;

			// The line vector is rotated 90 degrees in XY and scaled by width, then the line is
			// shifted by it in both directions.
			vec = vec.RotateXY90().ScaledVector( width );
			var copy1 = lineSeg.Translate( vec );
			var copy2 = lineSeg.Translate( -vec );

			dp.engine.SetLineWidth( 1 );
			dp.engine.SetPenColor( SysCore.STDCOLOR_BLUE );
			dp.engine.SetLineStyle( RenderLineStyle.RLS_SOLID );
			dp.engine.Line( copy1 );
			dp.engine.Line( copy2 );
		}

        #endregion " Measurement "

        /// <summary>
        /// Returns "L", the same character SetLineID strips from the Name.
        /// </summary>
        public override string GetDefaultCode()
        {
            return DEFAULT_CODE.ToString();
        }

		public override Group GetGroup()
		{
            // In wire-face group mode under a RoofWireFrame2, the group of the line's parent face
            // wins when that face exists.
            if (GetIsWireFaceGroupMode())
            {
                RoofWireFrame2 wireFrameGroup = this.Parent as RoofWireFrame2;
                if (wireFrameGroup != null)
                {
                    RoofWireFace face = wireFrameGroup.GetFaceByFaceID(GetParentFaceID());
                    if (face != null)
                    {
                        return face.GetGroup();
                    }
                }
            }

			// Otherwise the group is the grandparent, and the result is null when that object is
			// not a Group or the line has no parent.
			if (this.Parent == null)
				return null;
			return this.Parent.Parent as Group;
		}

        /// <summary>
        /// No faces gives 0, one face gives that face, and several give the one with the largest 3D
        /// area. If none of several faces can be found, the stored value is left unchanged.
        /// </summary>
        private void SetDefaultParentID()
        {
            if (FaceIDs.Count == 0)
            {
                _parentFaceID = 0;
            }
            else if (FaceIDs.Count == 1)
            {
                _parentFaceID = FaceIDs[0];
            }
            else
            {
                RoofWireFace roofWireFace = GetFaceWithLargestArea();
                if (roofWireFace != null)
                {
                    _parentFaceID = roofWireFace.FaceID;
                }
            }
        }

        /// <summary>
        /// The comparison is strict, so the first of equally large faces wins and faces with zero
        /// area are never chosen. The result is null when the parent is not a RoofWireFrame or no
        /// face ID resolves.
        /// </summary>
        private RoofWireFace GetFaceWithLargestArea()
        {
            RoofWireFace roofWireFace = null;
            var roofWireFrame = Parent as RoofWireFrame;
            if (roofWireFrame != null)
            {
                double largestArea = 0;
                foreach (var id in FaceIDs)
                {
                    var face = roofWireFrame.GetFaceByFaceID(id);
                    if (face != null)
                    {
                        double area = face.Polygon3D().Area();
                        if (area > largestArea)
                        {
                            largestArea = area;
                            roofWireFace = face;
                        }
                    }
                }
            }
            return roofWireFace;
        }

        /// <summary>
        /// Names are compared case-insensitively, and an unknown name gives false. "P" matches
        /// every edge, while "EAVE" and "RAKE" use IsEave and IsRake.
        /// </summary>
        public bool DoesVariableMatchLineType(string nameStr)
        {
            bool isEqual = false;
            if (string.Compare(nameStr, "P", StringComparison.CurrentCultureIgnoreCase) == 0)
            {
                isEqual = _lineType == RoofWireLineType.Edge;
            }
            else if (string.Compare(nameStr, "EAVE", StringComparison.CurrentCultureIgnoreCase) == 0)
            {
                isEqual = IsEave;
            }
            else if (string.Compare(nameStr, "RAKE", StringComparison.CurrentCultureIgnoreCase) == 0)
            {
                isEqual = IsRake;
            }
            else if (string.Compare(nameStr, "R", StringComparison.CurrentCultureIgnoreCase) == 0)
            {
                // With the transition spec on, "R" matches only Ridge because TransitionRidge has
                // its own "TRID"; with it off, transition ridges count as ridges.
                isEqual = IsOn(Spec.UsbrimeRelRoofTransitionVars) ? _lineType == RoofWireLineType.Ridge : _lineType == RoofWireLineType.Ridge || _lineType == RoofWireLineType.TransitionRidge;
            }
            else if (string.Compare(nameStr, "VAL", StringComparison.CurrentCultureIgnoreCase) == 0)
            {
                // Valleys follow the same rule as ridges: "VAL" includes TransitionValley only
                // when the transition spec is off.
                isEqual = IsOn(Spec.UsbrimeRelRoofTransitionVars) ? _lineType == RoofWireLineType.Valley : _lineType == RoofWireLineType.Valley || _lineType == RoofWireLineType.TransitionValley;
            }
            else if (string.Compare(nameStr, "HIP", StringComparison.CurrentCultureIgnoreCase) == 0)
            {
                isEqual = _lineType == RoofWireLineType.HipRidge;
            }
            else if (string.Compare(nameStr, "FLASH", StringComparison.CurrentCultureIgnoreCase) == 0)
            {
                isEqual = _lineType == RoofWireLineType.Flash;
            }
            else if (string.Compare(nameStr, "STEPFLASH", StringComparison.CurrentCultureIgnoreCase) == 0)
            {
                isEqual = _lineType == RoofWireLineType.StepFlash;
            }
            else if (string.Compare(nameStr, "TRID", StringComparison.CurrentCultureIgnoreCase) == 0)
            {
                // "TRID" and "TVAL" never match while the transition spec is off.
                isEqual = IsOn(Spec.UsbrimeRelRoofTransitionVars) ? _lineType == RoofWireLineType.TransitionRidge : false;
            }
            else if (string.Compare(nameStr, "TVAL", StringComparison.CurrentCultureIgnoreCase) == 0)
            {
                isEqual = IsOn(Spec.UsbrimeRelRoofTransitionVars) ? _lineType == RoofWireLineType.TransitionValley : false;
            }
            return isEqual;
        }

        /// <summary>
        /// "EA" always gives 1 for any line type. "OVR" and "LF" are tested against the variable as
        /// passed, not the unformatted name, and only when non-line-item variables are wanted.
        /// </summary>
        public override bool GetVariable(string variable, out double value, ISketchTransferItemDoc item, bool includeNonLineItemVariables)
        {
            bool isMetric = GetIsMetric();
            string nameStr = variable;
            UnformatVarName(ref nameStr);
            string nameStrUpper = nameStr.ToUpper();

            if (nameStrUpper.Equals("EA"))
            {
                value = 1;
                return true;
            }

            if (includeNonLineItemVariables)
            {
                if (variable.Equals("OVR"))
                {
                    // The overhang is divided by 1524.0, or by 5000.0 in metric, the same divisors
                    // used for lengths below.
                    double inchToMM = GetIsMetric() ? 5000.0 : 1524.0;
                    value = (double)Overhang / inchToMM;
                    return true;
                }
                else if (variable.Equals("LF"))
                {
                    double inchToMM = GetIsMetric() ? 5000.0 : 1524.0;
                    value = GetLine3D().GetLength() / inchToMM;
                    return true;
                }
            }

            value = 0.0;
            // A matching line type gives the 3D length divided by the unit divisor; for example, a
            // 3D length of 15240 in non-metric gives 10. No match leaves 0 and returns false. Ends
            // that resolve to no face give length 0.
            bool isEqual = DoesVariableMatchLineType(nameStrUpper);
            if (isEqual)
            {
                value = GetLine3D().GetLength();
                value /= isMetric ? 5000.0 : 1524.0;
            }

            return isEqual;
        }

        /// <summary>
        /// Lists the variable for this line's type, plus EAVE or RAKE for edges, using meters or
        /// feet. OVR is added only for edges and LF for every line when non-line-item variables are
        /// wanted.
        /// </summary>
        public override VariableDefs GetVariableDefs(bool inclSubgroups, bool includeNonLineItemVariables)
        {
            var defs = new VariableDefs();
            SKT_DIM_UNIT units = GetIsMetric() ? SKT_DIM_UNIT.SKT_DIM_METER : SKT_DIM_UNIT.SKT_DIM_FOOT;
            switch (this.LineType)
            {
                case RoofWireLineType.Edge:
                    defs.Add(new VariableDef("P", units, 1, RS.SKETCH_TOTAL_PERIM_LEN));
                    if (this.IsEave)
                    {
                        defs.Add(new VariableDef("EAVE", units, 1, RS.TOTAL_EAVE_LEN));
                    }
                    else if (this.IsRake)
                    {
                        defs.Add(new VariableDef("RAKE", units, 1, RS.TOTAL_RAKE_LEN));
                    }
                    break;
                case RoofWireLineType.Ridge:
                    defs.Add(new VariableDef("R", units, 1, RS.TOTAL_RIDGE_LEN_LOWERCASE));
                    break;
                case RoofWireLineType.HipRidge:
                    defs.Add(new VariableDef("HIP", units, 1, RS.TOTAL_HIP_LEN_LOWERCASE));
                    break;
                case RoofWireLineType.Valley:
                    defs.Add(new VariableDef("VAL", units, 1, RS.TOTAL_VAL_LEN_LOWERCASE));
                    break;
                case RoofWireLineType.Flash:
                    defs.Add(new VariableDef("FLASH", units, 1, RS.TOTAL_FLASH_LEN));
                    break;
                case RoofWireLineType.StepFlash:
                    defs.Add(new VariableDef("STEPFLASH", units, 1, RS.TOTAL_STEPFLASH_LEN));
                    break;
                case RoofWireLineType.TransitionRidge:
                    defs.Add(new VariableDef("TRID", units, 1, RS.TOTAL_TRAN_RID_LEN_LOWERCASE));
                    break;
                case RoofWireLineType.TransitionValley:
                    defs.Add(new VariableDef("TVAL", units, 1, RS.TOTAL_TRAN_VAL_LEN_LOWERCASE));
                    break;
            }

            if (includeNonLineItemVariables)
            {
                if (this.LineType == RoofWireLineType.Edge)
                {
                    defs.Add(new VariableDef("OVR", units, 1, RS.VAR_OVERHANG));
                }
                defs.Add(new VariableDef("LF", units, 1, RS.LENGTH));
            }

            return defs;
        }

        /// <summary>
        /// This function adds the variable references for the type of this line
        /// when the line is hit, is a buddy, or only defaults are wanted.
        /// </summary>
        /// <param name="dp"></param>
        /// <param name="pt"></param>
        /// <param name="variables"></param>
        /// <param name="buddy"></param>
        /// <param name="defaultsOnly"></param>
        public override bool GetVariableCandidates( DisplayParams dp, PointD pt, VariableRefs variables, bool buddy, bool defaultsOnly )
		{
			// Always proceeds when only defaults are wanted or the line is a buddy; otherwise it
			// needs a PlanSelect result other than INVALID.
			if ( defaultsOnly || this.PlanSelect(dp, pt) != INVALID || buddy)
			{
				 switch ( this.LineType )
				{
                    case RoofWireLineType.Edge:
						variables.Add( CreateVariableRef( FormatLongVarName( "P" ) ) );
						if (this.IsEave)
                        {
							variables.Add( CreateVariableRef( FormatLongVarName( "EAVE" ) ) );
                        }
                        else if (this.IsRake)
                        {
                            variables.Add( CreateVariableRef(FormatLongVarName("RAKE")));
                        }
					    break;
                    case RoofWireLineType.Ridge:
						variables.Add( CreateVariableRef( FormatLongVarName("R") ) );
						break;
                    case RoofWireLineType.HipRidge:
						variables.Add( CreateVariableRef( FormatLongVarName("HIP") ) );
						break;
                    case RoofWireLineType.Valley:
						variables.Add( CreateVariableRef( FormatLongVarName("VAL") ) );
						break;
                    case RoofWireLineType.Flash:
						variables.Add( CreateVariableRef( FormatLongVarName("FLASH") ) );
						break;
                    case RoofWireLineType.StepFlash:
						variables.Add( CreateVariableRef( FormatLongVarName("STEPFLASH") ) );
						break;
					case RoofWireLineType.TransitionRidge:
						variables.Add( CreateVariableRef( FormatLongVarName("TRID") ) );
						break;
					case RoofWireLineType.TransitionValley:
						variables.Add( CreateVariableRef( FormatLongVarName("TVAL") ) );
						break;
					// Lines of type None offer no variable and report false.
					default:
						return false;
				}
				return true;
			}

			return false;
		}

        /// <summary>
        /// TrimStart removes every leading 'L', so "L12" gives 12. A name whose rest does not
        /// parse, such as "Lx", leaves LineID unchanged.
        /// </summary>
        public void SetLineID()
        {
            int id;
            if(Int32.TryParse(this.Name.TrimStart(DEFAULT_CODE), out id))
            {
                LineID = id;
            }
        }

        /// <summary>
		/// returns true of wire span is horizontal (has no slope/pitch)
		/// </summary>
        public bool IsFlat
        {
            get
            {
                LineSeg line = GetLine();
                PointD p0 = line.P0;
                PointD p1 = line.P1;
                // Ends whose Z values differ by up to the 6.0 tolerance count as flat; for
                // example, Z 100 and 104 are flat.
                return SktMathExt.EQ(p0.Z, p1.Z, 6.0);
            }
        }
        /// <summary>
        /// Only Edge lines qualify. An explicit Eave is true, None falls back to IsFlat, and Rake
        /// or Flat is false.
        /// </summary>
        public bool IsEave
        {
            get
            {
                if (this.LineType != RoofWireLineType.Edge)
                {
                    return false;
                }

                if (this.EdgeType == RoofWireLineEdgeType.Eave)
                {
                    return true;
                }
                if (this.EdgeType == RoofWireLineEdgeType.None)
                {
                    return IsFlat;
                }
                return false;
                
            }
        }
        /// <summary>
        /// Mirrors IsEave: an explicit Rake is true, None means sloped, and an EdgeType of Flat
        /// makes an edge neither eave nor rake.
        /// </summary>
        public bool IsRake
        {
            get
            {
                if (this.LineType != RoofWireLineType.Edge)
                {
                    return false;
                }

                if (this.EdgeType == RoofWireLineEdgeType.Rake)
                {
                    return true;
                }
                if (this.EdgeType == RoofWireLineEdgeType.None)
                {
                    return !IsFlat;
                }
                return false;
            }
        }

public bool IsEqual( RoofWireLine other )
		{
			return ( this.Pt0Id == other.Pt0Id || this.Pt0Id == other.Pt1Id ) && ( this.Pt1Id == other.Pt0Id || this.Pt1Id == other.Pt1Id );
		}

		/// <summary>
		/// gets angle of a line from one point to other end of the line
		/// </summary>
		/// <param name="basePtId"></param>
		/// <param name="angleArc"></param>
		/// <returns></returns>
		public double GetAngle360( SktID basePtId, bool angleArc )
		{
			// Returns 0 when the opposite ID is not valid; otherwise it returns the XY angle of
			// the vector from the base point to the other end. The angleArc argument does not
			// change the result.
			SktID ptId2 = this.GetOppPtID( basePtId );
            if (!ptId2.IsValid())
            {
                return 0;
            }

            var frame = (RoofWireFrame)Parent;
            var pt1 = frame.GetPointXY( basePtId );
			var pt2 = frame.GetPointXY( ptId2 );
			PointD v = PointD.VectorXY(pt1, pt2);
			return v.AngleArc;
		}

		/// <summary>
		/// Tests the XY end points with RoofWireFrame.IsOrthogonal; the cast throws if the parent
		/// is not a RoofWireFrame.
		/// </summary>
		public bool IsOrthogonal()
		{
			var frame = (RoofWireFrame)Parent;
            return RoofWireFrame.IsOrthogonal(frame.GetPointXY(Pt0Id), frame.GetPointXY(Pt1Id));
		}

        /// <summary>
        /// Convenience overload that discards the new edge ID.
        /// </summary>
        public void BreakLine(Break brk, int brkId)
        {
            SktID edgeId;
            BreakLine(brk, brkId, out edgeId);
        }

        //gets called from eave & rake copy, and in breaking lines
        public SktIDs BreakLine( Break brk, int brkId, out SktID newEdgeID )
        {
            newEdgeID = 0;
            LineSeg line = GetLine();
            PointD p0 = line.P0;
            PointD p1 = line.P1;
            // Start and end T are ordered, so bp0 is always the break point nearer to p0.
            PointD bp0 = line.GetPointByT( Math.Min( brk.GetStartT(), brk.GetEndT() ) );
            PointD bp1 = line.GetPointByT( Math.Max( brk.GetStartT(), brk.GetEndT() ) );

            // Lines under any other parent are left untouched and the method returns null.
            var frame = Parent.IsA(TypeID.RoofWireFrame) ? (RoofWireFrame) Parent : null;
            if(frame != null)
            {
                bool snappedP0 = false;
                bool snappedP1 = false;

                //geomnifloWIRE-696
                if (SktMathExt.LE(new LineSeg(p0, bp0).GetLengthXY(), SNAP_DISTANCE))
                {
                    snappedP0 = true;
                    bp0 = bp1;
                    if (brkId != LineSeg.PartIndexMiddle)
                    {
                        return null;
                    }
                    brkId = LineSeg.PartIndexLeft;
                }

                if (SktMathExt.LE(new LineSeg(p1, bp1).GetLengthXY(), SNAP_DISTANCE))
                {
                    snappedP1 = true;
                    bp1 = bp0;
                    if (brkId != LineSeg.PartIndexMiddle)
                    {
                        return null;
                    }
                    brkId = LineSeg.PartIndexRight;
                }

                // A break that reaches both ends would leave no line, so nothing is changed.
                if (snappedP0 && snappedP1)
                {
                    return null;
                }

                List<PointD> pts = new List<PointD>( 4 );
                RoofWireLineType lineType = RoofWireLineType.None;
                int edgeType = -1;
                bool processed = true;
                bool copyEdgeTypeAndFaceIDs = false;

                switch ( brkId )
                {
					// Four points, so the frame gets the pieces p0-bp0, bp0-bp1 and bp1-p1,
					// together with the edge type and face copying.
					case LineSeg.PartIndexMiddle:
						pts.Add( p0 );
						pts.Add( bp0 );
						pts.Add( bp1 );
						pts.Add( p1 );
						lineType = RoofWireLineType.Edge;
                        edgeType = 2;
                        copyEdgeTypeAndFaceIDs = true;
						break;
					case LineSeg.PartIndexLeft: //forward line
						// The point list starts at p1, so after a snap at p0 it runs p1, bp0, p0.
						pts.Add( p1 );
						pts.Add( bp0 );
						pts.Add( p0 );
						lineType = RoofWireLineType.Edge;
                            copyEdgeTypeAndFaceIDs = true;
                            edgeType = 2;
                            break;
					case LineSeg.PartIndexRight: //reverse line
						pts.Add( p0 );
						pts.Add( bp1 );
						pts.Add( p1 );
						lineType = RoofWireLineType.Edge;
                            edgeType = 2;
                            copyEdgeTypeAndFaceIDs = true;
                            break;
					// Three points keep this line's type, which splits the line at bp0 into two
					// lines. No edge type is passed and the snap-ignore points are not set.
					case LineSeg.SameLineRidge: //set to ridge - aka reverse line
					case LineSeg.SameLineValley: //set to valley - aka forward line
					case LineSeg.SameLineFlash: //set to flash - aka forward line
						pts.Add( p0 );
						pts.Add( bp0 );
						pts.Add( p1 );
						lineType = this.LineType;
                            edgeType = -1;
                            copyEdgeTypeAndFaceIDs = false;
                            break;
					// An unknown break kind changes nothing, but still clears the box and returns
					// null.
					default:
						processed = false;
						break;
                }

                SktIDs newIds = null;
                if ( processed )
                {
                    // Both the old and the new line type, the raw edge type (2 or -1), the area
                    // and the overhang are passed, and the frame reports the new edge's ID.
                    newIds = frame.AddLines( pts, this.WireAreaID, this.LineType, lineType, edgeType, this.Overhang, out newEdgeID );
                    // New lines get this line's faces, which is only possible while this line
                    // still exists.
                    CopyFaceIDsTo(newIds);
                    if (copyEdgeTypeAndFaceIDs && frame.GetRoofWireLine(newEdgeID) != null)
                    {
                        frame.SetLineSnapIgnorePoints(newEdgeID);
                    }
                    // This line is deleted last, after the new lines have been added and have read
                    // its data.
                    frame.DeleteWireLine(this.ID, false, false);
                }
                _boundingCube.Clear(); // just to make sure
                return newIds;
            }
            return null;
        }

        /// <summary>
        /// Each ID is looked up from this line; IDs that do not resolve to a RoofWireLine are
        /// skipped. A found line's face list is replaced, not extended.
        /// </summary>
        private void CopyFaceIDsTo(SktIDs lineIDs)
        {
            foreach (var newLineID in lineIDs)
            {
                var line = this.GetByID<RoofWireLine>(newLineID);
                if (line != null)
                {
                    line.FaceIDs.Clear();
                    line.FaceIDs.AddRange(this.FaceIDs);
                }
            }
        }

        //gets called from skynet copy
        public void BreakLineSkyNet( Break brk, int brkId )
        {
            // Calls the plain BreakLine, so it snaps and splits exactly like BreakLine(brk, brkId)
            // and does not move anything.
            SktID edgeId;
            BreakLine(brk, brkId, out edgeId);
        }

        /// <summary>
        /// Moves part of the line by the offset from curPt's snap point on the line to curPt,
        /// adding connector lines at the break points. Unlike BreakLine, it applies no snap
        /// distance, copies no faces, and keeps this line's type for every new line.
        /// </summary>
        public void BreakLineSkyNet(Break brk, int brkId, PointD curPt, out SktID newEdgeID)
        {
            newEdgeID = 0;
            LineSeg line = GetLine();
            PointD p0 = line.P0;
            PointD p1 = line.P1;
            PointD bp0 = line.GetPointByT(Math.Min(brk.GetStartT(), brk.GetEndT()));
            PointD bp1 = line.GetPointByT(Math.Max(brk.GetStartT(), brk.GetEndT()));

            var frame = Parent.IsA(TypeID.RoofWireFrame) ? (RoofWireFrame)Parent : null;
            if (frame != null)
            {
                switch (brkId)
                {
                    //Up Here Shifting this line around. (moves both sides of line)
                    case LineSeg.PartIndexMiddle:
                        // Example: for a line (0,0)-(1000,0), a break from 0.25 to 0.75 and curPt
                        // (500,200), the offset is (0,200). This gives the lines (0,0)-(250,0),
                        // (750,0)-(1000,0), connectors up to (250,200) and (750,200), and the
                        // moved line (250,200)-(750,200) as the new edge.
                        PointD curPtSnap1 = line.SnapPoint(curPt);
                        PointD diffVector = curPt - curPtSnap1;
                        PointD new_bp0 = bp0 + diffVector;
                        PointD new_bp1 = bp1 + diffVector;
                        frame.AddLine(new LineSeg(p0, bp0), this.WireAreaID, this.LineType);
                        frame.AddLine(new LineSeg(bp1, p1), this.WireAreaID, this.LineType);
                        frame.AddLine(new LineSeg(bp0, new_bp0), this.WireAreaID, this.LineType);
                        frame.AddLine(new LineSeg(bp1, new_bp1), this.WireAreaID, this.LineType);
                        RoofWireLine newlyCreatedLine = frame.AddLine(new LineSeg(new_bp0, new_bp1), this.WireAreaID, this.LineType);
                        frame.DeleteWireLine(this.ID, false, false);
                        newEdgeID = newlyCreatedLine.ID;
                        break;
                    //Up here Adjusting Points of the forward line..
                    case LineSeg.PartIndexLeft: //forward line
                        // The p0 end and bp0 both move by the offset; bp0 to p1 stays in place and
                        // a connector joins bp0 to its moved copy.
                        PointD curPtSnap2 = line.SnapPoint(curPt);
                        PointD diffVector2 = curPt - curPtSnap2;
                        PointD new_p0 = p0 + diffVector2;
                        PointD new_bp0_ = bp0 + diffVector2;
                        frame.AddLine(new LineSeg(bp0, p1), this.WireAreaID, this.LineType);
                        frame.AddLine(new LineSeg(bp0, new_bp0_), this.WireAreaID, this.LineType);
                        RoofWireLine newlyCreatedLine2 = frame.AddLine(new LineSeg(new_p0, new_bp0_), this.WireAreaID, this.LineType);

                        //geomniflo-420
                        //We need to make sure that after a line is broken, the original pointIDs are and corresponding roofline are modified to point to appropriate point.
                        SktID p0ID = frame.FindPointXYID(p0, this.WireAreaID);
                        SktID new_p0ID = frame.FindPointXYID(new_p0, this.WireAreaID);
                        // Every line ending at the old p0 point is re-pointed to the moved point.
                        // The else branch assumes that any line not matching at Pt0Id matches at
                        // Pt1Id. Nothing is re-pointed when the old point is not found.
                        if (frame.GetPoint(p0ID) != null)
                        {
                            var linesConnectedToP0 = frame.GetRoofWireLines(p0ID);
                            foreach (var roofWireLine in linesConnectedToP0)
                            {
                                if (roofWireLine.Pt0Id == p0ID)
                                {
                                    roofWireLine.Pt0Id = new_p0ID;
                                }
                                else
                                {
                                    roofWireLine.Pt1Id = new_p0ID;
                                }
                            }
                        }

                        // Deleted only after the re-pointing, since this line is among the lines
                        // connected to p0.
                        frame.DeleteWireLine(this.ID, false, false);
                        newEdgeID = newlyCreatedLine2.ID;
                        break;
                    //Up here adjusting the points of the reverse line.
                    case LineSeg.PartIndexRight: //reverse line
                        // Mirror of the left case: the p1 end and bp1 move, and bp1 to p0 stays in
                        // place.
                        PointD curPtSnap3 = line.SnapPoint(curPt);
                        PointD diffVector3 = curPt - curPtSnap3;
                        PointD new_p1 = p1 + diffVector3;
                        PointD new_bp1_ = bp1 + diffVector3;
                        frame.AddLine(new LineSeg(bp1, p0), this.WireAreaID, this.LineType);
                        frame.AddLine(new LineSeg(bp1, new_bp1_), this.WireAreaID, this.LineType);
                        RoofWireLine newlyCreatedLine3 = frame.AddLine(new LineSeg(new_p1, new_bp1_), this.WireAreaID, this.LineType);

                        //geomniflo-420
                        //We need to make sure that after a line is broken, the original pointIDs are and corresponding roofline are modified to point to appropriate point.
                        SktID p1ID = frame.FindPointXYID(p1, this.WireAreaID);
                        SktID new_p1ID = frame.FindPointXYID(new_p1, this.WireAreaID);
                        // Same re-pointing as the left case, for the lines ending at the old p1
                        // point.
                        if (frame.GetPoint(p1ID) != null)
                        {
                            var linesConnectedToP1 = frame.GetRoofWireLines(p1ID);
                            foreach (var roofWireLine in linesConnectedToP1)
                            {
                                if (roofWireLine.Pt0Id == p1ID)
                                {
                                    roofWireLine.Pt0Id = new_p1ID;
                                }
                                else
                                {
                                    roofWireLine.Pt1Id = new_p1ID;
                                }
                            }
                        }

                        frame.DeleteWireLine(this.ID, false, false);
						newEdgeID = newlyCreatedLine3.ID;
                        break;
                    // Splits at bp0 into two lines of this type; newEdgeID stays 0.
                    case LineSeg.SameLineRidge:
                    case LineSeg.SameLineValley:
                    case LineSeg.SameLineFlash:
                        frame.AddLine(new LineSeg(p0, bp0), this.WireAreaID, this.LineType);
                        frame.AddLine(new LineSeg(bp0, p1), this.WireAreaID, this.LineType);
                        frame.DeleteWireLine(this.ID, false, false);
                        break;
                }
                // Runs whenever the parent is a frame, including unknown break kinds that changed
                // nothing.
                _boundingCube.Clear(); // just to make sure
            }
        }

        /// <summary>
        /// Lets callers that change the end points elsewhere force the highlight box to be rebuilt.
        /// </summary>
        public void ClearBoundingCube()
        {
            _boundingCube.Clear();
        }

        public SktFaceID GetParentFaceID()
        {
            // Outside wire-face group mode, or without a RoofWireFrame2 parent, the answer is 0
            // whatever is stored.
            if (!GetIsWireFaceGroupMode() || (Parent == null || !Parent.IsA(TypeID.RoofWireFrame2)))
            {
                return 0;
            }
            else
            {
                // A getter with a side effect: an unset face is resolved through
                // SetDefaultParentID and stored on first read.
                if (_parentFaceID == 0 && FaceIDs.Count > 0)
                {
                    SetDefaultParentID();
                }
            }

            return _parentFaceID;
        }

        /// <summary>
        /// Stored as given, with no check against FaceIDs.
        /// </summary>
        public void SetParentFaceID(SktFaceID value)
        {
            _parentFaceID = value;
        }
        
        public RoofWireFaces GetConnectedFaces()
        {
            // The cast throws if the parent is not a RoofWireFrame. Faces are found by both point
            // IDs.
            return ((RoofWireFrame)Parent).FindFaces(Pt0Id, Pt1Id);
        }
		/// <summary>
		/// This function returns a face connected to this line (but not the face passed in)
		/// </summary>
		/// <param name="origFace"></param>
		/// <param name="faceMustContainBothPoints"></param>
		/// <param name="getBestPartial"></param>
		/// <returns></returns>
		public RoofWireFace GetOtherConnectedFace(RoofWireFace origFace, bool faceMustContainBothPoints = false, bool getBestPartial = false)
		{
            // A null origFace becomes ID 0, which no face is expected to match, so every face is
            // considered.
            SktID origFaceID;
            if (origFace != null)
            {
                origFaceID = origFace.ID;
            }
            else
            {
                origFaceID = 0;
            }

            RoofWireFace bestPartialFace = null;

			var frame = (RoofWireFrame)Parent;
            var p0 = frame.GetPoint(Pt0Id);
            var p1 = frame.GetPoint(Pt1Id);

            // Returns null when either end point ID is missing from the frame.
            if (p0 == null || p1 == null)
                return null;

            foreach (var face in frame.GetFaces())
            {
                if (face.ID != origFaceID)
                {
                    var polygon = face.GetPoly();
                    var pointXY = p0.PointXY;
                    // A face is considered only when IsPtInside accepts p0's XY point, so a face
                    // holding only p1 is skipped.
                    if (polygon.IsPtInside(pointXY))
                    {
                        var points = face.GetPoints();
                        bool p0InFace = points.Contains(p0);
                        bool p1InFace = points.Contains(p1);
                        // A face holding both ends is returned at once, ahead of any partial match
                        // found earlier.
                        if (p0InFace && p1InFace)
                        {
                            return face;
                        }
                        else if (!faceMustContainBothPoints)
                        {
                            if (p0InFace || p1InFace)
                            {
                                if (getBestPartial)
                                {
                                    // With getBestPartial, the search goes on in case a full match
                                    // appears, and the last partial face seen is kept.
                                    bestPartialFace = face;
                                } else
                                {
                                    return face;
                                }
                            }
                        }
                    }
                }
            }
			// Null when nothing qualified, or the last partial face when getBestPartial was set.
			return bestPartialFace;
		}
    }
}
