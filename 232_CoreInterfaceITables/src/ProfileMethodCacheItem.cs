/*
 * One profile entry that is stored under its code, name and folder keys; the constructor turns
 * each null argument into an empty string, so readers need no null checks.
 */
using System.Runtime.Serialization;

namespace Core.Interface.ITables
{
	[DataContract]
	public class ProfileMethodCacheItem
	{
		[DataMember]
		public string Code { get; set; }
		[DataMember]
		[Sys.NotNull]
		public string Name { get; set; }
		[DataMember]
		public string Folder { get; set; }

		public ProfileMethodCacheItem([Sys.CanBeNull] string code, [Sys.CanBeNull] string name, [Sys.CanBeNull] string folder)
		{
			Code = code ?? string.Empty;
			Name = name ?? string.Empty;
			Folder = folder ?? string.Empty;
		}
	}
}
