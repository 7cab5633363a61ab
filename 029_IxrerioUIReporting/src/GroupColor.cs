/*
 * Maps a grouping ID to one of ten fixed display colours, repeating every ten IDs.
 */
using System.Drawing;

namespace Ixrerio.UI.Reporting
{
    public class GroupColor
    {
        private static Color[] _colors = new Color[]
           {
            Color.Blue,
            Color.Green,
            Color.Red,
            Color.DeepPink,
            Color.DarkGoldenrod,
            Color.DarkOrange,
            Color.Black,
            Color.Purple,
            Color.DarkSeaGreen,
            Color.DeepSkyBlue
           };

        public static Color GetColor(int groupID)
        {
            // groupID 23 gives index 3, DeepPink. The ID must not be negative, since C# % keeps
            // the sign and the array index would be out of range.
            int index = groupID % 10;
            return _colors[index];
        }
    }
}
