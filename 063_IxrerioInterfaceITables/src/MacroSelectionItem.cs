using System;
using System.Runtime.Serialization;
using Core.Data;


namespace Ixrerio.Interface.ITables
{
	[Serializable]
	[DataContract]
	public class MacroSelectionItem
	{		
		/// <summary>
		/// The All filter matches every macro whose categories lack the FactUsageSystem bit; any
		/// other filter matches when at least one category bit is shared.
		/// </summary>
		public bool IsInFilter(LabelFilters categories)
		{
			return (categories == LabelFilters.All && ((int)LabelFilters.FactUsageSystem & (int)Categories) == 0) || 
				((Categories & categories) != 0);
		}
		
		[DataMember]
		public string Name
		{
			set; get;
		}

		[DataMember]
		public string Desc
		{
			set; get;
		}

		[DataMember]
		public string Category
		{
			set; get;
		}

		[DataMember]
		public string Type
		{
			set; get;
		}

		[DataMember]
		public LabelFilters Categories 
		{ 
			set; get;
		}

		/// <summary>
		/// The instance and the user id (Xid) the macro is stored under; a macro with Xid 0 is a standard one, not a
		/// user's. Both stay 0 where the table records no owner.
		/// </summary>
		[DataMember]
		public int Instance
		{
			set; get;
		}

		[DataMember]
		public long Xid
		{
			set; get;
		}
	}
}
