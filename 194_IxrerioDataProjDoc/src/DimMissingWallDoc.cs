using System;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// One opening in a room wall, stored as a MISSWALL element with size, count and where it
	/// leads.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public partial class DimMissingWallDoc : XactDocContained
	{
		public DimMissingWallDoc()
			: base(TAG_NAME)
		{
		}

		public DimMissingWallDoc([NotNull]DimMissingWallDoc peer)
			: base(peer)
		{
		}

		protected override XMLTag EleTag
		{
			get { return DimMissingWallDoc.TAG_NAME; }
		}

		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("MISSWALL");

		private static readonly XMLTag ATTR_QTY = XMLTagStrings.GetTag("quantity");
		private static readonly XMLTag ATTR_OPENS_INTO = XMLTagStrings.GetTag("opensInto");
		private static readonly XMLTag ATTR_LENGTH = XMLTagStrings.GetTag("length");
		private static readonly XMLTag ATTR_HEIGHT = XMLTagStrings.GetTag("height");
		private static readonly XMLTag ATTR_OPENS_TO_CEIL = XMLTagStrings.GetTag("opensToCeil");
		private static readonly XMLTag ATTR_OPENS_TO_FLOOR = XMLTagStrings.GetTag("opensToFloor");

		/// <summary>
		/// Marker written into opensInto in place of a room index when the opening leads outside.
		/// </summary>
		private const string ATTR_NAME_TO_EXTERIOR = "Exterior";


		/// <summary>
		/// The number of holes of this size.
		/// </summary>
		public int Qty { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)] get { return this.ReadInt(ATTR_QTY); } set { this.Write(ATTR_QTY, value); } }

		/// <summary>
		/// <para>Stores room index, or "Exterior"</para>
		/// Use opensIntoRoomName or OpensIntoExterior to determine what string
		/// the UI should be displaying to the user
		/// </summary>
		public int OpensInto
		{
			// Stored as a string because it can hold either a room index or the exterior marker.
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
			get
			{
				string val = this.ReadString(ATTR_OPENS_INTO);
				// Both an empty attribute and the exterior marker read back as 0, so 0 alone
				// cannot tell room 0 from the exterior; check OpensIntoExterior first. Any other
				// text goes through Convert.ToInt32 and throws if it is not a whole number.
				if (val.Length > 0 && val != ATTR_NAME_TO_EXTERIOR)
					return Convert.ToInt32(val);
				else
					return 0;
			}
			set
			{
				// Removing before writing replaces a stored exterior marker with the integer
				// index.
				this.RemoveAttribute(ATTR_OPENS_INTO);
				this.Write(ATTR_OPENS_INTO, value);
			}
		}

		/// <summary>
		/// returns the name of the room that this missing wall opens 
		/// into, or string.Empty if it opens into the exterior or if
		/// the wall couldn't be found or the parent document <br/>
		/// couldn't be created.
		/// </summary>
		public string OpensIntoRoomName
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get
			{
				if (OpensIntoExterior)
					return string.Empty;
				int roomIdx = OpensInto;

				DimDoc dim = new DimDoc();
				// Looks three levels up for the owning DimDoc; without one there is no room list
				// to look the index up in.
				if (false == base.GetParent(dim, 3))
					return string.Empty;

				// An index with no matching subroom yields an empty name rather than an exception.
				DimSubroomDoc sr = dim[roomIdx];
				if (sr == null)
					return string.Empty;

				return sr.Name;
			}
		}

		/// <summary>
		/// <para>false if it opens to a room, true if it opens into the exterior
		/// </para> Setting this member to false will cause an exception.
		/// </summary>
		public bool OpensIntoExterior
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get
			{
				string val = this.ReadString(ATTR_OPENS_INTO);
				return (val == ATTR_NAME_TO_EXTERIOR);
			}
			// Only true may be set; to point the opening at a room, set OpensInto instead, which
			// overwrites the marker.
			set
			{
				//setting to false should not be called from anywhere
				if (value == true)
					Write(ATTR_OPENS_INTO, ATTR_NAME_TO_EXTERIOR);
				else
					throw new Exception("Can't Set OpensIntoExterior to False");
			}
		}

		/// <summary>
		/// height in SKU metric
		/// </summary>
		public double Height { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)] get { return this.ReadDouble(ATTR_HEIGHT); } set { this.Write(ATTR_HEIGHT, value); } }
		/// <summary>
		/// length in SKU metric
		/// </summary>
		public double Length { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)] get { return this.ReadDouble(ATTR_LENGTH); } set { this.Write(ATTR_LENGTH, value); } }

		/// <summary>
		/// <para>height that the hole opens to</para>
		/// </summary>
		public bool OpensToCeil { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)] get { return this.ReadBool(ATTR_OPENS_TO_CEIL); } set { this.Write(ATTR_OPENS_TO_CEIL, value); } }

		/// <summary>
		/// <para>height that the hole opens to</para>
		/// </summary>
		public bool OpensToFloor { [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)] get { return this.ReadBool(ATTR_OPENS_TO_FLOOR); } set { this.Write(ATTR_OPENS_TO_FLOOR, value); } }

		public string OpensToText
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get
			{
				// Both flags are checked first so that an opening reaching floor and ceiling gets
				// its own text.
				if (OpensToCeil && OpensToFloor)
					return RS.GOES_FLR_CEIL;
				else if (OpensToFloor)
					return RS.GOES_FLR;
				else if (OpensToCeil)
					return RS.GOES_CEIL;
				else
					return RS.GOES_NEITHER;
			}
		}

		public void Assign([NotNull]DimMissingWallDoc peer)
		{
			base.Assign(peer);
		}

		/// <summary>
		/// Height is stored in SKU units and converted to metric or imperial on the way out.
		/// </summary>
		public double GetHeightConvert(bool isMetric)
		{
			return DimUtil.FromSKU(this.Height, isMetric);
		}

		public double GetLengthConvert(bool isMetric)
		{
			return DimUtil.FromSKU(this.Length, isMetric);
		}

		// string format used in PropertyMissingWallEdit
		// and missing wall display in Estimate2Sketch
		public string GetDimensionString(bool isMetric)
		{
			return GetDimensionString(this.Length, this.Height, isMetric);
		}

		/// <summary>
		/// Metric output converts from SKU and rounds to one decimal; imperial output passes the
		/// raw SKU value with SketchDimensionUnit.Meter and leaves the conversion to
		/// MakeEnglishString.
		/// </summary>
		public static string GetDimensionString(double length, double height, bool isMetric)
		{
			if (isMetric)
				return UnitConvert.MakeMetersString(DimUtil.FromSKU(length, true), UnitConvert.MetricRoundingEnum.Tenths)
					+ " X " + UnitConvert.MakeMetersString(DimUtil.FromSKU(height, true), UnitConvert.MetricRoundingEnum.Tenths);
			else
			{
				string strL = UnitConvert.MakeEnglishString(length, UnitConvert.ConvertFormat.OptomizeForEstimate, SketchDimensionUnit.Meter, UnitConvert.InchRoundingEnum.Rounding1To100);
				string strH = UnitConvert.MakeEnglishString(height, UnitConvert.ConvertFormat.OptomizeForEstimate, SketchDimensionUnit.Meter, UnitConvert.InchRoundingEnum.Rounding1To100);
				return strL + " X " + strH;
			}
		}


		/// <summary>
		/// Area is computed from the converted length and height, so it is in square units of the
		/// chosen system.
		/// </summary>
		public double GetAreaConvert(bool isMetric)
		{
			return this.GetLengthConvert(isMetric) * this.GetHeightConvert(isMetric);
		}

		/// <summary>
		/// Input is in the caller's units and is stored back in SKU units.
		/// </summary>
		public void PutHeightConvert(double height, bool isMetric)
		{
			this.Height = DimUtil.ToSKU(height, isMetric);
		}

		public void PutLengthConvert(double length, bool isMetric)
		{
			this.Length = DimUtil.ToSKU(length, isMetric);
		}
	}

	/// <summary>
	/// Container element MISSWALLS holding the DimMissingWallDoc entries of one room.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public partial class DimMissingWallsDoc : XactDocContainer<DimMissingWallDoc>
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("MISSWALLS");

		public DimMissingWallsDoc()
			: base(TAG_NAME)
		{
		}

		public DimMissingWallsDoc([NotNull]DimMissingWallsDoc peer)
			: base(peer)
		{
		}

		public DimMissingWallsDoc([NotNull]XactDoc parent)
			: base(parent, TAG_NAME)
		{
		}

		protected override XMLTag EleTag
		{
			get { return DimMissingWallsDoc.TAG_NAME; }
		}

		public void Assign([NotNull]DimMissingWallsDoc peer)
		{
			base.Assign(peer);
		}
	}
}
