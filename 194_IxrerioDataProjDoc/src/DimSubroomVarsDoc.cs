using System;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// Element holding the per-room dimension variables PF, V, W and PC as attributes of one
	/// DIM_VARS tag.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class DimSubroomVarsDoc : XactDoc
	{
		//SAMPLE--
		//<DIM_VARS PF="500" V="350" W="0.75" PC="1.5"/>
		public DimSubroomVarsDoc()
			: base(TAG_NAME)
		{
		}

		//copy
		public DimSubroomVarsDoc(DimSubroomVarsDoc peer)
			: base(peer)
		{
		}

		// Must use this constuctor when this class is part of a larger piece:
		public DimSubroomVarsDoc(XactDoc parent)
			: base(parent, TAG_NAME)
		{
		}

		protected override XMLTag EleTag
		{
			get { return TAG_NAME; }
		}

		/// <summary>
		/// Copies the peer's content into this document through the base Assign.
		/// </summary>
		public void Assign(DimSubroomVarsDoc peer)
		{
			base.Assign(peer);
		}

		/// <summary>
		/// pc of room * wall adjustment in Size Seal's PF length * constraint <br/>
		/// BL legacy signifier value is 1.5
		/// </summary>
		public bool GetPC(out double val)
		{
			// Returns false when the attribute cannot be read, so callers can tell an unset value
			// from a stored one.
			return base.ReadDouble(ATTR_PC, out val);
		}

		/// <summary>
		/// the square footage of a room <br/>
		/// BL legacy signifier value is 500.0
		/// </summary>	
		public bool GetPF(out double val)
		{
			return base.ReadDouble(ATTR_PF, out val);
		}

		/// <summary>
		/// the width of the wall in Size Seal <br/>
		/// BL legacy signifier value is 0.75
		/// </summary>
		public bool GetW(out double val)
		{
			return base.ReadDouble(ATTR_W, out val);
		}

		/// <summary>
		/// pc of room x wall adjustment in Size Seal's PF length * constraint <br/>
		/// BL legacy signifier value is 1.5
		/// </summary>
		public void PutPC(double val)
		{
			// Put methods use WriteEmptyIsSig, while the Undefine methods below write a plain 0.0
			// with Write.
			this.WriteEmptyIsSig(ATTR_PC, val);
		}

		/// <summary>
		/// the square footage of a room <br/>
		/// BL legacy signifier value is 500.0
		/// </summary>
		public void PutPF(double val)
		{
			this.WriteEmptyIsSig(ATTR_PF, val);
		}

		/// <summary>
		/// the width of the wall in Size Seal <br/>
		/// BL legacy signifier value is 0.75
		/// </summary>
		public void PutW(double val)
		{
			this.WriteEmptyIsSig(ATTR_W, val);
		}

		/// <summary>
		/// V has a setter and an Undefine method but no public Get method; it is read only through
		/// the private schema property.
		/// </summary>
		public void PutV(double val)
		{
			this.WriteEmptyIsSig(ATTR_V, val);
		}

		/// <summary>
		/// pc of room * wall adjustment in Size Seal's PF length * constraint <br/>
		/// BL legacy signifier value is 1.5
		/// </summary>
		public void UndefinePC()
		{
			// Writes 0.0 through Write rather than removing the attribute.
			this.Write(ATTR_PC, 0.0);
		}

		/// <summary>
		/// the square footage of a room <br/>
		/// BL legacy signifier value is 500.0
		/// </summary>
		public void UndefinePF()
		{
			this.Write(ATTR_PF, 0.0);
		}

		/// <summary>
		/// the width of the wall in Size Seal <br/>
		/// BL legacy signifier value is 0.75
		/// </summary>
		public void UndefineW()
		{
			this.Write(ATTR_W, 0.0);
		}

		public void UndefineV()
		{
			this.Write(ATTR_V, 0.0);
		}


		static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("DIM_VARS");

		static readonly XMLTag ATTR_PC = XMLTagStrings.GetTag("PC");
		static readonly XMLTag ATTR_PF = XMLTagStrings.GetTag("PF");
		static readonly XMLTag ATTR_W = XMLTagStrings.GetTag("W");
		static readonly XMLTag ATTR_V = XMLTagStrings.GetTag("V");

		/// <summary>
		/// Private getters exist only to carry the schema attributes that declare each value as a
		/// required double.
		/// </summary>
		private double PF
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
			get { return this.ReadDouble(ATTR_PF); }
		}

		private double V
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
			get { return this.ReadDouble(ATTR_V); }
		}

		private double W
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
			get { return this.ReadDouble(ATTR_W); }
		}

		private double PC
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
			get { return this.ReadDouble(ATTR_PC); }
		}

	}
}
