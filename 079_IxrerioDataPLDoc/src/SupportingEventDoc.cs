/*
 * Supporting event entries for labor, material and equipment, a container per kind, and a
 * SupportingEventsDoc that groups the three containers. SupportingEventDoc holds the shared code,
 * description and rate attributes and decodes IDs. Each concrete kind supplies its own element
 * tag, a one-letter Div and an ID encoding that puts a kind digit before the base-64 form of the
 * number. The labor kind adds rest and total rate and description pairs, chosen by labor
 * efficiency type. Each container reports the largest ID among its children, and
 * SupportingEventsDoc creates each container on first access.
 */
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.PLDoc
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class LaborSupportingEventDoc : SupportingEventDoc
	{
		//  XMLTags //
		static readonly XMLTag	TAG_NAME		= XMLTagStrings.GetTag("LSPT");

		//  XMLTagAttribs //
		static readonly XMLTag	ATTR_ID			= XMLTagStrings.GetTag("id");
		static readonly XMLTag  ATTR_REST_DESC	= XMLTagStrings.GetTag("restDesc");
		static readonly XMLTag  ATTR_REST_RATE	= XMLTagStrings.GetTag("restRate");
		static readonly XMLTag  ATTR_TOTAL_DESC	= XMLTagStrings.GetTag("totalDesc");
		static readonly XMLTag  ATTR_TOTAL_RATE	= XMLTagStrings.GetTag("totalRate");

		////////////////// 
		// Constructors //
		//////////////////

		public LaborSupportingEventDoc()
			: base(TAG_NAME)
		{
		}

		public LaborSupportingEventDoc([NotNull] LaborSupportingEventDoc peer)
			: base(peer)
		{
		}


		//////////////////////
		// Accessors/Mutators
		//////////////////////

		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}
		
		#region Accessors/Mutators

		/// <summary>
		/// Fixed division letter; base IsDifferent compares it, so events of different kinds always
		/// count as different.
		/// </summary>
		public override string Div
		{
			get
			{
				return "L";
			}
		}

		/// <summary>
		/// Hides the base ID: reads decode the stored id attribute through SupportingEventDoc,
		/// writes encode value with this kind's prefix.
		/// </summary>
		public int ID
		{
			get
			{
				return base.ID;
			}
			set
			{
				// The ID is stored as text: id 5 is written as "1" followed by
				// Base10NumberToBase64(5).
				base.Write(ATTR_ID, GetStringID(value));
			}
		}

		public string RestDesc
		{
			get
			{
				return base.ReadString(ATTR_REST_DESC);
			}
			set
			{
				base.Write(ATTR_REST_DESC, value);
			}
		}

		public double RestRate
		{
			get
			{
				return base.ReadDouble(ATTR_REST_RATE);
			}
            set
            {
                base.Write(ATTR_REST_RATE, value);
            }
		}

		public string TotalDesc
		{
			get
			{
				return base.ReadString(ATTR_TOTAL_DESC);
			}
			set
			{
				base.Write(ATTR_TOTAL_DESC, value);
			}
		}

		public double TotalRate
		{
			get
			{
				return base.ReadDouble(ATTR_TOTAL_RATE);
			}
			set
			{
				base.Write(ATTR_TOTAL_RATE, value);
			}
		}

		#endregion


		/////////////////
		// Data Functions
		/////////////////

		public void Assign([NotNull] LaborSupportingEventDoc peer)
		{
			base.Assign(peer);
		}

		[NotNull]
		public static string GetStringID(int id)
		{
			// The leading "1" marks labor ids; SupportingEventDoc.ID drops exactly one leading
			// character before decoding, so the prefix must stay one character long.
			string strID = "1";
			strID += SysConvert.Base10NumberToBase64(id);
			return strID;
		}

		/// <summary>
		/// Picks the rate for the labor efficiency mode: RSRWithFactor uses the shared Rate,
		/// RSRWithBreakout RestRate, NewConstruction TotalRate; any other value yields 0.0.
		/// </summary>
		public double GetRate(LaborEfficienciesType type)
		{
			LaborEfficienciesType enumType = type;
			switch (enumType)
			{
				case LaborEfficienciesType.RSRWithFactor:
					return base.Rate;
				case LaborEfficienciesType.RSRWithBreakout:
					return this.RestRate;
				case LaborEfficienciesType.NewConstruction:
					return this.TotalRate;
			}
			return 0.0;
		}

		/// <summary>
		/// Same selection as GetRate applied to descriptions; an unlisted mode yields an empty
		/// string.
		/// </summary>
		public string GetDesc(LaborEfficienciesType type)
		{
			LaborEfficienciesType enumType = type;
			switch (enumType)
			{
				case LaborEfficienciesType.RSRWithFactor:
					return Desc;
				case LaborEfficienciesType.RSRWithBreakout:
					return this.RestDesc;
				case LaborEfficienciesType.NewConstruction:
					return this.TotalDesc;
			}
			return "";
		}

        /// <summary>
        /// Compares the shared fields first, then the labor-only ones, returning true at the first
        /// difference; rates use exact double inequality, so values that differ only by rounding
        /// count as different.
        /// </summary>
        public bool IsDifferent([NotNull] LaborSupportingEventDoc doc)
        {
            if (base.IsDifferent(doc))
                return true;
            
            if (RestRate != doc.RestRate)
                return true;
            
            if (TotalRate != doc.TotalRate)
                return true;

            if (RestDesc != doc.RestDesc)
                return true;
            
            if (TotalDesc != doc.TotalDesc)
                return true;

            return false;
        }
    }

	[ClassCertified(NoMonetaryCalculations = true)]
	public class MaterialSupportingEventDoc : SupportingEventDoc
	{
		//  XMLTags //
		static readonly XMLTag	TAG_NAME	= XMLTagStrings.GetTag("SPT");

		//  XMLTagAttribs //
		static readonly XMLTag	ATTR_ID		= XMLTagStrings.GetTag("id");


		////////////////// 
		// Constructors //
		//////////////////

		public MaterialSupportingEventDoc()
			: base(TAG_NAME)
		{
		}

		public MaterialSupportingEventDoc([NotNull] MaterialSupportingEventDoc peer)
			: base(peer)
		{
		}

		
		//////////////////////
		// Accessors/Mutators
		//////////////////////

		#region Accessors/Mutators

		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}

		public override string Div
		{
			get
			{
				// Material events carry the letter M.
				return "M";
			}
		}

		public int ID
		{
			get
			{
				return base.ID;
			}
			set
			{
				base.Write(ATTR_ID, GetStringID(value));
			}
		}

		#endregion


		/////////////////
		// Data Functions
		/////////////////

		public void Assign([NotNull] MaterialSupportingEventDoc peer)
		{
			base.Assign(peer);
		}

		[NotNull]
		public static string GetStringID(int id)
		{
			// Material ids use prefix "2", labor "1" and equipment "3", so the same number gives
			// distinct id strings across kinds.
			string strID = "2";
			strID += SysConvert.Base10NumberToBase64(id);
			return strID;
		}

        /// <summary>
        /// Material events add no attributes, so only the shared fields are compared.
        /// </summary>
        public bool IsDifferent([NotNull] MaterialSupportingEventDoc doc)
        {
            return base.IsDifferent(doc);
        }
    }

	[ClassCertified(NoMonetaryCalculations = true)]
	public class EquipmentSupportingEventDoc : SupportingEventDoc
	{
		//  XMLTags //
		static readonly XMLTag	TAG_NAME	= XMLTagStrings.GetTag("ESPT");

		//  XMLTagAttribs //
		static readonly XMLTag	ATTR_ID		= XMLTagStrings.GetTag("id");


		////////////////// 
		// Constructors //
		//////////////////

		public EquipmentSupportingEventDoc()
			: base(TAG_NAME)
		{
		}

		public EquipmentSupportingEventDoc([NotNull] EquipmentSupportingEventDoc peer)
			: base(peer)
		{
		}

		
		//////////////////////
		// Accessors/Mutators
		//////////////////////

		#region Accessors/Mutators

		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}

		public override string Div
		{
			get
			{
				// Equipment events carry the letter E.
				return "E";
			}
		}

		public int ID
		{
			get
			{
				return base.ID;
			}
			set
			{
				base.Write(ATTR_ID, GetStringID(value));
			}
		}

		#endregion


		/////////////////
		// Data Functions
		/////////////////

		public void Assign([NotNull] EquipmentSupportingEventDoc peer)
		{
			base.Assign(peer);
		}

		[NotNull]
		public static string GetStringID(int id)
		{
			// Equipment ids use prefix "3".
			string strID = "3";
			strID += SysConvert.Base10NumberToBase64(id);
			return strID;
		}

        public bool IsDifferent([NotNull] EquipmentSupportingEventDoc doc)
        {
            // Equipment events add no attributes, so only the shared fields are compared.
            return base.IsDifferent(doc);
        }
    }

	#region XactDocContainers
	[ClassCertified(NoMonetaryCalculations = true)]
	public class LaborSupportingEventsDoc : XactDocContainer<LaborSupportingEventDoc>
	{
		//  XMLTags //
		static readonly XMLTag	TAG_NAME	= XMLTagStrings.GetTag("LAB_SUPP_EVENTS");

		////////////////// 
		// Constructors //
		//////////////////

		public LaborSupportingEventsDoc()
			: base(TAG_NAME)
		{
		}

		public LaborSupportingEventsDoc([NotNull] LaborSupportingEventsDoc peer)
			: base(peer)
		{
		}

		public LaborSupportingEventsDoc([NotNull] XactDoc parent)
			: base(parent, TAG_NAME)
		{
		}


		/////////////////
		// Data Functions
		/////////////////

		public int LastUsedID
		{
			// Returns the largest decoded ID among the children, or 0 when there are none;
			// negative IDs never raise it above 0. One LaborSupportingEventDoc instance is moved
			// through the children by GetNextChild. Example: children with ids 3, 7 and 5 give 7.
			get
			{
				int lastUsedID = 0000;
				LaborSupportingEventDoc i = new LaborSupportingEventDoc();
				if (base.GetFirstChild(i))
				{
					do
					{
						int id = i.ID;
						if (id > lastUsedID)
							lastUsedID = id;
					} while (base.GetNextChild(i, i));
				}
				return lastUsedID;
			}
		}
	}

	[ClassCertified(NoMonetaryCalculations = true)]
	public class MaterialSupportingEventsDoc : XactDocContainer<MaterialSupportingEventDoc>
	{
		//  XMLTags //
		static readonly XMLTag	TAG_NAME	= XMLTagStrings.GetTag("MAT_SUPP_EVENTS");

		////////////////// 
		// Constructors //
		//////////////////

		public MaterialSupportingEventsDoc()
			: base(TAG_NAME)
		{
		}

		public MaterialSupportingEventsDoc([NotNull] MaterialSupportingEventsDoc peer)
			: base(peer)
		{
		}

		public MaterialSupportingEventsDoc([NotNull] XactDoc parent)
			: base(parent, TAG_NAME)
		{
		}


		/////////////////
		// Data Functions
		/////////////////

		public int LastUsedID
		{
			// Same maximum scan as the labor container, over material events; 0 when empty.
			get
			{
				int lastUsedID = 0000;
				MaterialSupportingEventDoc i = new MaterialSupportingEventDoc();
				if (base.GetFirstChild(i))
				{
					do
					{
						int id = i.ID;
						if (id > lastUsedID)
							lastUsedID = id;
					} while (base.GetNextChild(i, i));
				}
				return lastUsedID;
			}
		}
	}

	[ClassCertified(NoMonetaryCalculations = true)]
	public class EquipmentSupportingEventsDoc : XactDocContainer<EquipmentSupportingEventDoc>
	{
		//  XMLTags //
		static readonly XMLTag	TAG_NAME	= XMLTagStrings.GetTag("EQU_SUPP_EVENTS");

		////////////////// 
		// Constructors //
		//////////////////

		public EquipmentSupportingEventsDoc()
			: base(TAG_NAME)
		{
		}

		public EquipmentSupportingEventsDoc([NotNull] EquipmentSupportingEventsDoc peer)
			: base(peer)
		{
		}

		public EquipmentSupportingEventsDoc([NotNull] XactDoc parent)
			: base(parent, TAG_NAME)
		{
		}


		/////////////////
		// Data Functions
		/////////////////

		public int LastUsedID
		{
			// Same maximum scan as the labor container, over equipment events; 0 when empty.
			get
			{
				int lastUsedID = 0000;
				EquipmentSupportingEventDoc i = new EquipmentSupportingEventDoc();
				if (base.GetFirstChild(i))
				{
					do
					{
						int id = i.ID;
						if (id > lastUsedID)
							lastUsedID = id;
					} while (base.GetNextChild(i, i));
				}
				return lastUsedID;
			}
		}
	}
	#endregion

	[ClassCertified(NoMonetaryCalculations = true)]
	public abstract class SupportingEventDoc : XactDocContained
	{
		//  XMLTags //
		static readonly XMLTag	ATTR_CODE	= XMLTagStrings.GetTag("code");
		static readonly XMLTag	ATTR_DESC	= XMLTagStrings.GetTag("desc");
		static readonly XMLTag	ATTR_RATE	= XMLTagStrings.GetTag("rate");
		static readonly XMLTag	ATTR_ID		= XMLTagStrings.GetTag("id");


		/////////////////
		// Constructors
		/////////////////

		protected SupportingEventDoc()
			: base(XMLTagStrings.GetTag("XACTDOC"))
		{
		}

		protected SupportingEventDoc(XMLTag tag)
			: base(tag)
		{
		}

		protected SupportingEventDoc([NotNull] SupportingEventDoc peer)
			: base(peer)
		{
		}

		/// <summary>
		/// Children are keyed by their Code.
		/// </summary>
		public override string GetKey()
		{
			return this.Code;
		}

		///////////////////
		// Data Functions
		///////////////////

		#region Accessors/Mutators

		internal int ID
		{
			get
			{
				// Drops the first character, whichever kind prefix it is, and decodes the rest
				// from base 64; a stored id must be at least one character long, or Substring
				// throws.
				string strID = this.ReadString(ATTR_ID).Substring("1".Length);
				return SysConvert.Base64NumberToBase10(strID);
			}
		}

		[NotNull]
		public string Code
		{
			get
			{
				return this.ReadString(ATTR_CODE);
			}
			// Writes first and then re-sorts this element among its siblings by the code
			// attribute, so the resort sees the new value.
			set
			{
				this.Write(ATTR_CODE, value);
				ResortPositionFromStringAttribute(ATTR_CODE);
			}
		}

		[NotNull]
		public string Desc
		{
			get
			{
				return this.ReadString(ATTR_DESC);
			}
			set
			{
				this.Write(ATTR_DESC, value);
			}
		}

		public double Rate
		{
			get
			{
				return this.ReadDouble(ATTR_RATE);
			}
			set
			{
				this.Write(ATTR_RATE, value);
			}
		}

		/// <summary>
		/// Each concrete kind returns a fixed letter, which IsDifferent compares.
		/// </summary>
		public abstract string Div
		{
			get;
		}

		#endregion

		#region ID Functions
		
		/// <summary>
		/// Encodes id without the kind prefix; GetIDFromStrippedStringID reverses it, and each
		/// kind's GetStringID puts its prefix before this same encoding.
		/// </summary>
		public static string GetStrippedStringID(int id)
		{
			return SysConvert.Base10NumberToBase64(id);
		}

		public static int GetIDFromStrippedStringID([NotNull] string idStr)
		{
			return SysConvert.Base64NumberToBase10(idStr);
		}
		#endregion

        /// <summary>
        /// Returns true at the first differing field among Code, Div, Rate and Desc; the ID is not
        /// compared.
        /// </summary>
        public bool IsDifferent([NotNull] SupportingEventDoc doc)
        {
            if (this.Code != doc.Code)
                return true;
            
            if (this.Div != doc.Div)
                return true;

            if (this.Rate != doc.Rate)
                return true;

            if (this.Desc != doc.Desc)
                return true;

            return false;
        }
    }




	#region SupportingEventsDoc
	/// <summary>
	/// Groups the labor, material and equipment containers under one SUPP_EVENTS element.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class SupportingEventsDoc : XactDoc
	{
		//  XMLTag //
		static readonly XMLTag	TAG_NAME	= XMLTagStrings.GetTag("SUPP_EVENTS");


		#region Sub-Objects
		private	LaborSupportingEventsDoc		_labSuppEvents;
		private	MaterialSupportingEventsDoc		_matSuppEvents;
		private	EquipmentSupportingEventsDoc	_equSuppEvents;

		#endregion


		////////////////// 
		// Constructors //
		//////////////////

		public SupportingEventsDoc()
			: base(TAG_NAME)
		{
		}

		public SupportingEventsDoc([NotNull] SupportingEventsDoc peer)
			: base(peer)
		{
		}

		public SupportingEventsDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
		{
		}


		//////////////////////
		// Accessors/Mutators
		//////////////////////
		
		#region Accessors/Mutators

		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}

		#endregion


		/////////////////
		// Data Functions
		/////////////////

		public void Assign([NotNull] SupportingEventsDoc peer)
		{
			base.Assign(peer);
		}

		/// <summary>
		/// Clears the cached containers so the next getter call rebuilds each one with this doc as
		/// parent.
		/// </summary>
		protected override void DestroySubElements()
		{
			_labSuppEvents = null;
			_matSuppEvents = null;
			_equSuppEvents = null;
		}
		
		#region Sub-Objects

		/// <summary>
		/// Built on first access with this doc as parent and cached until DestroySubElements; the
		/// three container properties have no setter.
		/// </summary>
		public LaborSupportingEventsDoc LaborSupportingEvents
		{
			get
			{
				if (_labSuppEvents == null)
				{
					_labSuppEvents = new LaborSupportingEventsDoc(this);
				}
				return _labSuppEvents;
			}
		}

		public MaterialSupportingEventsDoc MaterialSupportingEvents
		{
			get
			{
				if (_matSuppEvents == null)
				{
					_matSuppEvents = new MaterialSupportingEventsDoc(this);
				}
				return _matSuppEvents;
			}
		}

		public EquipmentSupportingEventsDoc EquipmentSupportingEvents
		{
			get
			{
				if (_equSuppEvents == null)
				{
					_equSuppEvents = new EquipmentSupportingEventsDoc(this);
				}
				return _equSuppEvents;
			}
		}
		#endregion
	}
	#endregion
}
