using System.Globalization;

namespace Jalterel.Core.Pricelist.Busi
{
	/// <summary>
	/// The Current Culture Info read-write interface.
	/// </summary>
	public interface ICurrentCultureInfo
	{
		/// <summary>
		/// Current culture information.
		/// </summary>
		CultureInfo CurrentCulture { get; set; }

		/// <summary>
		/// Current UI culture.
		/// </summary>
		CultureInfo CurrentUICulture { get; set; }
	}
}
