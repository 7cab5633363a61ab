/*
 * One checkbox choice: identifier, display text and a read-only flag.
 */
namespace Ixdalor.Helpers
{
	public class MultiCheckboxOptionData
	{
		public string Identifier { get; set; }
		public string Text { get; set; }
		public bool ReadOnly { get; set; }
	}
}
