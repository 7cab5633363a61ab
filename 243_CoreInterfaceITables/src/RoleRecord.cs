/*
 * Role entry carrying privileges both as an in-memory document and as raw bytes for serialization,
 * with a checksum over the role fields and the document.
 */
namespace Core.Interface.ITables
{
	#region using
	
	using Jalterel.Core.Pricelist;
	using Core.Data;
	using Core.Data.Res;
	using Core.Sys;
	using System.Runtime.Serialization;
	using Core.Sys.NoRes;
	
	#endregion
	
	[System.Runtime.Serialization.DataContract]
	public class RoleRecord : RolesSelectionItem
	{
		public RoleRecord()
		{
		}
		
		/// <summary>
		/// Not a data member; only PrivilegesDocData travels in serialization.
		/// </summary>
		private PrivilegesDoc _privilegesDoc;
		
		private byte[] _privilegesDocData;
		
		public bool CheckCRC { get; private set; }
		
		public PrivilegesDoc PrivilegesDoc
		{
			get { return _privilegesDoc; }
			set { _privilegesDoc = value; }
		}
		
		[System.Runtime.Serialization.DataMember]
		public byte[] PrivilegesDocData
		{
			get { return _privilegesDocData; }
			set { _privilegesDocData = value; }
		}
		
		
		public int CRC {
			get
			{
				// Application number as text followed by the code, so application 3 with code ADM
				// gives 3ADM. Bytes from the in-memory document extend the checksum when Save
				// succeeds; PrivilegesDocData itself is not read.
				uint crc = CRCClass.GetCRC(
				                           ((int)this.Application).ToString()
				                           + this.Code,
				                           0, BuildType.Product == BuildProductEnum.Solo);
				
				byte[] bytes;
				
				if (_privilegesDoc != null && _privilegesDoc.Save(out bytes, false))
				{
					crc = CRCClass.GetCRC(bytes, crc, BuildType.Product == BuildProductEnum.Solo);
				}
				
				return (int)(crc % int.MaxValue);
			}
		}
		
		/// <summary>
		/// Records the result in CheckCRC as well as returning it.
		/// </summary>
		public bool TestCRC(int crc)
		{
			this.CheckCRC = crc == this.CRC;
			
			return this.CheckCRC;
		}
	}
}
