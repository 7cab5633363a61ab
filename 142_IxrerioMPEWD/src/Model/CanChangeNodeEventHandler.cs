/*
 * Parameterless delegate type whose handlers answer with a single bool.
 */
namespace Ixrerio.MP.EWD.Model
{
	public delegate bool CanChangeNodeEventHandler();
}
