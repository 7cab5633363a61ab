namespace Ixrerio.Data.ProjDoc
{
	// system
	using System;

	// sketch
	using Sketch.Interface;
	using Sketch.CoreInterface;
	using Sketch.CoreEnumerations;

	// core
	using Core.Sys;

	/// <summary>
	/// The footing construction document.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class MacroFootingConstructionDoc : XactDoc, IFootingConstrOpts
	{
		#region Construction

		/// <summary>
		/// Initializes a new instance of the <see cref="MacroFootingConstructionDoc"/> class.
		/// </summary>
		public MacroFootingConstructionDoc() : 
			base(TAG_NAME) 
		{ 
			// no code required
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MacroFootingConstructionDoc"/> class.
		/// </summary>
		/// <param name="peer">The peer.</param>
		public MacroFootingConstructionDoc(MacroFootingConstructionDoc peer) :
			base(peer) 
		{
			// no code required
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MacroFootingConstructionDoc"/> class.
		/// </summary>
		/// <param name="parent">The parent.</param>
		public MacroFootingConstructionDoc(XactDoc parent) : 
			base(parent, TAG_NAME) 
		{ 
			// no code required
		}

		#endregion

		#region Data Interface - Constants

		/// <summary>
		/// Defines the MacroFootingConstructionDoc tag name.
		/// </summary>
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("FOOTING_CONSTRUCTION");

		/// <summary>
		/// Each tag names an attribute on the FOOTING_CONSTRUCTION element. FootingConstruction is
		/// stored as an int, and FootingRebarCount is a plain int.
		/// </summary>
		internal static readonly XMLTag ATTR_FOOTING_CONSTRUCTION = XMLTagStrings.GetTag("footingConstruction");
		internal static readonly XMLTag ATTR_FOOTING_HEIGHT = XMLTagStrings.GetTag("footingHeight");
		internal static readonly XMLTag ATTR_FOOTING_JBAR_TYPE = XMLTagStrings.GetTag("footingJBarType");
		internal static readonly XMLTag ATTR_FOOTING_REBAR_COUNT = XMLTagStrings.GetTag("footingRebarCount");
		internal static readonly XMLTag ATTR_FOOTING_REBAR_SIZE = XMLTagStrings.GetTag("footingRebarSize");
		internal static readonly XMLTag ATTR_FOOTING_SPACER_DIST = XMLTagStrings.GetTag("footingSpacerDist");
		internal static readonly XMLTag ATTR_FOOTING_WIDTH = XMLTagStrings.GetTag("footingWidth");
		
		#endregion

		#region Properties

		/// <summary>
		/// the EleTag.
		/// </summary>
		protected override XMLTag EleTag
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return MacroFootingConstructionDoc.TAG_NAME;
			}
		}

		/// <summary>
		/// The getter casts the stored int without checking it, so an undefined number gives an
		/// unnamed FootingConstructionID value.
		/// </summary>
		public FootingConstructionID FootingConstruction
		{
			get
			{
				return (FootingConstructionID)ReadInt(ATTR_FOOTING_CONSTRUCTION);
			}
			set
			{
				Write(ATTR_FOOTING_CONSTRUCTION, (int)value);
			}
		}

		public double FootingHeight
		{
			get
			{
				return ReadDouble(ATTR_FOOTING_HEIGHT);
			}
			set
			{
				Write(ATTR_FOOTING_HEIGHT, value);
			}
		}

		public string FootingJBarType
		{
			get
			{
				return ReadString(ATTR_FOOTING_JBAR_TYPE);
			}
			set
			{
				Write(ATTR_FOOTING_JBAR_TYPE, value);
			}
		}

		public int FootingRebarCount
		{
			get
			{
				return ReadInt(ATTR_FOOTING_REBAR_COUNT);
			}
			set
			{
				Write(ATTR_FOOTING_REBAR_COUNT, value);
			}
		}

		public string FootingRebarSize
		{
			get
			{
				return ReadString(ATTR_FOOTING_REBAR_SIZE);
			}
			set
			{
				Write(ATTR_FOOTING_REBAR_SIZE, value);
			}
		}
		
		public double FootingSpacerDist
		{
			get
			{
				return ReadDouble(ATTR_FOOTING_SPACER_DIST);
			}
			set
			{
				Write(ATTR_FOOTING_SPACER_DIST, value);
			}
		}
		
		public double FootingWidth
		{
			get
			{
				return ReadDouble(ATTR_FOOTING_WIDTH);
			}
			set
			{
				Write(ATTR_FOOTING_WIDTH, value);
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Does the conversion.
		/// </summary>
		/// <param name="dataVersion">The data version.</param>
		public void DoConversion(int dataVersion)
		{
			// data version 2 converts barType and SE rebar size
			if (dataVersion < 2)
			{
				// load up the barType first
				int id;
				// Only projects below data version 2 are converted, and there is no version 3 step
				// for footings. A field already holding a code is left as it is.
				if (MacroDoc.GetOldAttributeInt(this.FootingJBarType, out id))
				{
					// The id is cast to JBarTypeID without a range check before the lookup.
					this.FootingJBarType = SketchOptionsConversion.GetJBarCodeForConversion((JBarTypeID) id);
				}

				// load up the rebar size
				if (MacroDoc.GetOldAttributeInt(this.FootingRebarSize, out id))
				{
					// Gives the same format as the wall rebar size, so 4 becomes "CNCRB4".
					this.FootingRebarSize = "CNCRB{0}".Replace("{0}", id.ToString());
				}
			}
		}

		#endregion

	} // class MacroFootingConstructionDoc
}
