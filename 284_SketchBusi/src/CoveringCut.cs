using System;

namespace Sketch.Busi
{
    using Sketch.Sys;

    using Sktunitconvert = Sketch.Interface.Extras.SktUnitConvert;

    /** CoveringCut  is a child class of AreaPolygon with extended functionality specific to the
     * cut for roll goods of a set of rooms and sectors that might be used for covering*/
    public class CoveringCut : AreaPolygon
    {
    /// <summary>
    /// Classification of a piece on the roll; new cuts start as None.
    /// </summary>
    public enum CutType { None, Roll, Fill, Scrap, Hole };
    private double _overCutWidth;
	private double _overCutLength;
	private PointD _offset;
	private string _assoctiatedRoom;
	private bool _multipleRoomCuts;
	private bool _stairPiece;
    private bool _landingPiece;
    private bool _isHoleScrap;
	private int _labelID;
	private bool _useable;
	private double _drawingAngle;
	private double _area;
	private PointD _rollCenterPoint;
	private PointD _roomCenterPoint;
	private PointD _rollDirection;
    private CutType _type;
    private Boolean _isSketchType;
		
        public CoveringCut()
        {
            _labelID = 0;
            // Seam and room overcut both default to 381 units.
            _overCutWidth = 381.0;
            _overCutLength = 381.0;
            _multipleRoomCuts = false;
            _area = 0.0;
            _stairPiece = false;
			_landingPiece = false;
			_isHoleScrap = false;
			_useable = true;
            _drawingAngle = 0.0;
            // Offset starts at the origin, while the roll and room centre points and roll
            // direction are left at their default until set.
            _offset = PointD.Origin;
            _type = CutType.None;
            _isSketchType = false;
        }
        	
        public PointD RollDirection
        {
            get
            {
                return _rollDirection;
            }
            set
            {
                _rollDirection = value;
            }
        }
        public CutType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public bool IsSketchType 
        {
            get { return _isSketchType; }
            set
            {
                _isSketchType = value;
            }
        }


        /** @return {number}*/
        public double GetHeight()
        {
            // Returns -1 as a marker when there is no in-room outline.
            if (!_polyInRoom.IsEmpty())
            {
                // Height is the Y extent of the in-room outline, while GetCutDimensionString
                // measures the on-roll outline.
                return (_polyInRoom.GetBoundingCube().DeltaY);
            }
            return (-1);
        }

        /** @param {boolean}  isMetric  - is unit in metric
        * @return {string}*/
        public string GetCutDimensionString(bool isMetric)
        {
            var dims = "";
            // Empty unless an in-room outline exists, even though the sizes below come from the
            // on-roll outline.
            if (!_polyInRoom.IsEmpty())
            {
                // X extent is the width and Y extent is the height along the roll.
                var boundCube = _polyOnRoll.GetBoundingCube();
                var widthValue = boundCube.DeltaX;
                var heightValue = boundCube.DeltaY;
                var unitConvert = new Sktunitconvert(isMetric);
              
                string  height;
                string width;

                if (isMetric)
                {
					
					// Metric sizes are rounded to tenths and written without a unit suffix.
					unitConvert.MetricRounding = Interface.Extras.SktMetricRounding.Tenths;
					unitConvert.Format = Interface.Extras.SktConvertFormat.None;
                    height = unitConvert.MakeMetricString(heightValue);
                    width = unitConvert.MakeMetricString(widthValue);
                }
                else
                {
					// Imperial sizes are rounded and written as separate numbers.
					unitConvert.Rounding = Interface.Extras.SktInchRoundingEnum.Whole;
					height = unitConvert.MakeEnglishString(heightValue,Interface.Extras.SktConvertFormat.FtInch);
					width = unitConvert.MakeEnglishString(widthValue, Interface.Extras.SktConvertFormat.FtInch);

                }
                // If either string is empty, no text is returned, so a result is never
                // half-formed.
                if (height.Length > 0 && width.Length > 0)
                {
                    // Written as height first, then width, with " X " between them.
                    dims += height + " X " + width;
                }
            }
            return (dims);
        }

        /** @return {string}*/
        public string GetAssociatedRoom()
        {
            return (_assoctiatedRoom);
        }

        /** @param {string}  associatedRoom  - the room names
        * @return {void}*/
        public void SetAssociatedRoom(string associatedRoom)
        {
            _assoctiatedRoom = associatedRoom;
        }

        /** @return {PointD}*/
        public PointD GetOffset()
        {
            return (_offset);
        }

        /** @param {PointD}  offset  - the offset
        * @return {void}*/
        public void SetOffset(PointD offset)
        {
            _offset = offset;
        }

