/*
 * Lifts any value into an Option: null becomes None, and anything else becomes Some.
 */
namespace Core.Sys.Functional
{
	public static class OptionExtensions
	{
		public static Option<T> ToOption<T>(this T value)
		{
			return value == null ? Option<T>.None() : Option<T>.Some(value);
		}
	}
}
