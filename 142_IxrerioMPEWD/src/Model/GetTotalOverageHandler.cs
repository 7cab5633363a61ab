/*
 * Parameterless delegate type whose handlers return one double value.
 */
namespace Ixrerio.MP.EWD.Model
{
	public delegate double GetTotalOverageHandler();
}
