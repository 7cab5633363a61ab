/*
 * Holds a shared profile code string.
 */
namespace Sketch.Busi
{
    static class ProfileCode
    {
        public static string UNKNOWN = "XX";
    }
}
