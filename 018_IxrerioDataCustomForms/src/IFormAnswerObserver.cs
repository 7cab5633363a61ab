/*
 * Declares a contract for receivers of changed form answers, each exposing a map of string
 * bindings.
 */
using System.Collections.Generic;

namespace Ixrerio.Data.CustomForms
{
	public interface IFormAnswerObserver
	{
		Dictionary<string, string> Bindings { get; }
		void BindingChanged(int id, string answer);

	}
}
