/*
 * Role key with a serialized description added.
 */
namespace Core.Interface.ITables
{
	#region using
	
	using Core.Data;
	using Core.Data.Res;
	using Core.Sys.XactDocs;
	using System.Runtime.Serialization;
	
	#endregion
	
	[System.Runtime.Serialization.DataContract]
	public class RolesSelectionItem : RoleKey
	{
		public RolesSelectionItem()
		{
		}
		
		[System.Runtime.Serialization.DataMember]
		public string Description { get; set; }
	}
}
