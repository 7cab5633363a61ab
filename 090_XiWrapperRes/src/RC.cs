/*
 * Fetches localized strings from embedded resources through one shared ResourceManager and turns
 * literal backslash-n escapes into real line breaks; lookups without a culture argument follow the
 * culture that SetCulture puts on the current thread.
 */
using System;
using System.Resources;
using System.Globalization;
using System.Threading;

namespace XiWrapper.Res
{
	public class RC
	{

		private const string RESOURCE_FILE = "XiWrapper.Res.Strings";
		private static readonly ResourceManager _rm =
			new ResourceManager(RESOURCE_FILE, typeof(RC).Assembly);

	    public static void SetCulture(string culture)
        {
            SetCulture(new CultureInfo(culture));
        }

        public static void SetCulture(CultureInfo culture)
        {
            System.Threading.Thread myThread = System.Threading.Thread.CurrentThread;
            myThread.CurrentCulture = culture;
            myThread.CurrentUICulture = culture;
        }

		public static string GetStr(string resourceName)
		{
			return ReplaceNewLine(_rm.GetString(resourceName));
		}

		public static string GetStr(string resourceName, string cultureOverride)
		{
			// A null override uses the thread's UI culture instead.
			if (cultureOverride != null)
			{
				return ReplaceNewLine(_rm.GetString(resourceName,new CultureInfo(cultureOverride)));
			}
			else
			{
                return ReplaceNewLine(_rm.GetString(resourceName));
			}
		}

		private static string ReplaceNewLine(string resourceString)
		{
			if (resourceString != null)
			{
				// The "\\r\\n" pass runs first, or the "\\n" pass would leave a literal
				// backslash-r behind.
				return resourceString.Replace("\\r\\n",Environment.NewLine).Replace("\\n",Environment.NewLine);
			}
            // A missing resource stays null.
            return null;
		}
    }
}
