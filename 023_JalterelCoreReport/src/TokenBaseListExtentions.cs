/*
 * Extension methods over token lists for layout: the extents a list's contents reach, in-place
 * ordering by position, and re-placing right-docked children. TotalHeight relies on
 * GetObjectTopPlusHeight, so sections count their overflowing children. Both sorts make
 * adjacent-swap passes that shrink the scanned range to the last swap, then descend into each
 * Section's Children.
 */
using System.Collections.Generic;
using Jalterel.Core.Calculations;

namespace Jalterel.Core.Report {
    public static class TokenBaseListExtentions {

        /// <summary>
        /// Returns the lowest bottom edge among the objects, skipping LineTokens with FillSection
        /// set; a null or empty list gives 0. Example: bottoms of 12 and 30 plus a filling line
        /// give 30.
        /// </summary>
        public static float TotalHeight(this List<TokenBase> objects) {
            float result = 0.0f;
            if (objects != null) {
                foreach (var o in objects) {
                    var l = o as LineToken;
                    if (l == null || !l.FillSection) {
                        float b = o.GetObjectTopPlusHeight();
                        if (b > result) {
                            result = b;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the furthest right edge (Left + Width) of the objects, or 0 for a null or empty
        /// list.
        /// </summary>
        public static float TotalWidth(this List<TokenBase> objects) {
            float result = 0.0f;
            if (objects != null) {
                // Grab the count.
                int recordCount = objects.Count;
                if (recordCount > 0) {
                    for (int i = 0; i < recordCount; i++) {
                        float bottom = objects[i].Left + objects[i].Width;
                        if (bottom > result) {
                            result = bottom;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The list must be non-null. Neighbours swap only when their Top values are exactly equal,
        /// so this only orders runs of equal tops by Left and leaves items with different tops
        /// where they are.
        /// </summary>
        public static void SortObjectsByYX(this List<TokenBase> objects) {
            bool foundChange = true;
            int recordCount = objects.Count;
            int maxScan = recordCount - 1;
            while (foundChange) {
                foundChange = false;
                // Assume max of retest is not needed.
                int loopMax = 0;
                for (int i = 0; i < maxScan; i++) {
                    var left = objects[i];
                    var right = objects[i + 1];
                    float leftTop = left.Top;
                    float rightTop = right.Top;
                    float leftLeft = left.Left;
                    float rightLeft = right.Left;

                    // Example with one shared top and lefts 5, 3, 1: pass one gives 3, 1, 5 with
                    // its last swap at index 1; pass two gives 1, 3, 5 with its last swap at 0;
                    // pass three scans nothing and the loop ends.
                    if (leftTop == rightTop && SysMath.CompareFloats(leftLeft, rightLeft) > 0) {
                        objects[i] = right;
                        objects[i + 1] = left;
                        foundChange = true;
                        // Found out of order,
                        // so retesting set max new to here.
                        loopMax = i;
                    }
                }
                // Limit retest to areas modified.
                maxScan = loopMax;
            }
            // Section children are always sorted too, at every depth, because this recursion has
            // no flag.
            for (int i = 0; i < recordCount; i++) {
                if (objects[i] is Section section) {
                    section.Children.SortObjectsByYX();
                }
            }
        }

        /// <summary>
        /// A stable bubble sort by Top: neighbours swap only when the left Top compares greater, so
        /// equal tops keep their order. Lists of 0 or 1 items skip sorting but can still recurse.
        /// </summary>
        public static void SortObjectsByY(this List<TokenBase> objects, bool recurse) {
            var count = objects.Count;
            if (count > 1) {
                // Tops are cached once and swapped in step with the objects, so each comparison
                // reads the array instead of the token.
                var yVals = new float[count];
                for (int i = 0; i < count; i++) {
                    yVals[i] = objects[i].Top;
                }
                var foundChange = -1;
                var maxScan = count - 1;
                while (foundChange != 0) {
                    foundChange = 0;
                    // Assume max of retest is not needed.
                    var loopMax = 0;
                    for (int i = 0; i < maxScan; i++) {
                        if (SysMath.CompareFloats(yVals[i], yVals[i + 1]) > 0) {
                            var token = objects[i];
                            objects[i] = objects[i + 1];
                            objects[i + 1] = token;
                            var yVal = yVals[i];
                            yVals[i] = yVals[i + 1];
                            yVals[i + 1] = yVal;
                            foundChange++;
                            // Found out of order,
                            // so retesting set max new to here.
                            loopMax = i;
                        }
                    }
                    // Limit retest to areas modified.
                    maxScan = loopMax;
                }
            }
            if (recurse) {
                for (int i = 0; i < count; i++) {
                    if (objects[i] is Section section) {
                        section.Children.SortObjectsByY(true);
                    }
                }
            }
        }

        /// <summary>
        /// For each object that has a Parent and DockToRight set, pins its right edge to the
        /// parent's width.
        /// </summary>
        public static void FixImmediateDockedChildPosition(this List<TokenBase> objects) {
            if (objects != null) {
                foreach (var obj in objects) {
                    // Fix Our immediate children dock ref.
                    if (obj.Parent != null) {
                        if (obj is Section child && child.DockToRight) {
                            // When change flag 1u is set, the width is first stretched from the
                            // current Left to the parent's right edge and the flag is cleared;
                            // Left is then recomputed from that width. Example: parent width 100
                            // and Left 30 give width 70; later, with parent width 120 and the flag
                            // clear, Left becomes 50.
                            if (child.IsChanged(1u)) {
                                child.Width = child.Parent.Width - child.Left;
                                child.SetChanged(1u, false);
                            }
                            child.Left = child.Parent.Width - child.Width;
                        } else if (obj is Token token && token.DockToRight) {
                            if (token.IsChanged(1u)) {
                                token.Width = token.Parent.Width - token.Left;
                                token.SetChanged(1u, false);
                            }
                            token.Left = token.Parent.Width - token.Width;
                        }
                    }
                }
            }
        }
    }
}
