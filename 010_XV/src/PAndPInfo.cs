/*
 * Plain record holding a description with percent, points and part value.
 */
namespace XV
{
    public class PAndPInfo
    {
        public string desc;
        public double percent;
        public double points;
        public double partValue;
    }
}
