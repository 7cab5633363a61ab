/*
 * Plain data contract carrying a code, a document as bytes, a success flag and a description, with
 * no logic of its own.
 */
using System.Runtime.Serialization;

namespace Core.Interface.ITables
{
	[DataContract]
	public class UserDataObject
	{
		#region Constructors

		public UserDataObject()
		{
		}

		#endregion

		#region Public properties

		[DataMember]
		public string Code { get; set; }

		[DataMember]
		public byte[] Doc { get; set; }

		[DataMember]
		public bool Result { get; set; }

		[DataMember]
		public string Description { get; set; }

		#endregion
	}
}
