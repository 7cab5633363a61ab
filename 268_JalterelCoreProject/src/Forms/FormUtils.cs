using System.Linq;
using Claims.Services.FormBuilder.Data;
using Jalterel.Core.Project.Busi;

namespace Jalterel.Core.Project.Forms
{
	// ********************************************************************** 
	// *** Utility Form Functions and Classes goes here
	public static class FormUtils
	{
		/// <summary>
		/// Returns the text for cultureCode, else the first stored translation, else an empty
		/// string when there are none.
		/// </summary>
		public static string TranslatableText_ToString(this TranslatableTextDTO translatableText, string cultureCode)
		{
			var retVal = string.Empty;
			if (translatableText?.Translations == null || translatableText.Translations.Count == 0)
			{
				return retVal;
			}

			//Attempt to retrieve for current culture.
			if (translatableText.Translations.TryGetValue(cultureCode, out retVal))
			{
				return retVal;
			}

			//Fallback to whatever value is available
			return translatableText.Translations.Values.First();
		}

		public static string GetEstimateTimeZonePlatformSpecificId(EstDataBase estData)
		{
			return NodaTimeHelper.GetCorrectDateTimeZone(estData).Id;
		}
	}
}
