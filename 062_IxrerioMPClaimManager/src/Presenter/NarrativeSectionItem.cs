/*
 * A plain settable data holder for a narrative section's name, instructions, text, order and
 * non-deletable flag.
 */
namespace Ixrerio.MP.ClaimManager.Presenter
{
    public class NarrativeSectionItem
    {
        public string Name { get; set; }
        public string Instructions { get; set; }
        public string Text { get; set; }
        public int Order { get; set; }
        public bool IsNonDeletable { get; set; }
    }
}
