/*
 * Holds three public static single-character strings named for remove and replace activities.
 */
namespace Sketch.Interface.Extras
{
    public class SktActivity
    {
        public static string REMOVE = "-";
        public static string REMOVE_REPLACE = "&";
        public static string REPLACE = "+";
    }
}
