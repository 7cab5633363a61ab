/*
 * Base paging and search settings sent by data contract. FirstRow and MaxRows start at -1 rather
 * than zero, while TotalRows, Descending and SearchString keep their type defaults.
 */
using System.Runtime.Serialization;

namespace Core.Interface.ITables
{
	[DataContract]
	public abstract class PagedQueryParams
	{
		protected PagedQueryParams()
		{
			FirstRow = -1;
			MaxRows = -1;
		}

		[DataMember]
		public int FirstRow { get; set; }

		[DataMember]
		public int MaxRows { get; set; }

		[DataMember]
		public int TotalRows { get; set; }

		[DataMember]
		public virtual bool Descending { get; set; }

		[DataMember]
		public string SearchString { get; set; }
	}
}
