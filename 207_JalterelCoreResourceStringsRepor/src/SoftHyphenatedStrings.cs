/*
 * Holds a public, mutable static dictionary mapping three fixed German label strings to integer
 * values.
 */
using System.Collections.Generic;

namespace Jalterel.Core.ResourceStrings.Report
{
	public static class SoftHyphenatedStrings
	{
		public static Dictionary<string, int> Strings = new Dictionary<string, int> { { "Versicherungsnehmer:", 13 }, { "Vertragsnummer:", 8 }, { "Schadennummer:", 7 } };
	}
}
