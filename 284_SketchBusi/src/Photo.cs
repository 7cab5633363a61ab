using Sketch.CoreEnumerations;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.Utils;
using System;

namespace Sketch.Busi
{
	[Serializable]
	public class Photo : Base
	{
		static readonly TypeIDs _typeIDs = InitTypeIDs();
		string _photoCode = "";
		uint _imageLk;
		PointD _position;
		double? _rotation;
		uint _flags;
		bool _isReference;

		private const double _LARGEST_DIMENSION = 6400;
		private const double ICON_SIZE_TEXT_MULTIPLIER = 3.0;	// Multiplier used to determine icon size to be based off of the text height

		private double _textWidth;
		private double _textHeight;

		private double _scaleFactor;

		protected static void AddToTypeIDs(TypeIDs typeIDs)
		{
			typeIDs.Add(TypeID.Photo);
		}
		static TypeIDs InitTypeIDs()
		{
			TypeIDs typeIDs = new TypeIDs();

			AddToTypeIDs(typeIDs);
			return typeIDs;
		}
		public Photo(
			ObjectsContainer container,
			SktID objID)
			: base(container, TypeID.Photo, objID, _typeIDs)
		{
			_isReference = true;
		}
#region Graphics

		public override void PlanDisplay(DisplayParams dp)
		{
			// Something in the Engine changes the Z order, and I don't know what it is. 
			// I added this fix to reset the Z order every time the Photo Planview is displayed.
			dp.engine.SetZOrder(8);

			if (SktMath.IsFlagOn(dp.dispFlags, 8u))
				return;
			if (dp.view.IsDisplayFlagOn((uint)View.DisplayFlags.DF_PHOTO_OFF))
				return;

			using (Cage c = new Cage(
				() => { dp.engine.SetCurrentObjectID(
					(long)ID, "photo"); },
				() => { dp.engine.SetCurrentObjectID(0, ""); }))
			{
				SetFont(dp);

				string relativepath = (Rotation.HasValue) ? "Rend2D.photo_indicator.png" : "Rend2D.photo.png" ;
				RenderFillType type;
				StandardSetDrawProps(dp, DrawingProps.REF_OBJECT, out type);
				if (SktMath.IsFlagOn(dp.dispFlags, 1u))
				{
					// uses paste tmp icon for highlighting the reference object.
					relativepath = (Rotation.HasValue) ? "Rend2D.photo_indicator_tmp.png" : "Rend2D.phototmp.png";
				}


				// Update the text with the pictures' ID
				if (!string.IsNullOrEmpty(this._photoCode))
				{
					dp.engine.GetTextSize(this._photoCode, out _textWidth, out _textHeight);
				}
				else
				{
					double unusedWidth;
					// With no code, the height of one letter still sizes the icon.
					dp.engine.GetTextSize("A", out unusedWidth, out _textHeight);

					// Use the text height for both
					
				}

				// The icon is square, three text heights on a side, so it scales with the plan
				// font.
				var width = this._textHeight * ICON_SIZE_TEXT_MULTIPLIER;
				var height = this._textHeight * ICON_SIZE_TEXT_MULTIPLIER;
				

				// If something is showing, then these should be updated so that things can be calculated
				// We don't want the icon to go away, so we will position it to the upper left

				PointD photoPoint = new PointD(-(width * 0.5), height * 0.5, 0);

				// Update the rotation of the icon
				photoPoint = photoPoint.RotateXY(Angle.ToTurnDegrees(this.Rotation ?? 0));

				PointD loc = _position + photoPoint;

				// Draw the photo ID
				PointD tPoint = new PointD(0, -(height * 0.5), 0);
				PointD textLoc = _position + tPoint;

				if (!string.IsNullOrEmpty(this._photoCode))
				{
					double tWidth, tHeight;
					dp.engine.Text(this._photoCode, textLoc, out tWidth, out tHeight, SK_TEXT_JUSTIFY.SK_TEXT_CENTER);

					this._textWidth = tWidth;
					this._textHeight = tHeight;
				}


				// If the upload of the image fails due to an error, this will be 0 and we should just display the photo icon in that case
				if (this._imageLk > 0 && !this._isReference)
				{
					// Get the image information and determine if it should be scaled
					double width1 = Photo._LARGEST_DIMENSION;
					double height1 = Photo._LARGEST_DIMENSION;

					// Calculate the watermark scale factor an only recalculate if this value is 0. Guard against the case
					// where the bitmap size is 0.
					if (this._scaleFactor == 0 || (this._scaleFactor * Math.Max(width1, height1) > _LARGEST_DIMENSION))
					{
						// Update the scale factor based on the image size
						this._scaleFactor = _LARGEST_DIMENSION / Math.Max(width1, height1);
					}

					// We should never want this to shrink in size
					if (this._scaleFactor < 1)
					{
						this._scaleFactor = 1;
					}

					dp.engine.Bitmap(relativepath, loc, width, height, Rotation ?? 0);
				}
                else
                {
					// Update the rotation on the photo as well
					dp.engine.Bitmap(relativepath, loc, width, height, Rotation ?? 0);
				}
			}
		}
#endregion

