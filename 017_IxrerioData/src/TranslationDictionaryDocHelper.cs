using System.Collections.Generic;
using System.Xml.Linq;

namespace Ixrerio.Data
{
	/// <summary>
	/// Maps each "original" value to its translations keyed by language.
	/// </summary>
	public class TranslationDictionaryDocHelper
	{
		public static Dictionary<string, Dictionary<string, string>> GetTranslationDictionaryOnDoc(XDocument myDocument)
		{
			Dictionary<string, Dictionary<string, string>> dictionary = new Dictionary<string, Dictionary<string, string>>();
			foreach (XElement current in myDocument.Descendants())
			{
				XAttribute xAttribute = current.Attribute("original");
				if (xAttribute != null)
				{
					string value = xAttribute.Value;
					Dictionary<string, string> dictionary2;
					if (!dictionary.TryGetValue(value, out dictionary2))
					{
						dictionary2 = new Dictionary<string, string>();
						dictionary.Add(value, dictionary2);
					}
					foreach (XAttribute current2 in current.Attributes())
					{
						// Attributes named like "lang_xx" give "xx". Any name starting with "lang"
						// that is shorter than five characters is skipped. Later elements overwrite
						// earlier ones with the same original and language.
						if (current2.Name.LocalName.StartsWith("lang") && current2.Name.LocalName.Length >= 5)
						{
							dictionary2[current2.Name.LocalName.Substring(5)] = current2.Value;
						}
					}
				}
			}
			return dictionary;
		}
	}
}
