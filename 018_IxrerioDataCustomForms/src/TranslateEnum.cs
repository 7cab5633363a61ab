/*
 * Declares two values, None and Coverage; default(TranslateEnum) is None, since it is zero.
 */
namespace Ixrerio.Data.CustomForms
{
	public enum TranslateEnum
	{
		None,
		Coverage
	}
}
