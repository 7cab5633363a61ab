/*
 * Attribute storing two translation settings for the class it marks.
 */
using System;

namespace Core.UI
{
	public class LanguageReplacerHelper : Attribute
	{
		public bool ShouldBeTranslatedFromParent { get; set; }

		public string[] NamesOfControlsThatShouldNeverBeTranslated { get; set; }
	}
}
