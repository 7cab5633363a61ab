/*
 * Adds to the coverage options document the coverage code tree (coverage code, cause of loss,
 * comment code, reason code), the default comment and reason code sets, and four description
 * tables. It also declares lookups that turn a code into its English or localized text.
 */
namespace Jalterel.Core.Project.CoverageOptions
{
	public partial interface ICoverageOptionsDoc
    {
        IDefaultSetOfCommentCodesDoc DefaultSetOfCommentCodesDoc { get; set; }
        IDefaultSetOfReasonCodesDoc DefaultSetOfReasonCodesDoc { get; set; }
        ICoverageCodesDoc CoverageCodesDoc { get; set; }
        ICoverageCodeDescsDoc CoverageCodeDescsDoc { get; set; }
        ICoverageCauseOfLossDescsDoc CoverageCauseOfLossDescsDoc { get; set; }
        ICoverageCommentCodeDescsDoc CoverageCommentCodeDescsDoc { get; set; }
        ICoverageReasonCodeDescsDoc CoverageReasonCodeDescsDoc { get; set; }

        /// <summary>
        /// The lookups come in English and localized pairs, one pair for each of the four code
        /// kinds.
        /// </summary>
        string GetCoverageCodeDescEnglish(string code);
        string GetCoverageCodeDesc(string code);

        string GetCoverageCauseOfLossDescEnglish(string code);
        string GetCoverageCauseOfLossDesc(string code);

        string GetCoverageCommentCodeDescEnglish(string code);
        string GetCoverageCommentCodeDesc(string code);

        string GetCoverageReasonCodeDescEnglish(string code);
        string GetCoverageReasonCodeDesc(string code);
    }
}
