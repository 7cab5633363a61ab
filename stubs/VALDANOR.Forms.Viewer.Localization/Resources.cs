// A stand-in for the forms viewer's localization library (VALDANOR.Forms.Viewer.Localization), for this
// project: only the string the form engine reads. The tree holds none of the library's strings, so
// Resources.resx ships empty and a lookup gives null.
using System.Globalization;
using System.Resources;

namespace VALDANOR.Forms.Viewer.Localization
{
    public class Resources
    {
        private static ResourceManager resourceMan;

        private static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("VALDANOR.Forms.Viewer.Localization.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Text shown for the "other" choice of an option field, in the current UI culture.
        /// </summary>
        public static string OtherText => ResourceManager.GetString("OtherText", CultureInfo.CurrentUICulture);
    }
}
