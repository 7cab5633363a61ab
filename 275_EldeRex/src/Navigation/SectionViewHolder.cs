/*
 * Holder that reports its section and section position, and is rebound with an expanded flag.
 */
namespace EldeRex.Navigation
{
    public interface SectionViewHolder
    {
        int Section { get; }
        int SectionPosition { get; }
        void BindSectionData(bool isExpanded, int section, int sectionPosition);
    }
}
