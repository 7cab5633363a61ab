/*
 * Extension methods that give a token's vertical extent and its bounding rectangle, for layout and
 * overlap tests. For a Token the extent is its own Top and Height. Anything else is treated as a
 * Section, whose height is the larger of its set Height and the height its children reach, so
 * content overflowing a section still counts.
 */
using System.Drawing;

namespace Jalterel.Core.Report {
    public static class TokenBaseExtentions {
        public static float GetObjectTopPlusHeight(this TokenBase o) {

            if (o is Token token) {
                return token.Top + token.Height;
            }

            // Example: a section at Top 10 with Height 20 whose content reaches 35 gives 10 + 35 =
            // 45.
            var section = o as Section;
            float totalHeight = section.TotalHeight();
            float useHeight = section.Height > totalHeight ? section.Height : totalHeight;
            return section.Top + useHeight;
        }

        public static float GetObjectHeight(this TokenBase o) {

            if (o is Token token) {
                return token.Height;
            }

            float totalheight = o.Children.TotalHeight();
            return o.Height > totalheight ? o.Height : totalheight;
        }

        /// <summary>
        /// Unlike GetObjectTopPlusHeight, this ignores children and uses only the stored Height.
        /// </summary>
        public static float Bottom(this TokenBase token) {
            return token.Top + token.Height;
        }

        public static RectangleF ToRectangleF(this TokenBase o) {
            return new RectangleF(o.Left, o.Top, o.Width, o.Height);
        }

        /// <summary>
        /// RectangleF.IntersectsWith uses strict comparisons, so tokens that only share an edge do
        /// not count as intersecting.
        /// </summary>
        public static bool IntersectsWith(this RectangleF rect, TokenBase token) {
            return rect.IntersectsWith(token.ToRectangleF());
        }

        public static bool IntersectsWith(this TokenBase token, RectangleF rect) {
            return token.ToRectangleF().IntersectsWith(rect);
        }

        public static bool IntersectsWith(this TokenBase thisToken, TokenBase token) {
            return thisToken.ToRectangleF().IntersectsWith(token.ToRectangleF());
        }
    }
}
