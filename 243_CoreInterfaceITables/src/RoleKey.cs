/*
 * Key of a role made of its application, profile and code, all serialized as data members.
 */
namespace Core.Interface.ITables
{
	#region using
	
	using Core.Data;

	#endregion
	
	[System.Runtime.Serialization.DataContract]
	public class RoleKey
	{
		public RoleKey()
		{
		}
		
		[System.Runtime.Serialization.DataMember]
		public ApplicationEnum Application { get; set; }
		
		[System.Runtime.Serialization.DataMember]
		public string Profile { get; set; }
		
		[System.Runtime.Serialization.DataMember]
		public string Code { get; set; }
	}
}
