namespace Jalterel.Core.Project.ProjDoc
{
    public interface IItemNoteDoc
    {
        /// <summary>
        /// The note's text and its flags.
        /// </summary>
        string Text { get; set; }
        bool InternalNote { get; set; }
        bool QualityReviewNote { get; set; }
        /// <summary>
        /// IsUsedAsLineBreak is here in case we wanted to render out the carriage return and line feeds somewhere else, it won't
        /// get in the way of an item that was created here on the desktop with real customer notes
        /// </summary>
        bool IsUsedAsLineBreak { get; set; }
        /// <summary>
        /// The coverage and sublimit coverage the note is charged to.
        /// </summary>
        int CoverageID { get; set; }
        int SublimitCoverage { get; set; }
        /// <summary>
        /// If the damage that was added to this item's coverage was incurred by virtue of waste being added.
        /// </summary>
        bool AddedByWaste { get; set; }
    }
}
