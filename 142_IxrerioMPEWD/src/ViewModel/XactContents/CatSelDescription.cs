/*
 * Holds a read-only category, selector and description triple, where the one-argument constructor
 * passes empty category and selector to the three-argument one.
 */
using Core.Sys;

namespace Ixrerio.MP.EWD.ViewModel.XactContents
{
    /// <summary>
    /// ViewModel class for CatSelDescription
    /// </summary>
    public class CatSelDescription 
    {
        public CatSelDescription([NotNull]string description) : this(string.Empty, string.Empty, description)
        {
        }
        
        public CatSelDescription([NotNull]string cat, [NotNull]string sel, [NotNull]string description)
        {
            // Null arguments become empty strings, so the three properties never return null.
            this.Category = cat ?? string.Empty;
            this.Selector = sel ?? string.Empty;
            this.Description = description ?? string.Empty;
        }
        
        [NotNull]
        public string Category { get; private set; }
        [NotNull]
        public string Selector { get; private set; }
        [NotNull]
        public string Description { get; private set; }
    }
}
