/*
 * Exposes Cultures.CurrentInfo through an instance property, read anew on each access.
 */
using System.Globalization;
using Core.Sys;
namespace Core.Data
{
	public class LanguageXamlHelper
	{
		public CultureInfo CurrentThreadCulture
		{
			get
			{
				return Cultures.CurrentInfo;
			}
		}
	}
}
