/*
 * Extends paged query parameters with user sort columns and search columns, and ties the
 * Descending flag to the first sort column.
 */
using System.Runtime.Serialization;
using Core.Sys.NoRes;

namespace Core.Interface.ITables
{
	[DataContract]
	public class UserPagedQueryParams : PagedQueryParams
	{
		#region Constructors

		public UserPagedQueryParams()
		{
			SetDefaults();
		}

		#endregion

		#region Public Properties

		[DataMember]
		public UserOrderBy[] OrderBy { get; set; }

		[DataMember]
		public override bool Descending
		{
			get
			{
				if (OrderBy == null || OrderBy.Length == 0)
					return base.Descending;

				return OrderBy[0].Descending;
			}
			// Writes both the base flag and the first sort entry. Later entries keep their own
			// direction, and while OrderBy is empty only the base flag changes.
			set
			{
				base.Descending = value;

				if (OrderBy != null && OrderBy.Length != 0)
				{
					OrderBy[0].Descending = value;
				}
			}
		}

		[CanBeNull]
		[DataMember]
		public UserColumnEnum[] SearchCols { get; set; }

		#endregion

		#region Methods

		private void SetDefaults()
		{
			SearchCols = new[]
			{
				UserColumnEnum.Code,
				UserColumnEnum.Name,
			};
		}

		#endregion
	}
}
