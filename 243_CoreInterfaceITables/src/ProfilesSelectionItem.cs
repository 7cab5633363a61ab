/*
 * Serializable identity of a profile: ID, application, code, name and folder.
 */
namespace Core.Interface.ITables
{
	#region using
	
	using Core.Data;
	
	#endregion
	
	[System.Runtime.Serialization.DataContract]
	public class ProfilesSelectionItem
	{
		[System.Runtime.Serialization.DataMember]
		public int ID { get; set; }
		
		[System.Runtime.Serialization.DataMember]
		public ApplicationEnum Application { get; set; }
		
		[System.Runtime.Serialization.DataMember]
		public string Code { get; set; }
		
		[System.Runtime.Serialization.DataMember]
		public string Name { get; set; }
		
		[System.Runtime.Serialization.DataMember]
		public string Folder { get; set; }
		
		public bool IsSystemProfile
		{
			// Ordinal comparison against a fixed code; a null Code gives false.
			get { return this.Code == "00"; }
		}
		
		public override string ToString()
		{
			// The text form is Name alone, so anything that shows objects through ToString shows
			// the profile name.
			return this.Name;
		}
	}
}
