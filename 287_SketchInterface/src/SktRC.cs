/*
 * A thin static front for the RC resource class that adds one cached string: the localized none
 * text, fetched again only when the thread's CurrentCulture name differs from the one it was last
 * read for.
 */
using System.Threading;
using Sketch.Data.Res;
using System.IO;

namespace Sketch.Interface
{
    public class SktRC
    {
        private static string _lastCulture;
        private static string _stringNone = string.Empty;

        public static string StringNone
        {
            get
            {
                // This keys on CurrentCulture, whereas SKDDItem.DisplayName keys on
                // CurrentUICulture, so the two can refresh at different times.
                string curCulture = Thread.CurrentThread.CurrentCulture.Name;
                if (_lastCulture != curCulture)
                {
                    _stringNone = RC.GetStr("NONE");
                    _lastCulture = curCulture;
                }
                return _stringNone;
            }

        }

        public static Stream GetStreamResource(string resourceName)
        {
            return RC.GetStreamResource(resourceName);
        }

        public static string GetString(string resourceName)
        {
            return RC.GetStr(resourceName);
        }

        // Named by Sketch.UI.Controls (081) and Sketch.UI (042), which no version of this class held here; forwards
        // like its neighbours.
        public static System.Windows.Media.Imaging.BitmapImage GetImageResource(string resourceName)
        {
            return RC.GetImageResource(resourceName);
        }
    }
}
