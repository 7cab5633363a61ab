/*
 * Key object holding a macro name; NAME is the key string "name".
 */
using Core.Sys;

namespace Ixrerio.Interface.ITables
{
	public class MacroKeyItem
	{
		public const string NAME = "name";

		[NotNull]
		public string Name { get; set; }
	};
}
