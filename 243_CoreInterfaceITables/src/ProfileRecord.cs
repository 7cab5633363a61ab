/*
 * Profile selection item that carries its profile document, serialized as bytes, and a checksum
 * over its fields and document.
 */
namespace Core.Interface.ITables
{
	#region using
	
	using Jalterel.Core.Pricelist;
	using Core.Data;
	using Core.Sys;
	using Core.Sys.XactDocs;
	using Jalterel.Core.Project;
	using System.Runtime.Serialization;
	
	#endregion
	
	[System.Runtime.Serialization.DataContract]
	public class ProfileRecord : ProfilesSelectionItem
	{
		[System.Runtime.Serialization.DataMember]
		 public byte[] ProfileBytes
		{
			get
			{
				// A missing document is replaced by a new empty one, so reading ProfileBytes
				// always leaves ProfileDoc set.
				if (ProfileDoc == null)
				{
					ProfileDoc = new ProfileDoc();
				}
				
				byte[] bytes;
				
				ProfileDoc.Save(out bytes, true);
				
				return bytes;
			}
			
			set
			{
				 if (ProfileDoc == null)
					 ProfileDoc = new ProfileDoc();
				 
				 ProfileDoc.Load(value, true);
			}
		}
		
		public ProfileDoc ProfileDoc { get; set; }
		
		public bool CheckCRC { get; private set; }
		
		public int CRC {
			get
			{
				// ID and the application number are added as integers before the strings are
				// appended, so ID 5 with application value 2 starts the text with 7. The document
				// bytes then extend the same checksum when Save succeeds, and the remainder by
				// int.MaxValue keeps the result non-negative.
				uint crc = CRCClass.GetCRC(
				                           this.ID + (int)this.Application +
				                           this.Code +
				                           this.Name +
				                           this.Folder,
				                           0, BuildType.Product == BuildProductEnum.Solo);
				
				byte[] bytes;
				
				if (ProfileDoc != null && ProfileDoc.Save(out bytes, false))
				{
					crc = CRCClass.GetCRC(bytes, crc, BuildType.Product == BuildProductEnum.Solo);
				}
				
				return (int)(crc % int.MaxValue);
			}
		}
		
		/// <summary>
		/// Stores the comparison result in CheckCRC as well as returning it.
		/// </summary>
		public bool TestCRC(int crc)
		{
			this.CheckCRC = crc == this.CRC;
			
			return this.CheckCRC;
		}
	}
}
