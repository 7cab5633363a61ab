/*
 * Reports whether code runs under a unit test; the getter always returns false.
 */
namespace Sketch.Utils
{
    public class SktTestState
    {
        #region static
        public static bool IsUnitTest
        {
            get {
                return false;
            }
        }
        #endregion static
    }
}
