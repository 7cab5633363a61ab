/*
 * Wraps one PROJ_WORKORDER element: a work order's name, company and contact are kept as
 * attributes, and its content is kept as an attachment. It lives inside ProjWorkOrdersDoc, and
 * GetKey reports Name as its key, so the name identifies the entry in that container.
 */
using System;
using System.Data;

using Core.Sys;
using Core.Data;
using Core.Data.SollaTro;

using Ixrerio.Data.SystemDoc;

namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// Summary description for ProjWorkOrderDoc.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations=true)]
	public partial class ProjWorkOrderDoc : XactDocContained
	{
		public ProjWorkOrderDoc () : base (TAG_NAME) {}
		public ProjWorkOrderDoc (ProjWorkOrderDoc peer) : base (peer) {}
		
		// Required override methods
		protected override XMLTag EleTag { get { return TAG_NAME; } }

		public string Name 
		{ 
			[SchemaMethod (
				 SchemaType = SchemaType.Attribute
				,TypeOfData = TypeOfData.type_string
				,Use = SchemaUsage.required
				,RequiresReview = true)]
			get { return ReadString(ATTR_NAME); } 
			set { Write (ATTR_NAME, value); } 
		} 

		public string Company 
		{ 
			[SchemaMethod (
				 SchemaType = SchemaType.Attribute
				,TypeOfData = TypeOfData.type_string
				,Use = SchemaUsage.required
				,RequiresReview = true)]
			get { return ReadString(ATTR_COMPANY); } 
			set { Write (ATTR_COMPANY, value); } 
		} 

		public string Contact 
		{ 
			[SchemaMethod (
				 SchemaType = SchemaType.Attribute
				,TypeOfData = TypeOfData.type_string
				,Use = SchemaUsage.required
				,RequiresReview = true)]
			get { return ReadString(ATTR_CONTACT); } 
			set { Write (ATTR_CONTACT, value); } 
		} 

		/// <summary>
		/// The setter stores the bytes as an attachment with the extension "XML", and the getter
		/// reads them back as a byte array.
		/// </summary>
		public byte[] WorkOrder 
		{ 
			[SchemaMethod (
				 SchemaType = SchemaType.Attribute
				,TypeOfData = TypeOfData.type_string
				,Use = SchemaUsage.required
				,RequiresReview = true)]
			get { return ReadByteArray(ATTR_WORKORDER); } 
			set { WriteAttachment(ATTR_WORKORDER, value, "XML"); } 
		} 

		public void Assign(ProjWorkOrderDoc peer) {base.Assign(peer);}
		/// <summary>
		/// Because Name is the key, renaming an entry changes its key.
		/// ProjWorkOrdersDoc.IsNameAvailable checks whether a name is already used.
		/// </summary>
		public override string GetKey () {  return Name; }	

		#region Local consts and members 
		static private readonly XMLTag	TAG_NAME						= XMLTagStrings.GetTag ("PROJ_WORKORDER");
		static private readonly XMLTag	ATTR_NAME						= XMLTagStrings.GetTag ("name");
		static private readonly XMLTag	ATTR_COMPANY					= XMLTagStrings.GetTag ("company");
		static private readonly XMLTag	ATTR_CONTACT					= XMLTagStrings.GetTag ("contact");
		/// <summary>
		/// Obtained through GetExternalFileTag, unlike the plain attribute tags above.
		/// </summary>
		static private readonly XMLTag	ATTR_WORKORDER					= XMLTagStrings.GetExternalFileTag ("workOrder");

		#endregion Local consts and members
		
	} //	end of ProjWorkOrderDoc class

} // end of namespace Ixrerio.Data.ProjDoc
