/*
 * Declares state that can copy itself, save with a failure reason and reset. It can also write
 * itself to and read itself from a string-keyed property dictionary, steered by the serialize and
 * deserialize flags.
 */
using Core.Data;
using Core.Interface.IDatabase;
using Core.Sys;
using System.Collections.Generic;

namespace Core.Interface.ITables
{
	public interface IBaseState
	{
		ITableManagerCollection TableManagerCollection { get; }

		[NotNull] IBaseState ConstructICopy();

		bool Save(out string reason);
		void ResetAll();

		void Serialize([NotNull] Dictionary<string, object> properties, SerializeFlags flags);
		void Deserialize([NotNull] Dictionary<string, object> properties, DeserializeFlags flags);
	}
}
