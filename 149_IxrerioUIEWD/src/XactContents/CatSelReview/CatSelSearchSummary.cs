/*
 * Holds a category and selector pair whose equality ignores letter case, so instances can act as
 * keys in hash-based collections. Both Equals overloads defer to IsSame, and GetHashCode hashes
 * each part with the same case-insensitive comparer, so equal pairs hash alike.
 */
using System;

namespace Ixrerio.UI.EWD.XactContents.CatSelReview {
   
    internal class CatSelSearchSummary:IEquatable<CatSelSearchSummary> {
        internal string Category { get; set; }
        internal string Selector { get; set; }

        public bool Equals(CatSelSearchSummary that) {
            return that != null && IsSame(that.Category, that.Selector);
        }

        public override bool Equals(object obj) {
            var that = obj as CatSelSearchSummary;
            return that != null && IsSame(that.Category, that.Selector);
        }

        public bool IsSame(string category, string selector) {
            // A null part matches only null, while "ABC" matches "abc".
            return string.Equals(Category, category, StringComparison.OrdinalIgnoreCase)
                && string.Equals(Selector, selector, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode() {
            int hash1 = Category != null ? StringComparer.OrdinalIgnoreCase.GetHashCode(Category) : 0;
            int hash2 = Selector != null ? StringComparer.OrdinalIgnoreCase.GetHashCode(Selector) : 0;
            // XOR is symmetric, so a pair and its swapped pair share a hash, and a null part
            // contributes zero.
            return hash1 ^ hash2;                        
        }
    }
}
