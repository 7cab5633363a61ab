/*
 * Holds reinspection data for a project. It has baseline totals and a count, a version number,
 * reinspector and times, notes, and get-only child documents for question groups, questions,
 * groups, totals and mapped info.
 */
using System;

namespace Jalterel.Core.Project.ProjDoc
{
    public interface IQrDataDoc
    {
        /// <summary>
        /// The five ...OnStartingQR members form one set: four doubles and an int count, each set
        /// separately.
        /// </summary>
        double EstSubTotalOnStartingQR { get; set; }
        double ContentsSubTotalOnStartingQR { get; set; }
        double StructuralSubTotalOnStartingQR { get; set; }
        double EstApproximationOnStartingQR { get; set; }
        int EstItemCountOnStartingQR { get; set; }
        int Version { get; set; }
        string Reinspector { get; set; }
        DateTime DateTimeReinspected { get; set; }
        DateTime DateTimeContacted { get; set; }
        /// <summary>
        /// Nullable, so null means neither yes nor no.
        /// </summary>
        bool? ReinspectedOnSite { get; set; }
        string Notes { get; set; }
        IQrDataQuestionGroupsDoc QuestionGroups { get; }
        IQrDataQuestionsDoc Questions { get; }
        IQrDataGroupsDoc Groups { get; }
        IQrDataTotalsDoc Totals { get; }

        IQrDataMappedInfoDoc MappedInfo { get; }
    }
}
