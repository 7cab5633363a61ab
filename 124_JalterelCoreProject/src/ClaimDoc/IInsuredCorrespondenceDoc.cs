/*
 * A letter to the insured: the claimant's name and the letter text.
 */
namespace Jalterel.Core.Project.ClaimDoc
{
    public interface IInsuredCorrespondenceDoc
    {
        string Claimant { get; set; }
        string LetterText { get; set; }
    }
}
