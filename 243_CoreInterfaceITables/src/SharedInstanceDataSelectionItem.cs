/*
 * Shared instance data entry with a code, a description and a document that is serialized only as
 * bytes.
 */
namespace Core.Interface.ITables
{
	#region using
	
	using Core.Sys.XactDocs;
	
	#endregion
	
	[System.Runtime.Serialization.DataContract]
	public class SharedInstanceDataSelectionItem
	{
		[System.Runtime.Serialization.DataMember]
		public string Code { get; set; }
		
		[System.Runtime.Serialization.DataMember]
		public string Desc { get; set; }
		
		[System.Runtime.Serialization.DataMember]
		public byte[] DocBytes
		{
			get {
				// A missing document is replaced with an empty one before saving, so reading
				// DocBytes always leaves Doc set.
				if (Doc == null)
				{
					Doc = new XactDoc();
				}
				
				byte[] bytes;
				Doc.Save(out bytes, true);
				
				return bytes;
			}
			set {
				 // Null bytes leave the current Doc as it is; any other bytes replace it with a
				 // newly loaded document.
				 if (value != null)
				 {
					 Doc = new XactDoc();
					 Doc.Load(value, true);
				 }
			 }
		}
		
		[System.Runtime.Serialization.IgnoreDataMember]
		public XactDoc Doc { get; set; }
	}
}