		protected override bool CopyFrom(Base srcObj, Fixup<SktID> fixup, SktIDPath pPath)
		{
			if (!base.CopyFrom(srcObj, fixup, pPath))
				return false;
			if (!srcObj.IsA(TypeID.Photo))
				return false;

			Photo pf = (Photo)srcObj;
			_photoCode = pf._photoCode;
			_imageLk = pf._imageLk;
			_isReference = pf._isReference;
			_position = pf._position;
			_rotation = pf._rotation;
			_flags = pf._flags;
			_textWidth = pf._textWidth;
			_textHeight = pf._textHeight;
			_scaleFactor = pf._scaleFactor;
			return true;
		}
		public override void Transform(Transform transform, Base pSource)
		{
			// With a source, the source's position is transformed, so repeated calls do not add
			// up.
			if (pSource != null)
				_position = ((Photo)pSource)._position;
			// There are times when the photo is transformed just to get its position.
			// Don't waste processing on it.
			_position = transform.Matrix.Transform(_position);
		}
		public override int PlanSelect(
			DisplayParams dp,
			PointD pt,
			SelectionRecord record = null)
		{
			if (!CanSelect(dp))
				return 0;
			if (!IsPointIn(pt, dp))
				return 0;
			return 1;
		}
		public override int PlanSelect(
			DisplayParams dp,
			Rect rect)
		{
			if (!CanSelect(dp))
				return 0;
			if (!GetBoundingCube(dp).GetRectXY().Overlap(rect))
				return 0;
			return 1;
		}
		public override bool GetEditHandleInfos(DisplayParams dp, EHInfos ehInfos)
		{
			ehInfos.Add(
				new EditHandleInfo(
					this,
					SKT_EH_TYPE_ID.SKT_EHT_MOVE,
					0,
					_position));
			return true;
		}
		public override bool GetEditHandlePt(
			DisplayParams dp,
			SKT_EH_TYPE_ID ehType,
			int ehID,
			out PointD pt)
		{
			pt = _position;
			return true;
		}
		public override bool Read(InStream stream)
		{
			if (!base.Read(stream))
				return false;

			stream.ReadField(
				SketchTag.ATTR_SKT_FN_PHOTO_CODE, ref _photoCode);
			stream.ReadField(
				SketchTag.ATTR_SKT_FN_KEY, "IMG",
				ref _imageLk);
			stream.ReadField(
				SketchTag.ATTR_SKT_FN_POV_POSITION,
				ref _position);
			double rotation = double.NaN;
			stream.ReadField(
				SketchTag.ATTR_SKT_FN_POV_ROTATION,
				ref rotation);
			// A missing rotation stays NaN and becomes null, which means no direction; Write
			// leaves the field out in that case, so the round trip keeps it null.
			_rotation = (!double.IsNaN(rotation)) ? rotation : (double?)null;
			stream.ReadField(
				SketchTag.ATTR_SKT_FN_FLAGS,
				ref _flags);
			stream.ReadBool(
				SketchTag.ATTR_SKT_FN_REF,
				ref _isReference);
			return true;
		}

