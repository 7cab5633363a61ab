/*
 * Three outcomes of a duplicate check; Skip is zero and the default.
 */
namespace Ixrerio.MP.EWD.Model
{
	public enum DuplicateCheckResult { Skip, Proceed, Done}
}