	    /** @return {PointD}*/
	    public PointD GetRoomCenterPoint()
	    {
		    return (_roomCenterPoint);
	    }

	    /** @param roomCenterPoint {PointD}  the room center object */
	    public void  SetRoomCenterPoint(PointD roomCenterPoint)
		{
	        _roomCenterPoint = roomCenterPoint;
		}

        /** getter for roll center point
         * @param rollCenterPoint {PointD}  the roll center object */
        public PointD GetRollCenterPoint()
			{
			    return (_rollCenterPoint);
			}

        /** setter for roll center point
         * @param rollCenterPoint {PointD}  the roll center object */
        public void SetRollCenterPoint(PointD rollCenterPoint)
                                                                {
            _rollCenterPoint = rollCenterPoint;
                                                                }

        /** setter for label id
         * @param labelID {number}  the input integer */
        public void SetLabelID(int labelID)
                                                                            {
            _labelID = labelID;
                                                                            }

        /** getter for label id
         *  @return {number}*/
        public int GetLabelID()
                                                                            {
            return (_labelID);
        }

        /** getter for seam over cut
         * @return {number}*/
        public double GetSeamOverCut()
		{
			// The seam overcut is stored in _overCutWidth and the room overcut in _overCutLength.
			return (_overCutWidth);
		}

        /** setter for seam over cut
         * @param coord {number}  the coordinate */
        public void SetSeamOverCut(double coord)
		{
			_overCutWidth = coord;
		}

        /** getter for room over cut
         * @return {number}*/
        public double GetRoomOverCut()
		{
			return (_overCutLength);
		}

        /** setter for room over cut
         * @param coord {number}  the coordinate */
        public void SetRoomOverCut(double coord)
		{
			_overCutLength = coord;
		}

        /** getter for multiple room cut
         * @return {boolean}*/
        public bool AreMultipleRoomCuts()
		{
			return (_multipleRoomCuts);
		}

        /** setter for multiple room cut
         * @param multiple {boolean}  the multiple cut */
        public void SetMultipleRoomCuts(bool multiple)
		{
			_multipleRoomCuts = multiple;
		}

        /** copy other object to this object
         *  @param {CoveringCut} other - an input covering cut object */
        public void CopyFrom(CoveringCut other)
        {
            // Copies the base room ID, both polygons and the angle first, then the fields of this
            // class.
            base.CopyFrom(other);
            _overCutWidth = other._overCutWidth;
            _overCutLength = other._overCutLength;
            _offset = other._offset;
            _assoctiatedRoom = other._assoctiatedRoom;
            _multipleRoomCuts = other._multipleRoomCuts;
            _stairPiece = other._stairPiece;
			_landingPiece = other._landingPiece;
			_isHoleScrap = other._isHoleScrap;
            _labelID = other._labelID;
			_useable = other._useable;
            _drawingAngle = other._drawingAngle;
            _area = other._area;
            _rollCenterPoint = other._rollCenterPoint;
            _roomCenterPoint = other._roomCenterPoint;
            _rollDirection = other._rollDirection;
            _type = other._type;
            // Reads the public property rather than the field; for this plain property both give
            // the same value.
            _isSketchType = other.IsSketchType;

        }

        /** @return {number}*/
        public double Area()
        {
            return _area;
        }

        public void SetArea(double area)
        {
            _area = area;
        }

        /** @return {boolean}*/
        public bool IsStairPiece()
        {
            return _stairPiece;
        }

        /** @param {boolean}  isStairPiece  - is stair piece      * @return {void}*/
        public void SetIsStairPiece( bool isStairPiece)
        {
            _stairPiece = isStairPiece;
        }
				
		public Boolean LandingPiece 
		{
			get 
			{ 
				return _landingPiece; 
			}
			set 
			{ 
				_landingPiece = value; 
			}

		}        

        /** @return {boolean}*/
        public bool IsUsable()
		{
			// A cut is usable unless it has been set otherwise.
			return _useable;
		}

        /** @param {boolean}  useable  - 
        * @return {void}*/
        public void SetIsUsable(bool useable)
		{
			_useable = useable;
		}
				
        /** @param {boolean}  isHole  - 
        * @return {void}*/
        public void SetIsHoleScrap(bool isHole)
        {
            _isHoleScrap = isHole;
        }

        /** @return {boolean}*/
        public bool GetIsHoleScrap()
        {
            return _isHoleScrap;
        }


        /** @return {number}*/
        public double GetDrawingAngle()
        {
            return _drawingAngle;
        }

        /** @param {number}  drawingAngle - the drawing angle
        * @return {void}*/
        public void SetDrawingAngle(double drawingAngle)
        {
            _drawingAngle = drawingAngle;
        }
    }
}
