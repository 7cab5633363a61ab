/*
 * Immutable pairing of a string tag and an integer default, fixed at construction.
 */
namespace XV.UI.ManufacturedHome
{
	public class KitchenApplianceDefault
	{
		private readonly int _defaultValue;

		private readonly string _tag = "";

		public KitchenApplianceDefault(string tag, int defaultValue)
		{
			// Replaces the empty initializer, so a null tag stays null.
			_tag = tag;
			_defaultValue = defaultValue;
		}

		public string Tag
		{
			get
			{
				return _tag;
			}
		}

		public int DefaultValue
		{
			get
			{
				return _defaultValue;
			}
		}
	}
}
