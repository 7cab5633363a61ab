/*
 * One selectable option: numeric id, display text and icon resource identifier.
 */
namespace Ixdalor.Helpers
{
	public class OptionData
	{
		public int Id { get; set; }
		public string Text { get; set; }
		public int IconResourceIdentifier { get; set; }
	}
}
