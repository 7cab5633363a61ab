/*
 * Declares a cache that writes itself to and reads itself from a string-keyed property dictionary
 * under serialize and deserialize flags.
 */
using Core.Sys;
using System.Collections.Generic;

namespace Core.Interface.ITables
{
	public interface ICache
	{
		void Serialize([NotNull] Dictionary<string, object> properties, SerializeFlags flags);
		void Deserialize([NotNull] Dictionary<string, object> properties, DeserializeFlags flags);
	}
}
