using Core.Sys;
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.MP.ClaimManager.Model
{
    /// <summary>
    /// Contains Contact Letter data used to populate the contact letter report user interface
    /// </summary>
    public class ContactLetterModel : ClaimManagerModel
    {
        /// <summary>
        /// Creates a new ContactLetterModel from a file name or an estimate object.
        /// </summary>
        /// <param name="estData">ContactLetter estimate</param>
        public ContactLetterModel( [NotNull] EstData estData )
            : base( estData )
        {
        }

        /// <summary>
        /// The name of the template
        /// </summary>
        public override string Template
        {
            // Template key for the contact letter; unlike the other models this one sets no
            // FirstTime flag in its constructor.
            get { return "CONTACT_LETTER_EVVEZO"; }
        }
    }
}
