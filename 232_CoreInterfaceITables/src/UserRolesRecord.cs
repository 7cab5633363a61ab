#pragma warning disable 618
namespace Core.Interface.ITables
{
	using System.Runtime.Serialization;
	using Core.Sys;
	using Core.Data;

	[DataContract]
	/// <summary>
	/// All the role records for a specific user for a specific instance.
	/// </summary>
	public class UserRolesRecord
	{
		#region Fields
		protected UserRolesDoc _userRolesDoc;
		#endregion
		
		#region Properties
		[DataMember]
		public string User { get; set; }

		[DataMember]
		public XWDateTime LastModified { get; set; }

		/// <summary>
		/// Created on first read, which also covers deserialisation, where the data contract
		/// serializer sets UserRolesBytes without running a constructor and Load needs an existing
		/// doc.
		/// </summary>
		public UserRolesDoc Roles
		{
			get
			{
				if (_userRolesDoc == null)
					_userRolesDoc = new UserRolesDoc();
				return _userRolesDoc;
			}
			set { _userRolesDoc = value; }
		}

		[DataMember]
		public byte[] UserRolesBytes
		{
			get
			{
				byte[] bytes;
				Roles.Save(out bytes, true);
				return bytes;
			}

			set
			{
				Roles.Load(value, true);
			}
		}
		#endregion
	}

	#region Paged Query
	public class UserRolesPagedQueryParams : PagedQueryParams
	{
		#region Constructor-Destructor
		public UserRolesPagedQueryParams()
		{
			var searchCols = new[]
			                 	{
			                 		UserRolesColumnEnum.Code,
			                 	};

			

			SearchCols = searchCols;
		}

		public UserRolesPagedQueryParams(UserRolesPagedQueryParams toCopy)
			: base(toCopy)
		{
			OrderBy = toCopy.OrderBy;
			// The copy shares the same array instance as toCopy, so changing an element in one is
			// seen by the other.
			SearchCols = toCopy.SearchCols;
		}
		#endregion
		#region Properties

		public UserRolesColumnEnum OrderBy { get; set; }

		[CanBeNull]
		public UserRolesColumnEnum[] SearchCols { get; set; }

		#endregion

		#region Methods

		protected override int OnCompareTo(PagedQueryParams baseParams)
		{
			var specificParams = baseParams as UserRolesPagedQueryParams;
			if (specificParams == null)
				return -1;

			return OrderBy.CompareTo(specificParams.OrderBy);
		}
		#endregion
	}
	#endregion
}
