/*
 * Copies an insured correspondence letter: the claimant and the letter text.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    public static class InsuredCorrespondenceDocExtensions
    {
        public static void CopyTo(this IInsuredCorrespondenceDoc source, IInsuredCorrespondenceDoc dest)
        {
            dest.Claimant = source.Claimant;
            dest.LetterText = source.LetterText;
        }
    }
}
