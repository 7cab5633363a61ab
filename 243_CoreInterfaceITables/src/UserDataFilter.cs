using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Core.Interface.IDatabase;
using Core.Sys.XactDocs;

namespace Core.Interface.ITables
{
	/// <summary>
	/// Matches user data by instance/xid/user and optional lists of types and codes; a null list
	/// means no restriction.
	/// </summary>
	[Serializable]
	[DataContract]
	public class UserDataFilter : InstanceOrXidUserFilter
	{
		#region Constructors

		public UserDataFilter()
		{
		}

		/// <param name="instanceOrXid">If true then xid OR instance (should be a more lax condition), else must match both</param>
		/// <param name="type">if UserDataType.Unknown (zero) no restriction</param>
		/// <param name="code">if null no restriction</param>
		public UserDataFilter(int? instance, long? xid,
			bool instanceOrXid, string userCode, UserDataType type, string code)
			: this(instance, xid, instanceOrXid, userCode, type, code == null ? null : new List<string> {code})
		{
		}

		/// <param name="instanceOrXid">If true then xid OR instance (should be a more lax condition), else must match both</param>
		/// <param name="type">if UserDataType.Unknown (zero) no restriction</param>
		/// <param name="codes">if null no restriction</param>
		public UserDataFilter(int? instance, long? xid,
			bool instanceOrXid, string userCode, UserDataType type, List<string> codes = null)
			: this(instance, xid, instanceOrXid, userCode,
				type == UserDataType.Unknown ? null : new List<UserDataType> {type}, codes)
		{
		}

		/// <param name="instanceOrXid">If true then xid OR instance (should be a more lax condition), else must match both</param>
		/// <param name="types">if null no restriction</param>
		/// <param name="codes">if null no restriction</param>
		public UserDataFilter(int? instance, long? xid,
			bool instanceOrXid = false, string userCode = null, List<UserDataType> types = null, List<string> codes = null)
			: base(instance, xid, instanceOrXid, userCode)
		{
			Types = types;
			Codes = codes;
		}

		#endregion

		#region Public Fields

		[DataMember]
		public List<UserDataType> Types;

		[DataMember]
		public List<string> Codes;

		#endregion

		#region Methods

		/// <summary>
		/// Splits the filter into one filter per single type and code pair. For example, types
		/// {A,B} and codes {x} give two filters: (A,x) and (B,x).
		/// </summary>
		public override List<ITableFilter> GetUniqueFilters()
		{
			var filters = new List<ITableFilter>();
			if (Types != null)
			{
				foreach (var type in Types)
				{
					if (Codes != null)
					{
						foreach (var code in Codes)
						{
							filters.Add(new UserDataFilter(Instance, Xid,
								InstanceOrXid, UserCode, type, code));
						}
					}
					else
					{
						// A type with no codes keeps a null code list, so any code matches.
						filters.Add(new UserDataFilter(Instance, Xid,
							InstanceOrXid, UserCode, type, (List<string>) null));
					}
				}
			}
			else if (Codes != null)
			{
				foreach (var code in Codes)
				{
					// Unknown makes the type unrestricted in the derived filter.
					filters.Add(new UserDataFilter(Instance, Xid,
						InstanceOrXid, UserCode, UserDataType.Unknown, code));
				}
			}
			else
			{
				// With no type or code limits, a single copy of the base criteria is returned.
				filters.Add(new UserDataFilter(Instance, Xid,
					InstanceOrXid, UserCode, null, null));
			}

			return filters;
		}

		#endregion
	}
}
