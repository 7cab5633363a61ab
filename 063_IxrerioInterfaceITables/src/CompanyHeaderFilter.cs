/*
 * Filters company headers by an optional profile list, a valid-profiles flag and one code, on top
 * of the instance/xid filter. The copy constructor copies the profile list into a new list and
 * copies the flag and code by value; ConstructICopy uses it. LeafValue reads and writes Code
 * directly. GetUniqueFilters splits only on profiles and keeps the flag and code in every result.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Core.Interface.IDatabase;
using Core.Sys;

namespace Ixrerio.Interface.ITables
{
	/// <summary>
	/// Filter for the CompanyHeader table.
	/// </summary>
	//////////////////////////////
	[DataContract]
	[Serializable]
	public class CompanyHeaderFilter : InstanceOrXidFilter
	{
		[DataMember]
		public List<String> Profiles;

		[DataMember]
		public bool OnlyValidProfiles;
		
		[DataMember]
		public String Code;


		public CompanyHeaderFilter()
		{
		}

		public CompanyHeaderFilter(CompanyHeaderFilter peer)
			: base(peer?.Instance, peer?.Xid, peer?.InstanceOrXid ?? false)
		{
			// A null peer leaves Profiles null, the flag false and Code null.
			if (peer == null)
				return;

			if (peer.Profiles != null)
				Profiles = new List<String>(peer.Profiles);

			OnlyValidProfiles = peer.OnlyValidProfiles;
			Code = peer.Code;
		} // CompanyHeaderFilter()

		public CompanyHeaderFilter
		(
			int? instance,
			long? xid,
			bool instanceOrXid,
			List<String> profiles = null,
			bool onlyValidProfiles = false,
			String code = null
		)
			: base(instance, xid, instanceOrXid)
		{
			// The profile list is kept by reference, not copied.
			Profiles = profiles;
			OnlyValidProfiles = onlyValidProfiles;
			Code = code;
		} // CompanyHeaderFilter()

		#region Required IDatabase.ITableFilter Implementations
		//////////////////////////////

		public override ITableFilter ConstructICopy()
		{
			return new CompanyHeaderFilter(this);
		} // ConstructICopy()

		//////////////////////////////

		public override object LeafValue
		{
			get
			{
				return Code;
			}
			set
			{
				// A value that is not a string sets Code to null.
				Code = value as String;
			}
		} // LeafValue

		//////////////////////////////

		public override List<ITableFilter> GetUniqueFilters()
		{
			var result = new List<ITableFilter>();
			// Profiles {P1,P2} with Code "X" give two filters, each with one profile, Code "X" and
			// the same flag. Null Profiles give one filter, while an empty list gives none.
			if (Profiles != null)
			{
				foreach (var profile in Profiles)
				{
					result.Add(
						new CompanyHeaderFilter(
							Instance,
							Xid,
							InstanceOrXid,
							new List<String>() { profile },
							OnlyValidProfiles,
							Code
						)
					);
				}
			}
			else
			{
				result.Add(
					new CompanyHeaderFilter(
						Instance,
						Xid,
						InstanceOrXid,
						null,
						OnlyValidProfiles,
						Code
					)
				);
			}

			return result;
		} // GetUniqueFilters()

		#endregion Required IDatabase.ITableFilter Implementations
	} // CompanyHeaderFilter
}
