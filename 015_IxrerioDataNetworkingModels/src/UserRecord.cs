/*
 * One user of an instance, with code, name, admin flag, last login, email, logins, Xid, raw user
 * document and instance type. Xid is a long here but a string in UserResponse.
 */
using System;

using Core.Sys;

namespace Ixrerio.Data.NetworkingModels
{
	[Serializable]
	public class UserRecord
	{
		public int Instance { get; set; }
		public string Code { get; set; }
		public string Name { get; set; }
		public bool IsAdmin { get; set; }
		public XWDateTime LastLogin { get; set; }
		public string Email { get; set; }
		public string AlternateLogin { get; set; }
		public string XidLogin { get; set; }
		public long Xid { get; set; }
		public byte[] UserDoc { get; set; }
		public InstanceType InstanceType { get; set; }
	}
}