		public override void Write(OutStream stream)
		{
			base.Write(stream);

			stream.WriteField(
				SketchTag.ATTR_SKT_FN_PHOTO_CODE,
				_photoCode);
			stream.WriteField(
				SketchTag.ATTR_SKT_FN_KEY, "IMG",
				_imageLk);
			stream.WriteField(
				SketchTag.ATTR_SKT_FN_POV_POSITION,
				_position);
			if (_rotation.HasValue)
			{
				stream.WriteField(
					SketchTag.ATTR_SKT_FN_POV_ROTATION,
					_rotation.Value);
			}
			stream.WriteField(
				SketchTag.ATTR_SKT_FN_FLAGS,
				_flags);
			stream.WriteBool(
				SketchTag.ATTR_SKT_FN_REF,
				_isReference);
		}
		public override BoundingCube GetBoundingCube(DisplayParams dp)
		{
			BoundingCube photoBounds = BoundingCube.Empty;
			if (dp != null && dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.EXT_UNSET))
				return photoBounds;


			if (dp != null)
			{
				var photoCode = this._photoCode;
				if (string.IsNullOrEmpty(photoCode))
				{
					// An empty code is measured as one letter, so the bounds still cover a text
					// line below the icon.
					photoCode = "X";
				}

				Photo.SetFont(dp);
				// Measuring here updates the cached text size, which is also used when dp or its
				// engine is null.
				dp.engine?.GetTextSize(photoCode, out this._textWidth, out this._textHeight);
			}

			var width = this._textHeight * ICON_SIZE_TEXT_MULTIPLIER;
			var height = this._textHeight * ICON_SIZE_TEXT_MULTIPLIER;




			// The bounds take the wider of icon and text, both centred on the position, and stack
			// the text under the icon: bottom = Y - height/2 - textHeight.
			var left = Math.Min(this._position.X - width * 0.5, this._position.X - this._textWidth * 0.5);
			var bottom = this._position.Y - height * 0.5 - this._textHeight;
			var right = Math.Max(left + this._textWidth, left + width);
			var top = bottom + this._textHeight + height;
			var p0 = new PointD( left, bottom, 0);
			var p1 = new PointD( right, top, 0);
			
			return new BoundingCube(p0, p1);
		}
		public bool IsPointIn(PointD point, DisplayParams dp)
		{
			return GetBoundingCube(dp).IsPtInsideXY(point);
		}
        #region Accessors
        public string PhotoCode
		{
			get { return _photoCode; }
			set
			{
				_photoCode = value;

				// Reset the text width and height so that new ones are calculated
				this._textWidth = 0;
				this._textHeight = 0;
			}
		}

		public PointD Position
		{
			get { return _position; }
			set { _position = value; }
		}

		public double? Rotation
		{
			get { return _rotation; }
			set { _rotation = value; }
		}
		public uint Lk
		{
			get { return _imageLk; }
			set { _imageLk = value; }
		}
		public void IsReference(bool yesno)
		{
			_isReference = yesno;
		}

		public double GetScale()
		{
			return this._scaleFactor;
		}
#endregion

		// This is used both by the object draw and by the extents calculations
		private static void SetFont(DisplayParams dp)
		{
			SKT_FONT_SIZE fontSize = SKT_FONT_SIZE.SKT_NORMAL_FONT;
			// Flag 16 selects the huge font; drawing and bounds both call this, so their text
			// sizes agree.
			if (SktMath.IsFlagOn(dp.dispFlags, 16u))
				fontSize = SKT_FONT_SIZE.SKT_HUGE_FONT;
			string fontName = "Arial";
			dp.engine?.SetFont(fontName);
			dp.engine?.SetFont(dp.view.GetFontPoints(fontSize, false));
		}
	}
}
