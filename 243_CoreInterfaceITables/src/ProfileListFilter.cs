/*
 * Filters profile list rows by the instance, xid and profile fields of the base filter, plus
 * optional lists of types and codes, where null means no restriction on that field.
 * GetUniqueFilters splits one filter into filters that each hold at most one type and one code.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using Core.Interface.IDatabase;

namespace Core.Interface.ITables
{
	[Serializable]
	[DataContract]
	public class ProfileListFilter: InstanceOrXidProfileFilter
	{
		[DataMember]
		public List<ProfileListType> Types;

		[DataMember]
		public List<string> Codes;

		public ProfileListFilter()
		{
		}

		/// <summary>
		/// A null code gives a null Codes list rather than a list holding null.
		/// </summary>
		public ProfileListFilter(int? instance, long? xid, bool instanceOrXid, string profile, ProfileListType type, string code) : this(instance, xid, instanceOrXid, profile, type, code == null ? null : new List<string>(new[] { code }))
		{
		}

		/// <summary>
		/// ProfileListType.Unknown stands for no type restriction and becomes a null Types list.
		/// </summary>
		public ProfileListFilter(int? instance, long? xid, bool instanceOrXid, string profile, ProfileListType type, List<string> codes = null) : this(instance, xid, instanceOrXid, profile, type == ProfileListType.Unknown ? null : new List<ProfileListType>(new[] { type }), codes)
		{
		}

		public ProfileListFilter(int? instance, long? xid, bool instanceOrXid = false, string profile = null, List<ProfileListType> types = null, List<string> codes = null) : base(instance, xid, instanceOrXid, profile)
		{
			Types = types;
			Codes = codes;
		}

		/// <summary>
		/// Produces the cross product of Types and Codes: Types {A,B} with Codes {x,y} gives four
		/// filters, A/x, A/y, B/x and B/y. With only codes, each filter gets Unknown, which the
		/// constructor turns into null Types. With neither list, one filter with both lists null is
		/// returned. An empty, non-null list makes the result empty.
		/// </summary>
		public override List<ITableFilter> GetUniqueFilters()
		{
			List<ITableFilter> answer = new List<ITableFilter>();
			if (Types != null)
			{
				foreach (ProfileListType type in Types)
				{
					if (Codes != null)
					{
						foreach (string code in Codes)
						{
							answer.Add(new ProfileListFilter(Instance, Xid, InstanceOrXid, Profile, type, code));
						}
					}
					else
					{
						answer.Add(new ProfileListFilter(Instance, Xid, InstanceOrXid, Profile, type, (List<string>)null));
					}
				}
			}
			else if (Codes != null)
			{
				foreach (string code in Codes)
				{
					answer.Add(new ProfileListFilter(Instance, Xid, InstanceOrXid, Profile, ProfileListType.Unknown, code));
				}
			}
			else
			{
				answer.Add(new ProfileListFilter(Instance, Xid, InstanceOrXid, Profile, null, null));
			}
			return answer;
		}
	}
}
