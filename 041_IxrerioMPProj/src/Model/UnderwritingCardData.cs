/*
 * Describes one checklist card: its title, tab position, indent and heading style, and the
 * question groups UnderwritingChecklistModel adds to it.
 */
namespace Ixrerio.MP.Proj.Model
{
    using System.Collections.Generic;
    using Core.Sys;

    public class UnderwritingCardData
    {
        public string Title;
        public int CardTabIndex;
        public bool Indent;
        public bool WithOuterHeading;
        [NotNull]
        public List<UnderwritingQuestionGroup> QuestionGroups = new List<UnderwritingQuestionGroup>();
    }
}
