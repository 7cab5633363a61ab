using Core.Sys;
using System;

namespace Ixrerio.Interface.ITables {
	/// <summary>
	/// Used to support an asynchronous function to be called on DBServer host/client. Or a proxy class on DBLight.
    /// The result is the comma delimited user preferences on DBServer (only).
	/// </summary>
	public interface IXm8StateAsync {

		#region Methods

		/// <summary>
		/// onSaved must not be null; it receives the result string.
		/// </summary>
		void SaveAsync([NotNull] Action<string> onSaved);

        
		#endregion
	}

}
