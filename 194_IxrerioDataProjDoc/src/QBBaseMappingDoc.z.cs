/*
 * Abstract base shared by QBAccountDoc and QBPhaseDoc, holding the attributes both mappings carry:
 * an account description, an item description, a line type and a taxable flag. Subclasses supply
 * the element tag through their constructors and EleTag, and QBAccountsDoc searches either kind by
 * QBAccountDesc and Type.
 */
using System;

using Core.Sys;
using Core.Data;
using Core.Data.SollaTro;

using Ixrerio.Data.SystemDoc;

namespace Ixrerio.Data.ProjDoc
{
	public abstract class QBBaseMappingDoc : XactDoc
	{
		// This is an abstract base class
		protected QBBaseMappingDoc (XMLTag tag) : base (tag){}
		protected QBBaseMappingDoc (QBBaseMappingDoc peer) : base (peer) {}
		protected QBBaseMappingDoc (XactDoc parent, XMLTag tag) : base (parent, tag){}
	
		public string	QBAccountDesc  
		{ 
			[SchemaMethod (
				 SchemaType = SchemaType.Attribute
				,TypeOfData = TypeOfData.type_string
				,Use = SchemaUsage.required
				,RequiresReview = true)]
			get { return ReadString(ACCOUNT_DESC); } 
			set { Write (ACCOUNT_DESC, value); } 
		} 
		
		public string	QBItemDesc
		{ 
			[SchemaMethod (
				 SchemaType = SchemaType.Attribute
				,TypeOfData = TypeOfData.type_string
				,Use = SchemaUsage.required
				,RequiresReview = true)]
			get { return ReadString(ITEM_DESC); } 
			set { Write (ITEM_DESC, value); } 
		} 
		
		/// <summary>
		/// Stored as the enum's integer value. The cast back does not check that the number is a
		/// defined QBLineTypeEnum member, so any stored integer comes back unchanged.
		/// </summary>
		public QBLineTypeEnum	Type
		{ 
			[SchemaMethod (
				 SchemaType = SchemaType.Attribute
				,TypeOfData = TypeOfData.type_enumeration
				,Use = SchemaUsage.required
				,RequiresReview = true)]
			get { return (QBLineTypeEnum) ReadInt(ACCOUNT_TYPE); } 
			set { Write (ACCOUNT_TYPE, (int) value); } 
		} 
	
		public bool   IsTaxable
		{ 
			[SchemaMethod (
				 SchemaType = SchemaType.Attribute
				,TypeOfData = TypeOfData.type_xbool
				,Use = SchemaUsage.required
				,RequiresReview = true)]
			get { return ReadBool(ACCOUNT_IS_TAXABLE); } 
			set { Write (ACCOUNT_IS_TAXABLE, value); } 
		} 

		
		#region Local consts and members 
		static private readonly XMLTag	ACCOUNT_DESC				= XMLTagStrings.GetTag ("qbAcctDesc");
		static private readonly XMLTag	ITEM_DESC					= XMLTagStrings.GetTag ("qbItemDesc");
		static private readonly XMLTag	ACCOUNT_TYPE				= XMLTagStrings.GetTag ("qbAcctType");
		static private readonly XMLTag	ACCOUNT_IS_TAXABLE			= XMLTagStrings.GetTag ("qbAcctIsTaxable");		

		#endregion Local consts and members
		
	} //	end of QBBaseMappingDoc class

} // end of namespace Ixrerio.Data.ProjDoc
